/*
 * Stores binary content under a Guid tag together with a list of shipments. The constructor leaves
 * that list null, so code that reads Shipments has to allow for null.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ValnoNia.Domain
{
    [Serializable]
    public class ShipmentBinaryDetail : GenericEntity
    {
        #region properties
        public virtual byte[] Content{ get; set; }

        public virtual Guid Tag { get; set; }

        public virtual IList Shipments
        {
            get { return _shipments; }
            set { _shipments = value; }
        }
        #endregion

        public ShipmentBinaryDetail()
        {

        }

        #region private vars
        private IList _shipments;
        #endregion
    }
}
