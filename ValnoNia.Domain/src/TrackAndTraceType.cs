/*
 * Serializable event-type entity with a name, a description, an IsStandard flag and a
 * CarrierEventId, plus three untyped lists: custom maps, standard maps and histories. The
 * constructor creates all three lists empty, and all three are XmlIgnored, so serialized types
 * carry only scalar fields.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ValnoNia.Domain 
{
	[Serializable]
	public class TrackAndTraceType : GenericEntity 
	{
		public TrackAndTraceType() 
		{
			m_TrackAndTraceHistories = new ArrayList();
			m_StandardTrackEventMaps = new ArrayList();
			m_CustomTrackEventMaps = new ArrayList();
		}

		private bool m_IsStandard;
		private string m_Name;
		private string m_Description;

		private IList m_CustomTrackEventMaps;
		/// <summary>
		/// After XML deserialization this stays the empty list from the constructor.
		/// </summary>
		[XmlIgnore]
		public virtual IList CustomTrackEventMaps 
		{
			get{ return m_CustomTrackEventMaps; }
			set{m_CustomTrackEventMaps = value; }
		}

		private IList m_StandardTrackEventMaps;
		[XmlIgnore]
		public virtual IList StandardTrackEventMaps 
		{
			get{ return m_StandardTrackEventMaps; }
			set{m_StandardTrackEventMaps = value; }
		}

		private IList m_TrackAndTraceHistories;
		[XmlIgnore]
		public virtual IList TrackAndTraceHistories 
		{
			get{ return m_TrackAndTraceHistories; }
			set{m_TrackAndTraceHistories = value; }
		}

		/// <summary>
		/// Nothing here checks IsStandard against the mapping lists this type appears in.
		/// </summary>
		public virtual bool IsStandard 
		{
			get{ return m_IsStandard; }
			set{ m_IsStandard = value;}
		}

		public virtual string Name 
		{
			get{ return m_Name; }
			set{ m_Name = value;}
		}

		public virtual string Description 
		{
			get{ return m_Description; }
			set{ m_Description = value;}
		}

		/// <summary>
		/// Id of CarrierEvent object.
		/// </summary>
		public virtual int CarrierEventId { get; set; }
	}
}
