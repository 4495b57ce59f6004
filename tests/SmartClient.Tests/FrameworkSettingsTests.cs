using VelroVik.Framework.Data;
using VelroVik.Framework.NHibernate.Data;
using Xunit;

namespace SmartClient.Tests
{
    public class FrameworkSettingsTests
    {
        [Fact]
        public void DataSectionOfTheFrameworkSectionReadsIntoHibernateProviderData()
        {
            HibernateProviderData data = Assert.IsType<HibernateProviderData>(DataConfiguration.GetDatabaseProviderData("NHibernateDbProvider"));

            Assert.Equal(HibernateProviderData.SessionFlushModeSetting.OnCommit, data.SessionFlushMode);
            Assert.Equal(new[] { "Mivenix.Mappings" }, data.Assemblies);
            Assert.Contains("AllowUserVariables=true", data.ConnectionString);
        }
    }
}
