namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the DangerousGoods class represents amount of 
    /// a product and principally a kind of a product.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class DangerousGoods : GenericEntity
    {
        /// <summary>
        /// All fields keep their default values until set: strings are null and numbers are 0.
        /// </summary>
        private string m_Name;
        private string m_Type;
        /// <summary>
        /// Un is an int, so an unset value reads as 0 rather than empty.
        /// </summary>
        private int m_Un;
        private string m_ShortName;
        private string m_Description;
        private string m_DngClass;
        private string m_Classification;
        private string m_PackingGroup;
        private string m_Identification;
        private int m_Count;
        /// <summary>
        /// The G suffix marks grams, so weights are whole grams; 1.5 kg is stored as 1500.
        /// </summary>
        private int m_GrossWeightG;
        private int m_NetWeightG;
        /// <summary>
        /// The Mm3 suffix marks cubic millimetres, so this is a long: a 1 m cube is 1,000,000,000
        /// mm3, which is close to the int limit, and larger volumes would overflow an int.
        /// </summary>
        private long m_VolumeMm3;
        private string m_Ems;
        private string m_Mfag;
        private string m_FlashPoint;
        private string m_StowingCat;
        private string m_PageNumber;
        private string m_Labels;
        /// <summary>
        /// These three references point back to the owning package, line and shipment; Clone drops
        /// or replaces them rather than sharing them.
        /// </summary>
        private Package m_ItsPackage;
        private OrderLine m_ItsLine;
        private Shipment m_ItsShipment;
      

        /// <summary>
        /// Default onstructor
        /// </summary>
        public DangerousGoods()
        {
        }

        /// <summary>
        /// Gets and sets Name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets and sets Type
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
        /// Gets and sets Un
        /// </summary>
        public virtual int Un
        {
            get
            {
                return m_Un;
            }

            set
            {
                m_Un = value;
            }
        }

        /// <summary>
        /// Gets and sets ShortName
        /// </summary>
        public virtual string ShortName
        {
            get
            {
                return m_ShortName;
            }

            set
            {
                m_ShortName = value;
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
        /// Gets and sets DngClass
        /// </summary>
        public virtual string DngClass
        {
            get
            {
                return m_DngClass;
            }

            set
            {
                m_DngClass = value;
            }
        }

        /// <summary>
        /// Gets and sets Classification
        /// </summary>
        public virtual string Classification
        {
            get
            {
                return m_Classification;
            }

            set
            {
                m_Classification = value;
            }
        }

        /// <summary>
        /// Gets and sets PackingGroup
        /// </summary>
        public virtual string PackingGroup
        {
            get
            {
                return m_PackingGroup;
            }

            set
            {
                m_PackingGroup = value;
            }
        }

        /// <summary>
        /// Gets and sets Identification
        /// </summary>
        public virtual string Identification
        {
            get
            {
                return m_Identification;
            }

            set
            {
                m_Identification = value;
            }
        }

        /// <summary>
        /// Gets and sets Count
        /// </summary>
        public virtual int Count
        {
            get
            {
                return m_Count;
            }

            set
            {
                m_Count = value;
            }
        }

        /// <summary>
        /// Gets and sets GrossWeightG
        /// </summary>
        public virtual int GrossWeightG
        {
            get
            {
                return m_GrossWeightG;
            }

            set
            {
                m_GrossWeightG = value;
            }
        }

        /// <summary>
        /// Gets and sets NetWeightG
        /// </summary>
        public virtual int NetWeightG
        {
            get
            {
                return m_NetWeightG;
            }

            set
            {
                m_NetWeightG = value;
            }
        }

        /// <summary>
        /// Gets and sets VolumeMm3
        /// </summary>
        public virtual long VolumeMm3
        {
            get
            {
                return m_VolumeMm3;
            }

            set
            {
                m_VolumeMm3 = value;
            }
        }

        /// <summary>
        /// Gets and sets Ems
        /// </summary>
        public virtual string Ems
        {
            get
            {
                return m_Ems;
            }

            set
            {
                m_Ems = value;
            }
        }

        /// <summary>
        /// Gets and sets Mfag
        /// </summary>
        public virtual string Mfag
        {
            get
            {
                return m_Mfag;
            }

            set
            {
                m_Mfag = value;
            }
        }

        /// <summary>
        /// Gets and sets FlashPoint
        /// </summary>
        public virtual string FlashPoint
        {
            get
            {
                return m_FlashPoint;
            }

            set
            {
                m_FlashPoint = value;
            }
        }

        /// <summary>
        /// Gets and sets StowingCat
        /// </summary>
        public virtual string StowingCat
        {
            get
            {
                return m_StowingCat;
            }

            set
            {
                m_StowingCat = value;
            }
        }

        /// <summary>
        /// Gets and sets PageNumber
        /// </summary>
        public virtual string PageNumber
        {
            get
            {
                return m_PageNumber;
            }

            set
            {
                m_PageNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets Labels
        /// </summary>
        public virtual string Labels
        {
            get
            {
                return m_Labels;
            }

            set
            {
                m_Labels = value;
            }
        }

        /// <summary>
        /// Gets and sets Packingtypecode
        /// </summary>
        public virtual string Packingtypecode { get; set; }

        /// <summary>
        /// Gets and sets Packingtypename
        /// </summary>
        public virtual string Packingtypename { get; set; }

        /// <summary>
        /// Gets and sets SpecialProvisions
        /// </summary>
        public virtual string SpecialProvisions { get; set; }

        /// <summary>
        /// Gets and sets LimitedQuantities
        /// </summary>
        public virtual string LimitedQuantities { get; set; }

        /// <summary>
        /// Gets and sets ExceptedQuantities
        /// </summary>
        public virtual string ExceptedQuantities { get; set; }

        /// <summary>
        /// Gets and sets PackingInstructions
        /// </summary>
        public virtual string PackingInstructions { get; set; }

        /// <summary>
        /// Gets and sets SpecialPackingProvision
        /// </summary>
        public virtual string SpecialPackingProvision { get; set; }

        /// <summary>
        /// Gets and sets MixedPackingInstruction
        /// </summary>
        public virtual string MixedPackingInstruction { get; set; }

        /// <summary>
        /// Gets and sets PortTankBulkInstructions
        /// </summary>
        public virtual string PortTankBulkInstructions { get; set; }

        /// <summary>
        /// Gets and sets PortTankBulkSpecialProvisions
        /// </summary>
        public virtual string PortTankBulkSpecialProvisions { get; set; }

        /// <summary>
        /// Gets and sets TankCode
        /// </summary>
        public virtual string TankCode { get; set; }

        /// <summary>
        /// Gets and sets AdrTankSpecialProvisions
        /// </summary>
        public virtual string AdrTankSpecialProvisions { get; set; }


        /// <summary>
        /// Gets and sets Vehicle
        /// </summary>
        public virtual string Vehicle { get; set; }

        /// <summary>
        /// Gets and sets TransportCategory
        /// </summary>
        public virtual string TransportCategory { get; set; }

        /// <summary>
        /// Gets and sets SpecialProvisionsPackages
        /// </summary>
        public virtual string SpecialProvisionsPackages { get; set; }

        /// <summary>
        /// Gets and sets SpecialProvisionsBulk
        /// </summary>
        public virtual string SpecialProvisionsBulk { get; set; }

        /// <summary>
        /// Gets and sets SpecialProvisionsHandling
        /// </summary>
        public virtual string SpecialProvisionsHandling { get; set; }

        /// <summary>
        /// Gets and sets SpecialProvisionsOperation
        /// </summary>
        public virtual string SpecialProvisionsOperation { get; set; }

        /// <summary>
        /// Gets and sets MarinePollutant
        /// </summary>
        public virtual string MarinePollutant { get; set; }

        /// <summary>
        /// Gets and sets SecondaryClasses
        /// </summary>
        public virtual string SecondaryClasses { get; set; }

        /// <summary>
        /// Gets and sets SubsidiaryRisk
        /// </summary>
        public virtual string SubsidiaryRisk { get; set; }

        /// <summary>
        /// Gets and sets LqCount
        /// </summary>
        public virtual int LqCount { get; set; }

        /// <summary>
        /// Gets and sets LqGrossWeight
        /// </summary>
        public virtual int LqGrossWeight { get; set; }

        public virtual Package ItsPackage
        {
            get
            {
                return m_ItsPackage;
            }

            set
            {
                m_ItsPackage = value;
            }
        }

        public virtual OrderLine ItsLine
        {
            get
            {
                return m_ItsLine;
            }

            set
            {
                m_ItsLine = value;
            }
        }

        public virtual Shipment ItsShipment
        {
            get
            {
                return m_ItsShipment;
            }

            set
            {
                m_ItsShipment = value;
            }
        }

        /// <summary>
        /// Clone uses MemberwiseClone directly instead of base.Clone, so Id is kept rather than
        /// reset to 0 and isCloned is not set on the original.
        /// </summary>
        public override object Clone()
        {
            // All string and number fields are copied across, so the clone carries the same goods
            // data as the original.
            var ret = (DangerousGoods)MemberwiseClone();
            // Puts a new OrderLine in place of the shared one, with the id and line number of the
            // original line; goods without a line keep none.
            ret.ItsLine = ItsLine == null ? null : new OrderLine { Id = ItsLine.Id, LineNo = ItsLine.LineNo };
            // The back reference to the shipment is cleared, so whoever takes the clone has to
            // attach it to a shipment.
            ret.m_ItsShipment = null;
            // The package link is cleared as well, so the clone belongs to no package until one is
            // assigned.
            ret.ItsPackage = null;

            return ret;
        }
    }
}
