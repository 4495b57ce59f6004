/*
 * Reads an INI-style installation file line by line and extracts, per installation section, either
 * an encrypted connection string or an installation key. The file is opened in the constructor as
 * ISO-8859-15 text. Each Return method reads forward from the current position of the one shared
 * StreamReader, so a second call on the same loader starts where the first stopped, often at the
 * end. Constructing a loader also changes the current thread's culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace VelroVik.Dorranix.SmartClient
{
    public class IniLoader : IDisposable
    {
        private StreamReader sr;
        private readonly Encoding _northEuropeanEnc = Encoding.GetEncoding("ISO-8859-15");

        public IniLoader()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("no-NO");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("no-NO"); 
        }
        public IniLoader(string filename)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("nb-NO"); 
            // The true argument lets a byte-order mark, if present, override the ISO-8859-15
            // encoding.
            sr = new StreamReader(filename, _northEuropeanEnc, true);
        }

        public string ReturnConnectionString(int installation)
        {
            bool installFound = false;
            string connectionString = "";
            // Comment lines start with ';'. Once any line contains "Installation_N]", the next
            // ConnectionString line is taken, even from a later section.
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line == null || !line.StartsWith(";"))
                {
                    if (line != null && line.IndexOf("Installation_" + installation + "]", StringComparison.Ordinal) > -1)
                    {
                        installFound = true;
                    }
                    // The key must start the line, and the value starts at index 17, skipping the
                    // one separator character, so "ConnectionString=abc" gives "abc".
                    if (installFound && line != null && line.Length >= 17 && line.Substring(0, 16) == "ConnectionString")
                    {
                        connectionString = line.Substring(17);
                        // DecryptString overwrites connectionString through its out parameter, and
                        // that decrypted value is what is returned.
                        Mivenix.Cryptography.AdvancedEncryptionStandard.DecryptString(connectionString, out connectionString);
                        return connectionString;
                    }
                }
            }
            // With no match, the empty string is passed through DecryptString and its output is
            // returned.
            Mivenix.Cryptography.AdvancedEncryptionStandard.DecryptString(connectionString, out connectionString);
            return connectionString;
        }

        public Dictionary<int,string>  ReturnAllConnectionString()
        {
            Dictionary<int, string> connectionStrings = new Dictionary<int, string>();
            bool installFound = false;
            int installId = 0;
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line == null || !line.StartsWith(";"))
                {
                    if (line != null && line.Trim().IndexOf("Installation_", StringComparison.Ordinal) > -1)
                    {
                        string inst = line.Trim();
                        int index = inst.IndexOf('_');
                       
                        // The trimmed header loses its last character, the ']', and everything
                        // after the first underscore is parsed. For example, "[Installation_3]"
                        // becomes "[Installation_3" and then 3. A non-numeric id throws
                        // FormatException.
                        installId = int.Parse(inst.Remove(inst.Length -1).Substring(index + 1));
                        installFound = true;
                    }
                    if (line != null && installFound && line.Length >= 17 && line.Substring(0, 16) == "ConnectionString")
                    {
                        string connectString = line.Substring(17);
                        Mivenix.Cryptography.AdvancedEncryptionStandard.DecryptString(connectString, out connectString);
                        // Dictionary.Add throws if two sections share an id. Resetting the flag
                        // means only one ConnectionString line is taken per header, and later ones
                        // are ignored until the next header.
                        connectionStrings.Add(installId, connectString);
                        installFound = false;
                        installId = 0;
                    }
                }
            }
            return connectionStrings;
        }

        public Dictionary<int, string> ReturnAllInstallationValues()
        {
            Dictionary<int, string> installationKeys = new Dictionary<int, string>();
            bool installFound = false;
            int installId = 0;
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line == null || !line.StartsWith(";"))
                {
                    if (line != null && line.Trim().IndexOf("Installation_", StringComparison.Ordinal) > -1)
                    {
                        string inst = line.Trim();
                        int index = inst.IndexOf('_');

                        installId = int.Parse(inst.Remove(inst.Length - 1).Substring(index + 1));
                        installFound = true;
                    }
                    if (line != null && installFound && line.Length >= 14 && line.Substring(0, 14) == "InstallationID")
                    {
                        // The value after "InstallationID=" is kept as written, without
                        // decryption; for example, "InstallationID=ABC" gives "ABC".
                        installationKeys.Add(installId, line.Substring(15));
                        installFound = false;
                        installId = 0;
                    }
                }
            }
            return installationKeys;
        }

        ~IniLoader()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (sr != null)
            {
                sr.Dispose();
            }
            // Suppressing finalization after disposal keeps the finalizer from disposing the
            // reader a second time.
            GC.SuppressFinalize(this);
        }
    }
}
