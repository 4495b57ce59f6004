namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the Language class represents a language within the mivenix system.
    /// Parent: <see cref="ValnoNia.Domain.TranslatableItem">TranslatableItem</see> 
    /// </summary>
    [Serializable]
    public class Language : TranslatableItem
    {
        /// <summary>
        /// Code is stored as set, with no format check; nothing here enforces unique codes.
        /// </summary>
        private string m_Code;
        /// <summary>
        /// clientId defaults to 0 until set.
        /// </summary>
        private int clientId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Language()
        {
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
