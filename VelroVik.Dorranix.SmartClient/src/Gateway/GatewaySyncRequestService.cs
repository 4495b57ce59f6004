/*
 * Client for a SOAP service that takes transaction packages and answers at once. Each method
 * passes its arguments to Invoke under its own name as a wrapped, literal document call and casts
 * the first element of the reply to the method's return type.
 */
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using VelroVik.Dorranix.Ca.TransactionData;

namespace VelroVik.Dorranix.Gateway.SyncProcessing.Proxy
{
    /// <summary>
    /// SOAP client of the configuration gateway, which processes the packages while the client waits.
    /// </summary>
    [WebServiceBinding(Name = "GatewaySyncRequestServiceSoap", Namespace = "http://tempuri.org/")]
    public class GatewaySyncRequestService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/Init", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool Init()
        {
            return (bool)Invoke("Init", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ProcessPackage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool ProcessPackage(BinaryTransactionPackage package)
        {
            // Unlike the asynchronous gateway's ProcessPackage, this one returns the service's
            // bool answer.
            return (bool)Invoke("ProcessPackage", new object[] { package })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/CheckIfHasToBeUpdated", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool CheckIfHasToBeUpdated(BinaryTransactionPackage package)
        {
            return (bool)Invoke("CheckIfHasToBeUpdated", new object[] { package })[0];
        }

        /// <summary>
        /// The SOAP action and namespaces must match the service's description, or the call is not
        /// accepted.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/CheckIfHasToBeUpdatedPartially", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public List<string> CheckIfHasToBeUpdatedPartially(BinaryTransactionPackage package)
        {
            // Invoke reads the reply as the declared return type, so the cast to List<string>
            // matches it.
            return (List<string>)Invoke("CheckIfHasToBeUpdatedPartially", new object[] { package })[0];
        }
    }
}
