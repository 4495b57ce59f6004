using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SmartClient.Tests
{
    /// <summary>
    /// A forwarding HTTP proxy on 127.0.0.1 that hands every request, whatever host it names, to the
    /// gateway stand-in, on one connection to the stand-in for each connection of the client.
    /// </summary>
    public sealed class ForwardingProxy : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public ForwardingProxy()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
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
        /// Each connection gets a thread of its own until Dispose stops the listener.
        /// </summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Forward(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the answers back as they come and sends each request on, its head in origin form
        /// with the stand-in's host, its body by its Content-Length.
        /// </summary>
        private static void Forward(TcpClient client)
        {
            try
            {
                using (client)
                using (TcpClient gateway = new TcpClient("127.0.0.1", GatewayStandIn.Port))
                {
                    NetworkStream request = client.GetStream(), response = gateway.GetStream();
                    new Thread(() => Copy(response, request)) { IsBackground = true }.Start();
                    for (string head; (head = ReadHead(request)) != null; )
                    {
                        head = Regex.Replace(head, @"^(\S+) http://[^/]+", "$1 ");
                        byte[] bytes = Encoding.ASCII.GetBytes(Regex.Replace(head, @"(?im)^Host:[^\r\n]*", "Host: 127.0.0.1:" + GatewayStandIn.Port));
                        response.Write(bytes, 0, bytes.Length);
                        Match length = Regex.Match(head, @"(?im)^Content-Length: *(\d+)");
                        bytes = new byte[length.Success ? int.Parse(length.Groups[1].Value) : 0];
                        for (int read = 0, count; read < bytes.Length; read += count)
                        {
                            if ((count = request.Read(bytes, read, bytes.Length - read)) == 0)
                                return;
                        }
                        response.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            for (int b; !head.ToString().EndsWith("\r\n\r\n"); head.Append((char)b))
            {
                if ((b = stream.ReadByte()) < 0)
                    return null;
            }
            return head.ToString();
        }

        /// <summary>
        /// Closes the client's side when the stand-in closes its own.
        /// </summary>
        private static void Copy(Stream from, Stream to)
        {
            try
            {
                from.CopyTo(to);
                to.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
