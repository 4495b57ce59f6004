/*
 * Serializable link entity that pairs a custom TrackAndTraceType with a standard one for a
 * Subcarrier; all three references are plain virtual properties with no validation.
 */
using System;

namespace ValnoNia.Domain 
{
	[Serializable]
	public class TrackAndTraceKindMapping : GenericEntity 
	{
		private TrackAndTraceType m_CustomTrackEventType;
		private TrackAndTraceType m_StandardTrackEventType;
		private Subcarrier m_ItsSubcarrier;

		public TrackAndTraceKindMapping() 
		{	
		}

		/// <summary>
		/// Nothing here checks that this type has IsStandard false or that the standard side has it
		/// true.
		/// </summary>
		public virtual TrackAndTraceType CustomTrackEventType 
		{
			get{ return m_CustomTrackEventType; }
			set{ m_CustomTrackEventType = value;}
		}

		public virtual TrackAndTraceType StandardTrackEventType 
		{
			get{ return m_StandardTrackEventType; }
			set{ m_StandardTrackEventType = value;}
		}

		public virtual Subcarrier ItsSubcarrier 
		{
			get{ return m_ItsSubcarrier; }
			set{ m_ItsSubcarrier = value;}
		}
	}
}
