namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// ConfigurationImage is a special table to store configuration
    /// It contains a binary (blob) column where wr store a zip (compressed) version of images
    /// </summary>
    public class ConfigurationImage : GenericEntity
    {
        /// <summary>
        /// LastUpdate is a plain DateTime, so an entity never assigned one holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime lastUpdate;
        /// <summary>
        /// Holds the compressed bytes as given; the setter keeps the caller's array reference, so
        /// later changes to that array show through here.
        /// </summary>
        private byte[] image;
        private string installationKey;
        /// <summary>
        /// IsSent defaults to false for a new instance and is only changed through its setter.
        /// </summary>
        private bool isSent;

        /// <summary>
        /// Constructor for ConfigurationImage
        /// </summary>
        public ConfigurationImage()
        {
        }

        /// <summary>
        /// Gets and Sets LastUpdate
        /// </summary>
        public virtual DateTime LastUpdate
        {
            get
            {
                return this.lastUpdate;
            }

            set
            {
                this.lastUpdate = value;
            }
        }

        /// <summary>
        /// Gets and Sets Image
        /// This image is a zipped version of images in New GUI folder structure 
        /// </summary>
        public virtual byte[] Image
        {
            get
            {
                return this.image;
            }

            set
            {
                this.image = value;
            }
        }

        /// <summary>
        /// Gets and Sets InstallationKey
        /// </summary>
        public virtual string InstallationKey
        {
            get
            {
                return this.installationKey;
            }

            set
            {
                this.installationKey = value;
            }
        }

        /// <summary>
        /// Gets and Sets IsSent
        /// </summary>
        public virtual bool IsSent
        {
            get
            {
                return this.isSent;
            }

            set
            {
                this.isSent = value;
            }
        }
    }
}
