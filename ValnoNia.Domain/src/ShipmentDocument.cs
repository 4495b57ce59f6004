using System;

namespace ValnoNia.Domain
{
    /// <summary>
    /// A ShipmentDocument is a relation between 
    /// a Printer instance and a DocumentType for 
    /// a application distributed printing of 
    /// documents, such as postage, customs etc.
    /// </summary>
    [Serializable]
    public class ShipmentDocument : DocumentGenericEntity
    {
        public ShipmentDocument()
        {
        }

        #region	virtual properties
        
        /// <summary>
        /// The ID of the document which is to be printed. this may the 
        /// postage or any form supported									 
        /// </summary>
        public virtual int? DocumentID
        {
            get { return _documentID; }
            set { _documentID = value; }
        }
        /// <summary>
        /// The number of document to be printed
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// The path of printer to which the prinitng to be done .usaully a UNC path
        /// </summary>
        public virtual string PrinterPath
        {
            get { return _printerPath; }
            // Values over 100 characters are rejected with ArgumentOutOfRangeException, while null
            // and empty values are accepted. The check is done here so that an oversized path
            // fails when it is assigned.
            set
            {
                if (value != null && value.Length > 100)
                {
                    throw new ArgumentOutOfRangeException("Invalid value for ShdprinterPath", value,
                                                          value.ToString());
                }
                this._printerPath = value;
            }
        }
        /// <summary>
        /// the date when the document was queued for printng.
        /// </summary>
        public virtual DateTime? DatePrinted
        {
            get { return _datePrinted; }
            set { _datePrinted = value; }
        }
        /// <summary>
        /// Physical position of the printer
        /// </summary>
        public virtual int PrintBox
        {
            get { return _printbox; }
            set { _printbox = value; }
        }
        /// <summary>
        /// Indciates whether the document was printed manually
        /// </summary>
        public virtual bool ManualPrint
        {
            get { return _manualPrint; }
            set { _manualPrint = value; }
        }
        /// <summary>
        /// Binary contents of the document 
        /// </summary>
        public virtual byte[] DocContent
        {
            get { return _docContent; }
            set { _docContent = value; }
        }

        /// <summary>
        /// Back-reference to the owning shipment; Shipment.Clone repoints it at the copy.
        /// </summary>
        public virtual Shipment ItsShipment
        {
            get { return _itsShipment; }
            set { _itsShipment = value; }
        } 


        #endregion

        #region private vars
        
        /// <summary>
        /// DocumentID for the reference.
        /// </summary>
        protected int? _documentID;
        /// <summary>
        /// The number of print times to be performed
        /// </summary>
        protected int _count;
        /// <summary>
        /// The printer path
        /// </summary>
        protected string _printerPath;
        /// <summary>
        /// The Date of printing.
        /// </summary>
        protected DateTime? _datePrinted;
        /// <summary>
        /// The number of boxes to be printed
        /// </summary>
        protected int _printbox;
        /// <summary>
        /// whether the printing is to be done manually
        /// </summary>
        protected bool _manualPrint;
        /// <summary>
        /// Content of the document.
        /// </summary>
        protected byte[] _docContent;

        protected Shipment _itsShipment;

        #endregion
    }
}
