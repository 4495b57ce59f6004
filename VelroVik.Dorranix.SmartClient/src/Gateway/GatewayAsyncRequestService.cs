/*
 * Client for a SOAP service that takes transaction packages. Each method sends its arguments
 * through Invoke under its own name as a wrapped, literal document call and casts the first
 * element of the reply. Calls go to the Url set on the instance.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClientWire;

namespace VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy
{
    /// <summary>
    /// SOAP client of the data gateway, which takes the packages to process later.
    /// </summary>
    [WebServiceBinding(Name = "GatewayAsyncRequestServiceSoap", Namespace = "http://tempuri.org/")]
    public class GatewayAsyncRequestService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/Init", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool Init()
        {
            // Invoke returns the reply's values in order, and index 0 is this call's bool result.
            return (bool)Invoke("Init", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ProcessPackage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void ProcessPackage(BinaryTransactionPackage package)
        {
            // Invoke looks the method up by the name given, so the string must stay equal to the
            // method's name. No result comes back, and a SOAP fault surfaces as an exception.
            Invoke("ProcessPackage", new object[] { package });
        }

        [SoapDocumentMethod("http://tempuri.org/ShouldResetClient", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ResetRangeResponse ShouldResetClient(string installationKey)
        {
            return (ResetRangeResponse)Invoke("ShouldResetClient", new object[] { installationKey })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ClientResetResponse", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void ClientResetResponse(ResetRangeRequest request)
        {
            Invoke("ClientResetResponse", new object[] { request });
        }
    }
}
