using System;
using System.Collections;

namespace ValnoNia.Domain
{
	/// <summary>
	/// Additional service booked for shipments.
	/// </summary>
	[Serializable]
	public class Service : GenericEntity
	{
		public virtual IList Shipments { get; set; }
	}
}
