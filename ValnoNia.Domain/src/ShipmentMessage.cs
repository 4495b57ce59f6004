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
		/// The copy gets its own copy of the message, whose ClientId is the source message's Id, so
		/// the source's message is left as it is.
		/// </summary>
		public override object Clone()
		{
			ShipmentMessage tL = (ShipmentMessage)this.MemberwiseClone();
            if (tL.Message != null)
                tL.Message = (MivenixMessage)tL.Message.Clone();
			return tL;
		}

        private MessageType messageType;
        private Shipment shipment;
        private MivenixMessage message;
    }
}
