/*
 * Sends shipment status changes: it dequeues a batch of status history records, converts each
 * timestamp to the local time of the record's actor, and packs them into one package or one per
 * virtual installation key. After a send it queues return records for every sent status and, for
 * statuses listed in the client configuration, a second set keyed by the shipment's client. It
 * passes false to the base, so it never sends configuration.
 */
using VelroVik.Dorranix.SmartClient.Business;
using VelroVik.Dorranix.SmartClient.Configuration;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace VelroVik.Dorranix.SmartClient
{
    public class SatusUpdateSender : BaseSender
    {
        /// <summary>
        /// Read once from the executable's SmartClientConfiguration section; its status list
        /// filters the client return records.
        /// </summary>
        private readonly ClientConfig _clientConfig;

        public SatusUpdateSender() : base(false)
        {
            packageType = Ca.TransactionData.PackageType.VSTA;
            var configurationSection =
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                    .GetSection("SmartClientConfiguration") as ClientConfigSection;

            _clientConfig = configurationSection.Config;

        }

        protected override bool PreProcessPackage(bool hasVirtual = false)
        {
            var data = messageProcessor.DequeueNewStatuses(batchSize, statusId, hasVirtual);

            // No records means nothing to send; returning false ends the upload cycle before any
            // web call.
            if (data == null || data.Count == 0) return false;
            // Records without a virtual key share the empty key, which FormatTransactionPackage
            // sends under the current installation; keys V1, V1 and none give two groups.
            Func<ShipmentStatusHistory, string> groupfunc = x => !string.IsNullOrEmpty(x.VirtualInstallationKey) ?
                x.VirtualInstallationKey : string.Empty;

            var actorIds =
                data.Cast<ShipmentStatusHistory>().Select(y => y.ActorClientId).Distinct().ToList();
            
            // Time zones are looked up once for all distinct actors in the batch.
            var actorTimeZones = messageProcessor.GetTimeZonesByActors(actorIds);

            // Drops cached time zone data so current zone settings are used in the conversion
            // below.
            TimeZoneInfo.ClearCachedData();

            // Entities are changed in place, so the packages built next carry the converted times.
            UpdateStatusHistoryDateToLocal(actorTimeZones, data.Cast<ShipmentStatusHistory>().ToList());

            Dictionary<string, List<GenericEntity>> virtualProcessed = new Dictionary<string, List<GenericEntity>>();
            if (hasVirtual)
            {
                data.Cast<ShipmentStatusHistory>().ToList().GroupBy(groupfunc).ToList().ForEach(x =>
                {
                    virtualProcessed.Add(x.Key, x.Cast<GenericEntity>().ToList());
                });
            }
            if (!hasVirtual)
            {
                FormatTransactionPackage(data);
            }
            else
            {
                FormatTransactionPackage(virtualProcessed);
            }

            // Added after formatting so PostProcessPackage sees every dequeued record in either
            // mode.
            EntitiesToPreprocess.AddRange(data);
            return true;
        }

        /// <summary>
        /// The first enqueue covers every sent record; the second goes only to clients whose status
        /// type is listed in the configuration. Both must succeed.
        /// </summary>
        public override bool PostProcessPackage()
        {
            // Id comes from the wrapped entity, StatusId from OldId, and a missing DateModified
            // becomes the current time.
            var shipmentsSmcReturn =
                    EntitiesToPreprocess.Cast<ShipmentStatusHistory>()
                        .ToList()
                        .Select(x => new ShipmentSmcReturn
                        { Id = x.TheGenericEntity.Id, DateModified = x.DateModified ?? DateTime.Now, MaxStatusDate = DateTime.Now, StatusId = x.OldId })
                        .ToList();

            // A shipment with no client id yields Id 0.
            var shipmentsSmcReturnForClient =
                    EntitiesToPreprocess.Cast<ShipmentStatusHistory>()
                        .ToList().
                        Where(x => _clientConfig.GetStatuses.Contains(x.TypeofShipmentStatus.Id))
                        .Select(x => new ShipmentSmcReturn
                        {
                            Id = (x.TheGenericEntity as Shipment).ClientId ?? 0,
                            MaxStatusDate = DateTime.Now,
                            DateModified = DateTime.Now,
                        })
                        .ToList();

            bool success = messageProcessor.Enqueue(shipmentsSmcReturn, false, false);

            if (shipmentsSmcReturnForClient.Count > 0)
            {
                // The &= operator does not short-circuit, so this enqueue runs even when the first
                // one failed.
                success &= messageProcessor.Enqueue(shipmentsSmcReturnForClient, false, true);
            }

            return success;
        }

        /// <summary>
        /// Falls back to the machine's zone when an actor has no entry or a blank id. The offset is
        /// taken from the Timestamp after conversion. An exception leaves that record partly or
        /// wholly unconverted and the loop moves on.
        /// </summary>
        private void UpdateStatusHistoryDateToLocal(List<ValnoNia.Domain.Dto.ActorTimeZone> actorTimeZones, List<ShipmentStatusHistory> input)
        {
            foreach (var shipmentEvent in input)
            {
                try
                {
                    var timeZone = actorTimeZones.FirstOrDefault(x => x.ActorClientId == shipmentEvent.ActorClientId);

                    var timeZoneId = timeZone == null || string.IsNullOrWhiteSpace(timeZone.TimeZoneId)
                        ? TimeZoneInfo.Local.Id
                        : timeZone.TimeZoneId;

                    shipmentEvent.Timestamp = VelroVik.Dorranix.SmartClient.Helpers.TimeZoneConverter.ConvertToActorLocal(shipmentEvent.Timestamp, timeZoneId);
                    shipmentEvent.OffsetInMinutes = VelroVik.Dorranix.SmartClient.Helpers.TimeZoneConverter.GetOffsetFromUtc(shipmentEvent.Timestamp, timeZoneId);
                }
                catch
                {
                    //Invalid time zoneID throwing exception
                }
            }
        }
    }
}
