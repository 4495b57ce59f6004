/*
 * One package's carrier status event, holding carrier and universal status codes, a delivery flag,
 * an event time and a processing state. It links to both its shipment-level status and its
 * status-details entry.
 */
using System;

namespace ValnoNia.Domain.StatusesConsolidation 
{
    public class PackageConsolidableStatus : GenericEntity
    {
        public virtual string PackageNumber { get; set; }
        public virtual int? PackageId { get; set; }
        public virtual int ConceptCarrierId { get; set; }
        public virtual int CarrierStatusCode { get; set; }
        public virtual string CarrierStatusName { get; set; }
        public virtual int UniversalStatusCode { get; set; }
        public virtual bool IsDeliveryStatus { get; set; }
        public virtual DateTime? EventTimestamp { get; set; }
        /// <summary>
        /// A plain int with no enum in this code, so no meaning is fixed here for its values.
        /// </summary>
        public virtual int InternalProcessingStatus {get; set; }
        public virtual ShipmentConsolidableStatus TheShipmentConsolidableStatus { get; set; }
        public virtual ShipmentConsolidableStatusDetails TheShipmentConsolidableStatusDetails { get; set; }
    }
}
