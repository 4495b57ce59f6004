/*
 * Carries one message of a shipment as a text and an integer type code, and a null text is written
 * to XML as a nil element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;

namespace Mivenix.Domain.Chod {
	#region ShipmentMessage
	[Serializable()]
	[XmlRoot(ElementName = "ShipmentMessage", Namespace = "http://example.com/schemas/SiteServer")]
	public class ShipmentMessage {
		/// <summary>
		/// The type code is 0 until it is set.
		/// </summary>
		private int messageType;
		private string message;

		public ShipmentMessage() {		
		}

		[XmlElement(IsNullable = true)]
		public string Message {
			get { return message; }
			set { message = value; }
		}

		public virtual int MessageType {
			get { return messageType; }
			set { messageType = value; }
		}

    }
	#endregion
}
