using System;

namespace ValnoNia.Domain
{
	/// <summary>
	/// A reference attached to a shipment, package or order line.
	/// </summary>
	[Serializable]
	public class Reference : GenericEntity
	{
		public virtual ShipmentGenericEntity TheGenericEntity { get; set; }
	}
}
