namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the Dictionary class.
    /// Provides general recording of translations to other languages.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class Dictionary : GenericEntity
    {
        /// <summary>
        /// One entry holds one translation of one item into one language.
        /// </summary>
        private string m_Translation;
        /// <summary>
        /// Both references are plain links; nothing here checks that a pair of language and item
        /// appears only once.
        /// </summary>
        private Language m_InLanguage;
        private TranslatableItem m_TheItem;

        /// <summary>
        /// Constructor for the Dictionary class
        /// </summary>
        public Dictionary()
        {
        }

        /// <summary>
        /// Gets and sets Translation
        /// </summary>
        public virtual string Translation
        {
            get
            {
                return m_Translation;
            }

            set
            {
                m_Translation = value;
            }
        }

        /// <summary>
        /// Gets and sets InLanguage
        /// </summary>
        public virtual Language InLanguage
        {
            get
            {
                return m_InLanguage;
            }

            set
            {
                m_InLanguage = value;
            }
        }

        /// <summary>
        /// Gets and sets TheItem
        /// </summary>
        public virtual TranslatableItem TheItem
        {
            get
            {
                return m_TheItem;
            }

            set
            {
                m_TheItem = value;
            }
        }
    }
}
