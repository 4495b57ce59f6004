using System;
using System.Collections;
using System.Xml.Serialization;

namespace ValnoNia.Domain
{
	/// <summary>
	/// The ShipmentType class holds all possible types of shipments. Used for handling routing of shipments.
	/// 
	/// </summary>
	[Serializable]
    public class ShipmentType : GenericEntity
	{
		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentType"/> class.
        /// </summary>
		public ShipmentType()
		{
			// The list starts empty so that every type can be enumerated without null checks.
			m_Shipments = new ArrayList();
		}
		#endregion

		#region Virtual functions

		/// <summary>
		/// The shipments of this type; Shipment.TypeofShipment points back to it.
		/// </summary>
		public virtual IList Shipments
		{
			get { return m_Shipments; }
			set { m_Shipments = value; }
		}

		public virtual String Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		#endregion

		#region Private vars

		private String m_Name;
		private IList m_Shipments;

		#endregion
	}
}
