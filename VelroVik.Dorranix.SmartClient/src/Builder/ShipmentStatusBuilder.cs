/*
 * Maps a flat shipment status DTO onto a ShipmentStatusHistory domain object. The status type and
 * the shipment come in as bare ids, so they are replaced with stub entities that carry only those
 * identifiers.
 */
using System.Data.SqlClient;
using Velrovik.Dorranix.ObjectBuilder.Abstract;
using ValnoNia.Domain.Dto;
using ValnoNia.Domain;

namespace VelroVik.Dorranix.SmartClient.Builder
{
    public class ShipmentStatusBuilder : ObjectBuilder<ShipmentStatusDto, ShipmentStatusHistory>
    {
        public override ShipmentStatusHistory BuildInstance(ShipmentStatusDto sourceObject)
        {
            ShipmentStatusHistory status = new ShipmentStatusHistory();
            status.Id = sourceObject.Id;
            status.Timestamp = sourceObject.Timestamp;
            status.DateModified = sourceObject.DateModified;
            status.TypeofShipmentStatus = new ShipmentStatusType() { Id = sourceObject.TypeofShipmentStatus };
            // The stub shipment takes both its Id and its ClientId from the same source field, and
            // its EsUid from Esid. No other shipment data is loaded.
            status.TheGenericEntity = new Shipment() { Id = sourceObject.TheGenericEntity, ClientId = sourceObject.TheGenericEntity, EsUid = sourceObject.Esid };
            status.VirtualInstallationKey = sourceObject.VirtualInstallationID;
            status.ActorClientId = sourceObject.ActorClientId;
            return status;
        }
    }
}
