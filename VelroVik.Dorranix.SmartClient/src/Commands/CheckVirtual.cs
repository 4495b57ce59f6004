/*
 * Answers whether at least one Actor row has a virtual installation id that is neither null nor
 * blank. It runs a raw SQL count, waiting up to 120 seconds, and stores the yes/no answer in
 * Result for ConfigurationProcess.CheckIsVirtual.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System;
    using System.Linq;
    using NHibernate;
    using ValnoNia.Domain;
    using VelroVik.Framework.Business.Command;

    /// <summary>
    /// Checks whether any actor is bound to a virtual installation.
    /// </summary>
    public class CheckVirtual : BaseCommand
    {
        public CheckVirtual()
        {
        }

        protected override void OnRun()
        {
            string query =
                @"select COUNT(*) ReturnValue from Actor where act_virtualInstallationID is not null and ltrim(rtrim(act_virtualInstallationID)) <>''";

            var criteria = base.Session.CreateSQLQuery(query);
            criteria.AddScalar("ReturnValue", NHibernate.NHibernateUtil.Int32);
            criteria.SetTimeout(120);
            // An id made only of spaces trims to empty and is not counted.
            Result =criteria.UniqueResult<Int32>()>0;
        }

        public bool Result { get; protected set; }
    }
}
