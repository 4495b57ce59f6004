/*
 * Prepares shipments for a transaction package and serializes packages. PreprocessingUtils
 * collects shipments on a stack. Each added shipment gets a typed copy of its sender address,
 * Enqueue also converts its dates to the actor's time zone, and its children are pushed right
 * after it. ActorTimeZoneList has to be set before Enqueue is called. Result hands back the
 * stack's contents, and the static methods turn a list into a BinaryFormatter stream compressed
 * with the configured mode and level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using VelroVik.Framework.Compression;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClient.Helpers;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using Address = ValnoNia.Domain.Address;
using AddressType = ValnoNia.Domain.AddressType;

namespace VelroVik.Dorranix.SmartClient
{
    public class PreprocessingUtils
    {
        /// <summary>
        /// Being a stack, later pushes come out first: pushing A and then its child B makes Result
        /// return B, A.
        /// </summary>
        readonly Stack<Shipment> shipments = new Stack<Shipment>();

        public PreprocessingUtils()
        {
        }

        /// <summary>
        /// Entries are looked up by ActorClientId, and an actor with no entry or a blank TimeZoneId
        /// falls back to the local zone.
        /// </summary>
        public List<ActorTimeZone> ActorTimeZoneList { get; set; }

        public void Enqueue(Shipment shipment)
        {
            AddSenderAddressInList(shipment);

            ConvertDatesToActorTimezone(shipment);

            // A shipment whose ClientId already occurs is not pushed again, and neither are its
            // children.
            if (!IsInList(shipment))
            {
                shipments.Push(shipment);

                // Children receive only the sender-address copy and are pushed without a ClientId
                // check.
                foreach (ConnectedChildShipment connectedChildShipment in shipment.Children)
                {
                    AddSenderAddressInList(connectedChildShipment.ChildShipment);
                    shipments.Push(connectedChildShipment.ChildShipment);
                }
            }
        }
       

   // ReSharper disable once InconsistentNaming
        public void EnqueueCompletion(Shipment shipment)
        {
            // Unlike Enqueue, this path converts no dates.
            AddSenderAddressInList(shipment);
            if (!IsInList(shipment))
            {
                shipments.Push(shipment);

                // With exactly one parent, the parent's ClientId is kept as CompletionParentId,
                // and with zero or several parents it stays unchanged.
                if (shipment.Parent.Count==1)
                {
                    shipment.CompletionParentId = (shipment.Parent[0] as ConnectedParentShipment).ParentShipment.ClientId;
                }

                foreach (ConnectedChildShipment connectedChildShipment in shipment.Children)
                {
                    AddSenderAddressInList(connectedChildShipment.ChildShipment);
                    shipments.Push(connectedChildShipment.ChildShipment);
                }
                // The parent list is emptied only when the shipment was pushed.
                shipment.Parent = new ArrayList();
            }
        }

        public List<Shipment> Result()
        {
            return MakeGenericList();
        }

        List<Shipment> MakeGenericList()
        {
            // ToArray on a stack lists items from the most to the least recently pushed.
            return new List<Shipment>(shipments.ToArray());
        }

        bool IsInList(Shipment shipment)
        {
            // Each check copies the whole stack, so its cost grows with the number of shipments
            // already added.
            return MakeGenericList().Exists(shipmentIteration => shipment.ClientId == shipmentIteration.ClientId);
        }

        void AddSenderAddressInList(Shipment shipment)
        {
            // A shipment without a sender address gets no copy.
            if (shipment.SenderAddress == null)
            {
                return;
            }

            Address newAddress = shipment.SenderAddress.Clone() as Address;
            newAddress.TheShipment = shipment;
            // The clone gets Id 0, type Id 2 and a reference to this shipment, then joins the
            // shipment's Addresses alongside the original sender address.
            newAddress.Id = 0;
            newAddress.TypeofAddress = new AddressType {Id=2};
            shipment.Addresses.Add(newAddress);
        }

        void ConvertDatesToActorTimezone(Shipment shipment)
        {
            try
            {
                // Stacked shipments take the actor from their stack, and the others use their own
                // actor's ActorClientId.
                var actorId = shipment.theStack == null ? shipment.ItsActor.ActorClientId : shipment.theStack.theActor.Id;
                // If ActorTimeZoneList was never set, this lookup throws and the catch below
                // rethrows the exception.
                ActorTimeZone selectedZone = ActorTimeZoneList.FirstOrDefault(x => x.ActorClientId == actorId);

                string actorTimeZone = selectedZone == null || string.IsNullOrWhiteSpace(selectedZone.TimeZoneId)
                    ? TimeZoneInfo.Local.Id
                    : selectedZone.TimeZoneId;

                shipment.SubmitDate = TimeZoneConverter.ConvertToActorLocal(shipment.SubmitDate, actorTimeZone);
                shipment.TransmitDate = TimeZoneConverter.ConvertToActorLocal(shipment.TransmitDate, actorTimeZone);
                shipment.ExpireDate = TimeZoneConverter.ConvertToActorLocal(shipment.ExpireDate, actorTimeZone);
                shipment.ImportDate = TimeZoneConverter.ConvertToActorLocal(shipment.ImportDate, actorTimeZone);
                shipment.PickupDate = TimeZoneConverter.ConvertToActorLocal(shipment.PickupDate, actorTimeZone);

                //Offset
                shipment.OffsetInMinutes = TimeZoneConverter.GetOffsetFromUtc(shipment.SubmitDate, actorTimeZone);

                // Each history timestamp is converted first and its offset is then computed from
                // the converted value, the same order used for the shipment's SubmitDate offset.
                if (shipment.Histories!=null)
                {
                        foreach (StatusHistory statusHistory in shipment.Histories)
                        {
                            statusHistory.Timestamp = TimeZoneConverter.ConvertToActorLocal(statusHistory.Timestamp, actorTimeZone);
                            statusHistory.OffsetInMinutes = TimeZoneConverter.GetOffsetFromUtc(statusHistory.Timestamp, actorTimeZone);
                        }
                }
            }
            catch
            {
                // A shipment is not sent half converted: the batch fails and the sender logs why.
                throw;
            }
        }

    // ReSharper disable once InconsistentNaming
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static byte[] GetZippedBinaryDetailTransaction(List<Shipment> shipments)
        {
            // The Synchronized attribute on a static method locks on the type, so calls to both
            // overloads run one at a time across threads. Shipments are upcast to GenericEntity
            // for the package.
            BinaryTransactionPackageDetail package = new BinaryTransactionPackageDetail();
            package.Transactions = shipments.ConvertAll(current=>current as GenericEntity);

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();

            // Serialization finishes before ToArray, so the buffer holds the whole package.
            formatter.Serialize(stream, package);
            Compressor compressor =
                new Compressor(ConfigurationBuilder.Instance.CompressionMode, ConfigurationBuilder.Instance.CompressionLevel);

            byte[] buffer = stream.ToArray();
            return compressor.Compress(buffer);
        }

        // ReSharper disable once InconsistentNaming
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static byte[] GetZippedBinaryDetailTransaction(List<GenericEntity> entities)
        {
            // Works like the shipment overload, but the entity list is placed in the package as
            // given.
            BinaryTransactionPackageDetail package = new BinaryTransactionPackageDetail();
            package.Transactions = entities;

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();

            formatter.Serialize(stream, package);
            Compressor compressor = 
                new Compressor(ConfigurationBuilder.Instance.CompressionMode, ConfigurationBuilder.Instance.CompressionLevel);

            byte[] buffer = stream.ToArray();
            return compressor.Compress(buffer);
        }
    }
}
