/*
 * Applies the same fallback as GetAllTimeZones to a single actor: the actor's zone, then the
 * location's zone, then the installation TimeZone setting. The actor id is bound as a query
 * parameter, and the result is one ActorTimeZone or null.
 */
using VelroVik.Framework.Business.Command;
using ValnoNia.Domain.Dto;
using NHibernate;
using NHibernate.Transform;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class GetTimeZonesByActor : BaseCommand
    {
        private readonly int _actorId;

        public GetTimeZonesByActor(int actorId)
        {
            _actorId = actorId;
        }

        protected override void OnRun()
        {
            var sql =
                @"
            DECLARE @instimezone VARCHAR(100)
            
            SET @instimezone = (SELECT TOP 1 ins_Value FROM Installation WHERE ins_Key='TimeZone')
            
            SELECT DISTINCT TOP 1 act_ID AS ActorClientId , CASE
				                            WHEN  isnull(act_timeZone,loc_timeZone) IS NULL THEN @instimezone
				                            ELSE  isnull(act_timeZone,loc_timeZone)
				                            END AS TimeZoneId 
                    FROM  Location
                            INNER JOIN Actor ON act_fk_loc=loc_ID
            WHERE act_ID=:actorId";

            ISQLQuery query = this.Session.CreateSQLQuery(sql);
            query.AddScalar("ActorClientId", NHibernate.NHibernateUtil.Int32);
            query.AddScalar("TimeZoneId", NHibernate.NHibernateUtil.String);
            query.SetResultTransformer(Transformers.AliasToBean(typeof(ActorTimeZone)));
            query.SetTimeout(120);
            // The id is bound as an Int32 parameter instead of being concatenated into the SQL
            // text.
            query.SetInt32("actorId", _actorId);

            // TOP 1 keeps the result to at most one row, so UniqueResult does not meet several
            // rows. When the actor is missing or has no Location row, Result is null.
            Result = query.UniqueResult<ActorTimeZone>();
        }
        public ActorTimeZone Result { get; protected set; }
    }
}
