namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the ConnectedChildShipment class represents a connection between two shipments
    /// </summary>
    [Serializable]
    public class ConnectedChildShipment : GenericEntity
    {
        /// <summary>
        /// These fields are protected so subclasses can reach them without going through the
        /// virtual properties.
        /// </summary>
        protected ShipmentConnectionType m_TypeOfShipmentConnection;
        protected Shipment m_Itself;
        protected Shipment m_ChildShipment;

        /// <summary>
        /// Creates a new instance of ConnectedChildShipment class
        /// </summary>
        public ConnectedChildShipment()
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
        /// Get or set ChildShipment
        /// </summary>
        public virtual Shipment ChildShipment
        {
            get
            {
                return this.m_ChildShipment;
            }

            set
            {
                this.m_ChildShipment = value;
            }
        }

        /// <summary>
        /// Unlike the base clone, this also copies the child shipment, so the clone does not share
        /// it with the original.
        /// </summary>
        public override object Clone()
        {
            // The base clone resets Id to 0, so the copy is treated as a new entity.
            var connectedChild = (ConnectedChildShipment)base.Clone();
            // Throws NullReferenceException when ChildShipment is null; Itself and the connection
            // type stay shared with the original.
            connectedChild.ChildShipment = (Shipment)ChildShipment.Clone();
            return connectedChild;
        }
    }
}
