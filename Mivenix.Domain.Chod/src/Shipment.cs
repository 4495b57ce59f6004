/*
 * Holds one shipment as a mutable record that can be written as XML or binary. Its members are
 * plain get/set properties, references to a product, kind and actor, dimension and weight figures,
 * and lists of order lines, addresses, amounts, services, references and messages. The constructor
 * creates every list and sets a few strings so callers can use them at once. Three totals are
 * computed on every read by walking OrderLines, so they follow whatever lines are present at that
 * moment, and assigning to any of them throws.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;

namespace Mivenix.Domain.Chod {
	#region Shipment
	/// <summary>
	/// Serializable lets the runtime formatter copy the fields, and XmlRoot sets the element name
	/// and namespace used when a Shipment is the root of an XML document.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName = "Shipment", Namespace = "http://example.com/schemas/SiteServer")]
	public class Shipment {
		#region Member Variables
		private string m_AWB;
		private string m_InstallationKey;

		private string m_Barcode_1;
		private string m_Barcode_2;
		/// <summary>
		/// Nullable bool has three states, and null means the flag was never set.
		/// </summary>
		private bool? m_ExistsRef;
        private string m_SenderCustNoCarrier;
        private string m_EdiIdentPostenNorge;
		private string m_SenderAccountNumber;
		private string m_RefOrderNumber;
		private string m_Operator;
		private DateTime? m_PickupDate;
		private DateTime? m_LabelPrintDate;
		private DateTime? m_TransmitDate;
		private DateTime? m_ExpireDate;
		private DateTime? m_ImportDate;
		private DateTime? m_SubmitDate;
		private bool? m_ExistsDng;
		private Product m_TheProduct;
		private ShipmentKind m_TypeofShipment;
		private Actor m_ItsActor;
		/// <summary>
		/// The suffixes on these names (MM, G, MM3) are the only hint of units, and nothing in this
		/// class converts or checks them.
		/// </summary>
		private int? m_heightMM;
		private int? m_lengthMM;
		private int? m_widthMM;
		private int? m_volumeWeightG;
		private int? m_carrierWeightG;
		private int? m_carrierHeightMM;
		private int? m_carrierLengthMM;
		private int? m_carrierWidthMM;
		private long? m_carrierVolumeMM3;
		private int? m_carrierVolumeWeightG;
		private int? m_ClientId;
		private Guid? m_globalUniqueId;
		private DateTime? m_UploadTime;
		private int? m_PackageCount;
		private int? m_shiInstallationId;
		/// <summary>
		/// Unlike the other nullable ids, this one is given 0 in the constructor.
		/// </summary>
		private long? m_chodID;

		/// <summary>
		/// The constructor creates these lists, but their setters accept any value, including null.
		/// </summary>
		private List<OrderLine> m_OrderLines;
		private List<Address> m_Addresses;
		private List<Amount> m_Amounts;
		private List<Service> m_Services;
		private List<Reference> m_References;
		private List<ShipmentMessage> m_Messages;

		/// <summary>
		/// This field is exposed as CustomCarrierServerId, and with no XmlElement attribute the XML
		/// element takes the property's name, not the field's.
		/// </summary>
		private int? customCarrierId;

		private string carrierName;
		private string shipmentPayer;

		/// <summary>
		/// Default ctor.
		/// </summary>
		public Shipment() {
			// AWB and both barcodes start as empty strings while the other strings start null, so
			// an unset AWB serializes as an empty element rather than a nil one.
			m_AWB = string.Empty;
			m_Barcode_1 = string.Empty;
			m_Barcode_2 = string.Empty;
			// Every list starts empty so the totals below and any caller can loop over it without
			// a null check.
			m_OrderLines = new List<OrderLine>();
			m_Addresses = new List<Address>();
			m_Amounts = new List<Amount>();
			m_Services = new List<Service>();
			m_References = new List<Reference>();
			m_Messages = new List<ShipmentMessage>();
			// Zero is the initial id, so ChodID.HasValue is already true on a new instance.
			m_chodID = 0L;
		}
		#endregion
		
		///<summary>
		///Gets/Sets the Id of the Custom Carrier
		///</summary>
		public int? CustomCarrierServerId {
			get {
				return customCarrierId;
			}
			set {
				customCarrierId = value;
			}
		}

        ///<summary>
        ///Gets/Sets the Carrier Name
        ///</summary>
        public string CarrierName {
            get { return carrierName; }
            set { carrierName = value; }
        }

		//A unique id for each installation (computer)
		public string InstallationKey
		{
			get { return m_InstallationKey; }
			set { m_InstallationKey = value; }
		}

		#region Simple Property Members
        /// <summary>
        /// IsNullable makes XmlSerializer write a null value as an element marked xsi:nil instead
        /// of leaving it out, so a reader can tell an explicit null from a missing element.
        /// </summary>
        [XmlElement(IsNullable = true)]
		public virtual string SenderCustNoCarrier {
			get {
				return m_SenderCustNoCarrier;
			}
			set {
				m_SenderCustNoCarrier = value;
			}
		}

        [XmlElement(IsNullable = true)]
        public virtual string EdiIdentPostenNorge {
            get {
                return m_EdiIdentPostenNorge;
            }
            set {
                m_EdiIdentPostenNorge = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public virtual string SenderAccountNumber {
			get {
				return m_SenderAccountNumber;
			}
			set {
				m_SenderAccountNumber = value;
			}
		}

		/// <summary>
		/// The count is stored as given and is not checked against OrderLines.Count.
		/// </summary>
		[XmlElement(IsNullable = true)]
		public virtual int? PackageCount {
			get {
				return m_PackageCount;
			}
			set {
				m_PackageCount = value;
			}
		}

        /// <summary>
        /// This auto-property has no backing field in the member list and starts null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public virtual int? CarrierConcept { get; set; }

		public virtual long? ChodID {
			get {
				return m_chodID;
			}
			set {
				m_chodID = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual int? ShiInstallationId {
			get {
				return m_shiInstallationId;
			}
			set {
				m_shiInstallationId = value;
			}
		}

		public virtual int? ClientId {
			get {
				return m_ClientId;
			}
			set {
				m_ClientId = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual DateTime? UploadTime {
			get {
				return m_UploadTime;
			}
			set {
				m_UploadTime = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual string AWB {
			get {
				return m_AWB;
			}
			set {
				m_AWB = value;
			}
		}
		
		public virtual string Barcode_1 {
			get {
				return m_Barcode_1;
			}
			set {
				m_Barcode_1 = value;
			}
		}

		public virtual string Barcode_2 {
			get {
				return m_Barcode_2;
			}
			set {
				m_Barcode_2 = value;
			}
		}

		/// <summary>
		/// This flag starts null, and null is distinct from false.
		/// </summary>
		public virtual bool? ExistsRef {
			get {
				return m_ExistsRef;
			}
			set {
				m_ExistsRef = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual string RefOrderNumber {
			get {
				return m_RefOrderNumber;
			}
			set {
				m_RefOrderNumber = value;
			}
		}

		public virtual string Operator {
			get {
				return m_Operator;
			}
			set {
				m_Operator = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual DateTime? PickupDate {
			get {
				return m_PickupDate;
			}
			set {
				m_PickupDate = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual DateTime? LabelPrintDate {
			get {
				return m_LabelPrintDate;
			}
			set {
				m_LabelPrintDate = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual DateTime? TransmitDate {
			get {
				return m_TransmitDate;
			}
			set {
				m_TransmitDate = value;
			}
		}

		public virtual DateTime? ExpireDate {
			get {
				return m_ExpireDate;
			}
			set {
				m_ExpireDate = value;
			}
		}

		[XmlElement(IsNullable = true)]
		public virtual DateTime? ImportDate {
			get {
				return m_ImportDate;
			}
			set {
				m_ImportDate = value;
			}
		}

        [XmlElement(IsNullable = true)]
        public virtual DateTime? SubmitDate {
			get {
				return m_SubmitDate;
			}
			set {
				m_SubmitDate = value;
			}
		}

		/// <summary>Payer of the shipment.</summary>
        [XmlElement(IsNullable = true)]
        public virtual string ShipmentPayer {
			get {
				return shipmentPayer;
			}
			set {
				shipmentPayer = value;
			}
		}

		public virtual bool? ExistsDng {
			get {
				return m_ExistsDng;
			}
			set {
				m_ExistsDng = value;
			}
		}

		#endregion

		#region Reference Property Members
		/// <summary>
		/// The setter stores the given reference without copying, so later changes to that object
		/// show through this shipment.
		/// </summary>
		public virtual Product TheProduct {
			get { 
				return m_TheProduct; 
			}
			set { 
				m_TheProduct = value; 
			}
		}

		public virtual ShipmentKind TypeofShipment {
			get { 
				return m_TypeofShipment; 
			}
			set { 
				m_TypeofShipment = value; 
			}
		}

        public virtual Actor ItsActor {
			get { 
				return m_ItsActor; 
			}
			set { 
				m_ItsActor = value; 
			}
		}

		/// <summary>
		/// These dimensions and the Carrier-prefixed ones below are independent values, and nothing
		/// here derives one set from the other.
		/// </summary>
		public virtual int? HeightMM {
			get {
				return m_heightMM;
			}
			set {
				m_heightMM = value;
			}
		}

		public virtual int? LengthMM {
			get {
				return m_lengthMM;
			}
			set {
				m_lengthMM = value;
			}
		}

		public virtual int? WidthMM {
			get {
				return m_widthMM;
			}
			set {
				m_widthMM = value;
			}
		}

		public virtual int? VolumeWeightG {
			get {
				return m_volumeWeightG;
			}
			set {
				m_volumeWeightG = value;
			}
		}

		/// <summary>
		/// The carrier figures are set separately from the order lines and are never compared with
		/// TotalWeight or TotalVolume.
		/// </summary>
		public virtual int? CarrierWeightG {
			get {
				return m_carrierWeightG;
			}
			set {
				m_carrierWeightG = value;
			}
		}

		public virtual int? CarrierHeightMM {
			get {
				return m_carrierHeightMM;
			}
			set {
				m_carrierHeightMM = value;
			}
		}

		public virtual int? CarrierLengthMM {
			get {
				return m_carrierLengthMM;
			}
			set {
				m_carrierLengthMM = value;
			}
		}

		public virtual int? CarrierWidthMM {
			get {
				return m_carrierWidthMM;
			}
			set {
				m_carrierWidthMM = value;
			}
		}

		public virtual long? CarrierVolumeMM3 {
			get {
				return m_carrierVolumeMM3;
			}
			set {
				m_carrierVolumeMM3 = value;
			}
		}

		public virtual int? CarrierVolumeWeightG {
			get {
				return m_carrierVolumeWeightG;
			}
			set {
				m_carrierVolumeWeightG = value;
			}
		}

		/// <summary>
		/// The constructor does not generate a Guid, so this stays null until assigned.
		/// </summary>
		public virtual Guid? GlobalUniqueId {
			get {
				return m_globalUniqueId;
			}
			set {
				m_globalUniqueId = value;
			}
		}
		#endregion

		#region Collection Members
		/// <summary>
		/// The getter returns the stored list itself, so adding lines to it changes this shipment
		/// and its totals immediately.
		/// </summary>
		public virtual List<OrderLine> OrderLines {
			get { 
				return m_OrderLines; 
			}
			set { 
				m_OrderLines = value; 
			}
		}

		public virtual List<Address> Addresses {
			get { 
				return m_Addresses; 
			}
			set { 
				m_Addresses = value; 
			}
		}

		public virtual List<Amount> Amounts {
			get { 
				return m_Amounts; 
			}
			set { 
				m_Amounts = value; 
			}
		}

		public virtual List<Reference> References {
			get { 
				return m_References; 
			}
			set { 
				m_References = value; 
			}
		}		

		public virtual List<ShipmentMessage> Messages {
			get { 
				return m_Messages; 
			}
			set { 
				m_Messages = value; 
			}
		}

		public virtual List<Service> Services {
			get { 
				return m_Services; 
			}
			set { 
				m_Services = value; 
			}
		}
		#endregion

		#region Sort Member Variables
		#region TotalVolume
		[XmlElement(IsNullable = true)]
		public virtual long? TotalVolume {
            get {
                // Temp stays null until a line with a value is found, so an empty list, or one
                // where no line has a volume, yields null rather than 0.
                long? Temp = null;

                // Lines without a volume are skipped rather than counted as zero, so volumes 2000,
                // null and 500 give 2500, and the long sum holds totals beyond int range.
                foreach (OrderLine Line in OrderLines)
                    if (Line.LineVolumeMM3.HasValue)
                        Temp = (Temp.HasValue ? Temp.Value : 0) + Line.LineVolumeMM3.Value;

                return Temp;
            }
            set {
                // The setter exists because XmlSerializer writes only properties with a public get
                // and set, and any assignment, including reading this element back, throws.
                throw new NotSupportedException("");
            }
        }
        #endregion		
				
		#region TotalWeight member variables and properties
        [XmlElement(IsNullable = true)]
        public virtual int? TotalWeight
        {
            get
            {
                // This follows the TotalVolume pattern but sums LineWeightG as an int, so weights
                // 1200 and 800 give 2000, and no weighted line gives null.
                int? Temp = null;

                foreach (OrderLine Line in OrderLines)
                    if (Line.LineWeightG.HasValue)
                        Temp = (Temp.HasValue ? Temp.Value : 0) + Line.LineWeightG.Value;

                return Temp;
            }
            set {
                // Assignment is rejected here as it is for TotalVolume.
                throw new NotSupportedException("");
            }
        }
        #endregion	
		
		#region TotalLoadMeters member variables and properties
        [XmlElement(IsNullable = true)]
        public virtual int? TotalLoadMeters
        {
            get
            {
                // This sums LoadMeterMM exactly as stored, whatever the property name suggests,
                // and returns null when no line has a value.
                int? Temp = null;

                foreach (OrderLine Line in OrderLines)
                    if (Line.LoadMeterMM.HasValue)
                        Temp = (Temp.HasValue ? Temp.Value : 0) + Line.LoadMeterMM.Value;

                return Temp;
            }
            set {
                // Assignment is rejected here as it is for the other totals.
                throw new NotSupportedException("");
            }
        }
        #endregion	
		#endregion
	}
	#endregion
}
