/*
 * Loads the country list once through a CountryProcess run inside a business flow, caches it on
 * the instance, and gives callers a new list built from that cache on each call.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using VelroVik.Framework.Business.Command;
using VelroVik.Dorranix.SmartClient.Commands;
using NHibernate;
using NHibernate.Criterion;
using VelroVik.Dorranix.SmartClient.Business.Processes;
using VelroVik.Framework.Business;

namespace VelroVik.Dorranix.SmartClient.Business
{
    public class CatalogBusiness : DataSource
    {
        IList<Country> _countries;

        public CatalogBusiness() : base(string.Empty)
        {
            // The base constructor receives an empty string, and the first configured connection
            // string (or the default value when none exist) is assigned afterwards.
            ConnectionString = ConfigurationBuilder.Instance.ConnectionsStrings.FirstOrDefault();

        }

        public List<Country> GetCountryList()
        {
            // ToList builds a new list each time, so callers who add or remove entries leave the
            // cached list unchanged.
            if (_countries != null)
                return _countries.ToList();

            ProcessManager.ExecuteBusinessFlow(delegate
            {
                CountryProcess process = new CountryProcess();
                _countries = process.GetCountries();
            });

            return _countries.ToList();
        }
    }
}
