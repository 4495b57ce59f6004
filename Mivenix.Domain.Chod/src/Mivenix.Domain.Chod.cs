/*
 * Plain data classes for addresses, amounts, countries, currencies, order lines, products,
 * references and services, shaped for System.Xml.Serialization with XML roots in one shared
 * namespace. Each class holds its values in private or protected fields behind virtual get/set
 * properties, and the setters store every value unchanged. Several Address getters shorten long
 * strings on read, so anything that reads through them, including the XML serializer, sees the
 * shortened text. GenericEntity gives its subclasses an integer Id and lists, through XmlInclude,
 * the types the serializer must know when a value is typed as GenericEntity. Objects link to one
 * another only through plain reference properties, so no call order is needed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Mivenix.Domain.Chod
{

	/// <summary>
	/// Carries a name and a client number; ActorClientId is a plain int, so it reads 0 until set
	/// and is always written out.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Actor", Namespace="http://example.com/schemas/SiteServer")]
	public class Actor  {
		private string m_Name ;
		private int m_actorClientId ;
		/// <summary>
		/// With IsNullable set, a null Name is written as an empty element marked xsi:nil rather
		/// than being left out.
		/// </summary>
		[XmlElement(IsNullable = true)]
				public virtual string Name{ 
		get { return m_Name;}
		set { m_Name = value;}
			}
		public virtual int ActorClientId{ 
		get { return m_actorClientId;}
		set { m_actorClientId = value;}
			}		
	}
	/// <summary>
	/// Holds postal and contact details; only some getters truncate, so a value longer than its
	/// limit is kept in full in the field and shortened each time it is read.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("Address", Namespace="http://example.com/schemas/SiteServer")]
	public class Address{
		private string m_Attention ;
		private string m_City ;
		private string m_Email ;
		private string m_Erpref ;
		private string m_Fax ;
		private string m_Mobile ;
		private string m_Name_1 ;
		private string m_Name_2 ;
		private string m_OpeningHours ;
		private string m_Phone ;
		private string m_Postcode ;
		private string m_PostOfficeBox ;
		private string m_PostOfficeBoxCity ;
		private string m_PostOfficeBoxPostcode ;
		private string m_State ;
		private string m_StreetAddress_1 ;
		private string m_StreetAddress_2 ;
		/// <summary>
		/// Stored and returned unchanged; this property and ClientId carry no XmlElement attribute,
		/// so they follow the serializer's defaults.
		/// </summary>
		private string installationKey ;
		private int clientId ;
		/// <summary>
		/// These three point to other objects rather than copying their values, so a change made
		/// through one Address is seen by anything else holding the same Country, Shipment or
		/// AddressKind.
		/// </summary>
		private Mivenix.Domain.Chod.Country m_FromCountry ;
		private Mivenix.Domain.Chod.Shipment m_TheShipment ;
		private Mivenix.Domain.Chod.AddressKind m_TypeofAddress ;
		
		
		
		
		/// <summary>
		/// Returns at most 40 characters: a 55-character value gives its first 40 characters, while
		/// null, empty or 40-or-fewer values come back as stored. The IsNullOrEmpty test comes
		/// first so Length is never read on null.
		/// </summary>
		[XmlElement(IsNullable = true)]
		
		public virtual string Attention{ 
			get { if( !String.IsNullOrEmpty(m_Attention) && (m_Attention.Length > 40) ) {
return m_Attention.Substring(0,40); } else {
return m_Attention; }; }
set { m_Attention = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string City{ 
			get { return m_City;}
		set { m_City = value;}
		}
		
		/// <summary>
		/// Uses a limit of 50 rather than 40, so a 60-character address reads back as its first 50
		/// characters.
		/// </summary>
		[XmlElement(IsNullable = true)]
		
		public virtual string Email{ 
			get { if( !String.IsNullOrEmpty(m_Email) && (m_Email.Length > 50) ) {
return m_Email.Substring(0,50); } else {
return m_Email; }; }
set { m_Email = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Erpref{ 
			get { return m_Erpref;}
		set { m_Erpref = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Fax{ 
			get { return m_Fax;}
		set { m_Fax = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Mobile{ 
			get { return m_Mobile;}
		set { m_Mobile = value;}
		}
		
		/// <summary>
		/// Same 40-character cap as Attention; Name_1 and Name_2 are capped separately, so text cut
		/// from Name_1 does not move into Name_2.
		/// </summary>
		[XmlElement(IsNullable = true)]
		
		public virtual string Name_1{ 
			get { if( !String.IsNullOrEmpty(m_Name_1) && (m_Name_1.Length > 40) ) {
return m_Name_1.Substring(0,40); } else {
return m_Name_1; }; }
set { m_Name_1 = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Name_2{ 
			get { if( !String.IsNullOrEmpty(m_Name_2) && (m_Name_2.Length > 40) ) {
return m_Name_2.Substring(0,40); } else {
return m_Name_2; }; }
set { m_Name_2 = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string OpeningHours{ 
			get { return m_OpeningHours;}
		set { m_OpeningHours = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Phone{ 
			get { return m_Phone;}
		set { m_Phone = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Postcode{ 
			get { return m_Postcode;}
		set { m_Postcode = value;}
		}
		
		/// <summary>
		/// The box number and its city are capped at 40, but PostOfficeBoxPostcode below is
		/// returned in full.
		/// </summary>
		[XmlElement(IsNullable = true)]
		
		public virtual string PostOfficeBox{ 
			get { if( !String.IsNullOrEmpty(m_PostOfficeBox) && (m_PostOfficeBox.Length > 40) ) {
return m_PostOfficeBox.Substring(0,40); } else {
return m_PostOfficeBox; }; }
set { m_PostOfficeBox = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string PostOfficeBoxCity{ 
			get { if( !String.IsNullOrEmpty(m_PostOfficeBoxCity) && (m_PostOfficeBoxCity.Length > 40) ) {
return m_PostOfficeBoxCity.Substring(0,40); } else {
return m_PostOfficeBoxCity; }; }
set { m_PostOfficeBoxCity = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string PostOfficeBoxPostcode{ 
			get { return m_PostOfficeBoxPostcode;}
		set { m_PostOfficeBoxPostcode = value;}
		}
		
		
		/// <summary>
		/// Unlike its neighbours, State has no XmlElement(IsNullable = true), so a null State
		/// produces no element at all instead of an xsi:nil element.
		/// </summary>
		public virtual string State{ 
			get { return m_State;}
		set { m_State = value;}
		}
		
		/// <summary>
		/// Both street lines are capped at 40 characters each on read; City, Postcode, Phone, Fax
		/// and Mobile are not capped.
		/// </summary>
		[XmlElement(IsNullable = true)]
		
		public virtual string StreetAddress_1{ 
			get { if( !String.IsNullOrEmpty(m_StreetAddress_1) && (m_StreetAddress_1.Length > 40) ) {
return m_StreetAddress_1.Substring(0,40); } else {
return m_StreetAddress_1; }; }
set { m_StreetAddress_1 = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string StreetAddress_2{ 
			get { if( !String.IsNullOrEmpty(m_StreetAddress_2) && (m_StreetAddress_2.Length > 40) ) {
return m_StreetAddress_2.Substring(0,40); } else {
return m_StreetAddress_2; }; }
set { m_StreetAddress_2 = value;}
		}
		
		
		public virtual string InstallationKey{ 
			get { return installationKey;}
		set { installationKey = value;}
		}
		
		
		public virtual int ClientId{ 
			get { return clientId;}
		set { clientId = value;}
		}
		
		
		/// <summary>
		/// A null Country serializes as a missing element, since this property has no IsNullable
		/// setting.
		/// </summary>
		public virtual Country FromCountry{ 
			get { return m_FromCountry;}
		set { m_FromCountry = value;}
		}
		
		
		public virtual Shipment TheShipment{ 
			get { return m_TheShipment;}
		set { m_TheShipment = value;}
		}
		
		
		public virtual Mivenix.Domain.Chod.AddressKind TypeofAddress{ 
			get { return m_TypeofAddress;}
		set { m_TypeofAddress = value;}
		}
		

	}
	
	/// <summary>
	/// A named category for addresses; IsMultiple is a plain bool flag that this class only stores,
	/// and it reads false until set.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("AddressKind", Namespace="http://example.com/schemas/SiteServer")]
	public class AddressKind : GenericEntity {
		
		
		
		private string m_Name ;
		
		private bool m_IsMultiple ;

				public virtual string Name{ 
			get { return m_Name;}
		set { m_Name = value;}
		}
		public virtual bool IsMultiple{ 
			get { return m_IsMultiple;}
		set { m_IsMultiple = value;}
		}		
	}
	
	/// <summary>
	/// Links a numeric value to its kind and currency; the value and currency are kept apart, so
	/// nothing here converts or rounds between currencies.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Amount", Namespace="http://example.com/schemas/SiteServer")]
	public class Amount : GenericEntity {
		
		
		
		/// <summary>
		/// Stored as double, so decimal amounts such as 0.1 are held as the nearest binary fraction
		/// rather than exactly.
		/// </summary>
		private double m_Value ;
		
		private Mivenix.Domain.Chod.AmountKind m_TypeOfAmount ;
		
		private Mivenix.Domain.Chod.Currency m_TheCurrency ;
		
		private Mivenix.Domain.Chod.Shipment m_TheShipment ;


		
		public virtual double Value{ 
			get { return m_Value;}
		set { m_Value = value;}
		}
		
		
		public virtual Mivenix.Domain.Chod.AmountKind TypeOfAmount{ 
			get { return m_TypeOfAmount;}
		set { m_TypeOfAmount = value;}
		}
		
		
		public virtual Mivenix.Domain.Chod.Currency TheCurrency{ 
			get { return m_TheCurrency;}
		set { m_TheCurrency = value;}
		}

	}
	
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("AmountKind", Namespace="http://example.com/schemas/SiteServer")]
	public class AmountKind : GenericEntity {
		
		
		
		private string m_Name ;

				public virtual string Name{ 
			get { return m_Name;}
		set { m_Name = value;}
		}		
	}
	
	
	/// <summary>
	/// Holds a country's two- and three-letter codes, its numeric code and a client number; nothing
	/// here checks code lengths or casing.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Country", Namespace="http://example.com/schemas/SiteServer")]
	public class Country : GenericEntity {
		
		
		
		private string m_IsoA2 ;
		
		private string m_IsoA3 ;
		
		/// <summary>
		/// A short holds -32768 to 32767, so any numeric code of up to three digits fits.
		/// </summary>
		private short m_IsoN3 ;
		
		private int clientId ;


		
		public virtual string IsoA2{ 
			get { return m_IsoA2;}
		set { m_IsoA2 = value;}
		}
		
		
		public virtual string IsoA3{ 
			get { return m_IsoA3;}
		set { m_IsoA3 = value;}
		}
		
		
		public virtual short IsoN3{ 
			get { return m_IsoN3;}
		set { m_IsoN3 = value;}
		}
		
		
		public virtual int ClientId{ 
			get { return clientId;}
		set { clientId = value;}
		}

	}
	
	/// <summary>
	/// Code may be null and is then written as xsi:nil; ClientId is an int that reads 0 until set.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Currency", Namespace="http://example.com/schemas/SiteServer")]
	public class Currency : GenericEntity {
		
		
		private int clientId ;
		
		private string m_Code ;

		[XmlElement(IsNullable = true)]
		public virtual string Code{ 
			get { return m_Code;}
		set { m_Code = value;}
		}
		
		
		public virtual int ClientId{ 
			get { return clientId;}
		set { clientId = value;}
		}
	}
	
	
	/// <summary>
	/// Base for the entity types that need an integer Id. The XmlInclude list lets the serializer
	/// accept and produce each listed type wherever a GenericEntity-typed member appears.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("GenericEntityAdd", Namespace="http://example.com/schemas/SiteServer")]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Shipment))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.ShipmentKind))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.ShipmentMessage))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Actor))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Product))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Currency))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Reference))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Address))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.OrderLine))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Country))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.AddressKind))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Amount))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.AmountKind))]
	[XmlInclude(typeof(Mivenix.Domain.Chod.Service))]
	public abstract class GenericEntity {
		/// <summary>
		/// Protected so subclasses can set the id directly as well as through the virtual Id
		/// property.
		/// </summary>
		protected int m_Id ;
		
		protected bool isCloned ;
		
		public virtual int Id{ 
			get { return m_Id;}
		set { m_Id = value;}
		}

		public GenericEntity(){}

		public GenericEntity(int id) : this()
		{
			
		}
	}



	/// <summary>
	/// Describes one line of an order: its number, size, weight, recycling and goods-type keys, its
	/// references and its package identifiers. Every measurement is stored exactly as set, and
	/// nothing here derives one value from another.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("OrderLine", Namespace="http://example.com/schemas/SiteServer")]
	public class OrderLine  {
		/// <summary>
		/// Creating the References list up front means a new line can take references straight
		/// away, without a null check.
		/// </summary>
		public OrderLine() {
			m_References = new List<Mivenix.Domain.Chod.Reference>();
		}
		private int m_LineNo ;
		/// <summary>
		/// Nullable sizes and weights let "not given" (null, written as xsi:nil) be told apart from
		/// a real 0.
		/// </summary>
		private int? m_packageWeightG ;
		private int? m_heightMM ;
		private int? m_lengthMM ;
		private int? m_widthMM ;
		/// <summary>
		/// Typed long?, so values above int's limit of 2,147,483,647 fit, for example 2000 * 2000 *
		/// 1000 = 4,000,000,000; nothing here computes it from HeightMM, LengthMM and WidthMM.
		/// </summary>
		private long? m_packageVolumeMM3 ;
		private int? m_volumeWeightG ;
		private int? m_dimensionalWeightG ;
		private int? m_lineWeightG ;
		private long? m_lineVolumeMM3 ;
		protected int? m_loadMeterMM ;
		protected bool? m_trashed ;
		protected int? m_recyclecount ;
		protected string m_recyclekey ;
		protected string m_recycledescription ;
		protected string m_goodstypekey1 ;
		protected string m_goodstypekey2 ;
		protected string m_goodstypekeyword ;
		/// <summary>
		/// Unlike the measurements, PackageCount is a plain int, so an unset count reads and
		/// serializes as 0.
		/// </summary>
		protected int m_packageCount ;
		protected List<Mivenix.Domain.Chod.Reference> m_References ;
		
		public virtual int LineNo{ 
			get { return m_LineNo;}
		set { m_LineNo = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? PackageWeightG{ 
			get { return m_packageWeightG;}
		set { m_packageWeightG = value;}
		}		
		
		
		public virtual int PackageCount{ 
			get { return m_packageCount;}
		set { m_packageCount = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? HeightMM{ 
			get { return m_heightMM;}
		set { m_heightMM = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual int? LengthMM{ 
			get { return m_lengthMM;}
		set { m_lengthMM = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual int? WidthMM{ 
			get { return m_widthMM;}
		set { m_widthMM = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual long? PackageVolumeMM3{ 
			get { return m_packageVolumeMM3;}
		set { m_packageVolumeMM3 = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? VolumeWeightG{ 
			get { return m_volumeWeightG;}
		set { m_volumeWeightG = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? DimensionalWeightG{ 
			get { return m_dimensionalWeightG;}
		set { m_dimensionalWeightG = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? LineWeightG{ 
			get { return m_lineWeightG;}
		set { m_lineWeightG = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual long? LineVolumeMM3{ 
			get { return m_lineVolumeMM3;}
		set { m_lineVolumeMM3 = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual int? LoadMeterMM{ 
			get { return m_loadMeterMM;}
		set { m_loadMeterMM = value;}
		}

		public virtual bool? Trashed{ 
			get { return m_trashed;}
		set { m_trashed = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual int? Recyclecount{ 
			get { return m_recyclecount;}
		set { m_recyclecount = value;}
		}

		[XmlElement(IsNullable = true)]
		
		public virtual string Recyclekey{ 
			get { return m_recyclekey;}
		set { m_recyclekey = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Recycledescription{ 
			get { return m_recycledescription;}
		set { m_recycledescription = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Goodstypekey1{ 
			get { return m_goodstypekey1;}
		set { m_goodstypekey1 = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Goodstypekey2{ 
			get { return m_goodstypekey2;}
		set { m_goodstypekey2 = value;}
		}

		/// <summary>
		/// The setter replaces the list the constructor made, so assigning null leaves References
		/// null for later readers.
		/// </summary>
		public virtual List<Mivenix.Domain.Chod.Reference> References{ 
			get { return m_References;}
		set { m_References = value;}
		}
		
		[XmlElement(IsNullable = true)]
		
		public virtual string Goodstypekeyword{ 
			get { return m_goodstypekeyword;}
		set { m_goodstypekeyword = value;}
		}
		
		/// <summary>
		/// An auto-property with no initializer, so Packages stays null until a caller or the
		/// deserializer assigns it.
		/// </summary>
		public List<string> Packages {get;set;}


	}
	
	/// <summary>
	/// Describes an offered product, with nullable flags and dates that read null when unknown;
	/// ClientId and InstallationKey tie the product to a client.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Product", Namespace="http://example.com/schemas/SiteServer")]
	public class Product  {
		private int? m_ConceptID ;
		private bool? m_AllowCOD ;
		private bool? m_AllowInsurance ;
		private System.DateTime? m_AvailableFrom ;
		private System.DateTime? m_AvailableUntil ;
		private string m_CodeFile ;
		private string m_CodeLabel ;
		private bool? m_IsAvailableAsReturn ;
		private string m_Name ;
		private string installationKey ;
		private int clientId ;

		public virtual bool? AllowCOD{ 
			get { return m_AllowCOD;}
		set { m_AllowCOD = value;}
		}
		
		public virtual bool? AllowInsurance{ 
			get { return m_AllowInsurance;}
		set { m_AllowInsurance = value;}
		}
		
		/// <summary>
		/// AvailableFrom and AvailableUntil are independent; nothing here checks that From comes
		/// before Until or that either is present.
		/// </summary>
		public virtual System.DateTime? AvailableFrom{ 
			get { return m_AvailableFrom;}
		set { m_AvailableFrom = value;}
		}
		
		public virtual System.DateTime? AvailableUntil{ 
			get { return m_AvailableUntil;}
		set { m_AvailableUntil = value;}
		}
		
		public virtual string CodeFile{ 
			get { return m_CodeFile;}
		set { m_CodeFile = value;}
		}
		
		public virtual string CodeLabel{ 
			get { return m_CodeLabel;}
		set { m_CodeLabel = value;}
		}
		
		public virtual int? ConceptID{ 
			get { return m_ConceptID;}
		set { m_ConceptID = value;}
		}
		
		public virtual bool? IsAvailableAsReturn{ 
			get { return m_IsAvailableAsReturn;}
		set { m_IsAvailableAsReturn = value;}
		}
		
		public virtual string Name{ 
			get { return m_Name;}
		set { m_Name = value;}
		}

		public virtual int ClientId{ 
			get { return clientId;}
		set { clientId = value;}
		}
		
		public virtual string InstallationKey{ 
			get { return installationKey;}
		set { installationKey = value;}
		}
	}
	
	/// <summary>
	/// A typed value attached to an order line, where TypeofReference is a bare int whose meanings
	/// are not defined in this class.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Reference", Namespace="http://example.com/schemas/SiteServer")]
	public class Reference  {
		private string m_Value ;
		private int m_TypeofReference ;
		
		[XmlElement(IsNullable = true)]
				public virtual string Value{ 
			get { return m_Value;}
		set { m_Value = value;}
		}
		public virtual int TypeofReference{ 
			get { return m_TypeofReference;}
		set { m_TypeofReference = value;}
		}		
	}

	
	/// <summary>
	/// Holds a service's name, type, label and up to four code strings, kept in protected fields so
	/// subclasses can use them directly.
	/// </summary>
	[Serializable()]
	[System.Xml.Serialization.XmlRootAttribute("Service", Namespace="http://example.com/schemas/SiteServer")]
	public class Service : GenericEntity {
		protected string type ;
		
		protected string codeFile ;
		protected string codeFile2 ;
		protected string codeFile3 ;
		protected string codeFile4 ;
		
		protected string codeLabel ;
		
		protected string name ;
		
		protected int serviceConceptId ;
		
		public Service() {
		}
		
		/// <summary>
		/// The XML element is named after the property, ConceptId, not after the field
		/// serviceConceptId; as an int it reads 0 when unset.
		/// </summary>
		public virtual int ConceptId{ 
			get { return serviceConceptId;}
		set { serviceConceptId = value;}
		}
		public virtual string Name{ 
			get { return name;}
		set { name = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string CodeFile{ 
			get { return codeFile;}
		set { codeFile = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string CodeFile2{ 
			get { return codeFile2;}
		set { codeFile2 = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string CodeFile3{ 
			get { return codeFile3;}
		set { codeFile3 = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string CodeFile4{ 
			get { return codeFile4;}
		set { codeFile4 = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string CodeLabel{ 
			get { return codeLabel;}
		set { codeLabel = value;}
		}
		[XmlElement(IsNullable = true)]
		public virtual string Type{ 
			get { return type;}
		set { type = value;}
		}

		
	}
	

}
