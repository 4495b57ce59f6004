using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VelroVik.Dorranix.SmartClient
{
    public class DefaultCountryIso
    {
        public byte[] FileByte { get; set; }
        public int? LocationId { get; set; }
        public int? ActorId { get; set; }
        public int? CarrierId { get; set; }
        public int? SubcarrierId { get; set; }
        public int? ProductId { get; set; }
        /// <summary>
        /// Decoded with the machine's default ANSI code page, so the result depends on the host's
        /// regional settings.
        /// </summary>
        public string Content
        {
            get
            {
                if (FileByte == null)
                {
                    return string.Empty;
                }
                return Encoding.Default.GetString(FileByte);
            }
        }
        /// <summary>
        /// Reads the first line containing "Country" and parses everything after its first '='.
        /// Throws if the value is not an integer; returns 0 when the file is absent or empty or
        /// has no such line.
        /// </summary>
        public int CountryId
        {
            get
            {
                string line = new List<string>(Regex.Split(Content, @"\r\n|\r|\n")).Find(x => x.Contains("Country"));
                if (line == null)
                {
                    return 0;
                }
                return int.Parse(Regex.Replace(line, @".*?=", ""));
            }
        }
        public string CountryIso { get; set; }
    }
}
