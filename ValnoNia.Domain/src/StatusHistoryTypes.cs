/*
 * Two lookup entities, each a name plus an XmlIgnored list of histories that its constructor
 * creates empty; StatusHistoryType also carries a description.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ValnoNia.Domain 
{
	[Serializable]
	public class ShipmentStatusType : GenericEntity
	{
		private string m_Name;
		
		private IList m_ShipmentStatusHistories;
		/// <summary>
		/// Excluded from XML, so after deserialization this holds the empty list from the
		/// constructor, not the original histories.
		/// </summary>
		[XmlIgnore]
		public virtual IList ShipmentStatusHistories
		{
			get{ return m_ShipmentStatusHistories; }
			set{m_ShipmentStatusHistories = value; }
		}
		
		public ShipmentStatusType()
		{
			m_ShipmentStatusHistories = new ArrayList();

		}
		
		public virtual string Name 
		{
			get{ return m_Name; }
			set{m_Name = value; }
		}
	}

	[Serializable]
	public class StatusHistoryType : GenericEntity
	{
		private string m_Name;
		private string m_Description;

		private IList m_StatusHistories;
		/// <summary>
		/// Also XmlIgnored; the untyped IList does not restrict which history objects are added to
		/// it.
		/// </summary>
		[XmlIgnore]
		public virtual IList StatusHistories
		{
			get{ return m_StatusHistories; }
			set{m_StatusHistories = value; }
		}
		
		public StatusHistoryType()
		{
			m_StatusHistories = new ArrayList();

		}
		
		public virtual string Name 
		{
			get{ return m_Name; }
			set{m_Name = value; }
		}

		public virtual string Description 
		{
			get{ return m_Description; }
			set{m_Description = value; }
		}
	}
}
