/*
 * Ties one label's binary content to the shipment document, the report format and the package it
 * belongs to, each held as a plain reference that is read and set directly.
 */
namespace ValnoNia.Domain
{
    public class ShipmentDocumentLabel : DocumentGenericEntity
    {
        /// <summary>
        /// The constructor sets nothing, so the content and all three links start null until they
        /// are assigned.
        /// </summary>
        public ShipmentDocumentLabel()
        {
            
        }
        
        public virtual byte[] Sdlcontent
        {
            get { return _sdlcontent; }
            set { _sdlcontent = value; }
        }

        public virtual ShipmentDocument ShipmentDocument
        {
            get { return _shipmentDocument; }
            set { _shipmentDocument = value; }
        }

        public virtual ReportFormat ReportFormat
        {
            get { return _reportFormat; }
            set { _reportFormat = value; }
        }

        public virtual Package Package
        {
            get { return _package; }
            set { _package = value; }
        }

        #region private vars
        protected int _id;
        protected byte[] _sdlcontent;
        protected ShipmentDocument _shipmentDocument;
        protected ReportFormat _reportFormat;
        protected Package _package;
        #endregion

    }

}
