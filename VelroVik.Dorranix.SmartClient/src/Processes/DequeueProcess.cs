/*
 * Runs DequeueCommand with the given batch size through the base ExecuteCommand and returns the
 * shipments it yields.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using System.Collections.Generic;
    using ValnoNia.Domain;
    using VelroVik.Framework.Business;
    using NHibernate;
    using VelroVik.Dorranix.SmartClient.Commands;

    public class DequeueProcess : CrudProcess<Shipment>
    {
        public IList<Shipment> DequeShipments(int maxBatchSize)
        {
            return base.ExecuteCommand<DequeueCommand>(new DequeueCommand(maxBatchSize)).Result;

        }
    }
}
