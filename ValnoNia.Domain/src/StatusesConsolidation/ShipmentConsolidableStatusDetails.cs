/*
 * Consolidation state keyed by a universal status code, holding the consolidated XML name and
 * content, a countdown window, a wait in hours and a warning flag, along with a back-reference to
 * its shipment and its package events.
 */
using System;
using System.Collections.Generic;

namespace ValnoNia.Domain.StatusesConsolidation
{
    public class ShipmentConsolidableStatusDetails : GenericEntity
    {
        public virtual int UniversalStatusCode { get; set; }
        public virtual bool IsSubmittedStatus { get; set; }
        public virtual DateTime? MostRecentEventTimestamp { get; set; }
        public virtual string ConsolidatedXMLFileName { get; set; }
        public virtual string ConsolidatedXMLData { get; set; }
        public virtual int InternalProcessingStatus {get; set;}
        /// <summary>
        /// Non-nullable, so unset values are DateTime.MinValue; this class does not derive End from
        /// Start and HoursToWaitForConsolidation.
        /// </summary>
        public virtual DateTime ConsolidationCountdownStart { get; set; }
        public virtual DateTime ConsolidationCountdownEnd { get; set; }
        public virtual int HoursToWaitForConsolidation { get; set; }
        public virtual bool WarnIfConsolidationNotCompleteInTime { get; set; }
        public virtual ShipmentConsolidableStatus TheShipmentConsolidableStatus { get; set; }
        public virtual IList<PackageConsolidableStatus> PackageConsolidableStatusList { get; set; }
    }
}
