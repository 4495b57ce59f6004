using System;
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
    }
}
