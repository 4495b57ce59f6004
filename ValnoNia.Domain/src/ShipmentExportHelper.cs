/*
 * Carries only a shipment Id, with no other data or behaviour.
 */
namespace ValnoNia.Domain
{
    public class ShipmentExportHelper
    {
        public int ShipmentId { get; set; }
    }
}
