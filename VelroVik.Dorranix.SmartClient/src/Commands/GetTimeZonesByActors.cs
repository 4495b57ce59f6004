/*
 * Resolves time zones for a list of actor ids in one SQL query and maps each row onto
 * ActorTimeZone. The fallback differs from GetAllTimeZones: when neither the actor nor its
 * location has a zone, an actor with a virtual installation id gets the fixed id Romance Standard
 * Time, and any other actor gets the installation TimeZone setting.
 */
using System.Collections.Generic;
using System.Linq;

using VelroVik.Framework.Business.Command;
using ValnoNia.Domain.Dto;
using NHibernate;
using NHibernate.Transform;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class GetTimeZonesByActors : BaseCommand
    {
        private List<int> _actorIds;

        public GetTimeZonesByActors(List<int> actorIds)
        {
            _actorIds = actorIds;
        }

        protected override void OnRun()
        {
            var sql =
                @"SELECT a.act_ID ActorClientId, CASE WHEN  
                                           ISNULL(act_timeZone,loc_timeZone) IS NULL 
	                                    THEN 
                                            CASE WHEN (SELECT count(*) FROM Actor WHERE act_ID=a.act_ID  and act_virtualInstallationID is not null)=1
                                        THEN 
                                            'Romance Standard Time' 
	                                    ELSE  
                                            (SELECT ins_Value FROM Installation WHERE ins_Key='TimeZone') 
                                        END
	                                    ELSE  
                                           ISNULL(act_timeZone,loc_timeZone)
                                        END AS TimeZoneId 
                                    FROM  Location L
                                    INNER JOIN Actor a ON a.act_fk_loc=loc_ID
            WHERE act_ID in (:actorIds) ";

            var query = this.Session.CreateSQLQuery(sql);
            query.AddScalar("ActorClientId", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("TimeZoneId", NHibernate.NHibernateUtil.String);
            query.SetResultTransformer(Transformers.AliasToBean(typeof(ActorTimeZone)));
            query.SetTimeout(120);
            // SetParameterList expands :actorIds into one placeholder per element of the list.
            query.SetParameterList("actorIds", _actorIds);

            // Ids with no actor, or no joined location, are absent from Result. With no ORDER BY,
            // the row order is whatever the database returns.
            Result = query.List<ActorTimeZone>().ToList();
        }
        public List<ActorTimeZone> Result { get; protected set; }
    }
}
