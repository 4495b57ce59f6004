using System;

namespace ValnoNia.Domain
{
    [Serializable]
    public class ShipmentMessage : GenericEntity
    {

        public ShipmentMessage()
        {
        }

        public virtual Shipment Shipment
        {
            get { return shipment; }
            set { shipment = value; }
        }

        public virtual MivenixMessage Message
        {
            get { return message; }
            set { message = value; }
        }

        public virtual MessageType MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
		
		/// <summary>
		/// The copy still shares the same MivenixMessage instance. Setting ClientId therefore
		/// also changes the source's message. This requires Message to be non-null.
		/// </summary>
		public override object Clone()
		{
			ShipmentMessage tL = (ShipmentMessage)this.MemberwiseClone();
            tL.Message.ClientId = tL.Message.Id;
			return tL;
		}

        private MessageType messageType;
        private Shipment shipment;
        private MivenixMessage message;
    }
}
