using System;
using System.Xml.Serialization;

namespace ValnoNia.Domain
{
	/// <summary>
	/// ShipmentStatuHistory is a concrete implementation of one of the association classes in the 
	/// model, the association class StatusHistory which tracks all status changes made to an entity.
	/// The entities that are tracked status changes are Packages, Orderlines etc.
	/// 
	/// </summary>
	[Serializable]
    public class ShipmentStatusHistory : StatusHistory
	{
		#region Construction & Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentStatusHistory"/> class.
        /// </summary>
		public ShipmentStatusHistory()
		{
			
		}

		#endregion

		#region Virtual customizations

        public virtual string User
        {
            get { return m_User; }
            set { m_User = value; }
        }

		/// <summary>
		/// Non-nullable, so an unset value reads as 0.
		/// </summary>
		public virtual int ActorClientId { get; set; }

        public virtual ShipmentStatusType TypeofShipmentStatus
        {
            get { return m_TypeofShipmentStatus; }
            set { m_TypeofShipmentStatus = value; }
        }

		/// <summary>
		/// A nullable GUID, so a history row can exist before one is assigned.
		/// </summary>
		public virtual Guid? GlobalUniqueId
        {
			get { return m_globalUniqueId; }
			set { m_globalUniqueId = value; }
        }

		/// <summary>
		/// A plain int, so an unset value reads as 0, the same as an explicit 0.
		/// </summary>
		public virtual int OldId 
        {
			get { return m_oldId; }
			set { m_oldId = value; }
        }

		public virtual DateTime? DateModified
        {
			get { return m_dateModified; }
			set { m_dateModified = value; }
        }

		#endregion

		#region Private vars

		private String m_User;
		private ShipmentStatusType m_TypeofShipmentStatus;
		private Guid? m_globalUniqueId;
		private DateTime? m_dateModified;
		private int m_oldId;

		#endregion

    }
}
