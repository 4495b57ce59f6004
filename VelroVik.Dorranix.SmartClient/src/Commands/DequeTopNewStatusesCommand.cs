/*
 * Reads up to maxBatchSize shipment status rows flagged for upload with a raw SQL query, maps the
 * columns onto ShipmentStatusDto by alias, and converts them into ShipmentStatusHistory objects
 * with ShipmentStatusBuilder. The constructor flag selects one of two query texts that differ only
 * in the VirtualInstallationID column. One returns an empty string; the other returns the actor's
 * virtual installation id, with null replaced by an empty string. Callers run the command and then
 * read Result, which stays null until OnRun sets it.
 */
using VelroVik.Framework.Business.Command;
using VelroVik.Dorranix.SmartClient.Builder;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System;
using System.Collections.Generic;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class DequeTopNewStatusesCommand : BaseCommand
    {
        private bool hasVirtuals;

        /// <summary>
        /// The initializer value 10 never survives, because the only constructor overwrites it with
        /// its argument.
        /// </summary>
        private int maxBatchSize = 10;

        string checkIndexExists = @"SELECT CASE WHEN EXISTS (SELECT name FROM sysindexes WHERE name = '{0}') THEN 1  ELSE 0 END AS ReturnVal";

        public DequeTopNewStatusesCommand(int maxBatchSize, bool hasVirtuals)
        {
            this.maxBatchSize = maxBatchSize;
            this.hasVirtuals = hasVirtuals;
        }

        protected override void OnRun()
        {
            // The batch size is concatenated into TOP as text, so maxBatchSize 10 gives SELECT
            // DISTINCT TOP 10, and 0 gives an empty batch. A row qualifies only when both the
            // shipment and the status are flagged for upload and the shipment has both a
            // modification date and an upload date. Ordering by shs_ID returns the lowest status
            // ids first. The joins through Stack to Actor supply ActorClientId and, in the other
            // text, the virtual installation id.
            string sql = "SELECT DISTINCT TOP " + maxBatchSize.ToString()+@" shs_ID Id,
                                                                                shs_fk_shi TheGenericEntity,
                                                                                shs_fk_stk TypeofShipmentStatus,
                                                                                shs_date Timestamp,
                                                                                shs_fk_ssu [User],
                                                                                shi_dateModified as DateModified,
                                                                                '' VirtualInstallationID,
                                                                                shi_guid Esid,
                                                                                act_ID ActorClientId
                                FROM ShipmentStatus history1_ 
                                INNER JOIN Shipment  on shs_fk_shi=shi_ID 
                                INNER JOIN Stack  on shi_fk_sta=sta_ID 
								INNER JOIN Actor  on sta_fk_act=act_ID 
                                 WHERE shi_doUpload =1 
                                AND  [shs_doUpload] is not null 
                                AND [shs_doUpload] = 1
                                AND shi_dateModified is not null 
                                AND shi_dateUploaded is not null order by shs_ID";

            string sqlvirt = "SELECT DISTINCT TOP " + maxBatchSize.ToString() + @" shs_ID Id,
                                                                                shs_fk_shi TheGenericEntity,
                                                                                shs_fk_stk TypeofShipmentStatus,
                                                                                shs_date Timestamp,
                                                                                shs_fk_ssu [User],
                                                                                shi_dateModified as DateModified ,
                                                                                isnull(act_virtualInstallationID,'') VirtualInstallationID,
                                                                                shi_guid Esid,
                                                                                 act_ID ActorClientId 
                                FROM ShipmentStatus history1_ 
                                INNER JOIN Shipment on shs_fk_shi=shi_ID 
	                            INNER JOIN Stack  on shi_fk_sta=sta_ID 
								INNER JOIN Actor  on sta_fk_act=act_ID 
                                WHERE shi_doUpload =1 
                                AND  [shs_doUpload] is not null 
                                AND [shs_doUpload] = 1
                                AND shi_dateModified is not null 
                                AND shi_dateUploaded is not null order by shs_ID";

            // hasVirtuals true selects the text that reads act_virtualInstallationID; false keeps
            // the constant empty string.
            sql = (hasVirtuals) ? sqlvirt : sql;

            ISQLQuery query = this.Session.CreateSQLQuery(sql);
            // Each AddScalar pairs a column alias with an NHibernate type, and AliasToBean then
            // sets the ShipmentStatusDto property of the same name. Renaming an alias in either
            // SQL text therefore requires the same rename here and on the DTO. User is bracketed
            // in the SQL because it is a reserved word.
            query.AddScalar("Id", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("TheGenericEntity", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("TypeofShipmentStatus", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("Timestamp", NHibernate.NHibernateUtil.Timestamp);
            query.AddScalar("User", NHibernate.NHibernateUtil.String);
            query.AddScalar("DateModified", NHibernate.NHibernateUtil.Timestamp);
            query.AddScalar("VirtualInstallationID", NHibernate.NHibernateUtil.String);
            query.AddScalar("Esid", NHibernate.NHibernateUtil.Int64);
            query.AddScalar("ActorClientId", NHibernate.NHibernateUtil.Int32);
            query.SetResultTransformer(Transformers.AliasToBean(typeof(ShipmentStatusDto)));
            // NHibernate timeouts are in seconds, so the query may run for up to two minutes
            // before it fails.
            query.SetTimeout(120);

            IList<ShipmentStatusDto> items = query.List<ShipmentStatusDto>();

            // The DTO list is handed to ShipmentStatusBuilder, whose returned list becomes Result.
            Result = new ShipmentStatusBuilder().BuildListFromIList(items);
        }
        
        public List<ShipmentStatusHistory> Result { get; protected set; }
    }
}
