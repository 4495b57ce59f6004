/*
 * Runs the session's named query "SmartClientReset" over a date interval given at construction and
 * keeps its single integer result, which ResetUploadedProcess.ResetUploaded returns.
 */
using System;
using VelroVik.Framework.Business.Command;
using NHibernate;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    /// <summary>
    /// Runs the reset named query for the given date interval.
    /// </summary>
    public class ResetUploadedCommand : BaseCommand
    {
        private DateTime startDate;
        private DateTime endDate;


        public ResetUploadedCommand(DateTime startDate,DateTime endDate) 
        {
            this.startDate = startDate;
            this.endDate = endDate;
        }

        protected override void OnRun()
        {
            IQuery criteria = base.Session.GetNamedQuery("SmartClientReset");
            
            // These parameter names must match those in the named query. The 10000-second timeout
            // lets a long reset finish.
            criteria.SetDateTime("startDate",startDate);
            criteria.SetDateTime("endDate",endDate);
            criteria.SetTimeout(10000);
            Result = criteria.UniqueResult<int>();
        }

        public int Result { get; private set; }
    }
}
