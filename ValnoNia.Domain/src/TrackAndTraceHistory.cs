/*
 * StatusHistory subclass for a tracking event that adds a city, postal code and country, free-text
 * info, its TrackAndTraceType and a MobilePackage. The XmlInclude on the base type lets it
 * serialize through a StatusHistory reference.
 */
using System;

namespace ValnoNia.Domain 
{
	[Serializable]
	public class TrackAndTraceHistory : StatusHistory 
	{
		public TrackAndTraceHistory() 
		{
		}

		private string m_City;
		private string m_AdditionalInfo;
		private string m_Country;
		private string m_PostalCode;
		private TrackAndTraceType m_ItsTrackAndTraceType;
		private MobilePackage itsMobilePackage;

		public virtual string City
		{
			get{ return m_City; }
			set{m_City = value; }
		}

		public virtual string Country
		{
			get{ return m_Country; }
			set{m_Country = value; }
		}

		public virtual string PostalCode
		{
			get{ return m_PostalCode; }
			set{m_PostalCode = value; }
		}

		public virtual string AdditionalInfo
		{
			get{ return m_AdditionalInfo; }
			set{m_AdditionalInfo = value; }
		}

		/// <summary>
		/// Unlike the base type's TypeofStatusHistory, this is not XmlIgnored, so the
		/// TrackAndTraceType is written to XML, though its own lists are skipped there.
		/// </summary>
		public virtual TrackAndTraceType ItsTrackAndTraceType
		{
			get{ return m_ItsTrackAndTraceType; }
			set{m_ItsTrackAndTraceType = value; }
		}

		public virtual MobilePackage ItsMobilePackage
		{
			get { return itsMobilePackage;}
			set { itsMobilePackage = value;}
		}

	}
}
