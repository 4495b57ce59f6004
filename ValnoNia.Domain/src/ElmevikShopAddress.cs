/*
 * Stores a shop id with a sender address and a receiver address. Each address is split into two
 * name lines, two street lines, a postcode, a city, a post office box with its own postcode and
 * city, phone, fax, mobile and email. Every property is a virtual pass-through to a protected
 * field with no checks, so nulls and empty strings are kept as given. No Clone override appears,
 * so cloning uses GenericEntity's Clone.
 */
namespace ValnoNia.Domain
{
	/// <summary>
	/// Same field set as ElmevikGlnAddress, but it derives from GenericEntity and so gains that
	/// base's identity and cloning.
	/// </summary>
	public class ElmevikShopAddress : GenericEntity
	{
        #region Variables

        /// <summary>
        /// Fields and properties match ElmevikGlnAddress one for one. A field added to one class
        /// is not copied to the other.
        /// </summary>
        protected string shopID;
        /// <summary>
        /// Sender fields, thirteen in all. Each backs the Sender property with the matching suffix,
        /// and a subclass can reach them directly because they are protected.
        /// </summary>
        protected string addsndname1;
        protected string addsndname2;
        protected string addsndstreetAddress1;
        protected string addsndstreetAddress2;
        protected string addsndpostCode;
        protected string addsndcity;
        protected string addsndpostOfficeBox;
        protected string addsndpostOfficeBoxPostCode;
        protected string addsndpostOfficeBoxCity;
        protected string addsndphone;
        protected string addsndfax;
        protected string addsndmobile;
        protected string addsndemail;

        /// <summary>
        /// Receiver fields, in the same order as the sender set.
        /// </summary>
        protected string addrecname1;
        protected string addrecname2;
        protected string addrecstreetAddress1;
        protected string addrecstreetAddress2;
        protected string addrecpostCode;
        protected string addreccity;
        protected string addrecpostOfficeBox;
        protected string addrecpostOfficeBoxPostCode;
        protected string addrecpostOfficeBoxCity;
        protected string addrecphone;
        protected string addrecfax;
        protected string addrecmobile;
        protected string addrecemail;

        #endregion

        #region Properties

        /// <summary>
        /// Belongs to neither party and is stored beside both address sets.
        /// </summary>
        public virtual string ShopID
        {
            get { return shopID; }
            set { shopID = value; }
        }

        /// <summary>
        /// Two separate name lines. Nothing here joins them into one name or splits one name into
        /// two.
        /// </summary>
        public virtual string SenderName1
        {
            get { return addsndname1; }
            set { addsndname1 = value; }
        }

        public virtual string SenderName2
        {
            get { return addsndname2; }
            set { addsndname2 = value; }
        }

        /// <summary>
        /// Two separate street lines, likewise never joined here.
        /// </summary>
        public virtual string SenderStreetAddress1
        {
            get { return addsndstreetAddress1; }
            set { addsndstreetAddress1 = value; }
        }

        public virtual string SenderStreetAddress2
        {
            get { return addsndstreetAddress2; }
            set { addsndstreetAddress2 = value; }
        }

        /// <summary>
        /// Held as a string, so leading zeros and letters in a postcode survive.
        /// </summary>
        public virtual string SenderPostCode
        {
            get { return addsndpostCode; }
            set { addsndpostCode = value; }
        }

        public virtual string SenderCity
        {
            get { return addsndcity; }
            set { addsndcity = value; }
        }

        /// <summary>
        /// The box address keeps its own postcode and city, apart from SenderPostCode and
        /// SenderCity.
        /// </summary>
        public virtual string SenderPostOfficeBox
        {
            get { return addsndpostOfficeBox; }
            set { addsndpostOfficeBox = value; }
        }

        public virtual string SenderPostOfficeBoxPostCode
        {
            get { return addsndpostOfficeBoxPostCode; }
            set { addsndpostOfficeBoxPostCode = value; }
        }
        
        public virtual string SenderPostOfficeBoxCity
        {
            get { return addsndpostOfficeBoxCity; }
            set { addsndpostOfficeBoxCity = value; }
        }

        /// <summary>
        /// Phone, fax, mobile and email are free text with no format check.
        /// </summary>
        public virtual string SenderPhone
        {
            get { return addsndphone; }
            set { addsndphone = value; }
        }

        public virtual string SenderFax
        {
            get { return addsndfax; }
            set { addsndfax = value; }
        }

        public virtual string SenderMobile
        {
            get { return addsndmobile; }
            set { addsndmobile = value; }
        }

        public virtual string SenderEmail
        {
            get { return addsndemail; }
            set { addsndemail = value; }
        }

        /// <summary>
        /// Receiver properties follow, each over its addrec field, in the same order as the sender
        /// ones.
        /// </summary>
        public virtual string ReceiverName1
        {
            get { return addrecname1; }
            set { addrecname1 = value; }
        }

        public virtual string ReceiverName2
        {
            get { return addrecname2; }
            set { addrecname2 = value; }
        }

        public virtual string ReceiverStreetAddress1
        {
            get { return addrecstreetAddress1; }
            set { addrecstreetAddress1 = value; }
        }

        public virtual string ReceiverStreetAddress2
        {
            get { return addrecstreetAddress2; }
            set { addrecstreetAddress2 = value; }
        }

        /// <summary>
        /// A string, like the sender postcode, so its exact form is kept.
        /// </summary>
        public virtual string ReceiverPostCode
        {
            get { return addrecpostCode; }
            set { addrecpostCode = value; }
        }

        public virtual string ReceiverCity
        {
            get { return addreccity; }
            set { addreccity = value; }
        }

        /// <summary>
        /// The box address again has its own postcode and city, apart from the receiver street
        /// postcode and city.
        /// </summary>
        public virtual string ReceiverPostOfficeBox
        {
            get { return addrecpostOfficeBox; }
            set { addrecpostOfficeBox = value; }
        }

        public virtual string ReceiverPostOfficeBoxPostCode
        {
            get { return addrecpostOfficeBoxPostCode; }
            set { addrecpostOfficeBoxPostCode = value; }
        }

        public virtual string ReceiverPostOfficeBoxCity
        {
            get { return addrecpostOfficeBoxCity; }
            set { addrecpostOfficeBoxCity = value; }
        }

        /// <summary>
        /// Free text, with no format enforced on any of the receiver contact fields.
        /// </summary>
        public virtual string ReceiverPhone
        {
            get { return addrecphone; }
            set { addrecphone = value; }
        }

        public virtual string ReceiverFax
        {
            get { return addrecfax; }
            set { addrecfax = value; }
        }

        public virtual string ReceiverMobile
        {
            get { return addrecmobile; }
            set { addrecmobile = value; }
        }

        public virtual string ReceiverEmail
        {
            get { return addrecemail; }
            set { addrecemail = value; }
        }
        
        #endregion
	}
}
