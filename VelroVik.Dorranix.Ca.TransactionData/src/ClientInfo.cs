/*
 * Serializable holder for a client IP address string, with no validation.
 */
using System;

namespace VelroVik.Dorranix.Ca.TransactionData
{
    [Serializable]
    public class ClientInfo
    {
        public string Ip { get; set; }

    }
}
