using System;

namespace ValnoNia.Domain
{
	/// <summary>
	/// One line of a shipment.
	/// </summary>
	[Serializable]
	public class OrderLine : ShipmentGenericEntity
	{
		public virtual int LineNo { get; set; }

		public virtual Shipment ContainingShipment { get; set; }
	}
}
