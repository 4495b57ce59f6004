using System;
using System.Collections.Generic;
using System.Linq;
using ValnoNia.Domain;
using VelroVik.Dorranix.SmartClient.Business;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The configuration packages that ConfigurationBusiness builds on the sample data, and what
    /// its Save marks as uploaded.
    /// </summary>
    public class ConfigurationBusinessTests
    {
        public ConfigurationBusinessTests()
        {
            Database.Reload();
        }

        [Fact]
        public void AnActorWithoutATimeZoneGoesOutBesideAnActorThatHasOne()
        {
            // Actor 3 has no location, so the time zone query returns no row for it.
            Database.Execute("INSERT INTO Actor (act_ID, act_fk_loc) VALUES (3, NULL); INSERT INTO ConfigTree (ctr_ID, ctr_fk_act, ctr_doUpload) VALUES (8, 3, 1)");

            List<CarrierConfigurationGraph> graphs = new ConfigurationBusiness(Database.ConnectionString).GetNew().Cast<CarrierConfigurationGraph>().ToList();

            Assert.Equal("GMT Standard Time", graphs.First(x => x.Actor.ActorClientId == 1).Actor.TimeZoneId);
            Assert.Null(graphs.Single(x => x.Actor.ActorClientId == 3).Actor.TimeZoneId);
        }

        [Fact]
        public void SavingAPartialPackageMarksTheGraphsOfTheListedVirtualInstallation()
        {
            Database.Execute("UPDATE ConfigTree SET ctr_doUpload = 1 WHERE ctr_ID IN (3, 7)");
            ConfigurationBusiness business = new ConfigurationBusiness(Database.ConnectionString);

            business.GePartialConfigurationPackage(new List<string> { "5002" });
            business.Save();

            Assert.Equal("2,3,4,5,6", Convert.ToString(Database.Scalar("SELECT GROUP_CONCAT(ctr_ID ORDER BY ctr_ID) FROM ConfigTree WHERE ctr_doUpload = 1")));
        }
    }
}
