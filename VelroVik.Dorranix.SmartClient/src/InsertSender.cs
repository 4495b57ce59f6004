/*
 * Pulls a batch of shipments from the message processor and turns the ones attached to a stack
 * into a transaction package. Afterwards it queues return records built from the untouched
 * originals. PreProcessPackage must run before PostProcessPackage, because it fills the list of
 * originals that PostProcessPackage reads. Dates are converted on clones inside
 * PreprocessingUtils, so the originals keep their dequeued values for the return step. With
 * virtual installations, the package is split by the actor's virtual installation key, and
 * shipments without a key go under the empty string.
 */
using System;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClient.Helpers;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using System.Collections.Generic;
using System.Linq;

namespace VelroVik.Dorranix.SmartClient
{
    public class InsertSender : BaseSender
    {
        // kept to persist after shipments sent
        List<Shipment> beforeProcessingShipments;

        public InsertSender()
            : base(false)
        {
            packageType = PackageType.VSHP;
        }

        /// <summary>
        /// Returns false when the dequeue or the preprocessing yields nothing, so no package is
        /// formatted and no entities are added.
        /// </summary>
        protected override bool PreProcessPackage(bool hasVirtual = false)
        {
            // virtual installation check
            var distinctby = new System.Func<Shipment, String>(x => { return !string.IsNullOrEmpty(x.ItsActor.VirtualInstallationKey) ? x.ItsActor.VirtualInstallationKey : string.Empty; });
            var shipments = messageProcessor.Dequeue(batchSize);
            beforeProcessingShipments = shipments.ToList();
            if (shipments == null || shipments.Count == 0)
            {
                return false;
            }

            PreprocessingUtils utils = new PreprocessingUtils();
            // Time zones are fetched once per distinct actor of the stacked shipments, and
            // PreprocessingUtils needs this list before its first Enqueue.
            var actorIds =
                shipments.Where(x => x.theStack!=null)
                    .Select(y => y.theStack.theActor.Id)
                    .Distinct()
                    .ToList();

            utils.ActorTimeZoneList = messageProcessor.GetTimeZonesByActors(actorIds);

            // Clears the cached time-zone data so the conversions that follow read the current
            // zone rules.
            System.TimeZoneInfo.ClearCachedData();
            foreach (Shipment shipment in shipments)
            {
                // Shipments without a stack are skipped, and cloning keeps the dequeued objects
                // unconverted for PostProcessPackage.
                if(shipment.theStack!=null)
                    utils.Enqueue((Shipment)shipment.Clone());
            }
            List<Shipment> processed = utils.Result();

            // seperate by virtual installation key, and installations
            // sending instllation will be under empty strign

            Dictionary<string, List<GenericEntity>> virtualProcessed = new Dictionary<string, List<GenericEntity>>();

            if (processed == null || processed.Count == 0)
            {
                return false;
            }
            
            if(hasVirtual)
            {
                // Groups by virtual installation key: for example, keys K1, none, K1 give a K1
                // group with two shipments and an empty-key group with one.
                processed.GroupBy(distinctby).ToList().ForEach(x =>
                {
                    // GroupBy yields each key once, so Add never meets a duplicate key.
                    virtualProcessed.Add(x.Key, x.Cast<GenericEntity>().ToList());
                });
            }

            if (!hasVirtual)
            {
                FormatTransactionPackage(processed.Cast<GenericEntity>().ToList());
            }
            else
                FormatTransactionPackage(virtualProcessed);

            foreach (Shipment shipment in processed)
            {
                EntitiesToPreprocess.Add(shipment);
            }
            return true;
        }

        public override bool PostProcessPackage()
        {
            var histories = new List<ShipmentStatusHistory>();
            // Reads the originals kept by PreProcessPackage, not the converted clones, so the
            // dates here are as dequeued.
            var shipmentsWithStack = beforeProcessingShipments.Where(x => x.theStack !=null).ToList();

            if (!shipmentsWithStack.Any())
            {
                return true;
            }

            // Each history takes its shipment's DateModified and records the shipment Id as OldId
            // before it becomes a return record.
            shipmentsWithStack.ForEach(x =>
            {
                var processedHistories = x.Histories.Cast<ShipmentStatusHistory>().ToList();
                processedHistories.ForEach(p => p.DateModified = x.DateModified);
                processedHistories.ForEach(p => p.OldId = x.Id);
                histories.AddRange(processedHistories);
            });
            var now = System.DateTime.Now;

            // A history with DateModified becomes a return keyed by its generic entity's Id, with
            // the history Id as StatusId, and one without DateModified gives a null entry.
            var removedFromQueue = histories.ToList()
                .Select(x =>
                {
                    if (x.DateModified.HasValue)
                        return new ShipmentSmcReturn { Id = x.TheGenericEntity.Id, DateModified = x.DateModified.Value, MaxStatusDate = DateTime.Now, StatusId = x.Id };
                    return null;
                }).ToList();


            // Shipments that have no history still report back when both DateModified and ClientId
            // are set, keyed by ClientId and stamped with the single now taken above.
            if (shipmentsWithStack.Exists(x => x.Histories.Count == 0 && x.DateModified.HasValue && x.ClientId.HasValue))
            {
                var returnsOfShipmentsWithoutHistories = shipmentsWithStack.Where(x =>
                    x.Histories.Count == 0 && x.DateModified.HasValue && x.ClientId.HasValue).Select(
                    x =>
                    new ShipmentSmcReturn
                        {
                            Id = x.ClientId.Value,
                            DateModified = x.DateModified.Value,
                            MaxStatusDate = now
                        }).ToList();

                removedFromQueue.AddRange(returnsOfShipmentsWithoutHistories);
            }

            // The result of queuing the returns is the result of post-processing.
            return messageProcessor.Enqueue(removedFromQueue, false, false);
        }
    }
}
