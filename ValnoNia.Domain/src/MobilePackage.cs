namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the mobilepackage class represents a mobile package
    /// object for a warehouse package.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class MobilePackage : GenericEntity
    {
        /// <summary>
        /// The nullable fields separate a value that was never measured (null) from a measured
        /// zero.
        /// </summary>
        private string m_barcode;
        private DateTime? m_timestamp;
        private DateTime? m_dateProccessed;
        private string m_ExtraFieldValue;
        /// <summary>
        /// Keeps the caller's array reference without copying it.
        /// </summary>
        private byte[] m_Signature;
        /// <summary>
        /// Weight is in grams, which matches the divide by 1000 in WeightInKg.
        /// </summary>
        private int? m_Weight;
        private int? m_Width;
        private int? m_Length;
        private int? m_Height;
        private string m_Comments;
        private PackageHeader packageHeader;
        /// <summary>
        /// A plain id rather than a Shipment reference, so it defaults to 0 when unset.
        /// </summary>
        private int shipmentId;

        /// <summary>
        /// Constructor for the MobilePackage class
        /// </summary>
        public MobilePackage()
        {
        }

        /// <summary>
        /// ='Barcode'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='String'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual string Barcode
        {
            get
            {
                return m_barcode;
            }

            set
            {
                m_barcode = value;
            }
        }

        /// <summary>
        /// Get or sets timestamp
        /// </summary>
        public virtual DateTime? Timestamp
        {
            get
            {
                return m_timestamp;
            }

            set
            {
                m_timestamp = value;
            }
        }

        /// <summary>
        /// Gets and sets Signature
        /// </summary>
        public virtual byte[] Signature
        {
            get
            {
                return m_Signature;
            }

            set
            {
                m_Signature = value;
            }
        }

        /// <summary>
        /// Gets and sets Weight
        /// </summary>
        public virtual int? Weight
        {
            get
            {
                return m_Weight;
            }

            set
            {
                m_Weight = value;
            }
        }

        /// <summary>
        /// Gets weightinKg
        /// </summary>
        public virtual float WeightInKg
        {
            // A null weight reads as 0 kg. For example, 2500 g gives 2.5; the 1000f forces float
            // division, so 750 g gives 0.75 instead of 0.
            get { return (m_Weight ?? 0)/1000f; }
        }

        /// <summary>
        /// Gets and sets Width
        /// </summary>
        public virtual int? Width
        {
            get
            {
                return m_Width;
            }

            set
            {
                m_Width = value;
            }
        }

        /// <summary>
        /// Gets and sets Length
        /// </summary>
        public virtual int? Length
        {
            get
            {
                return m_Length;
            }

            set
            {
                m_Length = value;
            }
        }

        /// <summary>
        /// Gets and sets Height
        /// </summary>
        public virtual int? Height
        {
            get
            {
                return m_Height;
            }

            set
            {
                m_Height = value;
            }
        }

        /// <summary>
        /// Gets and sets Comments
        /// </summary>
        public virtual string Comments
        {
            get
            {
                return m_Comments;
            }

            set
            {
                m_Comments = value;
            }
        }

        /// <summary>
        /// Gets and sets DateProccessed
        /// </summary>
        public virtual DateTime? DateProccessed
        {
            get
            {
                return m_dateProccessed;
            }

            set
            {
                m_dateProccessed = value;
            }
        }

        /// <summary>
        /// Gets and sets ExtraFieldValue
        /// </summary>
        public virtual string ExtraFieldValue
        {
            get
            {
                return m_ExtraFieldValue;
            }

            set
            {
                m_ExtraFieldValue = value;
            }
        }

        /// <summary>
        /// Gets and sets PackageHeader
        /// </summary>
        public virtual PackageHeader PackageHeader
        {
            get
            {
                return packageHeader;
            }
            set
            {
                packageHeader = value;
            }
        }

        /// <summary>
        /// Gets and sets ShipmentId
        /// </summary>
        public virtual int ShipmentId
        {
            get
            {
                return shipmentId;
            }
            set
            {
                shipmentId = value;
            }
            
        }
    }
}
