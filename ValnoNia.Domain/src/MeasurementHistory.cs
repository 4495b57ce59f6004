namespace ValnoNia.Domain
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// An instance of the measurement class represents measurement data
    /// for a package or a shipment.
    /// Parent: <see cref="ValnoNia.Domain.StatusHistory">StatusHistory</see> 
    /// </summary>
    [Serializable]
    public class MeasurementHistory : StatusHistory
    {
        /// <summary>
        /// Sizes are whole millimetres stored in int fields, so 1.2 m is stored as 1200.
        /// </summary>
        private int m_HeighMM;
        private int m_LenghtMM;
        private int m_LoadMeterMM;
        /// <summary>
        /// Money values are doubles, so they can carry rounding errors when added up.
        /// </summary>
        private double m_Price;
        private double m_Vat;
        private double m_Discount;
        /// <summary>
        /// The volume is a long because cubic millimetres grow fast: a 2 m by 1 m by 1 m load is
        /// 2,000,000,000 mm3, which is close to the int limit.
        /// </summary>
        private long m_VolumeMM3;
        /// <summary>
        /// Weights are whole grams, so 2.5 kg is stored as 2500.
        /// </summary>
        private long m_VolumeWeightG;
        private int m_WeightG;
        private int m_WidthMM;
        private MeasurementType m_TypeofMeasurement;
        private Currency m_currency;
        /// <summary>
        /// CurrencyId is kept apart from the Currency reference, and nothing here keeps the two in
        /// step.
        /// </summary>
        private int m_CurrencyId;
        private string m_mivenix;
        private string m_consignee;
        private string m_message;

        /// <summary>
        /// Constructor for the measurement class
        /// </summary>
        public MeasurementHistory()
        {
        }

        /// <summary>
        /// ='HeighMM'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Integer'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual int HeighMM
        {
            get
            {
                return m_HeighMM;
            }

            set
            {
                m_HeighMM = value;
            }
        }

        /// <summary>
        /// ='LenghtMM'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Integer'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual int LenghtMM
        {
            get
            {
                return m_LenghtMM;
            }

            set
            {
                m_LenghtMM = value;
            }
        }

        /// <summary>
        /// ='LoadMeterMM'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Integer'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual int LoadMeterMM
        {
            get
            {
                return m_LoadMeterMM;
            }

            set
            {
                m_LoadMeterMM = value;
            }
        }

        /// <summary>
        /// ='Price'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Double'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual double Price
        {
            get
            {
                return m_Price;
            }

            set
            {
                m_Price = value;
            }
        }

        /// <summary>
        /// ='Vat'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Double'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual double Vat
        {
            get
            {
                return m_Vat;
            }

            set
            {
                m_Vat = value;
            }
        }

        /// <summary>
        /// ='VolumeMM3'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Long'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual long VolumeMM3
        {
            get
            {
                return m_VolumeMM3;
            }

            set
            {
                m_VolumeMM3 = value;
            }
        }
        /// <summary>
        /// ='VolumeWeightG'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Long'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual long VolumeWeightG
        {
            get
            {
                return m_VolumeWeightG;
            }

            set
            {
                m_VolumeWeightG = value;
            }
        }

        /// <summary>
        /// ='WeightG'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Integer'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual int WeightG
        {
            get
            {
                return m_WeightG;
            }

            set
            {
                m_WeightG = value;
            }
        }

        /// <summary>
        /// ='WidthMM'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='Integer'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual int WidthMM
        {
            get
            {
                return m_WidthMM;
            }

            set
            {
                m_WidthMM = value;
            }
        }

        /// <summary>
        /// ='TypeofMeasurement'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='MeasurementType'
        /// Cardinality:
        /// [Min=0] [Max=1] [Min=0, Max=1] 
        /// </summary>
        public virtual MeasurementType TypeofMeasurement
        {
            get
            {
                return m_TypeofMeasurement;
            }

            set
            {
                m_TypeofMeasurement = value;
            }
        }

        /// <summary>
        /// Gets and sets Currency
        /// </summary>
        /// <remarks>
        /// This property is part of our serializing solution
        /// to save memory and traffic, donot remove this statement
        /// </remarks>
        [XmlIgnore]
        public virtual Currency Currency
        {
            // The Currency object is left out of the XML; only CurrencyCode is written.
            get
            {
                return m_currency;
            }

            set
            {
                m_currency = value;
            }
        }

        /// <summary>
        /// Gets CurrencyCode
        /// <remarks>
        /// This property is part of our serializing solution
        /// to save memory and traffic, donot remove this statement
        /// </remarks>
        /// </summary>
        public virtual string CurrencyCode
        {
            // A missing currency gives an empty code instead of null, so XML output always has a
            // value.
            get
            {
                if (this.Currency != null)
                {
                    return this.Currency.Code;
                }
                else
                {
                    return string.Empty;
                }
            }

            // Assigning this property always throws, so a deserializer that sets it will fail. The
            // only way to set the currency is through Currency.
            set
            {
                throw new NotSupportedException("");
            }
        }

        /// <summary>
        /// Gets and sets Discount
        /// </summary>
        public virtual double Discount
        {
            get
            {
                return m_Discount;
            }

            set
            {
                m_Discount = value;
            }
        }

        /// <summary>
        /// Gets and sets CurrencyId
        /// </summary>
        public virtual int CurrencyId
        {
            get
            {
                return m_CurrencyId;
            }

            set
            {
                m_CurrencyId = value;
            }
        }

        /// <summary>
        /// Gets and sets new Mivenix
        /// </summary>
        public virtual string Mivenix
        {
            get
            {
                return m_mivenix;
            }

            set
            {
                m_mivenix = value;
            }
        }

        /// <summary>
        /// Schema property Consignee (new)
        /// </summary>
        public virtual string Consignee
        {
            get
            {
                return m_consignee;
            }

            set
            {
                m_consignee = value;
            }
        }

        /// <summary>
        /// Gets and sets Message
        /// </summary>
        public virtual string Message
        {
            get
            {
                return m_message;
            }

            set
            {
                m_message = value;
            }
        }
    }
}
