namespace ValnoNia.Domain
{
    using System;

    /// <summary>
    /// An instance of the LatestStatusHistory class represents the latest status that
    /// a shipment can have. A status is associated with a 
    /// status type and a status history entry.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class LatestStatusHistory : GenericEntity
    {
        /// <summary>
        /// All four links are null until set; Timestamp is nullable, so an unset timestamp reads as
        /// null rather than DateTime.MinValue.
        /// </summary>
        private Shipment m_shipment;
        private StatusHistoryType m_StatusHistoryType;
        private StatusHistory m_StatusHistory;
        private DateTime? m_Timestamp;

        /// <summary>
        /// Constructor for the LatestStatusHistory class
        /// </summary>
        public LatestStatusHistory()
        {
        }

        /// <summary>
        /// Get or sets reference to parent instance
        /// </summary>
        public virtual Shipment ItsShipment
        {
            get
            {
                return m_shipment;
            }

            set
            {
                m_shipment = value;
            }
        }

        /// <summary>
        /// Get or sets reference to parent instance
        /// </summary>
        public virtual StatusHistory ItsStatusHistory
        {
            get
            {
                return m_StatusHistory;
            }

            set
            {
                m_StatusHistory = value;
            }
        }

        public virtual StatusHistoryType ItsStatusHistoryType
        {
            get
            {
                return m_StatusHistoryType;
            }

            set
            {
                m_StatusHistoryType = value;
            }
        }

        public virtual DateTime?  Timestamp
        {
            get
            {
                return m_Timestamp;
            }

            set
            {
                m_Timestamp = value;
            }
        }

        /// <summary>
        /// The body is empty, so calling Dispose releases nothing and has no effect on state.
        /// </summary>
        public virtual void Dispose()
        {
            
        }
    }
}
