/*
 * Reads and writes key/value Installation rows through the inherited ProcessManager, with each
 * call running inside its own business flow. GetInstallationKey looks up the row keyed by
 * ConfigurationBusiness.InsKey. InsertStatusEntries makes sure both status rows exist.
 * UpdateStatusEntries rewrites the descriptions of one row and can attach an exception formatted
 * as XML. It takes the first row for its key without checking that one exists, so the rows
 * InsertStatusEntries creates must already be in place.
 */
using System;
using VelroVik.Framework.Business;
using NHibernate.Criterion;
using ValnoNia.Domain;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VelroVik.Dorranix.SmartClient.Business
{
    public class InstallationsByDatabase : DataSource
    {
        /// <summary>
        /// Keys of the two status rows that InsertStatusEntries creates and UpdateStatusEntries
        /// edits.
        /// </summary>
        public const string CONFIG_ENTRY_STATUS = "ConfigEntryStatus";
        public const string DATA_ENTRY_STATUS = "DataEntryStatus";

        public InstallationsByDatabase(string connectionString)
            : base(connectionString)
        {

        }

        /// <summary>
        /// Returns the Value of the first matching row, or an empty string when none matches. The
        /// return inside the loop stops after the first row.
        /// </summary>
        public string GetInstallationKey()
        {
            string installationKey = string.Empty;


            ProcessManager.ExecuteBusinessFlow(delegate()
             {
                 foreach (Installation installation in Process.GetObjectList<Installation>(new System.Collections.Generic.List<ICriterion>() { Expression.Eq("Key", ConfigurationBusiness.InsKey) }, ""))
                 {
                     installationKey = installation.Value;
                     return;
                 }
             });

            return installationKey;
        }

        /// <summary>
        /// Each key is queried separately, and a row is saved only when its query returns null or
        /// an empty list, so repeated calls do not duplicate either entry. One CrudProcess saves
        /// both rows.
        /// </summary>
        public void InsertStatusEntries()
        {
            ProcessManager.ExecuteBusinessFlow(delegate()
             {
                 var filters = new System.Collections.Generic.List<ICriterion>() { Expression.Eq("Key", CONFIG_ENTRY_STATUS) };
                 var statusEntries = Process.GetObjectList<Installation>(filters, "");
                 CrudProcess<Installation> process = new CrudProcess<Installation>();
                 if (statusEntries == null || statusEntries.Count == 0)
                 {
                     ValnoNia.Domain.Installation installation = new Installation();
                     installation.Key = CONFIG_ENTRY_STATUS;
                     installation.Updated = DateTime.Now;
                     installation.Created = DateTime.Now;
                     installation.Value = "Created by SmartClient";
                     process.SetEntity(installation).Save();
                 }
                 if (statusEntries != null)
                     statusEntries.Clear();
                 // The filter list is reused. Clearing it drops the config key so that the second
                 // query matches only DATA_ENTRY_STATUS.
                 filters.Clear();
                 filters.Add(Expression.Eq("Key", DATA_ENTRY_STATUS));
                 statusEntries = Process.GetObjectList<Installation>(filters, "");
                 if (statusEntries == null || statusEntries.Count == 0)
                 {
                     ValnoNia.Domain.Installation installation = new Installation();
                     installation.Key = DATA_ENTRY_STATUS;
                     installation.Updated = DateTime.Now;
                     installation.Created = DateTime.Now;
                     installation.Value = "Created by SmartClient";
                     process.SetEntity(installation).Save();
                 }
             });
        }

        /// <summary>
        /// Takes the first row whose key equals entryKey. LongDescription is cleared on every call
        /// and filled only when an exception is passed, so a call without one erases any earlier
        /// error text.
        /// </summary>
        public void UpdateStatusEntries(string entryKey, string shortDescription, Exception exception)
        {
            ProcessManager.ExecuteBusinessFlow(delegate()
            {
                var entries = Process.GetObjectList<Installation>(new System.Collections.Generic.List<ICriterion>() { Expression.Eq("Key", entryKey) }, "");
                CrudProcess<Installation> process = new CrudProcess<Installation>();

                var enumerator = entries.GetEnumerator();
                enumerator.MoveNext();

                var entry = enumerator.Current;
                
                entry.Description = shortDescription;
                entry.LongDescription = String.Empty;
                entry.Updated = DateTime.Now;

                if (exception != null)
                {
                    var sw = new System.IO.StringWriter();
                    (new XmlExceptionFormatter(sw, exception)).Format();
                    entry.LongDescription = sw.ToString();
                }
                
                process.SetEntity(entry).Save();
            });
        }
    }
}
