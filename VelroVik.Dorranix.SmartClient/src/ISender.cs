/*
 * Settings contract for a sender: service URLs, batch size, status id, connection string and proxy
 * settings, all of them readable and writable.
 */
using System.Collections.Generic;

namespace VelroVik.Dorranix.SmartClient
{
    public interface ISender
    {
        string Url { get; set; }
        string UrlConfig { get; set; }
        int BatchSize { get; set; }
        int StatusId { get; set; }
        string ConnectionString { get; set; }
        List<Business.ProxySettingsValues> ProxySettings { get; set; }
    }
}
