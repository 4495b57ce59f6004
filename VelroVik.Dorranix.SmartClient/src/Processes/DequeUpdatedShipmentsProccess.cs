/*
 * Runs DequeTopNewStatusesCommand with a batch size and a virtual-installation flag through the
 * base ExecuteCommand, and returns the status history list it produces.
 */
using VelroVik.Framework.Business;
using VelroVik.Dorranix.SmartClient.Commands;
using ValnoNia.Domain;
using System.Collections.Generic;


namespace VelroVik.Dorranix.SmartClient.Processes
{
    public class DequeUpdatedShipmentsProccess : CrudProcess<Shipment>
    {
        public IList<ShipmentStatusHistory> DequeTopNewStatuses(int maxBatchSize, bool hasVirtual)
        {
            return base.ExecuteCommand<DequeTopNewStatusesCommand>(new DequeTopNewStatusesCommand(maxBatchSize, hasVirtual)).Result;

        }
    }
}
