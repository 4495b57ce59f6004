/*
 * Holds a message text with a reference count, an installation key and id, a client id, and a list
 * of shipment messages that the constructor starts as an empty ArrayList. Clone makes a shallow
 * copy with its own empty list, Id reset to 0 and ClientId set to the source's Id.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
    
	[Serializable()]
	public class MivenixMessage : GenericEntity
	{
		#region Variables

        private int messageReferencesCount;
        private string messageText;
        private IList shipmentMessages;

        private string installationKey;
        private int installationId;
        private int clientId;
		#endregion

		#region Construction

		public MivenixMessage() : base()
		{
			shipmentMessages = new ArrayList();
		}				
		#endregion

		#region Properties

		/// <summary>
		/// Stored separately. Nothing here keeps the count in step with the size of
		/// ShipmentMessages.
		/// </summary>
		public virtual int MessageReferenceCount
		{
			get { return this.messageReferencesCount; }
			set { this.messageReferencesCount = value; }
		}

        public virtual string MessageText
		{
            get { return this.messageText; }
            set { this.messageText = value; }
		}

        public virtual IList ShipmentMessages
		{
            get { return this.shipmentMessages; }
            set { this.shipmentMessages = value; }
		}

		public virtual int ClientId
		{
			get { return this.clientId; }
			set { this.clientId = value; }
		}

		public virtual string InstallationKey
		{
			get { return this.installationKey; }
			set { this.installationKey = value; }
		}

		public virtual int InstallationId
		{
			get { return this.installationId; }
			set { this.installationId = value; }
		}

		#endregion

        public override object Clone()
        {
            MivenixMessage Result = (MivenixMessage)this.MemberwiseClone();
            Result.ShipmentMessages = new ArrayList();
            Result.Id = 0;
            // For a source with Id 15, the copy gets Id 0 and ClientId 15, overwriting whatever
            // ClientId the source held.
            Result.ClientId = this.Id;
            return Result;
        }
	}
}
