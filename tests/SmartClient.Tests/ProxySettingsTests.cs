using System;
using System.IO;
using System.Net;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Dorranix.SmartClient.Business;
using Xunit;

namespace SmartClient.Tests
{
    public class ProxySettingsTests
    {
        [Fact]
        public void TheProxyOfTheDatabaseIsAppliedToTheGatewayClientsWhenTheDirectConnectionFails()
        {
            Database.Reload();
            // The username is stored with leading backslashes; the assert below expects it read
            // back as plain proxyuser.
            Database.Execute("INSERT INTO ConfigFiles (cof_fileName, cof_fileContent) VALUES " +
                "('ServerProxySettings.ini', 'ProxyServerHTTP=127.0.0.1\r\nProxyPortHTTP=3128\r\nProxyUsernameHTTP=\\\\proxyuser\r\nProxyPasswordHTTP=secret')");
            GatewayStandIn.Stop();
            GatewayAsyncRequestService client = new GatewayAsyncRequestService();

            Assert.True(ConfigurationBuilder.Instance.NeedProxySettins);
            ProxySettingHelper.ConfigureProxyServer(client, new ProxySettingsDetection(Database.ConnectionString).GetProxySettings());

            WebProxy proxy = Assert.IsType<WebProxy>(client.Proxy);
            Assert.Equal(new Uri("http://127.0.0.1:3128/"), proxy.Address);
            Assert.Equal("proxyuser", ((NetworkCredential)proxy.Credentials).UserName);
            Assert.Equal(5000, client.Timeout);
        }

        [Fact]
        public void WithTheGatewayReachableOnlyThroughTheProxyOfTheDatabaseAResetAReuploadAndAnErrorArrive()
        {
            Database.Reload();
            // Everything already present counts as uploaded, so the shipment added below is the
            // one pending.
            Database.MarkAllUploaded();
            GatewayStandIn.Start();
            GatewayStandIn.HasConfiguration("4711");
            GatewayStandIn.Request("4711.reset", "2020-01-01;2020-01-31");
            GatewayStandIn.Request("4711.reupload", string.Empty);
            Database.AddShipmentThatFailsToUpload();
            string folder = Console.CopyWithGatewayHost("gateway.invalid");

            using (ForwardingProxy proxy = new ForwardingProxy())
            {
                // The row must name the proxy's port, so it can only be inserted once the proxy
                // exists; disposing it after the run closes that port.
                Database.Execute("INSERT INTO ConfigFiles (cof_fileName, cof_fileContent) VALUES ('ServerProxySettings.ini', 'ProxyServerHTTP=127.0.0.1\r\nProxyPortHTTP=" + proxy.Port + "')");
                Console.Run("Installations.ini ALL", folder);
            }
            Directory.Delete(folder, true);

            Assert.Contains("ClientResetResponse 4711 ServerId=1 Success=True", GatewayStandIn.ReceivedLog);
            Assert.Contains("GatewaySyncRequestService VCFG(all) 4711 2 ", GatewayStandIn.ReceivedLog);
            // The shipment made to fail on upload must arrive as an ERR entry carrying the wrapped
            // NullReferenceException.
            Assert.Matches(@"GatewayAsyncRequestService ERR 4711 \d+ .*DorranixException\[System.NullReferenceException", GatewayStandIn.ReceivedLog);
        }
    }
}
