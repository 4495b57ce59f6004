/*
 * Base status-history record holding timestamps, message and checksum numbers, installation and
 * carrier ids, a delivery outcome, a ShipmentGenericEntity link and a list of key/value extras.
 * The XmlInclude attributes let XmlSerializer write and read the three listed subclasses through a
 * StatusHistory reference. Object links such as the type and the entity are XmlIgnored, while
 * plain ids such as TheGenericEntityId stay serializable. Members are virtual, so derived types
 * can override them.
 */
using System;
using System.Collections;
using System.Xml.Serialization;



namespace ValnoNia.Domain 
{
	[Serializable]
	[XmlInclude(typeof(TrackAndTraceHistory))]
	[XmlInclude(typeof(MeasurementHistory))]
	[XmlInclude(typeof(ShipmentStatusHistory))]
	public class StatusHistory : GenericEntity 
	{
		/// <summary>
		/// DynamicProperties starts as an empty ArrayList so items can be added at once; every
		/// other field and auto-property starts as null.
		/// </summary>
		public StatusHistory()
		{
			DynamicProperties = new ArrayList();
		}

		private DateTime? m_Timestamp;
		private DateTime? m_WorkingDate;
		private StatusHistoryType m_TypeofStatusHistory;
		private string identifierFromEdifact;
		private int? m_MessageId;
		private bool? m_isExpired;
		private ShipmentGenericEntity m_TheGenericEntity;
		private int? m_CarrierConceptId;
		private int? checksumNumber;
		private int? theGenericEntityId;
		private int? m_InstallationId;
		private DateTime? m_DeliveredDate;
		private int? m_RetryCount;
		private DeliveryStatus? m_DeliveryStatus;

		public virtual EventExportInfo ExportAddtitionalInfo { get; set; }

		public virtual DateTime? Timestamp
		{
			get{ return m_Timestamp; }
			set{ m_Timestamp = value; }
		}

		public virtual DateTime? WorkingDate
		{
			get{ return m_WorkingDate; }
			set{ m_WorkingDate = value;}
		}
		
		public virtual string IdentifierFromEdifact
		{
			get {return identifierFromEdifact;}
			set {identifierFromEdifact = value;}
		}
		
		/// <summary>
		/// Not written to XML, so a deserialized history has no type reference here.
		/// </summary>
		[XmlIgnore] 
		public virtual StatusHistoryType TypeofStatusHistory
		{
			get{ return m_TypeofStatusHistory; }
			set{ m_TypeofStatusHistory = value;}
		}

		public virtual bool? IsExpired
		{
			get{ return m_isExpired;}
			set{ m_isExpired = value;}
		}
		
		public virtual int? MessageId
		{
			get{ return m_MessageId;}
			set{ m_MessageId = value;}
		}
		
		public virtual int? TheGenericEntityId
		{
			get{ return theGenericEntityId;}
			set{ theGenericEntityId = value;}
		}

		public virtual int? ChecksumNumber
		{
			get {return checksumNumber;}
			set{checksumNumber = value;}
		}

		public virtual int? InstallationId
		{
			get { return m_InstallationId; }
			set { m_InstallationId = value; }
		}

		public virtual string VirtualInstallationKey { get; set; }

		public virtual int? RetryCount
		{
			get { return m_RetryCount; }
			set { m_RetryCount = value; }
		}

		/// <summary>
		/// Null until set; because Succesfull is 0 in the enum, a non-nullable DeliveryStatus would
		/// read as success when unset, which the nullable type avoids.
		/// </summary>
		public virtual DeliveryStatus? DeliveryStatus
		{
			get { return m_DeliveryStatus; }
			set { m_DeliveryStatus = value; }
		}

		public virtual int? CarrierConceptId
		{
			get{ return m_CarrierConceptId; }
			set{ m_CarrierConceptId = value; }
		}

		public virtual DateTime? DeliveredDate
		{
			get{ return m_DeliveredDate;}
			set{ m_DeliveredDate = value;}
		}	

		/// <summary>
		/// Excluded from XML; only TheGenericEntityId reaches serialized output, and nothing in
		/// this class keeps the id and the object in step.
		/// </summary>
		[XmlIgnore] 
		public virtual ShipmentGenericEntity TheGenericEntity
		{
			get{ return m_TheGenericEntity; }
			set{ m_TheGenericEntity = value;}
		}

		public virtual string EpiNumber { get; set; }

		/// <summary>
		/// Tells XmlSerializer that the untyped IList holds DynamicProperty elements.
		/// </summary>
		[XmlArrayItem(typeof(DynamicProperty))]
		public virtual IList DynamicProperties { get; set; }

		public virtual int? OffsetInMinutes { get; set; }
	}


	public enum DeliveryStatus
	{
		Succesfull = 0,
		Fail = 1
	}
}
