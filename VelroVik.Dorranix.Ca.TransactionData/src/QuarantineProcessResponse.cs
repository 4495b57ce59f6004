/*
 * Reports the outcome of reprocessing quarantined data as a message, stack trace, timestamp and a
 * list of errors for single items. Each QuarantineReprocessError identifies the failed item by
 * AWB, actor and product, and adds a description. Both classes only carry data and contain no
 * logic. Errors stays null until assigned, because the constructor does not create a list.
 * TimeStamp stays DateTime.MinValue unless it is set.
 */
using System;
using System.Collections.Generic;

namespace VelroVik.Dorranix.Ca.TransactionData
{
    [Serializable]
    public class QuarantineProcessResponse
    {
        private List<QuarantineReprocessError> errors;
        private string stackTrace;
        private DateTime timeStamp;
        private string message;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor like this one to rebuild the
        /// object.
        /// </summary>
        public QuarantineProcessResponse() { }

        /// <summary>
        /// Writes each list entry as a QuarantineReprocessError element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(QuarantineReprocessError))]
        public List<QuarantineReprocessError> Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        public string StackTrace
        {
            get { return stackTrace; }
            set { stackTrace = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
    }

    /// <summary>
    /// Describes one item that failed reprocessing. Actor and product are given both as numeric ids
    /// and as names.
    /// </summary>
    [Serializable]
    public class QuarantineReprocessError
    {
        private string awb;
        /// <summary>
        /// Backs the ActorClientId property, even though the words of the two names are in the
        /// opposite order.
        /// </summary>
        private int clientActorId;
        private string actorName;
        private int productClientId;
        private string productName;
        private int productConceptId;
        private string errorDescription;
        public QuarantineReprocessError() { }


        public string AWB
        {
            get { return awb; }
            set { awb = value; }
        }

        public int ActorClientId
        {
            get { return clientActorId; }
            set { clientActorId = value; }
        }

        public string ActorName
        {
            get { return actorName; }
            set { actorName = value; }
        }

        public int ProductClientId
        {
            get { return productClientId; }
            set { productClientId = value; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        public int ProductConceptId
        {
            get { return productConceptId; }
            set { productConceptId = value; }
        }

        public string ErrorDescription
        {
            get { return errorDescription; }
            set { errorDescription = value; }
        }
    }
}
