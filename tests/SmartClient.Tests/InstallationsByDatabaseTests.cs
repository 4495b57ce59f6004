/*
 * Checks against a freshly reloaded database that the two installation status rows are inserted
 * only once however often their insertion runs. It also checks that an update stores the
 * description and an XML rendering of the exception, and that the installation key reads back.
 */
using System;
using VelroVik.Dorranix.SmartClient.Business;
using Xunit;

namespace SmartClient.Tests
{
    public class InstallationsByDatabaseTests
    {
        [Fact]
        public void StatusEntriesAreCreatedOnceAndTakeTheDescriptionAndTheExceptionXml()
        {
            Database.Reload();
            InstallationsByDatabase installations = new InstallationsByDatabase(Database.ConnectionString);

            // The insertion runs twice so that the count of two below shows a second run adds no
            // duplicate rows.
            installations.InsertStatusEntries();
            installations.InsertStatusEntries();
            installations.UpdateStatusEntries(InstallationsByDatabase.DATA_ENTRY_STATUS, "Unable to connect", new InvalidOperationException("gateway down"));

            Assert.Equal(2L, Database.Scalar("SELECT COUNT(*) FROM Installation WHERE ins_Key IN ('ConfigEntryStatus', 'DataEntryStatus')"));
            Assert.Equal("Unable to connect", Database.Scalar("SELECT ins_Description FROM Installation WHERE ins_Key = 'DataEntryStatus'"));
            Assert.Contains("<Message>gateway down</Message>", (string)Database.Scalar("SELECT ins_LongDescription FROM Installation WHERE ins_Key = 'DataEntryStatus'"));
            Assert.Equal("4711", installations.GetInstallationKey());
        }
    }
}
