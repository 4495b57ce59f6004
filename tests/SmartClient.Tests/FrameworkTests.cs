/*
 * Exercises the framework's business layer against the sample MariaDB database, which the
 * constructor reloads before each test. Flows run through ProcessManager in independent,
 * long-running and shared modes, and CRUD processes save, load and delete entities. Failed deletes
 * and cancellations roll a flow back, and fetch paths, ordering and paging shape the loads. The
 * SmartClient's disk logger, its refusal of foreign or unsavable packages, and the country
 * catalog's cache are checked too. Results are read through Database.Scalar outside any flow, so
 * only committed rows are seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using NHibernate.Criterion;
using ValnoNia.Domain;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClient.Business;
using VelroVik.Framework.Business;
using VelroVik.Framework.Business.Command;
using VelroVik.Framework.Common.Helpers;
using VelroVik.Framework.NHibernate.Data;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The framework calls beyond the SmartClient's jobs: single-database flows, CRUD, fetch paths
    /// and paging; the disk logger and the country catalog of the SmartClient.
    /// </summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Runs a paged list command in a flow, as a process of the program would.
        /// </summary>
        private class CountryPageProcess : CrudProcess<Country>
        {
            /// <summary>
            /// The empty criterion list applies no filter. With IsoA2 and false the order is SE
            /// before NO, as the list in GetObjectByIdFetchesThePathsAndGetObjectListOrdersAndPages
            /// shows, so Page(1, 1) skips SE and returns NO.
            /// </summary>
            public IList<Country> Page(int firstResult, int maxResults)
            {
                return ExecuteCommand<GetObjectListCommand<Country>>(new GetObjectListCommand<Country>(new List<ICriterion>(), "IsoA2", false, firstResult, maxResults)).Result;
            }
        }

        public FrameworkTests()
        {
            // xUnit makes a new instance for each test, so every test starts from the sample data.
            // The assembly disables parallel tests, so reloads never overlap a running test.
            Database.Reload();
        }

        private static ProcessManager Independent()
        {
            // The tests below read committed rows through Database.Scalar right after such a flow
            // returns, so an independent flow's changes are committed when ExecuteBusinessFlow
            // returns.
            return new ProcessManager(BusinessFlowType.Independent);
        }

        [Fact]
        public void AnIndependentFlowSavesLoadsAndDeletesThroughTheFrameworkSectionsConnection()
        {
            Country denmark = new Country { IsoA2 = "DK" };
            // Save fills in denmark.Id, which the next flow loads by.
            Independent().ExecuteBusinessFlow(() => new CrudProcess<Country>().SetEntity(denmark).Save());
            CrudProcess<Country> loader = new CrudProcess<Country>();
            bool loaded = false;
            // The loader is kept outside the flow so its Entity can be handed to the delete flow.
            Independent().ExecuteBusinessFlow(() => loaded = loader.TryLoadObjectById(denmark.Id));
            Independent().ExecuteBusinessFlow(() => new CrudProcess<Country>().SetEntity(loader.Entity).Delete());

            Assert.True(loaded);
            Assert.Equal("DK", loader.Entity.IsoA2);
            // COUNT(*) comes back as a long, hence 0L.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Country WHERE cou_isoA2 = 'DK'"));
        }

        [Fact]
        public void ALongRunningFlowCommitsTheChangesOfAllItsFlowsWhenCommitted()
        {
            ProcessManager manager = new ProcessManager(BusinessFlowType.LongRunning);
            manager.ExecuteBusinessFlow(() => new CrudProcess<Country>().SetEntity(new Country { IsoA2 = "DK" }).Save());
            manager.ExecuteBusinessFlow(() => new CrudProcess<Country>().SetEntity(new Country { IsoA2 = "FI" }).Save());
            // Read while the manager's flows are still uncommitted. It is 0 here and 2 after
            // CommitLongRunningFlow, so neither flow's save reaches the database before the
            // commit.
            object beforeCommit = Database.Scalar("SELECT COUNT(*) FROM Country WHERE cou_isoA2 IN ('DK', 'FI')");

            manager.CommitLongRunningFlow();

            Assert.Equal(0L, beforeCommit);
            Assert.Equal(2L, Database.Scalar("SELECT COUNT(*) FROM Country WHERE cou_isoA2 IN ('DK', 'FI')"));
        }

        [Fact]
        public void AContextSessionWhoseCommitFailsRollsBackAndReportsTheDatabaseError()
        {
            // Mono reads the web configuration while a request is current, so the engine is built first.
            Assert.NotNull(ConfigurationEngine.Instance);
            // A current HttpContext is set for the context session and reset in finally, so later
            // tests see none.
            HttpContext.Current = new HttpContext(new HttpRequest(string.Empty, "http://127.0.0.1/", string.Empty), new HttpResponse(new StringWriter()));
            DatabaseSessionFactory.BeginContextSession();
            CrudProcess<Country> loader = new CrudProcess<Country>();
            // The country is loaded in a shared flow and changed after the flow has ended, so the
            // change is still pending when the context session closes.
            new ProcessManager(BusinessFlowType.Shared).ExecuteBusinessFlow(() => loader.LoadObjectById(1));
            // Changing the code to "NOR" is what makes the commit at close fail. The next asserts
            // show the ADO error and that the row keeps "NO".
            loader.Entity.IsoA2 = "NOR";
            try
            {
                Assert.IsAssignableFrom<NHibernate.ADOException>(Record.Exception(() => DatabaseSessionFactory.CloseContextSession()));
                Assert.Equal("NO", Database.Scalar("SELECT cou_isoA2 FROM Country WHERE cou_ID = 1"));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void AFailedDeleteIsReportedAndRollsBackTheWholeFlow()
        {
            ProcessManager manager = Independent();
            List<string> errors = new List<string>();
            // OnError collects the messages. The failed delete reports exactly one.
            manager.OnError += (process, e) => errors.Add(e.Message);
            bool deleted = true;

            manager.ExecuteBusinessFlow(() =>
            {
                new CrudProcess<Country>().SetEntity(new Country { IsoA2 = "DK" }).Save();
                // Actor 1 still refers to location 1.
                deleted = new CrudProcess<Location>().SetEntity(Process.GetObjectById<Location>(1)).TryDeleteAndFlush();
            });

            Assert.False(deleted);
            Assert.Equal(new[] { "Try to delete failed" }, errors);
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Country WHERE cou_isoA2 = 'DK'"));
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM Location WHERE loc_ID = 1"));
        }

        [Fact]
        public void CancelAllChangesLeavesTheDatabaseUnchanged()
        {
            ProcessManager manager = Independent();

            manager.ExecuteBusinessFlow(() =>
            {
                new CrudProcess<Country>().SetEntity(new Country { IsoA2 = "DK" }).Save();
                // Cancelling with true inside the flow marks the manager as having errors and
                // discards the pending save.
                manager.CancelAllChanges(true);
            });

            Assert.True(manager.HasErrors);
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Country WHERE cou_isoA2 = 'DK'"));
        }

        [Fact]
        public void GetObjectByIdFetchesThePathsAndGetObjectListOrdersAndPages()
        {
            Shipment shipment = null;
            IList<Country> page = null, ordered = null;
            Independent().ExecuteBusinessFlow(() =>
            {
                // Both paths are fetched eagerly, theStack by a join and TheProduct by a separate
                // select. The asserts read them after the flow has ended.
                shipment = Process.GetObjectById<Shipment>(3, false, new FetchedPath { Path = "theStack", FetchStyle = FetchStyle.Join }, new FetchedPath { Path = "TheProduct", FetchStyle = FetchStyle.Select });
                ordered = Process.GetObjectList<Country>("IsoA2", false);
                page = new CountryPageProcess().Page(1, 1);
            });

            Assert.Equal("5001", shipment.theStack.theActor.VirtualInstallationKey);
            Assert.Equal(1, shipment.TheProduct.Id);
            Assert.Equal(new[] { "SE", "NO" }, ordered.Select(x => x.IsoA2));
            Assert.Equal("NO", Assert.Single(page).IsoA2);
        }

        [Fact]
        public void DiskLoggerFindsSavedPackagesByTheirTypeAndDeletesThem()
        {
            DiskLogger logger = DiskLogger.Instance;
            // Each package is saved under installation 3. Its type decides which GetAll…FromFiles
            // call returns it, keyed by the file name that SavePackageToFile returned.
            string config = logger.SavePackageToFile(new BinaryTransactionPackage { PackageIdentification = new PackageIdentification { TransactionType = PackageType.VCFG, InstallationKey = "4711" } }, 3);
            string shipments = logger.SavePackageToFile(new BinaryTransactionPackage { PackageIdentification = new PackageIdentification { TransactionType = PackageType.VSHP } }, 3);
            string statuses = logger.SavePackageToFile(new BinaryTransactionPackage { PackageIdentification = new PackageIdentification { TransactionType = PackageType.VSTA } }, 3);

            Assert.Equal("4711", logger.GetAllConfigurationPackagesFromFiles()[config].PackageIdentification.InstallationKey);
            Assert.Contains(shipments, logger.GetAllShipmentPackagesFromFiles().Keys);
            // A configuration package does not show up among the shipment packages.
            Assert.DoesNotContain(config, logger.GetAllShipmentPackagesFromFiles().Keys);
            Assert.Contains(statuses, logger.GetAllStatusesPackagesFromFiles().Keys);
            // Given only the returned file name, GetInstallationId yields the 3 passed at save.
            Assert.Equal(3, logger.GetInstallationId(statuses));
            Assert.True(logger.DeletePackageFile(config) && logger.DeletePackageFile(shipments) && logger.DeletePackageFile(statuses));
            Assert.DoesNotContain(config, logger.GetAllConfigurationPackagesFromFiles().Keys);
        }

        /// <summary>
        /// Serializable, but declared in the test assembly. Reading a package file that holds it
        /// fails with SerializationException.
        /// </summary>
        [Serializable]
        private class ClientInfoOfAnotherAssembly : ClientInfo
        {
        }

        /// <summary>
        /// It has no [Serializable], so a package holding it cannot be serialized.
        /// </summary>
        private class ClientInfoThatCannotBeSerialized : ClientInfo
        {
        }

        [Fact]
        public void DiskLoggerRefusesAPackageFileHoldingATypeFromOutsideThePackages()
        {
            DiskLogger logger = DiskLogger.Instance;
            string foreign = logger.SavePackageToFile(new BinaryTransactionPackage { PackageIdentification = new PackageIdentification { TransactionType = PackageType.VCFG, InstallationKey = "4712" }, ClientInfo = new ClientInfoOfAnotherAssembly() }, 3);
            try
            {
                Assert.Throws<SerializationException>(() => logger.GetAllConfigurationPackagesFromFiles());
            }
            finally
            {
                // Deleted in finally so that later GetAll…FromFiles calls, in this test and
                // others, don't hit the foreign file.
                logger.DeletePackageFile(foreign);
            }
        }

        [Fact]
        public void DiskLoggerReturnsNoFileNameAndLeavesNoFileWhenThePackageCannotBeSaved()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // A failed save must return an empty string and leave the file count of the local
            // application data folder unchanged.
            int files = Directory.GetFiles(folder).Length;
            BinaryTransactionPackage package = new BinaryTransactionPackage { PackageIdentification = new PackageIdentification { TransactionType = PackageType.VSTA, InstallationKey = "4713" }, ClientInfo = new ClientInfoThatCannotBeSerialized() };

            Assert.Equal(string.Empty, DiskLogger.Instance.SavePackageToFile(package, 3));
            Assert.Equal(files, Directory.GetFiles(folder).Length);
        }

        [Fact]
        public void TheCountryCatalogIsReadOnceAndThenServedFromItsCache()
        {
            CatalogBusiness catalog = new CatalogBusiness();
            List<Country> first = catalog.GetCountryList();
            // The row is deleted directly, outside any flow and the catalog.
            Database.Execute("DELETE FROM Country WHERE cou_isoA2 = 'SE'");

            Assert.Equal(new[] { "NO", "SE" }, first.Select(x => x.IsoA2).OrderBy(x => x));
            // The count is still 2 after the delete, so the second call did not read the table
            // again.
            Assert.Equal(2, catalog.GetCountryList().Count);
        }
    }
}
