// Stand-in for the gateway servers: answers the SOAP 1.1 calls of GatewayAsyncRequestService and
// GatewaySyncRequestService on 127.0.0.1, document/literal, namespace http://tempuri.org/.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GatewayServer
{
    /// <summary>
    /// Usage: GatewayServer.exe port dataFolder. Serves both services until the process ends.
    /// </summary>
    public static class Program
    {
        private const string Tempuri = "http://tempuri.org/";
        private const string SoapEnvelope = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Main(string[] args)
        {
            Gateway gateway = new Gateway(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Gateway stand-in listening on port {0}, data in {1}", args[0], Path.GetFullPath(args[1]));
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(gateway, context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }

        private static void Answer(Gateway gateway, HttpListenerContext context)
        {
            bool sync = context.Request.Url.AbsolutePath.IndexOf("GatewaySyncRequestService", StringComparison.OrdinalIgnoreCase) >= 0;
            string service = sync ? "GatewaySyncRequestService" : "GatewayAsyncRequestService";
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(request.NameTable);
            namespaces.AddNamespace("soap", SoapEnvelope);
            XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", namespaces);
            XmlElement argument = call.FirstChild as XmlElement;

            object result;
            Type resultType;
            try
            {
                result = gateway.Invoke(service, call.LocalName, argument, out resultType);
            }
            catch (Exception ex)
            {
                Write(context, 500, "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>");
                return;
            }

            StringBuilder body = new StringBuilder("<" + call.LocalName + "Response xmlns=\"" + Tempuri + "\">");
            if (resultType != null)
            {
                XmlSerializer serializer = new XmlSerializer(resultType, new XmlRootAttribute(call.LocalName + "Result") { Namespace = Tempuri });
                using (StringWriter text = new StringWriter())
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, result);
                    writer.Flush();
                    body.Append(text);
                }
            }
            body.Append("</" + call.LocalName + "Response>");
            Write(context, 200, body.ToString());
        }

        /// <summary>
        /// Reads a call's argument element as the given type.
        /// </summary>
        public static T Read<T>(XmlElement argument)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(argument.LocalName) { Namespace = argument.NamespaceURI });
            return (T)serializer.Deserialize(new XmlNodeReader(argument));
        }

        private static void Write(HttpListenerContext context, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapEnvelope + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
