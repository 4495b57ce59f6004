/*
 * Serializable entity linked to a Carrier that implements IDelivererObject, with a name, concept
 * id, shipment-line cap, installation key, country and tag, plus untyped lists of track events,
 * products and installations. Clone builds a shallow copy that has Id 0, takes the carrier's
 * installation key and gets an empty product list.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable]
    public class Subcarrier : GenericEntity, IDelivererObject
	{

		private int? m_ConceptID;
		private int? m_MaxShipmentLines;
		private string m_Name;
		private string installationKey;
		private int clientId;
		private Carrier m_ItsCarrier;
        private IList m_TrackEventsDict;
		private IList m_Products;
		private IList m_Installations;
		
        public virtual IList TrackEventsDict
        {
            get { return this.m_TrackEventsDict; }
            set { this.m_TrackEventsDict = value; }
        }

        public virtual IList Products
        {
            get { return this.m_Products; }
            set { this.m_Products = value; }
        }

		public virtual IList Installations
		{
			get { return this.m_Installations; }
			set { this.m_Installations = value; }
		}

		/// <summary>
		/// Products and TrackEventsDict start empty; Installations stays null until assigned.
		/// </summary>
		public Subcarrier()
		{
			m_Products = new ArrayList();
            m_TrackEventsDict = new ArrayList();
		}
		
		public virtual int? ConceptID
		{
			get{ return m_ConceptID; }
			set{m_ConceptID = value; }
		}

		public virtual int? MaxShipmentLines
		{
			get{ return m_MaxShipmentLines; }
			set{m_MaxShipmentLines = value; }
		}

		public virtual string Name
		{
			get{ return m_Name; }
			set{m_Name = value; }
		}

		public virtual string InstallationKey
		{
			get { return installationKey; }
			set { installationKey = value; }
		}

        public virtual int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

		public virtual Carrier ItsCarrier
        {
			get{ return m_ItsCarrier; }
			set{m_ItsCarrier = value; }
    	}

		public virtual string CountryIso { get; set; }

		public virtual Guid Tag { get; set; }

        /// <summary>
        /// Clones this Subcarrier
        /// </summary>
		/// <returns>Cloned Subcarrier</returns>
		public override object Clone()
		{
			// MemberwiseClone copies fields by reference, so the clone shares TrackEventsDict,
			// Installations and ItsCarrier with this object.
			Subcarrier cloned = (Subcarrier)this.MemberwiseClone();
			// ItsCarrier must be set here; a null carrier throws a NullReferenceException.
			cloned.InstallationKey = cloned.ItsCarrier.InstallationKey;
			// Only Products gets a new empty list; the other lists stay shared with the source.
			cloned.Products = new ArrayList();
			
			// Example: cloning a Subcarrier with Id 42 gives Id 0 and ClientId 42, because
			// ClientId takes the source's Id and not its ClientId.
			cloned.Id = 0;
			cloned.ClientId = this.Id;
			return cloned;
		}
    }
}
