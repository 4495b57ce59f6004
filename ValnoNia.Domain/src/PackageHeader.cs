namespace ValnoNia.Domain
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    /// <summary>
    /// An instance of the package class represents packagedetails
    /// for a warehouse package.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class PackageHeader : GenericEntity
    {
        /// <summary>
        /// Constructor for the PackageHeader class
        /// </summary>
        public PackageHeader()
        {
            // Packages starts empty; its comment asks for at least one package, but nothing here
            // enforces that.
            Packages = new ArrayList();
        }

        /// <summary>
        /// ='Packages'
        /// Library: ='ValnoNia.Domain'
        /// Type: ='MobilePackage'
        /// Cardinality:
        /// [Min=1] [Max=Unbounded] [Min=1, Max=Unbounded] 
        /// </summary>
        [XmlArrayItem(typeof(MobilePackage))]
        public virtual IList Packages { get; set; }

        /// <summary>
        /// Gets and sets InstallationID
        /// </summary>
        public virtual int InstallationID { get; set; }

        /// <summary>
        /// Gets and sets actorID
        /// </summary>
        public virtual int? actorID { get; set; }

        /// <summary>
        /// Gets and sets UserID
        /// </summary>
        public virtual int? UserID { get; set; }

        /// <summary>
        /// Gets and sets EventCodeID
        /// </summary>
        public virtual int EventCodeID { get; set; }

        /// <summary>
        /// Gets and sets LocationID
        /// </summary>
        public virtual int? LocationID { get; set; }

        /// <summary>
        /// Gets and sets DeviceID
        /// </summary>
        public virtual string DeviceID { get; set; }

        /// <summary>
        /// Gets and sets GpsLatitude
        /// </summary>
        public virtual double? GpsLatitude { get; set; }

        /// <summary>
        /// Gets and sets GpsLongitude
        /// </summary>
        public virtual double? GpsLongitude { get; set; }

        /// <summary>
        /// Gets and sets Signature
        /// </summary>
        public virtual byte[] Signature { get; set; }

        /// <summary>
        /// Gets and sets SignatureName
        /// </summary>
        public virtual string SignatureName { get; set; }  

        /// <summary>
        /// Gets and sets LocationName
        /// </summary>
        public virtual string LocationName { get; set; }
       
        /// <summary>
        /// Gets and sets LocationDesc
        /// </summary>
        public virtual string LocationDesc { get; set; }       

        /// <summary>
        /// Gets and sets DateProccessed
        /// </summary>
        public virtual DateTime? DateProccessed { get; set; }

        /// <summary>
        /// Gets and sets EpiNumber
        /// </summary>
        public virtual string EpiNumber { get; set; }   
    }
}
