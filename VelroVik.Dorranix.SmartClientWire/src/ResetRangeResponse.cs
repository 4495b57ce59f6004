/*
 * Plain XML-serializable data: installation key, server id, ShouldReset flag and a
 * DateStart/DateEnd pair.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace VelroVik.Dorranix.SmartClientWire
{
    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public class ResetRangeResponse
    {
        public string  InstallationKey {get; set;}
        /// <summary>
        /// Nothing checks that DateStart precedes DateEnd.
        /// </summary>
        public DateTime DateStart {get; set;}
        public DateTime DateEnd {get; set;}
        public bool ShouldReset {get; set;}
        public int ServerId {get; set;}
    }
}
