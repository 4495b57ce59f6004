using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ValnoNia.Domain;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;
using VelroVik.Dorranix.Gateway.SyncProcessing.Proxy;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Dorranix.SmartClientWire;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The project's gateway clients against the gateway stand-in.
    /// </summary>
    public class GatewayClientTests
    {
        private readonly GatewaySyncRequestService sync = new GatewaySyncRequestService { Url = GatewayStandIn.SyncUrl };
        private readonly GatewayAsyncRequestService async = new GatewayAsyncRequestService { Url = GatewayStandIn.AsyncUrl };

        public GatewayClientTests()
        {
            GatewayStandIn.Start();
        }

        /// <summary>
        /// Builds a package of the given type and key with a zipped binary detail of the entities,
        /// taking compression level and mode from ConfigurationBuilder's settings. With no entities
        /// the package still gets a detail built from an empty list.
        /// </summary>
        private static BinaryTransactionPackage Package(PackageType type, string installationKey, params GenericEntity[] entities)
        {
            BinaryTransactionPackage package = new BinaryTransactionPackage();
            package.PackageIdentification = new PackageIdentification { TransactionType = type, InstallationKey = installationKey, SendingDate = DateTime.Now };
            package.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(new List<GenericEntity>(entities));
            package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
            package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
            return package;
        }

        [Fact]
        public void PackagesArriveReadable()
        {
            Assert.True(async.Init());
            async.ProcessPackage(Package(PackageType.VSHP, "4711", new Shipment { ClientId = 12 }));
            Assert.True(sync.ProcessPackage(Package(PackageType.VCFG, "4711", new CarrierConfigurationGraph { Id = 3 })));

            // Each expected line names the service, the package type and the key. The entity
            // follows as Id/ClientId: 0/12 is the new shipment's default Id and its ClientId, and
            // 3/ is the graph's Id.
            Assert.Contains("GatewayAsyncRequestService VSHP 4711 1 Shipment:0/12", GatewayStandIn.ReceivedLog);
            Assert.Contains("GatewaySyncRequestService VCFG 4711 1 CarrierConfigurationGraph:3/", GatewayStandIn.ReceivedLog);
        }

        [Fact]
        public void CheckIfHasToBeUpdatedAsksForTheConfigurationUntilItArrivesAndForAReuploadWhileRequested()
        {
            BinaryTransactionPackage version = Package(PackageType.Clientversion, "4711");
            BinaryTransactionPackage reset = Package(PackageType.RST, "4711");
            // With the reupload request planted and no configuration received yet, both checks
            // answer true. After a CFG package is uploaded both answer false, so the request
            // counts only until a configuration arrives.
            File.WriteAllText(Path.Combine(GatewayStandIn.DataFolder, "4711.reupload"), string.Empty);

            Assert.True(sync.CheckIfHasToBeUpdated(version));
            Assert.True(sync.CheckIfHasToBeUpdated(reset));
            Assert.True(sync.ProcessPackage(Package(PackageType.CFG, "4711", new CarrierConfigurationGraph { Id = 1 })));
            Assert.False(sync.CheckIfHasToBeUpdated(version));
            Assert.False(sync.CheckIfHasToBeUpdated(reset));
        }

        [Fact]
        public void CheckIfHasToBeUpdatedPartiallyListsTheRequestedVirtualInstallations()
        {
            File.WriteAllText(Path.Combine(GatewayStandIn.DataFolder, "4711.reupload-partial"), "5001\n5002\n");

            // The partial request file lists one virtual installation per line. A key with no such
            // file gets an empty list.
            Assert.Equal(new List<string> { "5001", "5002" }, sync.CheckIfHasToBeUpdatedPartially(Package(PackageType.PRST, "4711")));
            Assert.Empty(sync.CheckIfHasToBeUpdatedPartially(Package(PackageType.PRST, "4712")));
        }

        [Fact]
        public void ShouldResetClientNamesTheRequestedPeriodUntilTheClientReportsSuccess()
        {
            // The reset file gives the period as start;end dates.
            File.WriteAllText(Path.Combine(GatewayStandIn.DataFolder, "4711.reset"), "2026-11-01;2026-11-30");

            ResetRangeResponse response = async.ShouldResetClient("4711");
            // Reporting success with the ServerId from the answer clears the request, so the next
            // ShouldResetClient answers false.
            async.ClientResetResponse(new ResetRangeRequest { InstallationKey = "4711", ServerId = response.ServerId, Success = true });

            Assert.True(response.ShouldReset);
            Assert.Equal(new DateTime(2026, 11, 1), response.DateStart);
            Assert.Equal(new DateTime(2026, 11, 30), response.DateEnd);
            Assert.False(async.ShouldResetClient("4711").ShouldReset);
            Assert.Contains("ClientResetResponse 4711 ServerId=1 Success=True", GatewayStandIn.ReceivedLog);
        }

        [Fact]
        public void ClientsFailWithAWebExceptionWhenTheServerIsDown()
        {
            GatewaySyncRequestService down = new GatewaySyncRequestService { Url = "http://127.0.0.1:18651/GatewaySyncRequestService.asmx" };

            Assert.Throws<WebException>(() => down.Init());
        }
    }
}
