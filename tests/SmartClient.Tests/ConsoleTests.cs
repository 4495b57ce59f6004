using System;
using System.IO;
using VelroVik.Dorranix.SmartClient.Business;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The first start of the console program on the sample data, against the gateway stand-in.
    /// </summary>
    public class FirstStart
    {
        public FirstStart()
        {
            Database.Reload();
            GatewayStandIn.Start();
            Errors = Console.Run("Installations.ini ALL");
            // The log text is stored right after the run, so the facts all read the same snapshot.
            Received = GatewayStandIn.ReceivedLog;
        }

        public string Errors { get; private set; }

        public string Received { get; private set; }
    }

    public class ConsoleTests : IClassFixture<FirstStart>
    {
        private readonly FirstStart run;

        public ConsoleTests(FirstStart run)
        {
            this.run = run;
        }

        private static string Scalar(string sql)
        {
            // Convert.ToString turns a null or DBNull result into an empty string, so an aggregate
            // over no rows compares as empty instead of as null.
            return Convert.ToString(Database.Scalar(sql));
        }

        [Fact]
        public void ConnectionStatusRowsTellTheConnectionIsEstablished()
        {
            // The two status rows are joined in ins_Key order, ConfigEntryStatus before
            // DataEntryStatus.
            Assert.Equal("Connection is succesfully established,Connection is succesfully established",
                Scalar("SELECT GROUP_CONCAT(ins_Description ORDER BY ins_Key) FROM Installation WHERE ins_Key IN ('ConfigEntryStatus', 'DataEntryStatus')"));
        }

        [Fact]
        public void FirstStartSendsTheFullConfigurationAfterTheVersionCheck()
        {
            // The full configuration goes out on the sync service as CFG marked "(all)", with one
            // VirtualConfigurationGraph for each of 5001 and 5002. Nothing after '/' means the
            // carrier graph has no ClientId or OldId property, or that property is null.
            Assert.Contains("GatewaySyncRequestService CFG(all) 4711 2 VirtualConfigurationGraph[5001: CarrierConfigurationGraph:3/] VirtualConfigurationGraph[5002: CarrierConfigurationGraph:7/]", run.Received);
            Assert.True(File.Exists(Path.Combine(GatewayStandIn.DataFolder, "4711.cfg")));
        }

        [Fact]
        public void ConfigurationChangesFlowDownToTheActorsAndArriveAsVcfg()
        {
            // Nodes 2, 4, 5 and 6 arrive in one VCFG package without "(all)". Zero flagged rows
            // afterwards means the run cleared every flag.
            Assert.Contains("GatewaySyncRequestService VCFG 4711 4 CarrierConfigurationGraph:2/ CarrierConfigurationGraph:4/ CarrierConfigurationGraph:5/ CarrierConfigurationGraph:6/", run.Received);
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM ConfigTree WHERE ctr_doUpload = 1"));
        }

        [Fact]
        public void PendingShipmentsArrivePerVirtualInstallationInTheirActorsTimeZone()
        {
            // Actor 2 is virtual (Romance Standard Time): 07:00 on this UTC machine is 08:00 there.
            Assert.Contains("GatewayAsyncRequestService VSHP 5001 1 Shipment:0/3@2026-12-02T08:00:00", run.Received);
            // Shipments of actors that are not virtual go out under key 4711, two in one VSHP
            // package, with shipment 2 listed first. The description is
            // Shipment:Id/ClientId@SubmitDate, and Id reads 0 in each one.
            Assert.Contains("GatewayAsyncRequestService VSHP 4711 2 Shipment:0/2@2026-12-01T09:30:00 Shipment:0/1@2026-12-01T09:00:00", run.Received);
            // Shipments 1 to 3 are marked uploaded, and shipment 4 is not among them.
            Assert.Equal("1,2,3", Scalar("SELECT GROUP_CONCAT(shi_ID ORDER BY shi_ID) FROM Shipment WHERE shi_dateUploaded IS NOT NULL"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM ShipmentStatus WHERE shs_doUpload = 1 AND shs_fk_shi IN (1, 3)"));
        }

        [Fact]
        public void NewStatusesArriveAsVstaAndATriggerStatusQueuesItsShipmentAgain()
        {
            // Statuses 4 and 5 go out together as VSTA; the value after '/' comes from their
            // ClientId or OldId property.
            Assert.Contains("GatewayAsyncRequestService VSTA 4711 2 ShipmentStatusHistory:0/4 ShipmentStatusHistory:0/5", run.Received);
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM ShipmentStatus WHERE shs_doUpload = 1"));
            // Shipment 4 is queued again: it has no upload date and shi_doUpload is 1.
            Assert.Equal("1", Scalar("SELECT COUNT(*) FROM Shipment WHERE shi_ID = 4 AND shi_dateUploaded IS NULL AND shi_doUpload = 1"));
        }
    }

    /// <summary>
    /// Console starts after the first one, with nothing pending, that meet the server's requests.
    /// </summary>
    public class ServerRequestTests
    {
        public ServerRequestTests()
        {
            Database.Reload();
            Database.MarkAllUploaded();
            GatewayStandIn.Start();
            GatewayStandIn.HasConfiguration("4711");
        }

        [Fact]
        public void ARequestedFullReuploadSendsAllConfigurationOnce()
        {
            GatewayStandIn.Request("4711.reupload", string.Empty);

            Console.Run("Installations.ini ALL");

            // The reupload goes out as VCFG marked "(all)", not as CFG as on the first start.
            Assert.Contains("GatewaySyncRequestService VCFG(all) 4711 2 VirtualConfigurationGraph[5001: CarrierConfigurationGraph:3/] VirtualConfigurationGraph[5002: CarrierConfigurationGraph:7/]", GatewayStandIn.ReceivedLog);
            Assert.False(File.Exists(Path.Combine(GatewayStandIn.DataFolder, "4711.reupload")));
        }

        [Fact]
        public void ARequestedPartialReuploadSendsOnlyTheListedVirtualInstallation()
        {
            // The file lists one virtual installation key per line; here only 5002 is listed.
            GatewayStandIn.Request("4711.reupload-partial", "5002\n");

            Console.Run("Installations.ini ALL");

            // The NewLine after the description ends the match there, so a second graph on the
            // same line fails the fact.
            Assert.Contains("GatewaySyncRequestService VCFG 4711 1 VirtualConfigurationGraph[5002: CarrierConfigurationGraph:7/]" + Environment.NewLine, GatewayStandIn.ReceivedLog);
            Assert.False(File.Exists(Path.Combine(GatewayStandIn.DataFolder, "4711.reupload-partial")));
        }

        [Fact]
        public void ARequestedResetSendsTheShipmentsUploadedInThePeriodAgain()
        {
            // Moves shipment 2's upload time inside the range written to 4711.reset below.
            Database.Execute("UPDATE Shipment SET shi_dateUploaded = '2026-11-15 10:00:00' WHERE shi_ID = 2");
            GatewayStandIn.Request("4711.reset", "2026-11-01;2026-11-30");

            Console.Run("Installations.ini ALL");

            Assert.Contains("ClientResetResponse 4711 ServerId=1 Success=True", GatewayStandIn.ReceivedLog);
            Assert.Contains("GatewayAsyncRequestService VSHP 4711 1 Shipment:0/2@", GatewayStandIn.ReceivedLog);
            // The upload date is now later than the reset range, so shipment 2 was sent and
            // acknowledged again in this run.
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM Shipment WHERE shi_ID = 2 AND shi_dateUploaded > '2026-12-01'"));
        }

        [Fact]
        public void AResetOfAPeriodWithoutShipmentsStillAnswersSuccess()
        {
            GatewayStandIn.Request("4711.reset", "2020-01-01;2020-01-31");

            // Runs only the reset check, inside the test process, rather than a whole console run.
            new ResetClientByDateRange(Database.ConnectionString, 0).AskServerForResetPeriod();

            Assert.Contains("ClientResetResponse 4711 ServerId=1 Success=True", GatewayStandIn.ReceivedLog);
            // No shipment was uploaded in that range, so none is queued, yet the reply still says
            // Success=True.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Shipment WHERE shi_dateUploaded IS NULL"));
        }
    }

    /// <summary>
    /// Console starts that are not the first one, or that meet a fault.
    /// </summary>
    public class ConsoleStartTests
    {
        public ConsoleStartTests()
        {
            Database.Reload();
            GatewayStandIn.Start();
        }

        [Fact]
        public void ASecondStartSendsNoFullConfigurationAndNothingWhenNothingIsPending()
        {
            // Both setup lines are needed. Without the .cfg file, the version check would ask for
            // the full configuration. Without MarkAllUploaded, the pending sample rows would be
            // sent.
            GatewayStandIn.HasConfiguration("4711");
            Database.MarkAllUploaded();

            Console.Run("Installations.ini ALL");

            Assert.Equal(string.Empty, GatewayStandIn.ReceivedLog);
        }

        [Fact]
        public void AnErrorDuringTheRunArrivesAsAnErrPackage()
        {
            Database.AddShipmentThatFailsToUpload();

            Console.Run("Installations.ini ALL");

            // \d+ matches the entity count, and .* lets other entities come before the exception.
            Assert.Matches(@"GatewayAsyncRequestService ERR 4711 \d+ .*DorranixException\[System.NullReferenceException", GatewayStandIn.ReceivedLog);
        }

        [Fact]
        public void WithTheGatewayDownTheStatusRowsTellTheConnectionFailedWithTheExceptionXml()
        {
            GatewayStandIn.Stop();

            Console.Run("Installations.ini ALL");

            Assert.StartsWith("Unable to connect to the address - http://127.0.0.1:18650/", Convert.ToString(Database.Scalar("SELECT ins_Description FROM Installation WHERE ins_Key = 'DataEntryStatus'")));
            Assert.Contains("<ExceptionType>System.Net.WebException", Convert.ToString(Database.Scalar("SELECT ins_LongDescription FROM Installation WHERE ins_Key = 'ConfigEntryStatus'")));
        }

        [Fact]
        public void OneArgumentOnlyIsHandledByThePolicyAndNothingStarts()
        {
            string errors = Console.Run("Installations.ini");

            Assert.Contains("[General] System.IndexOutOfRangeException", errors);
            Assert.DoesNotContain("Mutex", errors);
            Assert.Equal(string.Empty, GatewayStandIn.ReceivedLog);
        }
    }
}
