/*
 * Serializable group of shipment ids for one installation and carrier concept; ShipmentIds stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValnoNia.Domain.StatusesConsolidation
{
    [Serializable]
    public class ConsolidationPackForShipmentData : GenericEntity
    {
        public int InstallationId { get; set; }
        public int ConceptCarrierId { get; set; }

        [XmlArrayItem(typeof(int))]
        public List<int> ShipmentIds { get; set; }
    }
}
