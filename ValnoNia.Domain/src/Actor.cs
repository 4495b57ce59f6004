/*
 * Holds an actor's name, client id, deleted flag, country code, time zone id, Guid tag, location,
 * virtual location, virtual installation key and list of shipments, all as virtual properties with
 * no checks. The constructor starts Shipments as an empty ArrayList, and Clone builds a new actor
 * from an existing one.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable()]
	public class Actor : GenericEntity
	{
		#region Variables
		
		private string m_Name;
        private string m_VirtualInstallationKey;
        /// <summary>
        /// Nullable, so a new actor reads null here, which is neither true nor false.
        /// </summary>
        private bool? m_IsDeleted;

        private Location m_ItsLocation;
        private int m_actorClientId;
        private IList m_Shipments;
        #endregion
        
        #region Construction
        public Actor()
		{
			this.m_Shipments = new ArrayList();
		}
		#endregion
		#region Properties

		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

        public virtual int ActorClientId
        {
            get { return m_actorClientId; }
            set { m_actorClientId = value; }
        }
        
        public virtual bool? IsDeleted
        {
            get { return this.m_IsDeleted; }
            set { this.m_IsDeleted = value; }
        }
	
		public virtual Location ItsLocation
		{
			get { return m_ItsLocation; }
			set { m_ItsLocation = value; }
		}

        public virtual VirtualLocation ItsVirtualLocation { get; set; }
	
		public virtual IList Shipments
		{
			get { return this.m_Shipments; }
			set { this.m_Shipments = value; }
		}

        public virtual string VirtualInstallationKey
        {
            get { return this.m_VirtualInstallationKey; }
            set { this.m_VirtualInstallationKey = value; }
        }

		public virtual string CountryIso { get; set; }

        public virtual string TimeZoneId { get; set; }

        public virtual Guid Tag { get; set; }
		#endregion

        /// <summary>
        /// MemberwiseClone leaves ItsLocation, ItsVirtualLocation and the strings shared with the
        /// source, and only Shipments gets a fresh list. For a source with Id 42, the copy has Id 0
        /// and ActorClientId 42.
        /// </summary>
        public override object Clone()
        {
            Actor Result = (Actor)this.MemberwiseClone();
            Result.Shipments = new ArrayList();
            Result.ActorClientId = this.Id;
            Result.Id = 0;
            return Result;
        }
	}
}
