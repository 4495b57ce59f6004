namespace ValnoNia.Domain
{
    using System;
    using System.Collections;

    /// <summary>
    /// An instance of the installation class represents a installation that is 
    /// a database at a company. A company can have several installations for different
    /// environments such as test and production. An installation is identified with a GUID.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class Installation : GenericEntity
    {
        /// <summary>
        /// Key is stored as given; nothing here checks that it is a valid GUID.
        /// </summary>
        private string m_Key;
        private string m_Value;
        private string m_Description;
        private string m_LongDescription;
        /// <summary>
        /// These dates are nullable, so null means never set, unlike DateModified, which defaults
        /// to DateTime.MinValue.
        /// </summary>
        private DateTime? m_Created;
        private DateTime? m_Updated;
        private int m_instalationClientId;
        private string m_CompanyName;
        private string m_CompanyAddress;
        private DateTime? m_LastTimeAlive;
        private bool m_HasToBeUpdated;
        private string m_smartClientVersion;
        private int? m_virtualId;
        private bool? isVirtual;
        private IList m_Locations;
        private IList m_carriers;
        private IList m_subcarriers;
        private IList m_products;
        /// <summary>
        /// Unlike the other lists, bannedExceptions is not set in the constructor, so
        /// BannedExceptions is null until assigned; ResetItems starts null in the same way.
        /// </summary>
        private IList bannedExceptions;

        /// <summary>
        /// Locations, Carriers, Subcarriers and Products start as empty lists so they can be added
        /// to without a null check.
        /// </summary>
        public Installation()
        {
            m_Locations = new ArrayList();
            m_carriers = new ArrayList();
            m_subcarriers = new ArrayList();
            m_products = new ArrayList();
        }

        /// <summary>
        /// Gets and sets locations
        /// </summary>
        public virtual IList Locations
        {
            get
            {
                return m_Locations;
            }

            set
            {
                m_Locations = value;
            }
        }

        /// <summary>
        /// Gets and sets carriers
        /// </summary>
        public virtual IList Carriers
        {
            get
            {
                return m_carriers;
            }

            set
            {
                m_carriers = value;
            }
        }

        /// <summary>
        /// Gets and sets reset items
        /// </summary>
        public virtual IList ResetItems { get; set; }


        /// <summary>
        /// Gets and sets Subcarriers
        /// </summary>
        public virtual IList Subcarriers
        {
            get
            {
                return m_subcarriers;
            }

            set
            {
                m_subcarriers = value;
            }
        }

        /// <summary>
        /// Gets and sets Products
        /// </summary>
        public virtual IList Products
        {
            get
            {
                return m_products;
            }

            set
            {
                m_products = value;
            }
        }

        /// <summary>
        /// Gets and sets BannedExceptions
        /// </summary>
        public virtual IList BannedExceptions
        {
            get
            {
                return bannedExceptions;
            }

            set
            {
                bannedExceptions = value;
            }
        }

        /// <summary>
        /// Gets and sets Key
        /// </summary>
        public virtual string Key
        {
            get
            {
                return this.m_Key;
            }

            set
            {
                this.m_Key = value;
            }
        }

        /// <summary>
        /// Gets and sets SmartClientVersion
        /// </summary>
        public virtual string SmartClientVersion
        {
            get
            {
                return m_smartClientVersion;
            }

            set
            {
                m_smartClientVersion = value;
            }
        }

        /// <summary>
        /// Gets and sets Value
        /// </summary>
        public virtual string Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                m_Value = value;
            }
        }

        /// <summary>
        /// Gets and sets InstalationClientId
        /// </summary>
        public virtual int InstalationClientId
        {
            get
            {
                return this.m_instalationClientId;
            }

            set
            {
                this.m_instalationClientId = value;
            }
        }

        /// <summary>
        /// Gets and sets Description
        /// </summary>
        public virtual string Description
        {
            get
            {
                return m_Description;
            }

            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// Gets and sets LongDescription
        /// </summary>
        public virtual string LongDescription
        {
            get
            {
                return this.m_LongDescription;
            }

            set
            {
                this.m_LongDescription = value;
            }
        }

        /// <summary>
        /// Gets and sets Created
        /// </summary>
        public virtual DateTime? Created
        {
            get
            {
                return m_Created;
            }

            set
            {
                m_Created = value;
            }
        }

        /// <summary>
        /// Gets and sets Updated
        /// </summary>
        public virtual DateTime? Updated
        {
            get
            {
                return m_Updated;
            }

            set
            {
                m_Updated = value;
            }
        }

        /// <summary>
        /// Gets and sets CompanyName
        /// </summary>
        public virtual string CompanyName
        {
            get
            {
                return m_CompanyName;
            }

            set
            {
                m_CompanyName = value;
            }
        }

        /// <summary>
        /// Gets and sets CompanyAddress
        /// </summary>
        public virtual string CompanyAddress
        {
            get
            {
                return m_CompanyAddress;
            }

            set
            {
                m_CompanyAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets VirtualId
        /// </summary>
        public virtual int? VirtualId
        {
            get
            {
                return m_virtualId;
            }

            set
            {
                m_virtualId = value;
            }
        }

        /// <summary>
        /// Gets and sets IsVirtual
        /// </summary>
        public virtual bool? IsVirtual
        {
            get
            {
                return isVirtual;
            }

            set
            {
                isVirtual = value;
            }
        }

        /// <summary>
        /// Gets and sets LastTimeAlive
        /// </summary>
        public virtual DateTime? LastTimeAlive
        {
            get
            {
                return m_LastTimeAlive;
            }

            set
            {
                m_LastTimeAlive = value;
            }
        }

        /// <summary>
        /// Gets and sets HasToBeUpdated
        /// </summary>
        public virtual bool HasToBeUpdated
        {
            get
            {
                return m_HasToBeUpdated;
            }

            set
            {
                m_HasToBeUpdated = value;
            }
        }


        /// <summary>
        /// Gets and sets DateModified
        /// </summary>
        public virtual DateTime DateModified { get; set; }

        /// <summary>
        /// Gets and sets Deleted
        /// </summary>
        public virtual bool Deleted { get; set; }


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
        /// A deep copy of the locations only; Carriers, Subcarriers, Products, BannedExceptions and
        /// ResetItems stay shared with the original.
        /// </summary>
        public override object Clone()
        {
            // MemberwiseClone is used instead of base.Clone, so isCloned is not set here.
            var clonedInstallation = (Installation) MemberwiseClone();
            // A new list is needed here; adding to the shared one would also change the original
            // installation.
            clonedInstallation.Locations = new ArrayList();
            // A zero Id makes the clone get saved as a new installation.
            clonedInstallation.Id = 0;
            // Keeps a link back to the source: the original's Id is stored in InstalationClientId.
            // For example, cloning installation 42 gives Id 0 and InstalationClientId 42.
            clonedInstallation.InstalationClientId = this.Id;
            // Every item must be a Location; any other type throws InvalidCastException.
            foreach (Location currLoc in this.Locations)
            {
                var location = (Location) currLoc.Clone();
                // Each cloned location is pointed back at the cloned installation, not the
                // original.
                location.ItsInstallation = clonedInstallation;
                clonedInstallation.Locations.Add(location);
            }

            return clonedInstallation;
        }
        #endregion
    }
}
