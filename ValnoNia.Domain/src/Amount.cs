/*
 * Holds one monetary value as a double, tied to an AmountType, a Currency and the Shipment it
 * belongs to.
 */
using System;

namespace ValnoNia.Domain
{
	[Serializable()]
	public class Amount : GenericEntity
	{
		#region Variables
		private double m_Value;
		private AmountType m_TypeOfAmount;
		private Currency m_TheCurrency;
		private Shipment m_TheShipment;
		#endregion
		#region Construction
		/// <summary>
		/// A new instance has Value 0 and null type, currency and shipment until they are set.
		/// </summary>
		public Amount()
		{
		}
		#endregion
		#region Properties
		
		public virtual double Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		public virtual AmountType TypeOfAmount
		{
			get { return m_TypeOfAmount; }
			set { m_TypeOfAmount = value; }
		}

		public virtual Currency TheCurrency
		{
			get { return m_TheCurrency; }
			set { m_TheCurrency = value; }
		}

		public virtual Shipment TheShipment
		{
			get { return m_TheShipment; }
			set { m_TheShipment = value; }
		}
		#endregion
	}
}
