/*
 * Holds a carrier with full and short names, an optional concept id, a country, a country code, a
 * Guid tag, an installation key, a client id, and lists of subcarriers and installations. It also
 * implements IDelivererObject. The constructor creates only the Subcarriers list, so Installations
 * reads null until it is set. Clone makes a shallow copy with a new empty Subcarriers list, Id
 * reset to 0 and ClientId set to the source's Id. Installations, FromCountry and the strings stay
 * shared with the source.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable]
    public class Carrier : GenericEntity, IDelivererObject
	{
		#region Variables
		
		private int? m_ConceptID;
		private string m_FullName;
        private string m_ShortName;

        private string installationKey;
        private int clientId;
        private Country m_FromCountry;
        private IList _mSubcarriers;
        private IList _mInstallations;

		#endregion
		
		#region Construction
		public Carrier()
		{
			this._mSubcarriers = new ArrayList();
		}
		#endregion
		
		#region Properties
		public virtual IList Subcarriers
		{
			get { return this._mSubcarriers; }
			set { this._mSubcarriers = value; }
		}

        public virtual IList Installations
        {
            get { return this._mInstallations; }
            set { this._mInstallations = value; }
        }

		/// <summary>
		/// int?, so a carrier can exist with no concept id at all.
		/// </summary>
		public virtual int? ConceptID
		{
			get { return m_ConceptID; }
			set { m_ConceptID = value; }
		}

		public virtual string FullName
		{
			get { return m_FullName; }
			set { m_FullName = value; }
		}

        public virtual string ShortName
		{
			get { return m_ShortName; }
			set { m_ShortName = value; }
		}

        public virtual string InstallationKey
        {
            get { return installationKey; }
            set { this.installationKey = value; }
        }

        public virtual int ClientId
        {
            get { return clientId; }
            set { this.clientId = value; }
        }

		public virtual Country FromCountry
		{
			get { return m_FromCountry; }
			set { m_FromCountry = value; }
		}

		#endregion

		public virtual string CountryIso { get; set; }

		public virtual Guid Tag { get; set; }

		/// <summary>
		/// For a source with Id 7, the copy has Id 0 and ClientId 7, the same pattern Actor.Clone
		/// follows with ActorClientId.
		/// </summary>
		public override object Clone()
		{
			Carrier Result = (Carrier)this.MemberwiseClone();
			Result.Subcarriers = new ArrayList();
			Result.Id = 0;
			Result.ClientId = this.Id;
			return Result;
		}
	}
}
