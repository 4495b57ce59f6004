/*
 * Holds one postal and contact address: two name lines, two street lines, postcode and city, a
 * post office box with its own postcode and city, regional fields, phone, fax, mobile, email and a
 * VAT number. It also links to a Country, the Shipment it belongs to and an AddressType, and
 * carries an installation key and a client id. Every property is virtual and is either a plain get
 * and set over its field or an auto-property. None of them checks its value, so null and empty
 * strings pass through unchanged.
 */
using System;

namespace ValnoNia.Domain
{
    [Serializable]
    public class Address : GenericEntity
    {
        private string m_Attention;
        private string m_City;
        private string m_Email;
        private string m_Erpref;
        private string m_Fax;
        private string m_Mobile;
        private string m_Name_1;
        private string m_Name_2;
        private string m_OpeningHours;
        private string m_Phone;
        private string m_Postcode;
        private string m_PostOfficeBox;
        private string m_PostOfficeBoxCity;
        private string m_PostOfficeBoxPostcode;
        private string m_State;
        private string m_StreetAddress_1;
        private string m_StreetAddress_2;
        /// <summary>
        /// These two fields lack the m_ prefix the other fields use, but they are plain storage
        /// like the rest.
        /// </summary>
        private string installationKey;
        private int clientId;
        private Country m_FromCountry;
        /// <summary>
        /// Reference back to the owning shipment. Clone copies this reference, so the source and
        /// the copy point at the same Shipment object.
        /// </summary>
        private Shipment m_TheShipment;
        private AddressType m_TypeofAddress;


        /// <summary>
        /// Region, County, District and Province are auto-properties with no m_ field. They are
        /// stored apart from State, and nothing here fills one from another.
        /// </summary>
        public virtual string Region { get; set; }

        public virtual string County { get; set; }

        public virtual string District { get; set; }

        public virtual string Province { get; set; }

        /// <summary>
        /// Free text. No format is enforced on the VAT number.
        /// </summary>
        public virtual string VATNo { get; set; }

        public Address()
            : base()
        {
        }

        public virtual string Attention
        {
            get { return this.m_Attention; }
            set { this.m_Attention = value; }
        }

        public virtual string City
        {
            get { return this.m_City; }
            set { this.m_City = value; }
        }

        public virtual string Email
        {
            get { return this.m_Email; }
            set { this.m_Email = value; }
        }

        public virtual string Erpref
        {
            get { return this.m_Erpref; }
            set { this.m_Erpref = value; }
        }

        public virtual string Fax
        {
            get { return this.m_Fax; }
            set { this.m_Fax = value; }
        }

        public virtual string Mobile
        {
            get { return this.m_Mobile; }
            set { this.m_Mobile = value; }
        }

        /// <summary>
        /// Name_1 and Name_2 are separate lines of the name, matching Name1 and Name2 in the
        /// Elmevik address classes.
        /// </summary>
        public virtual string Name_1
        {
            get { return this.m_Name_1; }
            set { this.m_Name_1 = value; }
        }

        public virtual string Name_2
        {
            get { return this.m_Name_2; }
            set { this.m_Name_2 = value; }
        }

        public virtual string OpeningHours
        {
            get { return this.m_OpeningHours; }
            set { this.m_OpeningHours = value; }
        }

        public virtual string Phone
        {
            get { return this.m_Phone; }
            set { this.m_Phone = value; }
        }

        /// <summary>
        /// Held as a string, so leading zeros and letters in a postcode are kept as given.
        /// </summary>
        public virtual string Postcode
        {
            get { return this.m_Postcode; }
            set { this.m_Postcode = value; }
        }

        /// <summary>
        /// The box address has its own postcode and city, kept separate from Postcode and City of
        /// the street address.
        /// </summary>
        public virtual string PostOfficeBox
        {
            get { return this.m_PostOfficeBox; }
            set { this.m_PostOfficeBox = value; }
        }
        public virtual string PostOfficeBoxCity
        {
            get { return this.m_PostOfficeBoxCity; }
            set { this.m_PostOfficeBoxCity = value; }
        }
        public virtual string PostOfficeBoxPostcode
        {
            get { return this.m_PostOfficeBoxPostcode; }
            set { this.m_PostOfficeBoxPostcode = value; }
        }

        public virtual string State
        {
            get { return this.m_State; }
            set { this.m_State = value; }
        }

        public virtual string StreetAddress_1
        {
            get { return this.m_StreetAddress_1; }
            set { this.m_StreetAddress_1 = value; }
        }

        public virtual string StreetAddress_2
        {
            get { return this.m_StreetAddress_2; }
            set { this.m_StreetAddress_2 = value; }
        }

        public virtual string InstallationKey
        {
            get { return installationKey; }
            set { this.installationKey = value;}
        }

        public virtual int ClientId
        {
            get { return clientId; }
            set { this.clientId = value; }
        }

        /// <summary>
        /// FromCountry, TheShipment and TypeofAddress are object references, and a shallow copy
        /// shares them.
        /// </summary>
        public virtual Country FromCountry
        {
            get { return this.m_FromCountry; }
            set { this.m_FromCountry = value; }
        }

        public virtual Shipment TheShipment
        {
            get { return this.m_TheShipment; }
            set { this.m_TheShipment = value; }
        }

        public virtual AddressType TypeofAddress
        {
            get { return this.m_TypeofAddress; }
            set { this.m_TypeofAddress = value; }
        }

        /// <summary>
        /// Unlike Actor.Clone and Carrier.Clone, this keeps the source's Id, and FromCountry,
        /// TheShipment and TypeofAddress stay shared. A caller that needs a copy with a distinct
        /// identity must reset Id itself.
        /// </summary>
        public override object Clone()
        {
            Address Result = (Address)this.MemberwiseClone();
            return Result;
        }
    }
}
