/*
 * Gives the client-master class a set of public string and int properties, each of which reads and
 * writes one member whose name differs from its own, so callers can use these names while the
 * values live in that member. No accessor here checks, trims, converts or reacts to a value. A set
 * goes straight to the member and a get returns it unchanged. Within this part every property has
 * a member of its own, so writing one never alters another property declared here.
 */
using sydaRio.Class.Utility;
using System;
using System.Collections.Generic;
using Oracle.ManagedDataAccess.Client;


namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {

        /// <summary>
        /// In2ndnomineenmobileno shares its storage with Protocol. After setting
        /// In2ndnomineenmobileno to "A1", reading Protocol gives "A1", and any later write to
        /// Protocol shows up here too. Any code that uses Protocol therefore also changes this
        /// property.
        /// </summary>
        public string In2ndnomineenmobileno { get { return Protocol; } set { Protocol = value; } }
        public string Ic2ndnomineentelno { get { return Scheme; } set { Scheme = value; } }
        public string Ic2ndnomineenemailid { get { return Endpoint; } set { Endpoint = value; } }
        public string In3rdnomineenmobileno { get { return Token; } set { Token = value; } }
        public string Ic3rdnomineentelno { get { return Secret; } set { Secret = value; } }
        public string Ic3rdnomineenemailid { get { return Key; } set { Key = value; } }
        /// <summary>
        /// The guardian properties follow the nominee pattern. Each of the three properties per
        /// guardian gets its own member, from Hash through Permission, and setting one leaves the
        /// other two untouched.
        /// </summary>
        public string In1stguardianmobileno { get { return Hash; } set { Hash = value; } }
        public string Ic1stguardiantelno { get { return Salt; } set { Salt = value; } }
        public string Ic1stguardianemailid { get { return Nonce; } set { Nonce = value; } }
        public string In2ndguardianmobileno { get { return Cookie; } set { Cookie = value; } }
        public string Ic2ndguardiantelno { get { return Session; } set { Session = value; } }
        public string Ic2ndguardianemailid { get { return Ticket; } set { Ticket = value; } }
        public string In3rdguardianmobileno { get { return Badge; } set { Badge = value; } }
        public string Ic3rdguardiantelno { get { return Role; } set { Role = value; } }
        public string Ic3rdguardianemailid { get { return Permission; } set { Permission = value; } }
        /// <summary>
        /// No code here limits these strings to a code list or a length. An empty string or null is
        /// stored exactly as given, so any format rule has to be applied by callers.
        /// </summary>
        public string Iccategory { get { return Scope; } set { Scope = value; } }
        public string Inaicode { get { return Claim; } set { Claim = value; } }
        public string Icclientstate { get { return Audience; } set { Audience = value; } }
        public string Icclientgstno { get { return Issuer; } set { Issuer = value; } }
        public string Icclientservicestate { get { return Expiry; } set { Expiry = value; } }
        public string Icforcorrstate { get { return IssuedAt; } set { IssuedAt = value; } }
        /// <summary>
        /// innumberofcoparcenersormembers holds its value as a string, so "4" and "four" are both
        /// stored as they are, with no parsing or range check.
        /// </summary>
        public string innumberofcoparcenersormembers { get { return NotBefore; } set { NotBefore = value; } }
        /// <summary>
        /// iddateofformation, iddobofkarta and idnetworthdate are all strings, so no date parsing
        /// or culture conversion happens on set or get.
        /// </summary>
        public string iddateofformation { get { return LastLogin; } set { LastLogin = value; } }
        public string inancestralflag { get { return LastLogout; } set { LastLogout = value; } }
        /// <summary>
        /// KartaName works the same way as its neighbours and passes its value through
        /// FailedAttempts.
        /// </summary>
        public string KartaName { get { return FailedAttempts; } set { FailedAttempts = value; } }
        public string icfathersnameofkarta { get { return LockoutUntil; } set { LockoutUntil = value; } }
        public string ingenderofkarta { get { return PreferredLanguage; } set { PreferredLanguage = value; } }
        public string iddobofkarta { get { return TimeOffset; } set { TimeOffset = value; } }
        public string icpanofkarta { get { return UtcOffset; } set { UtcOffset = value; } }
        public string inaadhaarofkarta { get { return DaylightSaving; } set { DaylightSaving = value; } }
        public string icupiid { get { return RegionCode; } set { RegionCode = value; } }
        /// <summary>
        /// These properties come in pairs for three holders, on consecutive members from
        /// CultureName through Precision. Setting one property of a pair does not clear or require
        /// the other, so keeping each pair consistent is left to callers.
        /// </summary>
        public string icaadhaarauthenticatedwithuidai { get { return CultureName; } set { CultureName = value; } }
        public string icreasonfornonupdationofaadhaar { get { return CurrencySymbol; } set { CurrencySymbol = value; } }
        public string icshaadhaarauthwithuidai { get { return DecimalSeparator; } set { DecimalSeparator = value; } }
        public string icshreasonfornonupofaadhaar { get { return ThousandsSeparator; } set { ThousandsSeparator = value; } }
        public string icthaadhaarauthwithuidai { get { return Rounding; } set { Rounding = value; } }
        public string icthreasonfornonupofaadhaar { get { return Precision; } set { Precision = value; } }
        public string iccoparcenerfile { get { return Scale; } set { Scale = value; } }
        public string iccgeneralremarks { get { return Unit; } set { Unit = value; } }
        /// <summary>
        /// The three reference-number properties use Weight, Dimension and Length, which are three
        /// separate members.
        /// </summary>
        public string icckycrefno { get { return Weight; } set { Weight = value; } }
        public string SecondHolderKycRefNo { get { return Dimension; } set { Dimension = value; } }
        public string icthckycrefno { get { return Length; } set { Length = value; } }
        public string icgsecidtflag { get { return Width; } set { Width = value; } }
        /// <summary>
        /// The icvid properties sit on seven separate members, Height through MinimumOrder.
        /// </summary>
        public string icvidkarta { get { return Height; } set { Height = value; } }
        public string icvidfirstholder { get { return Depth; } set { Depth = value; } }
        public string icvidsecondholder { get { return Area; } set { Area = value; } }
        public string icvidthirdholder { get { return Capacity; } set { Capacity = value; } }
        public string icvidfirstnominee { get { return Stock; } set { Stock = value; } }
        public string icvidsecondnominee { get { return ReorderLevel; } set { ReorderLevel = value; } }
        public string icvidthirdnominee { get { return MinimumOrder; } set { MinimumOrder = value; } }
        /// <summary>
        /// The country and state code properties pass text through unchanged, so a country code and
        /// a state code that do not belong together are not detected here.
        /// </summary>
        public string iclocaladdresscountrycode { get { return MaximumOrder; } set { MaximumOrder = value; } }
        public string iclocaladdressstatecode { get { return LeadTimeDays; } set { LeadTimeDays = value; } }
        public string icforcoraddresscountrycode { get { return SafetyStock; } set { SafetyStock = value; } }
        public string icforcoraddressstatecode { get { return Batch; } set { Batch = value; } }
        /// <summary>
        /// ingraceperiod is an int, so DisplayOrder must convert to and from int for these
        /// accessors to compile. This property cannot hold null, so "not set" has to be represented
        /// by some agreed int value.
        /// </summary>
        public int ingraceperiod { get { return DisplayOrder; } set { DisplayOrder = value; } }
        public string icdematgateway { get { return Memo; } set { Memo = value; } }
        public string ic1stisdcodeformobileno { get { return Instructions; } set { Instructions = value; } }
        public string ic1stpanflag { get { return Warning; } set { Warning = value; } }
        /// <summary>
        /// innetworthamount is a string, so a value like "125000.50" is kept as text, with no
        /// rounding or numeric check.
        /// </summary>
        public string innetworthamount { get { return ErrorMessage; } set { ErrorMessage = value; } }
        public string idnetworthdate { get { return Info; } set { Info = value; } }
        public string icleino { get { return Hint; } set { Hint = value; } }
        public string ic2ndisdcodeformobileno { get { return Explanation; } set { Explanation = value; } }
        public string ic3rdisdcodeformobileno { get { return Example; } set { Example = value; } }
        public string ic2ndpanflag { get { return Sample; } set { Sample = value; } }
        public string ic3rdpanflag { get { return Preview; } set { Preview = value; } }
        public string icnotinterestedwithbsda { get { return Snapshot; } set { Snapshot = value; } }
        /// <summary>
        /// inmodeofoperation and incommunications are int properties over Version and Revision.
        /// Like ingraceperiod, they cannot carry null.
        /// </summary>
        public int inmodeofoperation { get { return Version; } set { Version = value; } }
        public int incommunications { get { return Revision; } set { Revision = value; } }
        /// <summary>
        /// PmsFlag and the later icpms properties use Proxy, Routing and Fallback. These are three
        /// separate members, so the three properties can hold values that disagree.
        /// </summary>
        public string PmsFlag { get { return Proxy; } set { Proxy = value; } }
        public string icrestrictdisissue { get { return Gateway; } set { Gateway = value; } }
        public string icformno { get { return Resolver; } set { Resolver = value; } }
        public string ic1stholderpepflag { get { return Registry; } set { Registry = value; } }
        public string ic2ndholderpepflag { get { return Catalog; } set { Catalog = value; } }
        public string ic3rdholderpepflag { get { return Index; } set { Index = value; } }
        public string icdisnotrequiredflag { get { return Cache; } set { Cache = value; } }
        /// <summary>
        /// The second and third holder address blocks each use eight consecutive members, Queue to
        /// Timer and Counter to Throttle. None is derived from another, so replacing an address
        /// means setting all eight properties of its block.
        /// </summary>
        public string ic2ndholderaddress1 { get { return Queue; } set { Queue = value; } }
        public string ic2ndholderaddress2 { get { return Stack; } set { Stack = value; } }
        public string ic2ndholderaddress3 { get { return Buffer; } set { Buffer = value; } }
        public string ic2ndholderaddress4 { get { return Pool; } set { Pool = value; } }
        public string ic2ndholdercity { get { return Lock; } set { Lock = value; } }
        public string ic2ndholderstate { get { return Mutex; } set { Mutex = value; } }
        public string ic2ndholdercountry { get { return Semaphore; } set { Semaphore = value; } }
        public string ic2ndholderpincode { get { return Timer; } set { Timer = value; } }
        public string ic3rdholderaddress1 { get { return Counter; } set { Counter = value; } }
        public string ic3rdholderaddress2 { get { return Tick; } set { Tick = value; } }
        public string ic3rdholderaddress3 { get { return Interval; } set { Interval = value; } }
        public string ic3rdholderaddress4 { get { return Delay; } set { Delay = value; } }
        public string ic3rdholdercity { get { return Timeout; } set { Timeout = value; } }
        public string ic3rdholderstate { get { return Retry; } set { Retry = value; } }
        public string ic3rdholdercountry { get { return Backoff; } set { Backoff = value; } }
        public string ic3rdholderpincode { get { return Throttle; } set { Throttle = value; } }
        /// <summary>
        /// The three holder gender properties are int, backed by MaxConnections, MinConnections and
        /// ConnectionTimeoutSeconds. Each of those members must therefore convert to and from int.
        /// </summary>
        public int in1stholdergender { get { return MaxConnections; } set { MaxConnections = value; } }
        public int in2ndholdergender { get { return MinConnections; } set { MinConnections = value; } }
        public int in3rdholdergender { get { return ConnectionTimeoutSeconds; } set { ConnectionTimeoutSeconds = value; } }
        public string icpmsclientaccountflag { get { return Routing; } set { Routing = value; } }
        public string icpmssebiregistrationno { get { return Fallback; } set { Fallback = value; } }
    }
}
