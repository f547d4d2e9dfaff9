/*
 * Exposes ninety-five public string properties on the sealed client master class. Each property is
 * an alias that reads and writes one other member through a one-line getter and setter, and holds
 * no state of its own. A value written through the alias is the value read back through the
 * backing name, and the reverse, so any code on this object sees the same data under either name.
 * Every backing member in the list is distinct, so no two aliases overwrite each other. No
 * accessor validates, converts, trims or parses, so null, empty and malformed text pass through
 * unchanged.
 */
using System.Text;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        #region Getter and Setter
        /// <summary>
        /// Every line below works this way: the getter returns the backing member and the setter
        /// assigns to it. Setting idnommindob to "x" makes Transport read "x", and a later write to
        /// Transport changes what idnommindob returns.
        /// </summary>
        public string idnommindob { get { return Transport; } set { Transport = value; } }
        public string icfiledirectory { get { return Customs; } set { Customs = value; } }
        public string icfilename { get { return Clearance; } set { Clearance = value; } }
        public string icsmsfile { get { return Documentation; } set { Documentation = value; } }
        public string icspeedepassuser { get { return Certification; } set { Certification = value; } }
        public string icspeedescuser { get { return License; } set { License = value; } }
        public string idspeedeactdate { get { return Permit; } set { Permit = value; } }
        /// <summary>
        /// Values such as this one are stored only as text. Any caller that needs a number or date
        /// must parse the string itself, and a value that cannot be parsed is still accepted here.
        /// </summary>
        public string inbillingfrequency { get { return Quota; } set { Quota = value; } }
        public string icomitbill { get { return Allocation; } set { Allocation = value; } }
        public string icomittransactionstatement { get { return Schedule; } set { Schedule = value; } }
        public string icomitboholdingstatement { get { return Shift; } set { Shift = value; } }
        public string icfinancetransfer { get { return Calendar; } set { Calendar = value; } }
        public string inrateofinterest { get { return Holiday; } set { Holiday = value; } }
        public string inadvanceamount { get { return Closure; } set { Closure = value; } }
        public string inentrymethod { get { return Opening; } set { Opening = value; } }
        public string icpoafile { get { return BusinessHours; } set { BusinessHours = value; } }
        public string icremifile { get { return Timezone; } set { Timezone = value; } }
        public string icnonominee { get { return Locale; } set { Locale = value; } }
        public string icgroupcode { get { return Dialect; } set { Dialect = value; } }
        public string icifsccode { get { return Format; } set { Format = value; } }
        public string icrgess { get { return DateFormat; } set { DateFormat = value; } }
        public string BsdaFlag { get { return TimeFormat; } set { TimeFormat = value; } }
        public string icaadhaarcard { get { return NumberFormat; } set { NumberFormat = value; } }
        /// <summary>
        /// Inside this class the simple name Encoding resolves to the member before the
        /// System.Text.Encoding type brought in by the using directive. So this accessor reads and
        /// writes that member, not the framework type.
        /// </summary>
        public string icshaadhaarcard { get { return Encoding; } set { Encoding = value; } }
        public string icthaadhaarcard { get { return Sorting; } set { Sorting = value; } }
        public string iccommodityflag { get { return Grouping; } set { Grouping = value; } }
        public string icalternateemailid { get { return Filter; } set { Filter = value; } }
        public string icautopledgeindicator { get { return SearchText; } set { SearchText = value; } }
        public string icestatement { get { return SortOrder; } set { SortOrder = value; } }
        public string icreceiveannualreports { get { return PageSize; } set { PageSize = value; } }
        public string icemailidfamilyflag { get { return PageNumber; } set { PageNumber = value; } }
        public string icmobilenumberfamilyflag { get { return Template; } set { Template = value; } }
        public string icsaral { get { return Layout; } set { Layout = value; } }
        public string icproofofaddresssubmitted { get { return Theme; } set { Theme = value; } }
        public string icpositiveconfirmation { get { return Skin; } set { Skin = value; } }
        public string icshreceiveannualreports { get { return Icon; } set { Icon = value; } }
        public string idshdob { get { return Image; } set { Image = value; } }
        public string icshemailidfamilyflag { get { return Thumbnail; } set { Thumbnail = value; } }
        public string icshmobilenumberfamilyflag { get { return Banner; } set { Banner = value; } }
        public string icthreceiveannualreports { get { return Logo; } set { Logo = value; } }
        public string ThDob { get { return Signature; } set { Signature = value; } }
        public string icthemailidfamilyflag { get { return Stamp; } set { Stamp = value; } }
        public string icthmobilenumberfamilyflag { get { return Watermark; } set { Watermark = value; } }
        public string icecsflag { get { return Header; } set { Header = value; } }
        public string icbackofficefreeze { get { return Footer; } set { Footer = value; } }
        public string icbackofficefreezereason { get { return Prefix; } set { Prefix = value; } }
        public string ickraregisterdflag { get { return Suffix; } set { Suffix = value; } }
        public string icdisissueflag { get { return Separator; } set { Separator = value; } }
        public string icfaxindeminityflag { get { return Wrapper; } set { Wrapper = value; } }
        public string icshkraregisterdflag { get { return Attachment; } set { Attachment = value; } }
        public string icthkraregisterdflag { get { return Document; } set { Document = value; } }
        public string Iccustodialflag { get { return Pdf; } set { Pdf = value; } }
        public string Ic2ndaltemailid { get { return Xml; } set { Xml = value; } }
        public string Ic3rdaltemailid { get { return Json; } set { Json = value; } }
        /// <summary>
        /// The nominee-related aliases from here to the end map in order onto consecutive backing
        /// members, Csv through Port. If a line is moved, keep each property paired with its own
        /// backing member, or stored data will surface under the wrong name.
        /// </summary>
        public string Ic2ndnomineename { get { return Csv; } set { Csv = value; } }
        public string Ic2ndminornomineeguardianname { get { return Excel; } set { Excel = value; } }
        public string Ic3rdnomineename { get { return Report; } set { Report = value; } }
        public string Ic3rdminornomineeguardianname { get { return Summary; } set { Summary = value; } }
        public string Iddob2ndminornominee { get { return Detail; } set { Detail = value; } }
        public string Iddob3rdminornominee { get { return Breakdown; } set { Breakdown = value; } }
        public string Inflagforsharepercentage { get { return Timeline; } set { Timeline = value; } }
        public string In2ndnomineeguardiansame1st { get { return Milestone; } set { Milestone = value; } }
        public string In3rdnomineeguardiansame1st { get { return Deadline; } set { Deadline = value; } }
        /// <summary>
        /// The second guardian's four address lines and pincode map in sequence to Notification,
        /// Alert, Message, Recipient and Sender. The same shape of four lines plus a pincode
        /// repeats for the second nominee at Subject, the third guardian at Footnote and the third
        /// nominee at Hashtag.
        /// </summary>
        public string Ic2ndguardianaddress1 { get { return Notification; } set { Notification = value; } }
        public string Ic2ndguardianaddress2 { get { return Alert; } set { Alert = value; } }
        public string Ic2ndguardianaddress3 { get { return Message; } set { Message = value; } }
        public string Ic2ndguardianaddress4 { get { return Recipient; } set { Recipient = value; } }
        public string Ic2ndguardianpincode { get { return Sender; } set { Sender = value; } }
        public string Ic2ndnomineeaddress1 { get { return Subject; } set { Subject = value; } }
        public string Ic2ndnomineeaddress2 { get { return Body; } set { Body = value; } }
        public string Ic2ndnomineeaddress3 { get { return Greeting; } set { Greeting = value; } }
        public string Ic2ndnomineeaddress4 { get { return Signoff; } set { Signoff = value; } }
        public string Ic2ndnomineepincode { get { return Disclaimer; } set { Disclaimer = value; } }
        /// <summary>
        /// The third guardian's block mirrors the second guardian's block. A change to how one
        /// block is stored has to be made in both blocks to keep them consistent.
        /// </summary>
        public string Ic3rdguardianaddress1 { get { return Footnote; } set { Footnote = value; } }
        public string Ic3rdguardianaddress2 { get { return Caption; } set { Caption = value; } }
        public string Ic3rdguardianaddress3 { get { return Heading; } set { Heading = value; } }
        public string Ic3rdguardianaddress4 { get { return Abstract; } set { Abstract = value; } }
        public string Ic3rdguardianpincode { get { return Keywords; } set { Keywords = value; } }
        public string Ic3rdnomineeaddress1 { get { return Hashtag; } set { Hashtag = value; } }
        public string Ic3rdnomineeaddress2 { get { return Mention; } set { Mention = value; } }
        public string Ic3rdnomineeaddress3 { get { return Link; } set { Link = value; } }
        public string Ic3rdnomineeaddress4 { get { return Url; } set { Url = value; } }
        public string Ic3rdnomineepincode { get { return Anchor; } set { Anchor = value; } }
        /// <summary>
        /// The three share percentages are independent strings with no sum or range check in these
        /// accessors. For example, "60", "50" and an empty string are all accepted together, and
        /// any total rule has to be enforced by whatever code reads them.
        /// </summary>
        public string Ic1stnomineesharepercentage { get { return Path; } set { Path = value; } }
        public string Ic2ndnomineesharepercentage { get { return Folder; } set { Folder = value; } }
        public string Ic3rdnomineesharepercentage { get { return Bucket; } set { Bucket = value; } }
        /// <summary>
        /// Identifier values are held exactly as given. The accessors do no masking, padding or
        /// format checks, so leading zeros and spaces survive a round trip.
        /// </summary>
        public string Ic1stnomineeaadhaarid { get { return Container; } set { Container = value; } }
        public string Ic1stnomineepan { get { return Volume; } set { Volume = value; } }
        public string Ic2ndnomineeaadhaarid { get { return Partition; } set { Partition = value; } }
        public string Ic2ndnomineepan { get { return Replica; } set { Replica = value; } }
        public string Ic3rdnomineeaadhaarid { get { return Shard; } set { Shard = value; } }
        public string Ic3rdnomineepan { get { return Cluster; } set { Cluster = value; } }
        /// <summary>
        /// The mobile number for this nominee is also a plain string, so a value such as "+91 98"
        /// is stored and returned without normalisation.
        /// </summary>
        public string In1stnomineenmobileno { get { return Node; } set { Node = value; } }
        public string Ic1stnomineentelno { get { return Host; } set { Host = value; } }
        /// <summary>
        /// When adding an alias, choose a backing member that no line in this list already uses. If
        /// two properties shared storage, writing one would silently replace the value read through
        /// the other.
        /// </summary>
        public string Ic1stnomineenemailid { get { return Port; } set { Port = value; } }
        #endregion
    }
}
