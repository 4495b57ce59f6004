/*
 * Plain data object carrying an installation key, server id and success flag, serializable by
 * XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace VelroVik.Dorranix.SmartClientWire
{
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResetRangeRequest
    {
        /// <summary>
        /// Can be null; nothing validates it.
        /// </summary>
        public string  InstallationKey {get; set;}
        public int ServerId {get; set;}
        public bool Success{ get; set; }
    }
}
