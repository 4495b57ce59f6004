/*
 * Names one kind of shipment as a GenericEntity subclass with a mutable Name, and
 * Shipment.TypeofShipment refers to it.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;

namespace Mivenix.Domain.Chod {
	#region ShipmentKind
	[Serializable()]
	[XmlRoot(ElementName="ShipmentKind", Namespace="http://example.com/schemas/SiteServer")]
    public class ShipmentKind : GenericEntity {
		private string	m_Name;

		public ShipmentKind() : base() {
		}

		public virtual string Name {
			get { 
				return m_Name; 
			}
			set { 
				m_Name = value; 
			}
		}
	}
	#endregion
}
