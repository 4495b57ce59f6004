/*
 * Returns the country list by running a CountriesCommand through the inherited ExecuteCommand and
 * handing back the command's Result.
 */
using System.Collections.Generic;
using VelroVik.Framework.Business;
using VelroVik.Dorranix.SmartClient.Commands;
using ValnoNia.Domain;

namespace VelroVik.Dorranix.SmartClient.Business.Processes
{
    public class CountryProcess : CrudProcess<object>
    {
        public IList<Country> GetCountries()
        {
            return ExecuteCommand<CountriesCommand>(new CountriesCommand()).Result;
        }
    }
}
