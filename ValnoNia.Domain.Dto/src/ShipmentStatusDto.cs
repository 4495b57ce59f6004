/*
 * Holds one status history record for a shipment, with ids, type codes, timestamps and user; the
 * timestamps and Esid are nullable.
 */
using System;

namespace ValnoNia.Domain.Dto
{
    public class ShipmentStatusDto
    {
        public ShipmentStatusDto()
        {

        }

        /// <summary>
        /// These members are virtual, so a subclass may override them; ActorClientId is not
        /// virtual.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual DateTime? Timestamp { get; set; }
        public virtual int TypeofStatusHistory { get; set; }
        public virtual int TheGenericEntity { get; set; }
        public virtual DateTime? DateModified { get; set; }
        public virtual string User { get; set; }
        public virtual int TypeofShipmentStatus { get; set; }
        public virtual string VirtualInstallationID { get; set; }
        public virtual long? Esid { get; set; }
        public int ActorClientId { get; set; }
    }
}
