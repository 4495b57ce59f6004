using System;
using System.Collections;

namespace ValnoNia.Domain
{
	/// <summary>
	/// Carrier product a shipment is sent with.
	/// </summary>
	[Serializable]
	public class Product : GenericEntity
	{
		#region Variables
		private int clientId;
		private IList m_Shipments;
		#endregion

		#region Properties
		public virtual int ClientId
		{
			get { return clientId; }
			set { this.clientId = value; }
		}

		public virtual string CountryIso { get; set; }

		public virtual IList Shipments
		{
			get { return this.m_Shipments; }
			set { this.m_Shipments = value; }
		}
		#endregion

		/// <summary>
		/// The copy gets Id 0 and records the source Id in ClientId, like Carrier and Subcarrier.
		/// </summary>
		public override object Clone()
		{
			Product Result = (Product)this.MemberwiseClone();
			Result.Id = 0;
			Result.ClientId = this.Id;
			return Result;
		}
	}
}
