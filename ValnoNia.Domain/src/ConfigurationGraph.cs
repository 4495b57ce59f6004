/*
 * Defines two serializable entities. CarrierConfigurationGraph ties one Carrier, Subcarrier,
 * Product, Location and Actor together with a modified date, an uploaded date and a DoUpload flag.
 * VirtualConfigurationGraph groups such graphs under a virtual installation key. Its VirtualGraphs
 * getter creates an empty list on the first read, so reading it never yields null. The setter can
 * still store null, and the next read then replaces it with a new empty list.
 */
using System;
using System.Collections.Generic;

namespace ValnoNia.Domain
{
    [Serializable()]
    public class CarrierConfigurationGraph : GenericEntity
    {
        #region Variables

        private Carrier carrier;
        private Subcarrier subcarrier;
        private Product product;
        private Location location;
        private Actor actor;

        /// <summary>
        /// All three are nullable, so an unset date reads as null rather than DateTime.MinValue,
        /// and an unset DoUpload reads as null rather than false.
        /// </summary>
        private DateTime? m_dateModified;
        private DateTime? m_dateUploaded;
        private bool? m_doUpload;

        #endregion

        #region Construction
        public CarrierConfigurationGraph() : base()
        { }
        #endregion

        #region Properties

        /// <summary>
        /// Each link may be null. Nothing here requires all five references to be filled in.
        /// </summary>
        public virtual Carrier Carrier
        {
            get { return this.carrier; }
            set { this.carrier = value; }
        }

        public virtual Subcarrier Subcarrier
        {
            get { return this.subcarrier; }
            set { this.subcarrier = value; }
        }

        public virtual Product Product
        {
            get { return this.product; }
            set { this.product = value; }
        }

        public virtual Location Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        public virtual Actor Actor
        {
            get { return this.actor; }
            set { this.actor = value; }
        }

        public virtual DateTime? DateModified
        {
            get { return this.m_dateModified; }
            set { this.m_dateModified = value; }
        }

        public virtual DateTime? DateUploaded
        {
            get { return this.m_dateUploaded; }
            set { this.m_dateUploaded = value; }
        }

        public virtual bool? DoUpload
        {
            get { return this.m_doUpload; }
            set { this.m_doUpload = value; }
        }

        #endregion

    }

    [Serializable()]
    public class VirtualConfigurationGraph : GenericEntity
    {
        private string installationkey;
        private List<CarrierConfigurationGraph> graphs;

        public string VirtualInstallationKey
        {
            get { return installationkey; }
            set { installationkey = value; }
        }

        public List<CarrierConfigurationGraph> VirtualGraphs
        {
            // The list is created lazily. Two reads in a row return the same list instance, so
            // items a caller adds through the getter are kept.
            get
            {
                if (this.graphs == null)
                {
                    this.graphs = new List<CarrierConfigurationGraph>();
                }

                return this.graphs;
            }
            set { this.graphs = value; }
        }
    }
}
