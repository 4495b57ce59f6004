/*
 * Writes small INI files to temp files and reads them through IniLoader. IniLoader keys each
 * [Installation_N] section by N and returns its InstallationID or ConnectionString. It decrypts
 * values that were encrypted with AdvancedEncryptionStandard and returns plain values as they are.
 * Lines starting with ';' are skipped, and a section number has to match in full, not just as a
 * prefix.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mivenix.Cryptography;
using VelroVik.Dorranix.SmartClient;
using Xunit;

namespace SmartClient.Tests
{
    public class IniLoaderTests
    {
        private static string WriteIni(string encryptedConnectionString)
        {
            string path = Path.GetTempFileName();
            // Sections 0 and 2 leave a gap, so the keys are the section numbers, not positions.
            // The file uses CRLF line ends and ISO-8859-15.
            File.WriteAllText(path,
                "; installations of this host\r\n" +
                "[Installation_0]\r\n" +
                "InstallationID=K0\r\n" +
                ";ConnectionString=commented out\r\n" +
                "ConnectionString=Provider=x;Server=127.0.0.1\r\n" +
                "[Installation_2]\r\n" +
                "InstallationID=K2\r\n" +
                "ConnectionString=" + encryptedConnectionString + "\r\n",
                Encoding.GetEncoding("ISO-8859-15"));
            return path;
        }

        [Fact]
        public void ReturnAllConnectionStringReadsPlainAndEncryptedValuesAndSkipsComments()
        {
            string encrypted;
            // EncryptString reports success and hands out the cipher text through its out
            // parameter.
            Assert.True(AdvancedEncryptionStandard.EncryptString("Provider=y;Server=db2", out encrypted));
            using (IniLoader loader = new IniLoader(WriteIni(encrypted)))
            {
                Dictionary<int, string> connectionStrings = loader.ReturnAllConnectionString();

                Assert.Equal(2, connectionStrings.Count);
                // The ';' line above it is skipped, so the real ConnectionString of section 0 is
                // read.
                Assert.Equal("Provider=x;Server=127.0.0.1", connectionStrings[0]);
                Assert.Equal("Provider=y;Server=db2", connectionStrings[2]);
            }
        }

        [Fact]
        public void ReturnAllInstallationValuesReadsTheKeyOfEachSection()
        {
            using (IniLoader loader = new IniLoader(WriteIni("plain")))
            {
                Dictionary<int, string> keys = loader.ReturnAllInstallationValues();

                // Each key is the section's number, and each value is that section's
                // InstallationID.
                Assert.Equal(new Dictionary<int, string> { { 0, "K0" }, { 2, "K2" } }, keys);
            }
        }

        [Fact]
        public void ReturnConnectionStringReadsTheNamedInstallation()
        {
            // A value that is not cipher text comes back unchanged.
            using (IniLoader loader = new IniLoader(WriteIni("Provider=z;Server=db3")))
            {
                Assert.Equal("Provider=z;Server=db3", loader.ReturnConnectionString(2));
            }
        }

        [Fact]
        public void ReturnConnectionStringTakesNoSectionWhoseNumberOnlyStartsWithTheNamedOne()
        {
            string path = Path.GetTempFileName();
            // Installation_10 comes first, so a prefix match on "Installation_1" would pick db10
            // instead of db1.
            File.WriteAllText(path, "[Installation_10]\r\nConnectionString=Provider=x;Server=db10\r\n[Installation_1]\r\nConnectionString=Provider=x;Server=db1\r\n");
            using (IniLoader loader = new IniLoader(path))
            {
                Assert.Equal("Provider=x;Server=db1", loader.ReturnConnectionString(1));
            }
        }
    }
}
