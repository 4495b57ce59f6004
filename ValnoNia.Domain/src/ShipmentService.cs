/*
 * Link entity that pairs one Service with one Shipment. Shipment keeps these links in its
 * ShipmentServices list, apart from its typed Services list.
 */
using System;
using System.Xml.Serialization;

namespace ValnoNia.Domain
{
	[Serializable]
	public class ShipmentService : GenericEntity
	{
		public ShipmentService()
		{
		}

        public virtual Service Service
        {
            get { return service; }
            set { service = value; }
        }

        public virtual Shipment Shipment
        {
            get { return shipment; }
            set { shipment = value; }
        }

		private Service service;
        private Shipment shipment;
	}
}
