/*
 * Reads the data section of the framework configuration into provider settings. One test reads the
 * program's own configuration. The other builds a framework file in a temporary folder and checks
 * that replacing the file by delete and rename makes a later read return the new connection
 * string.
 */
using System;
using System.IO;
using System.Threading;
using VelroVik.Framework.Configuration;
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

        private static string FrameworkFile(string connectionString)
        {
            // Builds a minimal framework file with a single HibernateProviderData provider named
            // NHibernateDbProvider. IncludeTypes names the derived type that the xsi:type
            // attribute on the provider refers to.
            return "<Framework><Data type=\"VelroVik.Framework.Data.DataSettings, VelroVik.Framework.Data\"><IncludeTypes>" +
                "<Type>VelroVik.Framework.NHibernate.Data.HibernateProviderData, VelroVik.Framework.NHibernate.Data</Type></IncludeTypes><DatabaseProviders>" +
                "<DatabaseProvider xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"HibernateProviderData\" name=\"NHibernateDbProvider\">" +
                "<ConnectionString>" + connectionString + "</ConnectionString></DatabaseProvider></DatabaseProviders></Data></Framework>";
        }

        private static string ConnectionStringIn(string file)
        {
            return ((DataSettings)ConfigurationFactory.GetSettingsFromFile(file, DataSettings.SectionName)).GetDatabaseProviderData("NHibernateDbProvider").ConnectionString;
        }

        [Fact]
        public void AFrameworkFileReplacedByARenameIsReadAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "framework-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "framework.config");
            File.WriteAllText(file, FrameworkFile("Server=first"));
            // Read once before the swap, so later reads can be compared with it.
            string first = ConnectionStringIn(file);

            File.WriteAllText(Path.Combine(folder, "framework.new"), FrameworkFile("Server=second"));
            // The file is replaced by deleting it and renaming a new one onto its path, not by
            // writing into it.
            File.Delete(file);
            File.Move(Path.Combine(folder, "framework.new"), file);
            // Polls up to 50 times at 100 ms, about five seconds, because the new content may not
            // show at once. The loop stops early as soon as a read differs from the first.
            for (int i = 0; i < 50 && ConnectionStringIn(file) == first; i++)
                Thread.Sleep(100);

            Assert.Equal("Server=first", first);
            Assert.Equal("Server=second", ConnectionStringIn(file));
        }
    }
}
