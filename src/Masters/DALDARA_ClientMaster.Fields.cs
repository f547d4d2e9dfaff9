/*
 * Holds the per-instance state of a client master data-access object, which is sealed and derives
 * from DALDARA_Connection. It has eight DataTable fields, twenty string fields and a long run of
 * public string properties. Each property passes straight through to one backing member: reading
 * returns that member's current value, and writing overwrites it with no conversion, trimming or
 * validation. A property and its backing member therefore always share one value, and a change
 * made through either name is seen through the other. The only effect of creating an instance is
 * that the field initialisers below run.
 */
using System.Web;
using System.Xml.XPath;
using System.Web.Configuration;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Data.OleDb;
using sydaRio.Class;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        #region Variable Declaration
        /// <summary>
        /// Each instance gets its own new DataTable, so tables are never shared between instances.
        /// A table starts with no columns and no rows until something fills it.
        /// </summary>
        private DataTable clientTable1 = new DataTable();
        /// <summary>
        /// Each of these eight string fields gets the result of a separate ReadString call during
        /// construction. All eight calls pass the same index, 1692.
        /// </summary>
        private string clientLookupText1 = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable ClientTable = new DataTable();
        private string PrimaryMessage = Support.EmbeddedStringReader.ReadString(1692);
        private string SecondaryMessage = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable SecondaryTable2 = new DataTable();
        private string clientLookupText4 = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable clientTable4 = new DataTable();
        private string clientLookupText5 = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable clientTable5 = new DataTable();
        private string PrimaryStatus = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable PrimaryTable = new DataTable();
        private string SecondaryStatus = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable SecondaryTable = new DataTable();
        private string TertiaryStatus = Support.EmbeddedStringReader.ReadString(1692);
        private DataTable TertiaryTable = new DataTable();
        /// <summary>
        /// These start as the empty string rather than null, so they can be read or concatenated
        /// before anything assigns them without a null check.
        /// </summary>
        private string FullName = string.Empty;
        private string ClientCode = string.Empty;
        private string Phone2 = string.Empty;
        private string extraText4 = string.Empty;
        private string extraText5 = string.Empty;
        private string extraText6 = string.Empty;
        private string extraText7 = string.Empty;
        private string ClientName = string.Empty;
        private string extraText9 = string.Empty;
        private string extraText10 = string.Empty;
        private string City2 = string.Empty;
        private string ClientPhone = string.Empty;
        /// <summary>
        /// This is a public field, not a property, so callers can read or overwrite it directly. It
        /// starts empty.
        /// </summary>
        public string Clientmaster_ErrorMessage = string.Empty;

        #endregion

        #region Declaring Properties
        /// <summary>
        /// Every property from here down follows this pattern: the getter returns the member on the
        /// right and the setter stores the incoming value there. Because each property is a string,
        /// each backing member must accept a string in the setter and produce one in the getter.
        /// </summary>
        public string infirmnumber { get { return Code; } set { Code = value; } }
        public string icclientboid { get { return Name; } set { Name = value; } }
        public string icbranchcode { get { return ShortName; } set { ShortName = value; } }
        public string icldclientcode { get { return LegalName; } set { LegalName = value; } }
        /// <summary>
        /// icfamilycode, icdpinternalreferenceno and icclientname are stored in Address1, Address2
        /// and Address3. Any code reading those Address members gets these values, not street
        /// lines.
        /// </summary>
        public string icfamilycode { get { return Address1; } set { Address1 = value; } }
        public string icdpinternalreferenceno { get { return Address2; } set { Address2 = value; } }
        public string icclientname { get { return Address3; } set { Address3 = value; } }
        /// <summary>
        /// The client status is stored in City and the user name in StateProvince. The pairing is
        /// fixed only by these accessors, not by the member names.
        /// </summary>
        public string icclientstatus { get { return City; } set { City = value; } }
        public string icusername { get { return StateProvince; } set { StateProvince = value; } }
        public string incustomercategorycode { get { return PostalCode; } set { PostalCode = value; } }
        public string incustomerstatuscode { get { return CountryCode; } set { CountryCode = value; } }
        public string incustomersubstatuscode { get { return Phone; } set { Phone = value; } }
        public string icclientshortname { get { return Mobile; } set { Mobile = value; } }
        public string incustomeroccupation { get { return Fax; } set { Fax = value; } }
        public string icfatherhusbandname { get { return Email; } set { Email = value; } }
        /// <summary>
        /// The four icclientaddress properties are stored in Website, ContactFirstName,
        /// ContactLastName and ContactTitle, in that order. For example, setting icclientaddress3
        /// to a street line makes ContactLastName return that same string.
        /// </summary>
        public string icclientaddress1 { get { return Website; } set { Website = value; } }
        public string icclientaddress2 { get { return ContactFirstName; } set { ContactFirstName = value; } }
        public string icclientaddress3 { get { return ContactLastName; } set { ContactLastName = value; } }
        public string icclientaddress4 { get { return ContactTitle; } set { ContactTitle = value; } }
        /// <summary>
        /// The pincode, telephone, fax and mobile values go to ContactPhone, ContactEmail,
        /// TaxNumber and RegistrationNumber respectively.
        /// </summary>
        public string icclientpincode { get { return ContactPhone; } set { ContactPhone = value; } }
        public string icclienttelephoneno { get { return ContactEmail; } set { ContactEmail = value; } }
        public string icclientfaxno { get { return TaxNumber; } set { TaxNumber = value; } }
        public string icclientmobileno { get { return RegistrationNumber; } set { RegistrationNumber = value; } }
        /// <summary>
        /// The date-named properties here and below (account opening and closure, date of birth,
        /// RBI approval, guardian date of birth) are plain strings with no parsing. They keep
        /// whatever format the caller assigns.
        /// </summary>
        public string idaccountopeningdate { get { return VatNumber; } set { VatNumber = value; } }
        public string idaccountclosuredate { get { return Currency; } set { Currency = value; } }
        /// <summary>
        /// Flag-named properties such as icsmsflag and icpoaflag are strings as well, so any text
        /// is accepted. No restriction to a yes/no value exists here.
        /// </summary>
        public string icsmsflag { get { return PaymentTerms; } set { PaymentTerms = value; } }
        public string icmapin { get { return DeliveryTerms; } set { DeliveryTerms = value; } }
        public string icpoaflag { get { return Incoterm; } set { Incoterm = value; } }
        public string iccorrespondingbpid { get { return Language; } set { Language = value; } }
        public string icaddresspreference { get { return Category; } set { Category = value; } }
        public string icitpannumber { get { return Segment; } set { Segment = value; } }
        public string icnomineegaurdian { get { return Sector; } set { Sector = value; } }
        public string icstangdinginstruction { get { return Rating; } set { Rating = value; } }
        public string icemailaddress { get { return Status; } set { Status = value; } }
        public string iddateofbirth { get { return Priority; } set { Priority = value; } }
        public string icrbireferenceno { get { return Owner; } set { Owner = value; } }
        public string idrbiapprovaldate { get { return SalesRepresentative; } set { SalesRepresentative = value; } }
        public string icsebirocregistrationno { get { return AccountManager; } set { AccountManager = value; } }
        public string ictaxdeductionstatus { get { return Department; } set { Department = value; } }
        public string icbenstatuschangereason { get { return Division; } set { Division = value; } }
        /// <summary>
        /// The bank block runs in order through Branch, Route, Zone, Warehouse, Carrier, Comment,
        /// Reminder, Extension and Pager. The bank account number therefore lives in Branch and the
        /// MICR code in Pager.
        /// </summary>
        public string icbankaccountnumber { get { return Branch; } set { Branch = value; } }
        public string inbankaccounttype { get { return Route; } set { Route = value; } }
        public string icbankname { get { return Zone; } set { Zone = value; } }
        public string icbankaddress1 { get { return Warehouse; } set { Warehouse = value; } }
        public string icbankaddress2 { get { return Carrier; } set { Carrier = value; } }
        public string icbankaddress3 { get { return Comment; } set { Comment = value; } }
        public string icbankaddress4 { get { return Reminder; } set { Reminder = value; } }
        public string icbankpincode { get { return Extension; } set { Extension = value; } }
        public string icbankmicrcode { get { return Pager; } set { Pager = value; } }
        /// <summary>
        /// The second- and third-holder values alternate between paired members, second holder
        /// first. For example, icshemail uses Gender while icthemail uses Anniversary.
        /// </summary>
        public string icsecondholdername { get { return Remarks; } set { Remarks = value; } }
        public string icshfatherhusbandname { get { return Reference; } set { Reference = value; } }
        public string icthirdholdername { get { return Alias; } set { Alias = value; } }
        public string icthfatherhusbandname { get { return Nickname; } set { Nickname = value; } }
        public string icshemail { get { return Gender; } set { Gender = value; } }
        public string icthemail { get { return Anniversary; } set { Anniversary = value; } }
        public string icshmobileno { get { return Keyword; } set { Keyword = value; } }
        public string icthmobileno { get { return Tag; } set { Tag = value; } }
        public string icshmapin { get { return Source; } set { Source = value; } }
        public string icthmapin { get { return Channel; } set { Channel = value; } }
        public string icshsmsflag { get { return Medium; } set { Medium = value; } }
        public string icthsmsflag { get { return Origin; } set { Origin = value; } }
        public string icshitpannumber { get { return Lead; } set { Lead = value; } }
        public string icthitpannumber { get { return Stage; } set { Stage = value; } }
        /// <summary>
        /// The foreign correspondence address goes to Probability, Forecast, Budget and
        /// CreditLimitText, its pincode to CreditTerms, its phone to Discount and its fax to
        /// Surcharge.
        /// </summary>
        public string icforcorraddress1 { get { return Probability; } set { Probability = value; } }
        public string icforcorraddress2 { get { return Forecast; } set { Forecast = value; } }
        public string icforcorraddress3 { get { return Budget; } set { Budget = value; } }
        public string icforcorraddress4 { get { return CreditLimitText; } set { CreditLimitText = value; } }
        public string icforcorrpincode { get { return CreditTerms; } set { CreditTerms = value; } }
        public string icforcorrphoneno { get { return Discount; } set { Discount = value; } }
        public string icforcorrfaxno { get { return Surcharge; } set { Surcharge = value; } }
        /// <summary>
        /// The guardian name, its four address lines and its pincode go to Markup, Margin, Tariff,
        /// Rebate, Commission and Incentive, in that order.
        /// </summary>
        public string icguardianname { get { return Markup; } set { Markup = value; } }
        public string icguardianaddress1 { get { return Margin; } set { Margin = value; } }
        public string icguardianaddress2 { get { return Tariff; } set { Tariff = value; } }
        public string icguardianaddress3 { get { return Rebate; } set { Rebate = value; } }
        public string icguardianaddress4 { get { return Commission; } set { Commission = value; } }
        public string icguardianpincode { get { return Incentive; } set { Incentive = value; } }
        /// <summary>
        /// The nominee name, its four address lines and its pincode go to Bonus, Penalty, Fee,
        /// Levy, Tax and Duty, in that order.
        /// </summary>
        public string icnomineename { get { return Bonus; } set { Bonus = value; } }
        public string icnomineeaddress1 { get { return Penalty; } set { Penalty = value; } }
        public string icnomineeaddress2 { get { return Fee; } set { Fee = value; } }
        public string icnomineeaddress3 { get { return Levy; } set { Levy = value; } }
        public string icnomineeaddress4 { get { return Tax; } set { Tax = value; } }
        public string icnomineepincode { get { return Duty; } set { Duty = value; } }
        public string idguardiandob { get { return Insurance; } set { Insurance = value; } }
        /// <summary>
        /// The three authorised-sign values are strings stored in Freight, Handling and Packaging,
        /// even though their names begin with "in" like the category and status codes.
        /// </summary>
        public string inautorisedsign { get { return Freight; } set { Freight = value; } }
        public string inshauthorisedsign { get { return Handling; } set { Handling = value; } }
        public string inthauthorisedsign { get { return Packaging; } set { Packaging = value; } }
        /// <summary>
        /// The minor indicator for the nominee is a string stored in Storage. Whatever text is set
        /// is returned unchanged, with no conversion to a boolean.
        /// </summary>
        public string icnomineeminor { get { return Storage; } set { Storage = value; } }
        #endregion
    }
}
