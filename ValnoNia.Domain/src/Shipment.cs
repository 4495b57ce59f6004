/*
 * Holds one shipment's data: nullable scalar fields, links to single related objects, and untyped
 * lists of child entities such as order lines, addresses, amounts and messages. The constructor
 * starts most lists as empty ArrayLists and the three identifier strings as empty text. The two
 * copy methods differ in depth. LightShipment makes a shallow copy with its main lists and links
 * stripped. Clone builds a detached copy with Id 0 and copies the child items one by one, giving
 * each Id 0 and pointing it back at the copy. Clone needs the stack, the stack's actor, that
 * actor's location and the product to be set.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using ValnoNia.Domain;

namespace ValnoNia.Domain
{
	/// <summary>
	/// The Shipment class holds information about the shipment, its associations like from where it 
	/// was shipped and what orderlines it contains.
	/// </summary>
	[DebuggerDisplay( "AWB={AWB}; Id={Id};" )]
    [Serializable]
    public class Shipment : ShipmentGenericEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Shipment"/> class.
        /// </summary>
        public Shipment()
        {
            // AWB and the two barcodes start as empty strings, while every other string field
            // starts null, so a check for missing text differs between these three and the rest.
            m_AWB = string.Empty;
            m_Barcode_1 = string.Empty;
            m_Barcode_2 = string.Empty;
            // Every list starts empty but non-null. The setters can still store null, and only the
            // Packages getter turns null back into an empty list.
            m_OrderLines = new ArrayList();
            m_Addresses = new ArrayList();
            m_Amounts = new ArrayList();
            m_Parent = new ArrayList();
            m_Children = new ArrayList();
            m_ItsSendList = new ArrayList();
            m_Messages = new ArrayList();
			m_shipmentDocuments = new ArrayList();
			m_dorranixShipments = new ArrayList();
			m_Packages = new ArrayList();
            m_Services = new List<Service>();
            m_ShipmentServices = new ArrayList();
			m_aggregatedDetail = new ArrayList();
			// ChodID reads 0 rather than null on a new shipment, while the other nullable numbers
			// start null.
			m_chodID = 0;
        }
		
		#region Virtual properties
	
		/// <summary>
		/// PackageCount is a stored value of its own and is not derived from the Packages list.
		/// </summary>
		public virtual int? PackageCount
        {
            get { return m_PackageCount; }
            set { m_PackageCount = value; }
        }

		public virtual long? ChodID
        {
			get { return m_chodID; }
			set { m_chodID = value; }
        }
       
        public virtual int? ShiInstallationId
        {
            get { return m_shiInstallationId; }
            set { m_shiInstallationId = value; }
        }

        public virtual int? ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        public virtual DateTime? UploadTime
        {
            get { return m_UploadTime; }
            set { m_UploadTime = value; }
        }

        public virtual string AWB
        {
            get { return m_AWB; }
            set { m_AWB = value; }
        }

        public virtual string Barcode_1
        {
            get { return m_Barcode_1; }
            set { m_Barcode_1 = value; }
        }

        public virtual string Barcode_2
        {
            get { return m_Barcode_2; }
            set { m_Barcode_2 = value; }
        }

        public virtual bool? IsPrivateReceiver
        {
            get { return m_IsPrivateReceiver; }
            set { m_IsPrivateReceiver = value; }
        }

        public virtual int? InsuranceGroup
        {
            get { return m_InsuranceGroup; }
            set { m_InsuranceGroup = value; }
        }

        public virtual bool? HasReturnPackaging
        {
            get { return m_HasReturnPackaging; }
            set { m_HasReturnPackaging = value; }
        }

        public virtual int? LabelsCount
        {
            get { return m_LabelsCount; }
            set { m_LabelsCount = value; }
        }

        public virtual int? LabelsPrinterID
        {
            get { return m_LabelsPrinterID; }
            set { m_LabelsPrinterID = value; }
        }

        public virtual int? FreightBillsCount
        {
            get { return m_FreightBillsCount; }
            set { m_FreightBillsCount = value; }
        }

        public virtual int? FreightBillsPrinterID
        {
            get { return m_FreightBillsPrinterID; }
            set { m_FreightBillsPrinterID = value; }
        }

        public virtual string PrintInitiator
        {
            get { return m_PrintInitiator; }
            set { m_PrintInitiator = value; }
        }

        public virtual string OriginPostcode
        {
            get { return m_OriginPostcode; }
            set { m_OriginPostcode = value; }
        }

        public virtual string OriginTerminal
        {
            get { return m_OriginTerminal; }
            set { m_OriginTerminal = value; }
        }

        public virtual int? ZonesA
        {
            get { return m_ZonesA; }
            set { m_ZonesA = value; }
        }

        public virtual int? ZonesB
        {
            get { return m_ZonesB; }
            set { m_ZonesB = value; }
        }

        public virtual int? ZonesC
        {
            get { return m_ZonesC; }
            set { m_ZonesC = value; }
        }

        public virtual bool? ExistsRef
        {
            get { return m_ExistsRef; }
            set { m_ExistsRef = value; }
        }

        public virtual string SenderCustNoCarrier
        {
            get { return m_SenderCustNoCarrier; }
            set { m_SenderCustNoCarrier = value; }
        }

        public virtual string EdiIdentPostenNorge
        {
            get { return m_EdiIdentPostenNorge; }
            set { m_EdiIdentPostenNorge = value; }
        }

        public virtual string SenderAccountNumber
        {
            get { return m_SenderAccountNumber; }
            set { m_SenderAccountNumber = value; }
        }

        public virtual string RefOrderNumber
        {
            get { return m_RefOrderNumber; }
            set { m_RefOrderNumber = value; }
        }

        public virtual string Operator
        {
            get { return m_Operator; }
            set { m_Operator = value; }
        }

        public virtual DateTime? PickupDate
        {
            get { return m_PickupDate; }
            set { m_PickupDate = value; }
        }

        public virtual DateTime? LabelPrintDate
        {
            get { return m_LabelPrintDate; }
            set { m_LabelPrintDate = value; }
        }

        public virtual DateTime? TransmitDate
        {
            get { return m_TransmitDate; }
            set { m_TransmitDate = value; }
        }

        public virtual DateTime? ExpireDate
        {
            get { return m_ExpireDate; }
            set { m_ExpireDate = value; }
        }

        public virtual DateTime? ImportDate
        {
            get { return m_ImportDate; }
            set { m_ImportDate = value; }
        }

        public virtual DateTime? SubmitDate
        {
            get { return m_SubmitDate; }
            set { m_SubmitDate = value; }
        }

        public virtual bool? ExistsDng
        {
            get { return m_ExistsDng; }
            set { m_ExistsDng = value; }
        }

        public virtual string AgentNo
        {
            get { return m_AgentNo; }
            set { m_AgentNo = value; }
        }

        public virtual string PickupTerminal
        {
            get { return m_PickupTerminal; }
            set { m_PickupTerminal = value; }
        }

        public virtual LatestStatusHistory ItsLatestStatusHistory
        {
            get { return m_LatestStatusHistory; }
            set { m_LatestStatusHistory = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field, so the copy keeps the source's Id. It also shares
        /// every list it does not replace, such as Messages, ShipmentDocuments, Packages and
        /// Services, so adding to one of those on the copy changes the source as well.
        /// </summary>
        public virtual Shipment LightShipment()
        {
            Shipment ts;

            ts = (Shipment)MemberwiseClone();
            // ts.Id is still the source's Id at this point, so a source with Id 42 yields a copy
            // with Id 42 and ClientId 42.
            ts.ClientId = ts.Id;
            // These seven lists get fresh empty instances, so the copy starts with no order lines,
            // addresses, amounts, connections, references or histories.
            ts.OrderLines = new ArrayList();
            ts.Addresses = new ArrayList();
            ts.Amounts = new ArrayList();
            ts.Children = new ArrayList();
            ts.Parent = new ArrayList();
            ts.References = new ArrayList();
            ts.Histories = new ArrayList();
            // The product, stack, actor and carriage payer are cleared, while SenderAddress,
            // TypeofShipment and ItsLatestStatusHistory stay shared with the source.
            ts.TheProduct = null;
            ts.theStack = null;
            ts.ItsActor = null;
            ts.ItsCarriagePayer = null;

            return ts;
        }

        public virtual Product TheProduct
        {
            get { return m_TheProduct; }
            set { m_TheProduct = value; }
        }

        public virtual ShipmentType TypeofShipment
        {
            get { return m_TypeofShipment; }
            set { m_TypeofShipment = value; }
        }

        public virtual Actor ItsActor
        {
            get { return m_ItsActor; }
            set { m_ItsActor = value; }
        }

        public virtual CarriagePayer ItsCarriagePayer
        {
            get { return m_ItsCarriagePayer; }
            set { m_ItsCarriagePayer = value; }
        }

        /// <summary>
        /// Clone takes the actor to copy from theStack.theActor rather than from ItsActor, and then
        /// clears theStack on the copy.
        /// </summary>
        public virtual Stack theStack
        {
            get { return m_Ship_Stack; }
            set { m_Ship_Stack = value; }
        }

        public virtual SenderAddress SenderAddress
        {
            get { return m_SenderAddress; }
            set { m_SenderAddress = value; }
        }

        public virtual int? CompletionParentId
        {
            get { return m_completionParentId; }
            set { m_completionParentId = value; }
        }

        public virtual int? HeightMM
        {
            get { return m_heightMM; }
            set { m_heightMM = value; }
        }

        public virtual int? LengthMM
        {
            get { return m_lengthMM; }
            set { m_lengthMM = value; }
        }

        public virtual int? WidthMM
        {
            get { return m_widthMM; }
            set { m_widthMM = value; }
        }

        public virtual int? VolumeWeightG
        {
            get { return m_volumeWeightG; }
            set { m_volumeWeightG = value; }
        }

        public virtual int? CarrierWeightG
        {
            get { return m_carrierWeightG; }
            set { m_carrierWeightG = value; }
        }

        public virtual int? CarrierHeightMM
        {
            get { return m_carrierHeightMM; }
            set { m_carrierHeightMM = value; }
        }

		public virtual int? CarrierLengthMM
        {
			get { return m_carrierLengthMM; }
			set { m_carrierLengthMM = value; }
        }

		public virtual int? CarrierWidthMM
        {
			get { return m_carrierWidthMM; }
			set { m_carrierWidthMM = value; }
        }

		/// <summary>
		/// The carrier volume is a long while the dimensions are ints, and a long holds products an
		/// int cannot: 2000 × 2000 × 1000 mm gives 4,000,000,000 mm³, above int's limit of
		/// 2,147,483,647.
		/// </summary>
		public virtual long? CarrierVolumeMM3
        {
			get { return m_carrierVolumeMM3; }
			set { m_carrierVolumeMM3 = value; }
        }

		public virtual int? CarrierVolumeWeightG
        {
			get { return m_carrierVolumeWeightG; }
			set { m_carrierVolumeWeightG = value; }
        }

        public virtual string SenderRef
        {
            get { return m_senderRef; }
            set { m_senderRef = value; }
        }

        public virtual string ReceiverRef
        {
            get { return m_receiverRef; }
            set { m_receiverRef = value; }
        }

        public virtual string ReceiverName
        {
            get { return m_receiverName; }
            set { m_receiverName = value; }
        }

        public virtual string ErpRef
        {
            get { return m_erpRef; }
            set { m_erpRef = value; }
        }

		public virtual Guid? GlobalUniqueId
        {
			get { return m_globalUniqueId; }
			set { m_globalUniqueId = value; }
        }

        public virtual string BulkPackages
        {
            get { return m_bulkPackages; }
            set { m_bulkPackages = value; }
        }

        public virtual DateTime? DateModified
        {
            get { return m_dateModified; }
            set { m_dateModified = value; }
        }

        public virtual DateTime? DateUploaded
        {
            get { return m_dateUploaded; }
            set { m_dateUploaded = value; }
        }

        public virtual bool? DoUpload
        {
            get { return m_doUpload; }
            set { m_doUpload = value; }
        }

		public virtual IList OrderLines
        {
			get { return m_OrderLines; }
			set { m_OrderLines = value; }
        }

		public virtual IList Packages
        {
			get
			{
				// This is the only list getter that replaces null with a new empty list, so
				// Packages never returns null, even after the setter or a loader stored null.
				if (m_Packages == null)
				{
					m_Packages = new ArrayList();
				}
				return m_Packages;
			}
			set { m_Packages = value; }
        }

		public virtual IList Addresses
        {
			get { return m_Addresses; }
			set { m_Addresses = value; }
        }

		public virtual IList Messages
        {
			get { return m_Messages; }
			set { m_Messages = value; }
        }

		public virtual IList Amounts
        {
			get { return m_Amounts; }
			set { m_Amounts = value; }
        }

		public virtual IList Children
        {
			get { return m_Children; }
			set { m_Children = value; }
        }

		public virtual IList Parent
        {
			get { return m_Parent; }
			set { m_Parent = value; }
        }

		public virtual IList ItsSendList
        {
			get { return m_ItsSendList; }
			set { m_ItsSendList = value; }
        }

		public virtual IList ShipmentDocuments
        {
			get { return m_shipmentDocuments; }
			set { m_shipmentDocuments = value; }
		}

        /// <summary>
        /// XmlSerializer skips this property, so a shipment written as XML carries no Services.
        /// </summary>
        [XmlIgnore]
		public virtual IList<Service> Services
        {
			get { return m_Services; }
			set { m_Services = value; }
        }

		public virtual IList ShipmentServices
        {
			get { return m_ShipmentServices; }
			set { m_ShipmentServices = value; }
        }

		public virtual IList DorranixShipments
        {
			get { return m_dorranixShipments; }
			set { m_dorranixShipments = value; }
		}

		public virtual IList AggregatedDetails
        {
			get { return m_aggregatedDetail; }
			set { m_aggregatedDetail = value; }
        }

		public virtual string HostName { get; set; }

		public virtual string IpAddress { get; set; }

		public virtual string CarrierAccount { get; set; }

		public virtual string SearchKey 
        {
			get { return m_searchKey; }
			set { m_searchKey = value; }
        }

		public virtual long? EsUid
        {
			get { return m_esuid; }
			set { m_esuid = value; }
		}

		public virtual int? OffsetInMinutes { get; set; }

		public virtual GenericCollection GenericCollection 
        {
			get { return _genericCollection; }
			set { _genericCollection = value; }
		}

        public virtual Guid? Tag { get; set; }

        #endregion

		#region Overrides

		/// <summary>
		/// Builds the copy in steps: fresh lists first, then the actor and product, then each child
		/// list copied item by item. Throws NullReferenceException when theStack, its theActor,
		/// that actor's ItsLocation or TheProduct is null. Throws InvalidCastException when a list
		/// holds an item of a different type than its loop expects.
		/// </summary>
		public override object  Clone()
		{

			Shipment ts = (Shipment)base.Clone();
			// this.Id is the source's Id, so with source Id 42 the copy ends with ClientId 42 and,
			// after the reset below, Id 0.
			ts.ClientId = this.Id;
			// The fresh lists come first so the loops below add to the copy's own lists. If ts and
			// this shared an ArrayList, adding to it while enumerating it would throw.
			ts.OrderLines = new ArrayList();
			ts.Addresses = new ArrayList();
			ts.Amounts = new ArrayList();
			ts.Children = new ArrayList();
			ts.Parent = new ArrayList();
			ts.References = new ArrayList();
			ts.Histories = new ArrayList();
			ts.Messages = new ArrayList();
			ts.ShipmentDocuments = new ArrayList();
            ts.Services = new List<Service>();
			ts.AggregatedDetails = new ArrayList();

			// The actor is copied from the stack's actor, not from ItsActor. Its location gets an
			// empty Actors list and a LocationClientId equal to that location's Id.
			Actor tA = (Actor)ts.theStack.theActor.Clone();
			tA.ItsLocation.Actors = new ArrayList();
			tA.ItsLocation.LocationClientId = tA.ItsLocation.Id;
			ts.ItsActor = tA;
			// The stack is cleared only after its actor has been read; reversing these steps would
			// throw on the null stack.
			ts.theStack = null;

			Product tP = (Product)ts.TheProduct.Clone();
			ts.TheProduct = tP;
			// ItsSendList becomes null rather than empty, so code reading the copy must allow for
			// null here.
			ts.ItsSendList = null;
			ts.Id = 0;
			// Each loop keeps the item order and sets Id 0 and the back-reference on each clone,
			// so the copy's children point to the copy, not to the source.
			foreach (OrderLine tOL in this.OrderLines)
			{
				OrderLine ltOL = (OrderLine)tOL.Clone();
				ltOL.Id = 0;
				ltOL.ContainingShipment = ts;
				ts.OrderLines.Add(ltOL);
			}

			foreach (Address tFrom in this.Addresses)
			{
				Address ltFrom = (Address)tFrom.Clone();
				ltFrom.Id = 0;
				ltFrom.TheShipment = ts;
				ts.Addresses.Add(ltFrom);
			}

			foreach (Amount tAmount in this.Amounts)
			{
				Amount ltAmount = (Amount)tAmount.Clone();
				ltAmount.Id = 0;
				ltAmount.TheShipment = ts;
				ts.Amounts.Add(ltAmount);
			}

			// Children and Parent are null-checked, unlike the other lists. A link whose other
			// shipment has isCloned set is left out, so the copy can end up with fewer connections
			// than the source.
			if (Children != null && Children.Count > 0)
			{
				foreach (ConnectedChildShipment tChild in Children)
				{
					if (!tChild.ChildShipment.isCloned)
					{
						ConnectedChildShipment ltChild = (ConnectedChildShipment)tChild.Clone();
						ltChild.Id = 0;
						ltChild.Itself = ts;
						ts.Children.Add(ltChild);
					}
				}
			}

			if (Parent != null && Parent.Count > 0)
			{
				foreach (ConnectedParentShipment tParent in Parent)
				{
					if (!tParent.ParentShipment.isCloned)
					{
						ConnectedParentShipment ltParent = (ConnectedParentShipment)tParent.Clone();
						ltParent.Id = 0;
						ltParent.Itself = ts;
						ts.Parent.Add(ltParent);
					}
				}
			}

			// This loop and the Histories loop need References and Histories to be non-null, and
			// the base class's id constructor leaves both null.
			foreach (Reference tRef in this.References)
			{
				Reference ltRef = (Reference)tRef.Clone();
				ltRef.Id = 0;
				ltRef.TheGenericEntity = ts;
				ts.References.Add(ltRef);
			}

			foreach (ShipmentAggregatedDetail tAggregated in this.AggregatedDetails)
			{
				ShipmentAggregatedDetail tsAggregated = (ShipmentAggregatedDetail)tAggregated.Clone();
				tsAggregated.Id = 0;
				tsAggregated.Shipment = ts;
				ts.AggregatedDetails.Add(tsAggregated);
			}

			foreach (StatusHistory tHistory in this.Histories)
			{
				StatusHistory ltHistory = (StatusHistory)tHistory.Clone();
				ltHistory.Id = 0;
				ltHistory.TheGenericEntity = ts;
				ts.Histories.Add(ltHistory);
			}

			// ShipmentMessage.Clone gives each copied message its own copy of the MivenixMessage,
			// so editing that message on the copy leaves the source untouched.
			foreach (ShipmentMessage tMessage in this.Messages)
			{
				ShipmentMessage ltMessage = (ShipmentMessage)tMessage.Clone();
				ltMessage.Id = 0;
				ltMessage.Shipment = ts;
				ts.Messages.Add(ltMessage);
			}

			foreach (ShipmentDocument tsd in this.ShipmentDocuments)
			{
				ShipmentDocument ltsd = (ShipmentDocument)tsd.Clone();
				ltsd.Id = 0;
				ltsd.ItsShipment = ts;
				ts.ShipmentDocuments.Add(ltsd);
			}

            // Services are handled differently from the other lists: the clones keep their Id, and
            // their Shipments list is set to null instead of linking back to the copy. Packages,
            // ShipmentServices and DorranixShipments are not handled in Clone at all, so the copy
            // holds whatever base.Clone gave them.
            if (Services != null && Services.Count > 0)
            {
				foreach (Service tService in Services)
				{
					Service ltService = (Service)tService.Clone();
					ltService.Shipments = null;
					ts.Services.Add(ltService);
				}
            }

			return ts;
		}
		#endregion

		#region Private vars
		
		// Reference fields
		private String m_AWB;
        private String m_Barcode_1;
        private String m_Barcode_2;
        private bool? m_IsPrivateReceiver;
		private int? m_InsuranceGroup;
		private bool? m_HasReturnPackaging;
		private int? m_LabelsCount;
		private int? m_LabelsPrinterID;
		private int? m_FreightBillsCount;
		private int? m_FreightBillsPrinterID;
		private String m_PrintInitiator;
		private String m_OriginPostcode;
		private String m_OriginTerminal;
		private int? m_ZonesA;
		private int? m_ZonesB;
		private int? m_ZonesC;
		private bool? m_ExistsRef;
		private String m_SenderCustNoCarrier;
		private String m_EdiIdentPostenNorge;
		private String m_SenderAccountNumber;
		private String m_RefOrderNumber;
		private String m_Operator;
		private DateTime? m_PickupDate;
		private DateTime? m_LabelPrintDate;
		private DateTime? m_TransmitDate;
		private DateTime? m_ExpireDate;
		private DateTime? m_ImportDate;
		private DateTime? m_SubmitDate;
		private bool? m_ExistsDng;
		private String m_AgentNo;
		private String m_PickupTerminal;
		private Guid? m_globalUniqueId;
		/// <summary>
		/// This is the backing field of theStack, and both copy methods set it to null on the copy.
		/// </summary>
		private Stack m_Ship_Stack;
		private Product m_TheProduct;
		private ShipmentType m_TypeofShipment;
		private Actor m_ItsActor;
		private CarriagePayer m_ItsCarriagePayer;
		private SenderAddress m_SenderAddress;
		private String m_searchKey;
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
		private LatestStatusHistory m_LatestStatusHistory;
		private int? m_ClientId;
		private DateTime? m_UploadTime;
		private int? m_completionParentId;
        private int? m_PackageCount;
		private int? m_shiInstallationId;
		private long? m_chodID;
        private string m_senderRef;
        private string m_receiverRef;
        private string m_receiverName;
        private string m_erpRef;
        private string m_bulkPackages;
        private DateTime? m_dateModified;
        private DateTime? m_dateUploaded;
        private bool? m_doUpload;

		/// <summary>
		/// These lists are typed only as IList. Clone's casts fix their element types, for example
		/// OrderLine for m_OrderLines and Amount for m_Amounts.
		/// </summary>
		private IList m_OrderLines;
        private IList m_Addresses;
		private IList m_Amounts;
		private IList m_Children;
		private IList m_Parent;
		private IList m_ItsSendList;
        private IList m_Messages;
        private IList m_shipmentDocuments;
        private IList m_dorranixShipments;
		private IList m_Packages;
        private IList<Service> m_Services;
        private IList m_ShipmentServices;
		private long? m_esuid;
		private IList m_aggregatedDetail;

		private GenericCollection _genericCollection;
		#endregion
	}
}
