using System;
using System.Collections;


namespace ValnoNia.Domain
{
	/// <summary>
	/// The ShipmentConnectionType names a kind of connection between shipments.
	/// </summary>
	[Serializable]
    public class ShipmentConnectionType : GenericEntity
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentConnectionType"/> class.
        /// </summary>
        public ShipmentConnectionType()
		{
            // The list starts empty so a new type can be enumerated before any connections are
            // attached.
            m_ShipmentConnections = new ArrayList();
		}

		#region Virtual implementation

        public virtual IList ShipmentConnections
        {
            get { return m_ShipmentConnections; }
            set { m_ShipmentConnections = value; }
        }

        /// <summary>
        /// Display name of the connection kind.
        /// </summary>
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion

		#region Private vars

        private String m_Name;
        private IList m_ShipmentConnections;

		#endregion
	}
}
