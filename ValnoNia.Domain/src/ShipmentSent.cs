using System;
using System.Xml.Serialization;

namespace ValnoNia.Domain
{
	/// <summary>
	/// ShipmentSent er et hjelpeobjekt som tar vare på informasjon om sending skal sendes på nytt
	/// hvis setningen feiler.
	/// 
	/// </summary>
	[Serializable]
    public class ShipmentSent : GenericEntity
	{
		public ShipmentSent()
		{
		}

        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime TheDate
        {
            get { return m_TheDate; }
            set { m_TheDate = value; }
        }

        /// <summary>
        /// Stored as a raw int; zero is indistinguishable from unset.
        /// </summary>
        public virtual int LastStatus
        {
            get { return m_LastStatus; }
            set { m_LastStatus = value; }
        }

        public virtual Shipment ContainingShipment
        {
            get { return m_containingShipment; }
            set { m_containingShipment = value; }
        }

		#region Private vars

		private DateTime m_TheDate;
		private int m_LastStatus;
		private Shipment m_containingShipment;
		
		#endregion
	}
}
