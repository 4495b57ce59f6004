using System;

namespace ValnoNia.Domain
{
	/// <summary>
	/// One package of a shipment.
	/// </summary>
	[Serializable]
	public class Package : ShipmentGenericEntity
	{
	}
}
