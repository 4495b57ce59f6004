/*
 * Loads every Country row with an unfiltered criteria query into Result, which stays null until
 * the command has run.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System.Collections.Generic;
    using ValnoNia.Domain;

    /// <summary>
    /// Provides Countries data from database.
    /// </summary>
    public class CountriesCommand : VelroVik.Framework.Business.Command.BaseCommand
    {
        protected override void OnRun()
        {
            var criteria =
                base.Session.CreateCriteria(typeof (Country));
            Result = criteria.List<Country>();
        }

        public IList<Country> Result { get; set; }
    }
}
