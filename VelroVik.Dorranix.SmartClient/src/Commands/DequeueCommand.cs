/*
 * Selects up to maxBatchSize shipments through an NHibernate criteria query, ordered by ascending
 * Id. A shipment qualifies when it is flagged for upload, has a modification date and has no
 * upload date yet. The entity list is exposed through Result once OnRun has stored it.
 */
using VelroVik.Framework.Business.Command;
using ValnoNia.Domain;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System.Collections.Generic;

namespace VelroVik.Dorranix.SmartClient.Commands
{
    public class DequeueCommand : BaseCommand
    {
        private IList<Shipment> result;
        private List<ICriterion> filter;

        private int maxBatchSize = 10;

        public DequeueCommand(int maxBatchSize)
        {
            filter = new List<ICriterion>();
            this.maxBatchSize = maxBatchSize;
        }

        protected override void OnRun()
        {
            var criteria = this.Session.CreateCriteria(typeof(Shipment));

            criteria.SetMaxResults(this.maxBatchSize);

            // These criteria are combined with AND. Unlike DequeTopNewStatusesCommand, which
            // requires an upload date to be present, this query picks shipments whose DateUploaded
            // is still null.
            filter.Add(NHibernate.Criterion.Expression.IsNull("DateUploaded"));
            filter.Add(NHibernate.Criterion.Expression.IsNotNull("DateModified"));
            filter.Add(NHibernate.Criterion.Expression.Eq("DoUpload", true));
            criteria.AddOrder(new Order("Id", true));

            foreach (ICriterion item in filter)
            {
                criteria.Add(item);
            }

            // The transformer collapses repeated references to the same Shipment into one entry.
            // The SetMaxResults limit is applied in SQL before this step.
            criteria.SetResultTransformer(new DistinctRootEntityResultTransformer());
            criteria.SetTimeout(120);

            result = criteria.List<Shipment>();
        }

        public IList<Shipment> Result 
        { 
            get 
            {
                return result;
            }
        }
    }
}
