namespace ValnoNia.Domain
{
    using System;
    using System.Collections;

    /// <summary>
    /// An instance of the location class represents a location within an installation
    /// such as a warehouse or a terminal.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class Location : GenericEntity
    {
        private string m_Name;
        private bool m_IsDeleted;
        private Installation m_ItsInstallation;
        /// <summary>
        /// Set by Clone to the Id of the location it was copied from, and left at 0 otherwise.
        /// </summary>
        private int m_locationClientId;
        /// <summary>
        /// Actors associated with that location 
        /// </summary>
        private IList m_Actors;

        /// <summary>
        /// Get and set actors
        /// </summary>
        public virtual IList Actors
        {
            get
            {
                return m_Actors;
            }

            set
            {
                m_Actors = value;
            }
        }

        /// <summary>
        /// Constructor for the Location class
        /// </summary>
        public Location()
        {
            m_Actors = new ArrayList();
        }

        /// <summary>
        /// ='Name'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='String'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        public virtual int LocationClientId
        {
            get
            {
                return m_locationClientId;
            }
            set
            {
                m_locationClientId = value;
            }

        }

        /// <summary>
        /// ='IsDeleted'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Bool'
        /// Cardinality:
        /// [Min=0, Max=1] 
        /// </summary>
        public virtual bool IsDeleted
        {
            get
            {
                return m_IsDeleted;
            }

            set
            {
                m_IsDeleted = value;
            }
        }

        /// <summary>
        /// ='ItsInstallation'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Installation'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1]   
        /// </summary>
        public virtual Installation ItsInstallation
        {
            get
            {
                return m_ItsInstallation;
            }

            set
            {
                m_ItsInstallation = value;
            }
        }

        /// <summary>
        /// Gets and sets CountryIso
        /// </summary>
        public virtual string CountryIso { get; set; }

        /// <summary>
        /// Gets and sets TimeZoneId
        /// </summary>
        public virtual string TimeZoneId { get; set; }

        /// <summary>
        /// Gets and sets Tag
        /// </summary>
        public virtual Guid Tag { get; set; }

        #region Clone
        /// <summary>
        /// Used by Installation.Clone for each location; the caller then sets ItsInstallation on
        /// the copy.
        /// </summary>
        public override object Clone()
        {
            // MemberwiseClone is used instead of base.Clone, so isCloned is not set on the
            // original.
            var clonedLocation = (Location)MemberwiseClone();
            // A new list is needed here; adding to the shared one would also change the original's
            // actors.
            clonedLocation.Actors = new ArrayList();
            // This must come before the next line, because afterwards Id is 0. For example,
            // cloning location 7 gives Id 0 and LocationClientId 7.
            clonedLocation.LocationClientId = this.Id;
            clonedLocation.Id = 0;
            // Every item must be an Actor; any other type throws InvalidCastException.
            foreach (Actor currActor in this.Actors)
            {
                var actor = (Actor)currActor.Clone();
                // Each cloned actor is pointed back at the cloned location.
                actor.ItsLocation = clonedLocation;
                clonedLocation.Actors.Add(actor);
            }

            return clonedLocation;
        }
        #endregion
    }
}
