/*
 * Moves the upload flag in ConfigTree down one level in a single SQL batch. Flagged nodes that
 * carry only a location pass the flag to the unflagged actor-level nodes of the same location,
 * then lose it themselves. ConfigurationProcess.UpdateConfig runs it.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System;
    using VelroVik.Framework.Business.Command;
    using ValnoNia.Domain;
    using NHibernate.Criterion;
    using NHibernate;

    public class UpdateConfigTree : VelroVik.Framework.Business.Command.BaseCommand
    {
        public UpdateConfigTree()
        {
        }

        protected override void OnRun()
        {
            // The order of the two updates matters: clearing the location-level flags first would
            // leave the EXISTS test nothing to find. Example: if the node with only location 5 set
            // has flag 1, every node with location 5, an actor and no carrier, subcarrier or
            // product gets flag 1, and the location node is reset to 0.
            string query =@"Update a Set a.ctr_doUpload=1 from ConfigTree a
                                where EXISTS ( 
                                select * from ConfigTree b
                                where ctr_fk_loc is not null and 
		                                ctr_fk_act is  null and 
		                                ctr_fk_car is null and 
		                                ctr_fk_sub is null and 
		                                ctr_fk_pro is null and 
		                                ctr_doUpload=1 and 
                                         b.ctr_fk_loc=a.ctr_fk_loc) and 
		                                ctr_fk_act is not null and ctr_fk_car is null and 
		                                ctr_fk_sub is null and 
		                                ctr_fk_pro is null  and ctr_doUpload =0;
                             Update b Set b.ctr_doUpload=0  from ConfigTree b
                                where ctr_fk_loc is not null and 
		                                ctr_fk_act is  null and 
		                                ctr_fk_car is null and 
		                                ctr_fk_sub is null and 
		                                ctr_fk_pro is null and 
		                                ctr_doUpload=1;    
                           select 0 as ReturnValue";

            // The trailing select 0 gives the batch a scalar row to return; that value is read and
            // discarded.
            var criteria = base.Session.CreateSQLQuery(query);
            criteria.AddScalar("ReturnValue", NHibernate.NHibernateUtil.Int32);
            criteria.UniqueResult<Int32>();
        }

        public bool Result { get; protected set; }
    }
}
