/*
 * Base entity for shipments, packages and order lines, holding the generic AWB, submit date,
 * checksum, installation and carrier ids, plus lists of status histories and references. The two
 * constructors leave those lists in different states. The parameterless one makes them empty,
 * while the id constructor sets the Id and leaves both lists null.
 */
using System;
using System.Collections;
using System.Xml.Serialization

;
namespace ValnoNia.Domain
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read Shipment, Package and OrderLine objects
    /// wherever this base type is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Shipment))]
    [XmlInclude(typeof(Package))]
    [XmlInclude(typeof(OrderLine))]
	public class ShipmentGenericEntity : GenericEntity
    {
        #region virtual properties

        /// <summary>
        /// GenericAWB uses its own field, separate from Shipment's m_AWB, so setting Shipment.AWB
        /// does not change GenericAWB, and the reverse also holds.
        /// </summary>
        public virtual string GenericAWB
        {
            get{ return awb; }
            set { awb = value; }
        }
        public virtual DateTime? GenericDateSubmitted
        {
            get{ return dateSubmitted; }
            set{ dateSubmitted = value; }
        }
        public virtual int? AwbChecksum
        {
            get { return awbChecksum; }
            set { awbChecksum = value; }
        }
        public virtual int? InstallationId
        {
            get { return installationId; }
            set { installationId = value; }
        }
        public virtual int? VirtualInstallationId
        {
            get{ return virtualInstallationId; }
            set{ virtualInstallationId = value; }
        }
        public virtual int? CarrierConceptId
        {
            get{ return carrierConceptId; }
            set{ carrierConceptId = value; }
        }
        public virtual IList Histories
        {
            get { return m_Histories; }
            set { m_Histories = value; }
        }
        public virtual IList References
        {
            get { return m_References; }
            set { m_References = value; }
        }
        public virtual string EntityType
        {
            get { return m_EntityType; }
            set{ m_EntityType = value; }
        }
        #endregion

        #region construct
        
        public ShipmentGenericEntity()
        {
            this.m_References = new ArrayList();
            this.m_Histories = new ArrayList();
        }
        
        /// <summary>
        /// Histories and References start as null here, unlike in the parameterless constructor, so
        /// code that enumerates them, such as Shipment.Clone, needs them set first.
        /// </summary>
        public ShipmentGenericEntity(int id)
        {
            this.Id = id;
            this.m_References = null;
            this.m_Histories = null;
        }
        #endregion

        #region private vars
        private String m_EntityType;
        protected String awb;
        protected DateTime? dateSubmitted;
        protected int? awbChecksum;
        protected int? installationId;
        protected int? virtualInstallationId;
    	protected int? carrierConceptId;
        // reference fields
        private IList m_Histories;
        private IList m_References;
        #endregion
    }
}
