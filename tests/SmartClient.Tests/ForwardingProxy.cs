using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SmartClient.Tests
{
    /// <summary>
    /// A forwarding HTTP proxy on 127.0.0.1 that hands every request, whatever host it names, to the
    /// gateway stand-in, one request a connection.
    /// </summary>
    public sealed class ForwardingProxy : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public ForwardingProxy()
        {
            listener.Start();
            listener.BeginAcceptTcpClient(Forward, null);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        /// <summary>
        /// Sends the request head in origin form with the stand-in's host and "Connection: close",
        /// then copies the bytes both ways until the stand-in closes.
        /// </summary>
        private void Forward(IAsyncResult accepted)
        {
            TcpClient client;
            try
            {
                client = listener.EndAcceptTcpClient(accepted);
            }
            catch (Exception)
            {
                return;
            }
            listener.BeginAcceptTcpClient(Forward, null);
            using (client)
            using (TcpClient gateway = new TcpClient("127.0.0.1", GatewayStandIn.Port))
            {
                NetworkStream request = client.GetStream(), response = gateway.GetStream();
                StringBuilder head = new StringBuilder();
                for (int b; !head.ToString().EndsWith("\r\n\r\n") && (b = request.ReadByte()) >= 0; )
                    head.Append((char)b);
                string forwarded = Regex.Replace(head.ToString(), @"^(\S+) http://[^/]+", "$1 ");
                forwarded = Regex.Replace(forwarded, @"(?im)^(Host|Connection|Proxy-Connection):.*\n", string.Empty).TrimEnd() +
                    "\r\nHost: 127.0.0.1:" + GatewayStandIn.Port + "\r\nConnection: close\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(forwarded);
                response.Write(bytes, 0, bytes.Length);
                request.CopyToAsync(response);
                response.CopyTo(request);
            }
        }
    }
}
