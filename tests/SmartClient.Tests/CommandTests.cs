/*
 * Runs the SmartClient's processes against the sample database and checks what their commands
 * return or change. The commands cover dequeued shipments and new statuses, time zones,
 * configuration reading and flagging, and acknowledged or reset uploads. xUnit builds a new
 * CommandTests for each fact, so the constructor's Database.Reload gives every fact the same
 * starting rows and no fact sees another's writes. Each fact calls the processes inside
 * Database.Flow and stores their results in locals declared before it. After Flow returns, it
 * asserts on those locals or queries the tables again through Database.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Dorranix.SmartClient.Business;
using VelroVik.Dorranix.SmartClient.Processes;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The given SQL of each command, run through the processes on the sample data.
    /// </summary>
    public class CommandTests
    {
        public CommandTests()
        {
            Database.Reload();
        }

        [Fact]
        public void DequeueCommandReturnsThePendingShipmentsWithTheirGraphs()
        {
            IList<Shipment> shipments = null;
            // With 2 as the argument the fact expects exactly ids 1 and 2, in that order, since
            // Assert.Equal compares the two sequences element by element.
            Database.Flow(() => shipments = new DequeueProcess().DequeShipments(2));

            Assert.Equal(new[] { 1, 2 }, shipments.Select(x => x.Id));
            Shipment first = shipments[0];
            Assert.Equal(1, first.ClientId);
            // The 123 milliseconds must survive the round trip through the database, so a column
            // or mapping that drops fractional seconds fails here.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0, 123), first.DateModified);
            // The related objects are checked by id only, which proves they were loaded with the
            // shipment, not what they hold.
            Assert.Equal(1, first.theStack.theActor.ItsLocation.Id);
            Assert.Equal(1, first.TheProduct.Id);
            Assert.Equal(1, first.SenderAddress.Id);
            // Cast<Address> gives Assert.Single a typed sequence, and exactly one address of the
            // shipment must be something other than a SenderAddress.
            Assert.Single(first.Addresses.Cast<Address>(), x => !(x is SenderAddress));
            Assert.Single(first.Histories);
        }

        [Fact]
        public void StatusCommandsReturnTheNewStatusesOfUploadedShipments()
        {
            IList<ShipmentStatusHistory> plain = null, virtuals = null;
            bool hasVirtual = false;
            Database.Flow(() =>
            {
                // The same process is called twice, with the flag false and a count of 10, then
                // with the flag true and a count of 1; the asserts expect ids 4 and 5 from the
                // first call and only id 4 from the second.
                plain = new DequeUpdatedShipmentsProccess().DequeTopNewStatuses(10, false);
                virtuals = new DequeUpdatedShipmentsProccess().DequeTopNewStatuses(1, true);
                hasVirtual = new ConfigurationProcess().CheckIsVirtual();
            });

            Assert.Equal(new[] { 4, 5 }, plain.Select(x => x.Id));
            Assert.Equal(9, plain[1].TypeofShipmentStatus.Id);
            Assert.Equal(4, plain[1].TheGenericEntity.Id);
            // The cast throws InvalidCastException unless the status's entity was loaded as a
            // Shipment. The long literal matches EsUid's type.
            Assert.Equal(900004L, ((Shipment)plain[1].TheGenericEntity).EsUid);
            // Assert.Single returns the one element, so its Id is checked on the same line.
            Assert.Equal(4, Assert.Single(virtuals).Id);
            Assert.True(hasVirtual);
        }

        [Fact]
        public void TimeZoneCommandsFallBackFromActorToLocationToInstallation()
        {
            List<ActorTimeZone> all = null, byActors = null;
            ActorTimeZone byActor = null;
            Database.Flow(() =>
            {
                all = new TimeZoneDetectorProcess().GetAll();
                byActors = new TimeZoneDetectorProcess().GetByActors(new List<int> { 1, 2 });
                byActor = new TimeZoneDetectorProcess().GetByActor(2);
            });

            // Each result is sorted by ActorClientId before the comparison, so the order of the
            // rows that the SQL returns does not matter.
            Assert.Equal(new[] { "GMT Standard Time", "W. Europe Standard Time", "W. Europe Standard Time" }, all.OrderBy(x => x.ActorClientId).Select(x => x.TimeZoneId));
            Assert.Equal(new[] { "GMT Standard Time", "Romance Standard Time" }, byActors.OrderBy(x => x.ActorClientId).Select(x => x.TimeZoneId));
            Assert.Equal("W. Europe Standard Time", byActor.TimeZoneId);
        }

        [Fact]
        public void ConfigurationCommandsReadTheTreeAndFlagTheActorsOfAFlaggedLocation()
        {
            IList<DefaultCountryIso> countryIso = null;
            List<ProxySettingsValues> proxy = null;
            // The file content holds two CRLF-separated lines. The single expected entry must
            // equal the value exactly, so the OTHER line has to be dropped and no trailing CR may
            // remain on the value.
            Database.Execute("INSERT INTO ConfigFiles (cof_fileName, cof_fileContent) VALUES ('ServerProxySettings.ini', 'HTTP_PROXY=http://127.0.0.1:3128\r\nOTHER=1')");
            Database.Flow(() =>
            {
                countryIso = new SettingsProcess().GetCountryIso();
                new ConfigurationProcess().UpdateConfig();
                proxy = new ProxySettingsProcess().GetProxyValues();
            });

            DefaultCountryIso iso = Assert.Single(countryIso);
            Assert.Equal(1, iso.LocationId);
            // A null ActorId with LocationId 1 means the default country comes from the location
            // row, not from an actor.
            Assert.Null(iso.ActorId);
            Assert.Equal(1, iso.CountryId);
            // GROUP_CONCAT yields a comma list, so "2" means node 2 is the only flagged row
            // without ctr_fk_car after UpdateConfig. No rows would give null, which
            // Convert.ToString turns into an empty string.
            Assert.Equal("2", Convert.ToString(Database.Scalar("SELECT GROUP_CONCAT(ctr_ID) FROM ConfigTree WHERE ctr_doUpload = 1 AND ctr_fk_car IS NULL")));
            ProxySettingsValues value = Assert.Single(proxy);
            Assert.Equal("HTTP_PROXY", value.Name);
            Assert.Equal("http://127.0.0.1:3128", value.Value);
        }

        [Fact]
        public void UpdateUploadedAcknowledgesShipmentsUnlessModifiedAndItsStatuses()
        {
            // Shipment 1 is sent with the DateModified it holds in the sample data (the first fact
            // checks the same value). Shipment 2 is sent with a different DateModified and
            // StatusId 0.
            List<ShipmentSmcReturn> sent = new List<ShipmentSmcReturn>
            {
                new ShipmentSmcReturn { Id = 1, StatusId = 1, DateModified = new DateTime(2026, 12, 1, 10, 0, 0, 123), MaxStatusDate = new DateTime(2026, 12, 5, 8, 0, 0) },
                new ShipmentSmcReturn { Id = 2, StatusId = 0, DateModified = new DateTime(2026, 12, 1, 10, 59, 0), MaxStatusDate = new DateTime(2026, 12, 5, 8, 0, 0) }
            };
            Database.Flow(() => new ProcessAfterUpdate().UpdateUploaded(sent, false));

            // Only shipment 1 gets shi_dateUploaded, set to the MaxStatusDate it was sent with
            // rather than the current time. Shipment 2, whose DateModified did not match, stays
            // unacknowledged.
            Assert.Equal("1", Convert.ToString(Database.Scalar("SELECT GROUP_CONCAT(shi_ID) FROM Shipment WHERE shi_dateUploaded = '2026-12-05 08:00:00'")));
            // Status 3 is left out of the check, so "1" means status 1 is the only other status
            // with its flag cleared.
            Assert.Equal("1", Convert.ToString(Database.Scalar("SELECT GROUP_CONCAT(shs_ID) FROM ShipmentStatus WHERE shs_doUpload = 0 AND shs_ID <> 3")));
        }

        [Fact]
        public void UpdateUploadedWithIsConfigClearsTheNodesAndWithIsResetQueuesTheShipmentsAgain()
        {
            Database.Flow(() =>
            {
                // The first call passes true as its second argument for ids 4 and 5. The second
                // call passes a third argument of true for id 4.
                new ProcessAfterUpdate().UpdateUploaded(new List<ShipmentSmcReturn> { new ShipmentSmcReturn { Id = 4 }, new ShipmentSmcReturn { Id = 5 } }, true);
                new ProcessAfterUpdate().UpdateUploaded(new List<ShipmentSmcReturn> { new ShipmentSmcReturn { Id = 4 } }, false, true);
            });

            // Afterwards nodes 1 and 6 are the only flagged ConfigTree rows.
            Assert.Equal("1,6", Convert.ToString(Database.Scalar("SELECT GROUP_CONCAT(ctr_ID ORDER BY ctr_ID) FROM ConfigTree WHERE ctr_doUpload = 1")));
            // The 0L literal matters: Scalar returns object, so Assert.Equal compares boxed
            // values. A boxed Int32 zero would not equal the 64-bit integer that COUNT(*) comes
            // back as.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Shipment WHERE shi_dateUploaded IS NOT NULL"));
        }

        [Fact]
        public void ResetUploadedQueuesTheShipmentsUploadedInThePeriod()
        {
            int inPeriod = -1, outOfPeriod = -1;
            Database.Flow(() =>
            {
                outOfPeriod = new ResetUploadedProcess().ResetUploaded(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
                inPeriod = new ResetUploadedProcess().ResetUploaded(new DateTime(2026, 11, 30), new DateTime(2026, 12, 1));
            });

            // ResetUploaded returns a count: 0 for the first range and 1 for the second. The two
            // ranges meet at one boundary, so these counts also pin how that boundary is treated.
            Assert.Equal(0, outOfPeriod);
            Assert.Equal(1, inPeriod);
            // Queued again means both things at once: shi_dateUploaded is cleared and shi_doUpload
            // is set to 1.
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM Shipment WHERE shi_ID = 4 AND shi_dateUploaded IS NULL AND shi_doUpload = 1"));
        }
    }
}
