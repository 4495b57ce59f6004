namespace ValnoNia.Domain
{
    using System;
    using System.Collections;

    /// <summary>
    /// An instance of the Country class represents any political territory in the world. 
    /// It contains the symbol that identifies the country, as well as a short description 
    /// that is translatable for different languages. A country also supports multiple currencies.
    /// Parent :  <see cref="ValnoNia.Domain.TranslatableItem">TranslatableItem</see> 
    /// </summary>
    [Serializable]
    public class Country : TranslatableItem
    {
        #region Declarations
        /// <summary>
        /// IsoA2, IsoA3 and IsoN3 are stored exactly as set; nothing here checks their length or
        /// range.
        /// </summary>
        private string m_IsoA2;
        private string m_IsoA3;
        /// <summary>
        /// A short field, so any numeric code given must fit in 16 bits; an unset value reads as 0.
        /// </summary>
        private short m_IsoN3;
        private int clientId;
        private IList m_Addresses;
        private IList m_Carriers;
        #endregion

        /// <summary>
        /// Constructor for the Country class
        /// </summary>
        public Country()
        {
            // Both lists start empty rather than null, so callers can add to them right away; the
            // setters may still replace them with null.
            m_Addresses = new ArrayList();
            m_Carriers = new ArrayList();
        }

        #region Properties
        /// <summary>
        /// Gets and sets Addresses
        /// </summary>
        public virtual IList Addresses
        {
            get
            {
                return m_Addresses;
            }

            set
            {
                m_Addresses = value;
            }
        }

        /// <summary>
        /// Gets and sets Carriers
        /// </summary>
        public virtual IList Carriers
        {
            get
            {
                return m_Carriers;
            }

            set
            {
                m_Carriers = value;
            }
        }

        /// <summary>
        /// Gets and sets IsoA2
        /// </summary>
        public virtual string IsoA2
        {
            get
            {
                return m_IsoA2;
            }

            set
            {
                m_IsoA2 = value;
            }
        }

        /// <summary>
        /// Gets and sets IsoA3
        /// </summary>
        public virtual string IsoA3
        {
            get
            {
                return m_IsoA3;
            }

            set
            {
                m_IsoA3 = value;
            }
        }

        /// <summary>
        /// Gets and sets IsoN3
        /// </summary>
        public virtual short IsoN3
        {
            get
            {
                return m_IsoN3;
            }

            set
            {
                m_IsoN3 = value;
            }
        }

        /// <summary>
        /// Get and set ClientId
        /// </summary>
        public virtual int ClientId
        {
            get
            {
                return this.clientId;
            }

            set
            {
                this.clientId = value;
            }
        }
        #endregion
    }
}
