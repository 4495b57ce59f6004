// Stand-in for Enterprise Library's XmlExceptionFormatter: writes the layout that the
// SmartClient reads back as ValnoNia.Domain.DorranixException.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Formats an exception as an &lt;Exception&gt; document written to a TextWriter.
    /// </summary>
    public class XmlExceptionFormatter : ExceptionFormatter
    {
        private readonly TextWriter writer;

        public XmlExceptionFormatter(TextWriter writer, Exception exception)
            : base(exception)
        {
            this.writer = writer;
        }

        public override void Format()
        {
            using (XmlWriter xml = XmlWriter.Create(writer, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                xml.WriteStartElement("Exception");
                xml.WriteElementString("Description", "An exception of type '" + Exception.GetType().FullName + "' occurred and was caught.");
                xml.WriteElementString("DateTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                WriteException(xml, Exception, true);
                xml.WriteEndElement();
            }
        }

        private static void WriteException(XmlWriter xml, Exception exception, bool withAdditionalInfo)
        {
            xml.WriteElementString("ExceptionType", exception.GetType().AssemblyQualifiedName);
            xml.WriteElementString("Message", exception.Message);
            xml.WriteElementString("Source", exception.Source ?? string.Empty);
            xml.WriteElementString("HelpLink", exception.HelpLink ?? string.Empty);
            foreach (PropertyInfo property in exception.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // This stub skips every property that Exception itself declares, such as Data and
                // TargetSite, and writes no public fields, whereas Enterprise Library's formatter
                // writes both.
                if (property.DeclaringType == typeof(Exception) || property.GetIndexParameters().Length > 0)
                    continue;
                object value;
                try
                {
                    value = property.GetValue(exception, null);
                }
                catch (TargetInvocationException)
                {
                    value = "Unable to read the property";
                }
                xml.WriteStartElement("Property");
                xml.WriteAttributeString("name", property.Name);
                xml.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
                xml.WriteEndElement();
            }
            xml.WriteElementString("StackTrace", exception.StackTrace ?? string.Empty);
            if (withAdditionalInfo)
            {
                xml.WriteStartElement("additionalInfo");
                WriteInfo(xml, "MachineName", Environment.MachineName);
                WriteInfo(xml, "TimeStamp", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
                WriteInfo(xml, "FullName", Assembly.GetExecutingAssembly().FullName);
                WriteInfo(xml, "AppDomainName", AppDomain.CurrentDomain.FriendlyName);
                WriteInfo(xml, "ThreadIdentity", Thread.CurrentPrincipal.Identity.Name);
                WriteInfo(xml, "WindowsIdentity", Environment.UserName);
                xml.WriteEndElement();
            }
            if (exception.InnerException != null)
            {
                xml.WriteStartElement("InnerException");
                WriteException(xml, exception.InnerException, false);
                xml.WriteEndElement();
            }
        }

        private static void WriteInfo(XmlWriter xml, string name, string value)
        {
            xml.WriteStartElement("info");
            xml.WriteAttributeString("name", name);
            xml.WriteAttributeString("value", value);
            xml.WriteEndElement();
        }
    }
}
