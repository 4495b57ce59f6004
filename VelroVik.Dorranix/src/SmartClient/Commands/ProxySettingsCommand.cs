/*
 * Reads the stored settings file named by GetProxyKey from the ConfigFiles table through the
 * NHibernate session. It decodes the bytes with the system default encoding and splits them into
 * lines. Each line that contains "HTTP" and splits on "=" into exactly two parts becomes one
 * name/value pair in Result. When no row matches, Result stays null. When a row exists but no line
 * qualifies, Result is an empty list.
 */
namespace VelroVik.Dorranix.SmartClient.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Text;
    using System.Text.RegularExpressions;
    using VelroVik.Framework.Business.Command;
    using VelroVik.Dorranix.SmartClient.Business;
    using NHibernate;
    using NHibernate.Type;

    public class ProxySettingsCommand : BaseCommand
    {        
        private List<ProxySettingsValues> result;     
        private string queryString = string.Empty;
        
        protected override void OnRun()
        {
            IList queryResult = new ArrayList();

            string queryString = string.Empty;
            Session.CreateSQLQuery(queryString);

            if (queryResult.Count == 0)
            {               
                // Ordering by cof_ID descending with top 1 picks the row with the highest cof_ID
                // when several share the file name.
                queryString = "SELECT top 1 cof_fileContent as Proxy FROM ConfigFiles WHERE cof_fileName = :fileName order by cof_ID desc";

                ISQLQuery q;
                q = Session.CreateSQLQuery(queryString);
                // The column is mapped as a binary blob, so UniqueResult returns a byte array.
                q.AddScalar("Proxy", NHibernateUtil.BinaryBlob);
                q.SetString("fileName", this.GetProxyKey);
                object proxyFileContent = q.UniqueResult();
                if (proxyFileContent != null)
                {
                    // The pattern accepts CRLF, CR or LF line endings, so files saved on any
                    // platform split the same way.
                    List<string> lines = new List<string>(Regex.Split(System.Text.Encoding.Default.GetString(proxyFileContent as byte[]), "\r\n|\r|\n"));

                    result = new List<ProxySettingsValues>();

                    foreach (string line in lines)
                    {
                        // Contains is case-sensitive, so "ProxyServerHTTP=host" is kept and
                        // "proxyserverhttp=host" is skipped.
                        if (line.Contains("HTTP"))
                        {
                            // "ProxyPortHTTP=8080" gives two parts and is kept. "a=b=c" gives
                            // three parts and "ProxyPortHTTP=" gives one, so both are dropped.
                            // Spaces are not trimmed, so "ProxyPortHTTP = 8080" keeps a name that
                            // the helper will not match.
                            string[] splitLines = line.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitLines.Length == 2)
                            {
                                result.Add(new ProxySettingsValues(splitLines[0], splitLines[1]));
                            }
                        }
                    }
                }
            }
            else
            {
                if (queryResult != null && queryResult.Count > 0)
                {
                    ProxySettingsValues[] values = new ProxySettingsValues[queryResult.Count];
                    queryResult.CopyTo(values, 0);
                    result = new List<ProxySettingsValues>(values);
                }
            }
        }

        /// <summary>
        /// The file name comes from the "MivenixProxy" app setting. It falls back to
        /// "ServerProxySettings.ini" when the setting is missing or empty, or when reading it
        /// fails, including when a KeyNotFoundException is thrown.
        /// </summary>
        private string GetProxyKey
        {
            get
            {
                try
                {
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                    Dictionary<string, string> appSettings = new Dictionary<string, string>();
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    for (int i = 0; i < ConfigurationManager.AppSettings.Keys.Count; i++)
                    {
                        appSettings.Add(ConfigurationManager.AppSettings.Keys[i], ConfigurationManager.AppSettings[i]);
                    }

                    // The Dictionary indexer throws when the key is absent. That lands in the
                    // catch block and returns the default file name.
                    string proxyKey = appSettings["MivenixProxy"];
                    if (!string.IsNullOrEmpty(proxyKey))
                    {
                        return proxyKey;
                    }

                    return "ServerProxySettings.ini";
                }
                catch
                {
                }

                return "ServerProxySettings.ini";
            }
        }

        /// <summary>
        /// Result is null until OnRun has run and found a row.
        /// </summary>
        public List<ProxySettingsValues> Result
        {
            get {return this.result;}
        }
    }
}
