namespace ValnoNia.Domain
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    /// <summary>
    /// An instance of the MeasurementType represents all 
    /// available measurement types. A measurement type controls
    /// the semantics of the measurement object instance.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class MeasurementType : GenericEntity
    {
        /// <summary>
        /// Type and Description are stored as given, with no check.
        /// </summary>
        private string m_Type;
        private string m_Description;
        /// <summary>
        /// The measurement histories are left out of the XML, so serializing a type does not pull
        /// in every measurement that uses it.
        /// </summary>
        private IList m_MeasurementHistories;

        /// <summary>
        /// ='MeasurementHistories'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Measurement'
        /// Cardinality:
        /// [Min=0] 
        /// </summary>
        [XmlIgnore]
        public virtual IList MeasurementHistories
        {
            get
            {
                return m_MeasurementHistories;
            }

            set
            {
                m_MeasurementHistories = value;
            }
        }

        /// <summary>
        /// Default construcor for a MeasurementType object
        /// </summary>
        public MeasurementType()
        {
            // Starting with an empty list lets histories be added without a null check.
            m_MeasurementHistories = new ArrayList();
        }

        /// <summary>
        /// ='Type'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='String'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual string Type
        {
            get
            {
                return m_Type;
            }

            set
            {
                m_Type = value;
            }
        }

        /// <summary>
        /// ='Description'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='String'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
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
    }
}
