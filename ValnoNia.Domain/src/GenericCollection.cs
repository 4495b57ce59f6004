/*
 * Holds a byte array payload with a Guid tag and an int type code, linked to one Shipment. Clone
 * makes a shallow copy with Id 0 that shares the same byte array and Shipment with the source.
 */
using System;

namespace ValnoNia.Domain
{
    /// <summary>
    /// Summary description for GenericCollection.
    /// </summary>
    [Serializable()]
    public class GenericCollection : GenericEntity
    {
        #region Variables
        private Shipment _shipment;
        #endregion

        #region Properties
        public virtual byte[] Content { get; set; }

        public virtual Guid Tag { get; set; }

        public virtual int Type { get; set; }

        public virtual Shipment Shipment
        {
            get { return _shipment; }
            set { _shipment = value; }
        }
        #endregion

        public override object Clone()
        {
            GenericCollection result;
            result = (GenericCollection)this.MemberwiseClone();
            result.Id = 0;
            return result;
        }
    }
}
