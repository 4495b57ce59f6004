namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the ConnectedParentShipment class represents a connection between two shipments
    /// </summary>
    [Serializable]
    public class ConnectedParentShipment : GenericEntity, ICloneable
    {
        /// <summary>
        /// These fields are protected so subclasses can reach them without going through the
        /// virtual properties.
        /// </summary>
        protected ShipmentConnectionType m_TypeOfShipmentConnection;
        protected Shipment m_ParentShipment;
        protected Shipment m_Itself;

        /// <summary>
        /// Constructor for ConnectedParentShipment class
        /// </summary>
        public ConnectedParentShipment()
        {
        }

        /// <summary>
        /// Get or set TypeOfShipmentConnection
        /// </summary>
        public virtual ShipmentConnectionType TypeOfShipmentConnection
        {
            get { return this.m_TypeOfShipmentConnection; }
            set { this.m_TypeOfShipmentConnection = value; }
        }

        /// <summary>
        /// Get or set Itself
        /// </summary>
        public virtual Shipment Itself
        {
            get { return this.m_Itself; }
            set { this.m_Itself = value; }
        }

        /// <summary>
        /// Get or set ParentShipment
        /// </summary>
        public virtual Shipment ParentShipment
        {
            get
            {
                return this.m_ParentShipment;
            }

            set
            {
                this.m_ParentShipment = value;
            }
        }

        /// <summary>
        /// Unlike the base clone, this also copies the parent shipment, so the clone does not share
        /// it with the original.
        /// </summary>
        public override object Clone()
        {
            // The base clone resets Id to 0, so the copy is treated as a new entity.
            var connectedParent = (ConnectedParentShipment)base.Clone();
            // Throws NullReferenceException when ParentShipment is null; Itself and the connection
            // type stay shared with the original.
            connectedParent.ParentShipment = (Shipment)ParentShipment.Clone();
            return connectedParent;
        }
    }
}
