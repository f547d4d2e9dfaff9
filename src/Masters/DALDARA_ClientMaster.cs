/*
 * Holds the state of a sealed partial class that extends DALDARA_Connection, as a long list of
 * private instance fields with no constructors, properties or methods in this declaration. Every
 * field is private and the class is sealed, so only code inside DALDARA_ClientMaster can read or
 * write them, and no subclass can reach them. A new instance starts with the language defaults: 0
 * for each int field, false for IsActive, and null for the nullable dates and for every string.
 * Nothing here assigns a field, so this declaration sets up no order of calls.
 */
using sydaRio.Class.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        /// <summary>
        /// As a value type this is never null, so a new instance holds 0 here until it is assigned,
        /// and a stored 0 looks the same as a value that was never set.
        /// </summary>
        private int ClientId;

        /// <summary>
        /// Has the same type and the same default of 0 as ClientId, and nothing in this declaration
        /// ties the two together, so each must be set on its own.
        /// </summary>
        private int ClientId2;

        /// <summary>
        /// Nullable, so null can mean that no date was given; reading .Value while it is null
        /// throws InvalidOperationException, and GetValueOrDefault returns DateTime.MinValue
        /// instead.
        /// </summary>
        private DateTime? CreatedOn;

        /// <summary>
        /// A lifted comparison such as EndDate &lt; DateTime.Now gives false when EndDate is null,
        /// so a missing end date never counts as already past in such a test.
        /// </summary>
        private DateTime? EndDate;

        /// <summary>
        /// Defaults to false, so a new instance counts as inactive until code sets it to true.
        /// </summary>
        private bool IsActive;

        /// <summary>
        /// ValidFrom and ValidTo are separate nullable values, and this declaration checks neither
        /// their order nor that both are present.
        /// </summary>
        private DateTime? ValidFrom;

        private DateTime? ValidTo;

        /// <summary>
        /// Like every string field that follows, this starts as null rather than an empty string,
        /// so calling a member such as Trim or Length on it throws NullReferenceException until it
        /// is assigned; string.IsNullOrEmpty covers both cases.
        /// </summary>
        private string Code;

        private string Name;

        private string ShortName;

        private string LegalName;

        private string Address1;

        private string Address2;

        private string Address3;

        private string City;

        private string StateProvince;

        private string PostalCode;

        private string CountryCode;

        private string Phone;

        private string Mobile;

        private string Fax;

        private string Email;

        private string Website;

        private string ContactFirstName;

        private string ContactLastName;

        private string ContactTitle;

        private string ContactPhone;

        private string ContactEmail;

        private string TaxNumber;

        private string RegistrationNumber;

        private string VatNumber;

        private string Currency;

        private string PaymentTerms;

        private string DeliveryTerms;

        private string Incoterm;

        private string Language;

        private string Category;

        private string Segment;

        private string Sector;

        private string Rating;

        private string Status;

        private string Priority;

        private string Owner;

        private string SalesRepresentative;

        private string AccountManager;

        private string Department;

        private string Division;

        private string Branch;

        private string Route;

        private string Zone;

        private string Warehouse;

        private string Carrier;

        private string Comment;

        private string Reminder;

        private string Extension;

        private string Pager;

        private string Remarks;

        private string Reference;
        private string Alias;

        private string Nickname;

        private string Gender;

        /// <summary>
        /// Held as text rather than a DateTime, so its format is whatever was stored, and
        /// DateTime.TryParse reads it by the current culture unless a culture is passed.
        /// </summary>
        private string Anniversary;

        private string Keyword;

        private string Tag;

        private string Source;

        private string Channel;

        private string Medium;

        private string Origin;

        private string Lead;

        private string Stage;

        private string Probability;

        private string Forecast;

        private string Budget;

        /// <summary>
        /// A credit limit kept as text: arithmetic needs a parse such as decimal.TryParse first,
        /// and null, empty or non-numeric text makes TryParse return false with a result of 0.
        /// </summary>
        private string CreditLimitText;

        private string CreditTerms;

        private string Discount;

        private string Surcharge;

        private string Markup;

        private string Margin;

        private string Tariff;

        private string Rebate;

        private string Commission;

        private string Incentive;

        private string Bonus;

        private string Penalty;

        private string Fee;

        private string Levy;

        private string Tax;

        private string Duty;

        private string Insurance;

        private string Freight;

        private string Handling;

        private string Packaging;

        private string Storage;

        private string Transport;

        private string Customs;

        private string Clearance;

        private string Documentation;

        private string Certification;

        private string License;

        private string Permit;

        private string Quota;

        private string Allocation;

        private string Schedule;

        private string Shift;

        private string Calendar;

        private string Holiday;

        private string Closure;

        private string Opening;

        private string BusinessHours;

        private string Timezone;

        private string Locale;

        private string Dialect;

        private string Format;

        private string DateFormat;

        private string TimeFormat;

        private string NumberFormat;

        private string Encoding;

        private string Sorting;

        private string Grouping;

        private string Filter;

        private string SearchText;

        private string SortOrder;

        /// <summary>
        /// Also text; int.Parse turns "25" into 25 but throws ArgumentNullException on null, and
        /// "0" or "-1" parse without error, so any range check on the page size is up to the code
        /// that reads it.
        /// </summary>
        private string PageSize;

        private string PageNumber;

        private string Template;

        private string Layout;

        private string Theme;

        private string Skin;

        private string Icon;

        private string Image;

        private string Thumbnail;

        private string Banner;

        private string Logo;

        private string Signature;

        private string Stamp;

        private string Watermark;

        private string Header;

        private string Footer;

        private string Prefix;

        private string Suffix;

        private string Separator;

        private string Wrapper;

        private string Attachment;

        private string Document;

        private string Pdf;

        private string Xml;

        private string Json;

        private string Csv;

        private string Excel;

        private string Report;

        private string Summary;

        private string Detail;

        private string Breakdown;

        private string Timeline;

        private string Milestone;

        private string Deadline;

        private string Notification;

        private string Alert;

        private string Message;

        private string Recipient;

        private string Sender;

        private string Subject;

        private string Body;

        private string Greeting;

        private string Signoff;

        private string Disclaimer;

        private string Footnote;

        private string Caption;

        private string Heading;

        private string Abstract;

        private string Keywords;

        private string Hashtag;

        private string Mention;

        private string Link;

        private string Url;

        private string Anchor;

        private string Path;

        private string Folder;

        private string Bucket;

        private string Container;

        private string Volume;

        private string Partition;

        private string Replica;

        private string Shard;

        private string Cluster;

        private string Node;

        private string Host;

        /// <summary>
        /// Text as well, so "8080" needs parsing before use as a number, and text outside 0 to
        /// 65535 still parses into an int.
        /// </summary>
        private string Port;

        private string Protocol;

        private string Scheme;

        private string Endpoint;

        private string Token;

        private string Secret;

        private string Key;

        private string Hash;

        private string Salt;

        private string Nonce;

        private string Cookie;

        private string Session;

        private string Ticket;

        private string Badge;

        private string Role;

        private string Permission;

        private string Scope;

        private string Claim;

        private string Audience;

        private string Issuer;

        private string Expiry;

        private string IssuedAt;

        private string NotBefore;

        private string LastLogin;

        private string LastLogout;

        private string FailedAttempts;

        private string LockoutUntil;

        private string PreferredLanguage;

        private string TimeOffset;

        private string UtcOffset;

        private string DaylightSaving;

        private string RegionCode;

        private string CultureName;

        private string CurrencySymbol;

        private string DecimalSeparator;

        private string ThousandsSeparator;

        private string Rounding;

        private string Precision;

        private string Scale;

        private string Unit;

        /// <summary>
        /// Weight, Stock and the other size and quantity fields nearby are strings, so "10" and
        /// "10.0" compare unequal with == even though both parse to the same number.
        /// </summary>
        private string Weight;

        private string Dimension;

        private string Length;

        private string Width;

        private string Height;

        private string Depth;

        private string Area;

        private string Capacity;

        private string Stock;

        private string ReorderLevel;

        private string MinimumOrder;

        private string MaximumOrder;

        private string LeadTimeDays;

        private string SafetyStock;

        private string Batch;

        /// <summary>
        /// One of the few int fields among the strings; instances on which it was never set all sit
        /// at 0 and tie when sorted by it.
        /// </summary>
        private int DisplayOrder;

        private string Memo;

        private string Instructions;

        private string Warning;

        private string ErrorMessage;

        private string Info;

        private string Hint;

        private string Explanation;

        private string Example;

        private string Sample;

        private string Preview;

        private string Snapshot;

        /// <summary>
        /// Version and Revision are separate ints, both 0 on a new instance; nothing here
        /// increments or bounds them, and unchecked int arithmetic wraps to a negative number past
        /// 2147483647.
        /// </summary>
        private int Version;

        private int Revision;
        private string Proxy;

        private string Gateway;

        private string Resolver;

        private string Registry;

        private string Catalog;

        private string Index;

        private string Cache;

        private string Queue;

        private string Stack;

        private string Buffer;

        private string Pool;

        private string Lock;

        private string Mutex;

        private string Semaphore;

        private string Timer;

        private string Counter;

        private string Tick;

        private string Interval;

        private string Delay;

        private string Timeout;

        private string Retry;

        private string Backoff;

        private string Throttle;

        /// <summary>
        /// MaxConnections, MinConnections and ConnectionTimeoutSeconds are ints that all start at
        /// 0, and this declaration keeps no relation between them, so MinConnections may hold a
        /// value above MaxConnections.
        /// </summary>
        private int MaxConnections;

        private int MinConnections;

        private int ConnectionTimeoutSeconds;

        /// <summary>
        /// Routing and Fallback end the field list and, like the other strings, stay null until
        /// assigned.
        /// </summary>
        private string Routing;
        private string Fallback;
    }
}
