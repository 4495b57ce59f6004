/*
 * Builds diagnostic strings about this machine's network identity: the local host name with every
 * address DNS resolves for it, and the public address reported by a remote check page. Both
 * methods catch failures and fall back to an empty string instead of throwing.
 */
namespace VelroVik.Dorranix.SmartClient.Helpers
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.IO;

    public class DNSUtility
    {
        public static string GetIpAddress()
        {
            string returnValue = string.Empty;
            string strHostName = string.Empty;
            try
            {
                 strHostName = System.Net.Dns.GetHostName();
                IPAddress[] ipaddress = System.Net.Dns.GetHostEntry(strHostName).AddressList;
                // The result reads "Host name NAME ip: A ip: B", with one " ip: " part per
                // resolved address. If the name or entry lookup throws, the error is logged and
                // the empty string is returned.
                returnValue = "Host name " + strHostName;
                for (int i = 0; i < ipaddress.Length; i++)
                {
                    returnValue += " ip: " + ipaddress[i].ToString();
                }
            }
            catch(Exception ex)
            {
                ExceptionLogger.Instance.AddError(ex, string.Empty);
               
            }
            return returnValue;
        }

        public static string GetExternalIp()
        {
            var tmpExternalIP = string.Empty;
            try
            {
                var webRequest =
                    (HttpWebRequest)WebRequest.Create("http://checkip.dyndns.com/");
                webRequest.Timeout = 1000;//there are seem some trubles with this service so set small timeout.
                using (Stream byteStream = webRequest.GetResponse().GetResponseStream())
                {
                    using (var tmpBody = new StreamReader(byteStream))
                    {
                        // For a body like "<body>Current IP Address: X</body>", splitting on the
                        // three markers yields the text before <body>, an empty piece, X, and the
                        // rest, so index 2 is X. Any other layout or a timeout ends in the empty
                        // catch.
                        tmpExternalIP =
                            tmpBody.ReadToEnd().Split(new string[] { "Current IP Address: ", "<body>", "</body>" }, StringSplitOptions.None)[
                                2];

                    }
                }
            }catch
            {
                
            }
            return tmpExternalIP;
        }
    }
}
