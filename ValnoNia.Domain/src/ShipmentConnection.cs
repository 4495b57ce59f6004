using System;


namespace ValnoNia.Domain
{
	/// <summary>
	/// The ShipmentConnection association class is a class for handling connection between two Shipments.
	/// It has a connection between its parent Shipment and itself and a connection between itself and its
	/// child Shipment. There are two derived classes from this one that implement a ParentShipment and a
	/// ChildShipment.
	/// </summary>
	[Serializable]
    public class ShipmentConnection : GenericEntity
	{
        #region Protect vars

        protected ShipmentConnectionType m_TypeOfShipmentConnection;
		protected Shipment m_ParentShipment;
		protected Shipment m_ChildShipment; 

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentConnection"/> class.
        /// </summary>
		public ShipmentConnection()
		{
			
		}

        #region Virtual properties

        /// <summary>
        /// Names the kind of link; the ShipmentConnectionType collection holds every connection of
        /// that kind.
        /// </summary>
        public virtual ShipmentConnectionType TypeOfShipmentConnection
        {
            get { return m_TypeOfShipmentConnection; }
            set { m_TypeOfShipmentConnection = value; }
        }

        /// <summary>
        /// Parent and child are both plain references, so one connection row joins exactly two
        /// shipments.
        /// </summary>
        public virtual Shipment ParentShipment
        {
            get { return m_ParentShipment; }
            set { m_ParentShipment = value; }
        }

        public virtual Shipment ChildShipment
        {
            get { return m_ChildShipment; }
            set { m_ChildShipment = value; }
        } 

        #endregion
    }
}
