/*
 * Models error reports for XML serialization. DorranixException is the root element Exception and
 * adds a description, date text and an additionalInfo list of DorranixInfo name-value pairs, plus
 * an installation key and host IP that the serializer skips. It derives from
 * DorranixInnerException, which holds the type, message, source, help link, stack trace, a list of
 * DorranixProperty items and a nested InnerException, so a chain of causes nests element by
 * element. CompareTo walks that chain to test two reports for equality. ErrorGenericEntity lists
 * the four report types through XmlInclude and has an XML-ignored Id.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ValnoNia.Domain
{
    
    /// <summary>
    /// Plain description and installation strings, with no XML attributes and no Serializable mark.
    /// </summary>
    public class DorranixExceptionBanned : GenericEntity
    {
        private string description;
        private string installation;

        public virtual string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public virtual string Installation
        {
            get { return this.installation; }
            set { this.installation = value; }
        }
    }

    [XmlInclude(typeof(DorranixException))]
    [XmlInclude(typeof(DorranixInnerException))]
    [XmlInclude(typeof(DorranixInfo))]
    [XmlInclude(typeof(DorranixProperty))]
    public abstract class ErrorGenericEntity
    {
        /// <summary>
        /// Protected, so subclasses can set the id directly. XmlIgnore keeps the field, like the Id
        /// property, out of the XML.
        /// </summary>
        [XmlIgnore]
        protected int m_Id;

        [XmlIgnore]
        public virtual int Id
        {
            get { return m_Id; }
            set { this.m_Id = value; }
        }
    }

    /// <summary>
    /// Top-level error report, serialized as the root element "Exception". It inherits the fields
    /// of DorranixInnerException.
    /// </summary>
    [Serializable()]
    [XmlRoot("Exception")]
    public class DorranixException : DorranixInnerException, IComparable
    {
        /// <summary>
        /// Starts as an empty ArrayList. With IsNullable on XmlArray, a null list is written as an
        /// element marked nil instead of being left out.
        /// </summary>
        private IList additionalInfoField;
        /// <summary>
        /// Kept as text, not DateTime, so no parsing happens and the value is stored exactly as
        /// given.
        /// </summary>
        private string dateTime;
        private string description;
        private string installationKey;
        private string hostIp;

        public DorranixException() : base()
        {
            this.additionalInfoField = new ArrayList();
        }

        [XmlArray("additionalInfo", IsNullable = true)]
        [XmlArrayItem("info", typeof(DorranixInfo), IsNullable = true)]
        public virtual IList AdditionalInfo
        {
            get { return this.additionalInfoField; }
            set { this.additionalInfoField = value; }
        }

        [XmlElement]
        public virtual String DateTime
        {
            get { return this.dateTime; }
            set { this.dateTime = value; }
        }

        [XmlElement]
        public virtual String Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this out of the XML, so after deserializing it stays null until code
        /// sets it. The same holds for HostIp.
        /// </summary>
        [XmlIgnore]
        public virtual String InstallationKey
        {
            get { return this.installationKey; }
            set { this.installationKey = value; }
        }

        [XmlIgnore]
        public virtual String HostIp
        {
            get { return this.hostIp; }
            set { this.hostIp = value; }
        }
    }

    [Serializable()]
    public class DorranixInfo : GenericEntity
    {
        private string name;
        private string value;
        /// <summary>
        /// Back-reference to the owning report. It is XML-ignored, so serializing an info item does
        /// not lead back into the exception that contains it.
        /// </summary>
        private DorranixException exception;

        public DorranixInfo()
        {
        }

        [XmlAttribute("name")]
        public virtual String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [XmlAttribute("value")]
        public virtual String Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        [XmlIgnore]
        public virtual DorranixException Exception
        {
            get { return this.exception; }
            set { this.exception = value; }
        }
    }

    [Serializable()]
    [XmlRoot("InnerException")]
    public class DorranixInnerException : GenericEntity, IComparable
    {
        private IList propertyFields;
        private DorranixInnerException itsExceptionField;
        /// <summary>
        /// These start as empty strings rather than null, so CompareTo can call Equals on Message,
        /// Source and StackTrace of a fresh instance. A null assigned through a setter makes that
        /// call throw.
        /// </summary>
        private string exceptionTypeField = string.Empty;
        private string messageField = string.Empty;
        private string sourceField = string.Empty;
        private string helpLinkField = string.Empty;
        private string stackTraceField = string.Empty;

        public DorranixInnerException() : base()
        {
            this.propertyFields = new ArrayList();
            this.propertyFields = new ArrayList();
        }

        [XmlElement]
        public virtual String ExceptionType
        {
            get { return this.exceptionTypeField; }
            set { this.exceptionTypeField = value; }
        }

        [XmlElement]
        public virtual String Message
        {
            get { return this.messageField; }
            set { this.messageField = value; }
        }

        [XmlElement]
        public virtual String Source
        {
            get { return this.sourceField; }
            set { this.sourceField = value; }
        }

        [XmlElement]
        public virtual String HelpLink
        {
            get { return this.helpLinkField; }
            set { this.helpLinkField = value; }
        }

        [XmlElement]
        public virtual String StackTrace
        {
            get { return this.stackTraceField; }
            set { this.stackTraceField = value; }
        }

        /// <summary>
        /// With an element type on an IList, each item is written as a repeated element directly
        /// under this one, with no wrapping array element.
        /// </summary>
        [XmlElement(typeof(DorranixProperty), IsNullable = true)]
        public virtual IList Property
        {
            get { return this.propertyFields; }
            set { this.propertyFields = value; }
        }

        /// <summary>
        /// Recursive: each inner exception can hold another, so the XML nests one InnerException
        /// element per level of the cause chain.
        /// </summary>
        [XmlElement("InnerException", IsNullable = true)]
        public virtual DorranixInnerException InnerException
        {
            get { return this.itsExceptionField; }
            set { this.itsExceptionField = value; }
        }

        /// <summary>
        /// Compares message, source, stack trace and the inner exception chain.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(Object obj)
        {
            // Throws InvalidCastException if obj is not an DorranixInnerException. Returns only 0
            // (equal) or -1, so it is an equality test, not an ordering.
            DorranixInnerException exc = (DorranixInnerException)obj;
            // Uses ordinal string Equals, so any difference in case or whitespace in Message,
            // Source or StackTrace makes the reports unequal.
            if (!exc.Message.Equals(Message))
            {
                return -1;
            }
            if (!exc.Source.Equals(Source))
            {
                return -1;
            }
            if (!exc.StackTrace.Equals(StackTrace))
            {
                return -1;
            }
            // If exactly one side has an inner exception, the reports differ. If both are null,
            // the check falls through toward equal.
            if ((InnerException == null && exc.InnerException != null) || (InnerException != null && exc.InnerException == null))
            {
                return -1;
            }
            // Recurses down the chain, so the reports are equal only if every level matches.
            // ExceptionType, HelpLink, Property and the extra fields of DorranixException are not
            // compared. For example, two reports whose top levels match but whose inner exceptions
            // differ only in Source return -1 from the second level.
            if (InnerException != null && exc.InnerException != null && exc.InnerException.CompareTo(InnerException) != 0)
            {
                return -1;
            }
            return 0;
        }
    }

    [Serializable()]
    [XmlRoot("Property")]
    public class DorranixProperty : GenericEntity
    {
        private string nameField;
        private string valueField;
        private DorranixInnerException innerException;

        [XmlAttribute("name")]
        public virtual String Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Written as the element's text content, while Name goes in the name attribute.
        /// </summary>
        [XmlText]
        public virtual String Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }

        /// <summary>
        /// Back-reference to the owner. It is XML-ignored so that the property list does not point
        /// back at its exception during serialization.
        /// </summary>
        [XmlIgnore]
        public virtual DorranixInnerException InnerException
        {
            get { return this.innerException; }
            set { this.innerException = value; }
        }
    }
}
