/*
 * Shipment-level header for status consolidation, holding identifiers, installation and carrier
 * concept, a package count and a list of details entries; the list stays null until assigned.
 */
using System.Collections.Generic;

namespace ValnoNia.Domain.StatusesConsolidation
{
    public class ShipmentConsolidableStatus : GenericEntity
    {
        public virtual string ShipmentNumber { get; set; }
        public virtual string OrderNumbers { get; set; }
        public virtual string ProjectName { get; set; }
        public virtual int ShipmentId { get; set; }
        public virtual int InstallationId { get; set; }
        public virtual int ConceptCarrierId { get; set; }
        /// <summary>
        /// A stored value; nothing in this class computes it from a list.
        /// </summary>
        public virtual int PackagesCount { get; set; }        
        public virtual IList <ShipmentConsolidableStatusDetails> ShipmentConsolidableStatusDetailsList { get; set; }
    }
}
