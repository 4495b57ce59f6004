/*
 * Returns the DefaultCountry.ini files and their configuration-tree keys by running
 * CountryIsoCommand through the base ExecuteCommand.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using ValnoNia.Domain;
    using VelroVik.Framework.Business;
    using System.Collections.Generic;
    using VelroVik.Dorranix.SmartClient.Commands;
    using ValnoNia.Domain.Dto;

    public class SettingsProcess : CrudProcess<object>
    {
        public IList<DefaultCountryIso> GetCountryIso()
        {
            return base.ExecuteCommand<CountryIsoCommand>(new CountryIsoCommand()).Result;
        }
    }
}
