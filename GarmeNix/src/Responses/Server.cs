/*
 * Describes a server list that XmlSerializer reads from a servers root element holding server
 * elements, with each XML attribute mapped to a Server property. Servers looks up an entry by
 * company name. Server adds read-only aliases and derived values, such as logo file names and a
 * numeric id, on top of the raw attributes. JsonIgnore keeps HeaderTitle, Index and IsSelected out
 * of Newtonsoft.Json output.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarmeNix.Responses
{
	[XmlRoot(ElementName = "servers")]
	public class Servers
	{
		public Servers()
		{
		}

		[XmlElement(ElementName = "server")]
		public List<Server> ServersList { get; set; }

		/// <summary>
		/// List.Find returns null when no CompanyName matches exactly (the compare is
		/// case-sensitive) and the first match when several do; a null ServersList throws instead.
		/// </summary>
		public Server this[string name]
        {
            get
            {
				return ServersList.Find(x => x.CompanyName == name);
			}
        }
	}

	public partial class Server
	{
		[XmlAttribute(AttributeName = "companyName")]
		public string CompanyName { get; set; }
		/// <summary>
		/// Spaces become underscores here but are removed in the backup name, so "North Star" gives
		/// "VFXLogoNorth_Star.jpg" and "VFXMob_logo_NorthStar.jpg"; a null CompanyName throws in
		/// both getters.
		/// </summary>
		public string CompanyLogo { get => "VFXLogo" + CompanyName.Replace(" ", "_") + ".jpg"; }
		public string CompanyLogoBackup { get => "VFXMob_logo_" + CompanyName.Replace(" ", "") + ".jpg"; }
		/// <summary>
		/// JsonIgnore does not affect XmlSerializer, and this settable property has no
		/// XmlAttribute, so XML serialization would write HeaderTitle and Index as child elements.
		/// </summary>
		[JsonIgnore]
		public string HeaderTitle { get; set; }
		[JsonIgnore]
		public int Index { get; set; }
		[XmlAttribute(AttributeName = "address1")]
		public string Address1 { get; set; }
		[XmlAttribute(AttributeName = "domainHostedUrl")]
		public string DomainHostedUrl { get; set; }
		[XmlAttribute(AttributeName = "site")]
		public string Site { get; set; }
		[XmlAttribute(AttributeName = "email")]
		public string Email { get; set; }
		[XmlAttribute(AttributeName = "phoneNumber")]
		public string PhoneNumber { get; set; }
		[XmlAttribute(AttributeName = "facebook")]
		public string Facebook { get; set; }
		[XmlAttribute(AttributeName = "twitter")]
		public string Twitter { get; set; }
		[XmlAttribute(AttributeName = "linkedin")]
		public string Linkedin { get; set; }
		[XmlAttribute(AttributeName = "youtube")]
		public string Youtube { get; set; }
		/// <summary>
		/// XmlSerializer accepts only "true", "false", "1" or "0" for bool attributes, so a value
		/// such as "True" fails the whole read.
		/// </summary>
		[XmlAttribute(AttributeName = "createdemo")]
		public bool CreateDemo { get; set; }
		[XmlAttribute(AttributeName = "OnlinePayment")]
		public bool OnlinePayment { get; set; }
		[XmlAttribute(AttributeName = "OnlinePaymentURL")]
		public string OnlinePaymentURL { get; set; }
		[XmlAttribute(AttributeName = "OnlinePaymentAction")]
		public string OnlinePaymentAction { get; set; }
		[XmlAttribute(AttributeName = "OnlinePaymentCurrencyCode")]
		public string OnlinePaymentCurrencyCode { get; set; }
		/// <summary>
		/// Decimal attributes are parsed culture-invariantly, so the file must use a dot as the
		/// decimal separator.
		/// </summary>
		[XmlAttribute(AttributeName = "OnlinePaymentCurrencyFactor")]
		public decimal OnlinePaymentCurrencyFactor { get; set; }
		[XmlAttribute(AttributeName = "OnlinePaymentOutletReference")]
		public string OnlinePaymentOutletReference { get; set; }
		[XmlAttribute(AttributeName = "OnlinePaymentAPIKey")]
		public string OnlinePaymentAPIKey { get; set; }

		[XmlAttribute(AttributeName = "port")]
		public string port { get; set; }
		[XmlAttribute(AttributeName = "WLID")]
		public string WLID { get; set; }
		[XmlAttribute(AttributeName = "ip")]
		public string ip { get; set; }
		/// <summary>
		/// The names the login and server pages read the address, name, domain and logo by.
		/// </summary>
		public string IP => ip;
		/// <summary>
		/// These aliases have no setter, so XmlSerializer skips them, but Newtonsoft.Json still
		/// writes them, and Logo throws there if CompanyName is null.
		/// </summary>
		public string Value => ip;
		public string Name => CompanyName;
		public string Domain => DomainHostedUrl;
		public string Logo => CompanyLogo;
		public string IPAddress => ip;
		public string Port => port;
		public string ServerAddress => ip;
		public string ServerPort => port;
		public string Description => CompanyName;
		/// <summary>
		/// The white-label id; 0 when the file gives none.
		/// </summary>
		public int ID => int.TryParse(WLID, out var id) ? id : 0;
		/// <summary>
		/// Id and ID give the same parsed value: "12" becomes 12, while null or "abc" becomes 0.
		/// </summary>
		public int Id => ID;
		/// <summary>
		/// Excluded from both XML and JSON, so a selection is never read from or written to either
		/// format.
		/// </summary>
		[XmlIgnore, JsonIgnore]
		public bool IsSelected { get; set; }

		[XmlAttribute(AttributeName = "ForceUpgrade")]
		public bool ForceUpgrade { get; set; }
		/// <summary>
		/// A missing CurrentBuild attribute leaves the int at 0, and a non-numeric value fails the
		/// read.
		/// </summary>
		[XmlAttribute(AttributeName = "CurrentBuild")]
		public int CurrentBuild { get; set; }
		[XmlAttribute(AttributeName = "WhatsNew")]
		public string WhatsNew { get; set; }
		[XmlAttribute(AttributeName = "CreateRealAccountURL")]
		public string CreateRealAccountURL { get; set; }
		[XmlAttribute(AttributeName = "CanCreateRealAccount")]
		public bool CanCreateRealAccount { get; set; }
		[XmlAttribute(AttributeName = "DisableCloseAll")]
		public bool DisableCloseAll { get; set; }

		[XmlAttribute(AttributeName = "isNewDelivery")]
		public bool isNewDelivery { get; set; }
	}

}
