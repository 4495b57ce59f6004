/*
 * Returns one time zone id per actor joined to its location. The actor's own zone is used first,
 * then the location's zone, then the installation-wide TimeZone setting. Each row is mapped onto
 * ActorTimeZone by alias, and the whole list becomes Result.
 */
using VelroVik.Framework.Business.Command;
using ValnoNia.Domain.Dto;
using NHibernate;
using NHibernate.Transform;
using System.Collections.Generic;
using System.Linq;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class GetAllTimeZones : BaseCommand
    {
        public GetAllTimeZones()
        {
        }

        protected override void OnRun()
        {
            // Example: an actor with no zone whose location has zone X gets X. When both are null,
            // the actor gets the ins_Value of the first Installation row keyed TimeZone. When no
            // such row exists, @instimezone stays null and so does TimeZoneId. Actors without a
            // matching Location row are dropped by the inner join.
            var sql =
                @"
            DECLARE @instimezone VARCHAR(100)
            
            SET @instimezone = (SELECT TOP 1 ins_Value FROM Installation WHERE ins_Key='TimeZone')
            
            SELECT DISTINCT act_ID AS ActorClientId , CASE
				                            WHEN  isnull(act_timeZone,loc_timeZone) IS NULL THEN @instimezone
				                            ELSE  isnull(act_timeZone,loc_timeZone)
				                            END AS TimeZoneId 
                    FROM  Location
                            INNER JOIN Actor ON act_fk_loc=loc_ID";

            ISQLQuery query = this.Session.CreateSQLQuery(sql);
            query.AddScalar("ActorClientId", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("TimeZoneId", NHibernate.NHibernateUtil.String);
            query.SetResultTransformer(Transformers.AliasToBean(typeof(ActorTimeZone)));
            query.SetTimeout(120);

            IList<ActorTimeZone> items = query.List<ActorTimeZone>();

            Result = items.ToList();
        }
        public List<ActorTimeZone> Result { get; protected set; }
    }
}
