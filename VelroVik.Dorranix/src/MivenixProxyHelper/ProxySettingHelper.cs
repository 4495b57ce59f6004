/*
 * Applies proxy settings, given as name/value pairs, to a SOAP web service client. Only when an
 * entry named "ProxyServerHTTP" exists does it build a WebProxy from the server, port, user name
 * and password entries, set it on the client and set the client timeout. Otherwise the client is
 * left unchanged. Any exception, such as a port that isn't a number, is passed to the "General"
 * exception policy, and the proxy is not assigned.
 */
using System.Net;
using System.Web.Services.Protocols;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VelroVik.Dorranix.MivenixProxyHelper
{
    using System;
    using System.Collections.Generic;
    using VelroVik.Dorranix.SmartClient.Business;

    public static class ProxySettingHelper
    {
        public static void ConfigureProxyServer(SoapHttpClientProtocol webService, List<ProxySettingsValues> proxySettings)
        {
            try
            {
                if (proxySettings != null && proxySettings.Count > 0)
                {
                    // Names are matched exactly and case-sensitively, so an entry such as
                    // "proxyserverhttp" is not found.
                    if (proxySettings.Exists((valueToFind) => { return valueToFind.Name == "ProxyServerHTTP"; }))
                    {
                        ProxySettingsValues server = proxySettings.Find((valueToFind) => { return valueToFind.Name == "ProxyServerHTTP"; });
                        ProxySettingsValues port = proxySettings.Find((valueToFind) => { return valueToFind.Name == "ProxyPortHTTP"; });
                        ProxySettingsValues userName = proxySettings.Find((valueToFind) => { return valueToFind.Name == "ProxyUsernameHTTP"; });
                        ProxySettingsValues password = proxySettings.Find((valueToFind) => { return valueToFind.Name == "ProxyPasswordHTTP"; });
                        // With no port entry the port is 80. int.Parse throws on a value like
                        // "80a", which skips the assignments below.
                        WebProxy proxy = new WebProxy(server.Value, (port != null ? int.Parse(port.Value) : 80))
                                            {
                                                Credentials =
                                                    userName != null
                                                        ? new NetworkCredential(
                                                            userName.Value.StartsWith(@"\")
                                                                ? userName.Value.TrimStart(new char[] {'\\'})
                                                                : userName.Value,
                                                            password != null ? password.Value : string.Empty)
                                                        : CredentialCache.DefaultCredentials
                                            };
                        webService.Proxy = proxy;
                        // The timeout is in milliseconds: 5000 is 5 seconds.
                        webService.Timeout = 5000;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionPolicy.HandleException(ex, "General");
            }
        }
    }
}
