using System;
using System.Collections;

namespace ValnoNia.Domain
{
    /// <summary>
    /// An instance of the MessageType class represents a shipment message type.
    /// A message type provides the semantics for the message.
    /// Parent: <see cref="ValnoNia.Domain.GenericEntity">GenericEntity</see> 
    /// </summary>
    [Serializable]
    public class MessageType : GenericEntity
    {
        #region declarations
        private string description;
        /// <summary>
        /// The collection starts empty in the constructor, but the setter can replace it with null.
        /// </summary>
        private IList shipmentMessages;
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor for a MessageType object. Initializes ShipmentMessages collection
        /// </summary>
        public MessageType()
        {
            // Starting with an empty list lets messages be added without a null check.
            shipmentMessages = new ArrayList();
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets and sets Description field
        /// </summary>
        public virtual string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets and sets ShipmentMessages collection
        /// </summary>
        public virtual IList ShipmentMessages
        {
            get
            {
                return this.shipmentMessages;
            }

            set
            {
                this.shipmentMessages = value;
            }
        }
        #endregion
    }
}
