/*
 * Holds the list of transaction entities that is serialized into BinaryTransactionPackage.Detail
 * and read back by GetDetailObject. It is marked serializable for the binary formatter. Its
 * XmlArrayItem list declares which GenericEntity subtypes the XML serializer accepts in
 * Transactions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ValnoNia.Domain;

namespace VelroVik.Dorranix.Ca.TransactionData
{
	[Serializable()]
	public class BinaryTransactionPackageDetail
	{
		private List<GenericEntity> transactions;

		/// <summary>
		/// Starts with an empty list, so a new detail serializes as zero transactions instead of
		/// null.
		/// </summary>
		public BinaryTransactionPackageDetail()
		{
			transactions = new List<GenericEntity>();
		}

        /// <summary>
        /// XmlSerializer only accepts list items whose runtime type is listed here, and it writes
        /// each listed type under its own element name. Adding a new entity to Transactions
        /// therefore needs a matching attribute, otherwise XML serialization throws
        /// InvalidOperationException. Binary serialization does not read these attributes.
        /// </summary>
        [XmlArrayItem(typeof(Actor))]
        [XmlArrayItem(typeof(Address))]
        [XmlArrayItem(typeof(AddressType))]
        [XmlArrayItem(typeof(Amount))]
        [XmlArrayItem(typeof(AmountType))]
        [XmlArrayItem(typeof(CarriagePayer))]
        [XmlArrayItem(typeof(Carrier))]
        [XmlArrayItem(typeof(ConnectedChildShipment))]
        [XmlArrayItem(typeof(ConnectedParentShipment))]
        [XmlArrayItem(typeof(Country))]
        [XmlArrayItem(typeof(Currency))]
        [XmlArrayItem(typeof(DangerousGoods))]
        [XmlArrayItem(typeof(Dictionary))]
        [XmlArrayItem(typeof(Installation))]
        [XmlArrayItem(typeof(Language))]
        [XmlArrayItem(typeof(Location))]
        [XmlArrayItem(typeof(MeasurementHistory))]
        [XmlArrayItem(typeof(MeasurementType))]
        [XmlArrayItem(typeof(OrderLine))]
        [XmlArrayItem(typeof(Package))]
        [XmlArrayItem(typeof(Product))]
        [XmlArrayItem(typeof(Reference))]
        [XmlArrayItem(typeof(ReferenceType))]
        [XmlArrayItem(typeof(Shipment))]
        [XmlArrayItem(typeof(ShipmentConnection))]
        [XmlArrayItem(typeof(ShipmentConnectionType))]
        [XmlArrayItem(typeof(ShipmentGenericEntity))]
        [XmlArrayItem(typeof(ShipmentStatusHistory))]
        [XmlArrayItem(typeof(ShipmentStatusType))]
        [XmlArrayItem(typeof(ShipmentType))]
        [XmlArrayItem(typeof(StatusHistoryType))]
        [XmlArrayItem(typeof(Subcarrier))]
        [XmlArrayItem(typeof(TrackAndTraceHistory))]
        [XmlArrayItem(typeof(TrackAndTraceKindMapping))]
        [XmlArrayItem(typeof(TrackAndTraceType))]
        [XmlArrayItem(typeof(TranslatableItem))]
        [XmlArrayItem(typeof(PortalDataDto))]
        [XmlArrayItem(typeof(MobileData))]
        [XmlArrayItem(typeof(SlenderShipmentToday))]
        [XmlArrayItem(typeof(PackageHeader))]
        [XmlArrayItem(typeof(EventExportDto))]
        [XmlArrayItem(typeof(BarcodeReferencesDto))]
        [XmlArrayItem(typeof(VirtualInstallation))]
        [XmlArrayItem(typeof(VirtualLocation))]

		public List<GenericEntity> Transactions
		{
			get
			{
				return transactions;
			}
			// Accepts null, and a detail deserialized after a null list was serialized comes back
			// with Transactions null.
			set
			{
                transactions = value;
			}
		}
	}
}
