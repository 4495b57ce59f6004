namespace ValnoNia.Domain
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// GenericEntity is the basic class for all containable object classes
    /// Under NHibernate contaioner mode (schema generation), this class defines
    /// the Id parameter for all inheriting classes
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DorranixException))]
    [XmlInclude(typeof(DorranixInnerException))]
    [XmlInclude(typeof(DorranixInfo))]
    [XmlInclude(typeof(DorranixProperty))]
    [XmlInclude(typeof(PackageHeader))]
    [XmlInclude(typeof(MobilePackage))]
    public abstract class GenericEntity : Interfaces.IEntity, ICloneable
    {
        /// <summary>
        /// Id is left out of the XML, so a deserialized entity always comes back with Id 0.
        /// </summary>
        [XmlIgnore]
        protected int m_Id;

        /// <summary>
        /// The clone flag is left out of the XML as well.
        /// </summary>
        [XmlIgnore]
        protected bool isCloned;

        /// <summary>
        /// Id of object. In NHibernate mode, this field corresponds to an unique Id field
        /// created by the schema generation functinality of NHibernate. 
        /// </summary>
        public virtual int Id
        {
            get
            {
                return m_Id;
            }

            set
            {
                m_Id = value;
            }
        }

        /// <summary>
        /// Constructor does absolutely nothing
        /// </summary>
        public GenericEntity()
        {
        }

        /// <summary>
        /// Constructor for the GenericEntity class
        /// Sets the Id property to the specified value
        /// </summary>
        /// <param name="id">New Id, unique identity for this class and all subclasses</param>
        public GenericEntity(int id) : this()
        {
            // The chained call to the parameterless constructor runs first; it does nothing, so Id
            // is the only state set here.
            m_Id = id;
        }

        /// <summary>
        /// Default shallow clone. MemberWise clone with Id always set to 0
        /// </summary>
        /// <returns>Shallow clone with Id = 0</returns>
        public virtual object Clone()
        {
            // The flag is set on this object, the source, before it is copied, so the copy also
            // has isCloned set to true.
            isCloned = true;
            var generic = (GenericEntity)this.MemberwiseClone();
            // A zero Id marks the copy as not yet saved, so it is stored as a new row rather than
            // overwriting the original.
            generic.Id = 0;
            return generic;
            
        }
        
    }
}
