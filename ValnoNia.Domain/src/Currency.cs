namespace ValnoNia.Domain
{
    using System;
    using System.Collections;

    /// <summary>
    /// An instance of the currency class represents a currency within the mivenix system.
    /// Parent: <see cref="ValnoNia.Domain.TranslatableItem">TranslatableItem</see> 
    /// </summary>
    [Serializable]
    public class Currency : TranslatableItem
    {
        /// <summary>
        /// Code is stored as set, with no format check.
        /// </summary>
        private string m_Code;
        private int clientId;
        private IList m_Amounts;

        public Currency()
        {
            // Amounts starts as an empty list so it can be added to without a null check; the
            // setter can replace it with any list, including null.
            m_Amounts = new ArrayList();
        }

        /// <summary>
        /// ='Amounts'
        /// Library: ='Domain'
        /// Cardinality:
        /// [Min=0]
        /// </summary>
        public virtual IList Amounts
        {
            get
            {
                return m_Amounts;
            }

            set
            {
                m_Amounts = value;
            }
        }

        /// <summary>
        /// ='Code'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='String'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual string Code
        {
            get
            {
                return m_Code;
            }

            set
            {
                m_Code = value;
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
    }
}
