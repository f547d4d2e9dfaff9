/*
 * Holds the input values for one client modification as a flat set of private fields, each paired
 * with a property that only stores and returns its own field. Every setter is public, so code
 * anywhere can fill an instance, usually with an object initializer after the empty constructor.
 * Most getters are internal, so only code in the same assembly can read values back. The
 * exceptions are BSDA and every property from icgsecidtflag to the end, which are readable from
 * any assembly. No member reads or changes another member's field, so values can be assigned in
 * any order and any number of times, and the last write wins.
 */
namespace sydaRio.Class.Masters{
public class IClientModificationSaveParametres
{
    #region "variable declaration"
    /// <summary>
    /// The constructor assigns nothing, so each backing field keeps its type default: null for
    /// every string field and 0 for the three int fields. An unset string property therefore reads
    /// back as null, not as an empty string. A reader that calls a string method such as Trim on it
    /// without checking for null throws NullReferenceException.
    /// </summary>
    private string _Clientboid;
    private string _Clientclose;
    private string _Clientname;
    private string _Clientshortname;
    private string _Clientfhname;
    private string _Clientadd1;
    private string _Clientadd2;
    private string _Clientadd3;
    private string _Clientadd4;
    /// <summary>
    /// Stored as text rather than as a number, so leading zeros survive. For example, 012345 stays
    /// six characters, whereas an int would hold 12345. No length or digit check is made.
    /// </summary>
    private string _Clientpin;
    private string _Clienttel;
    private string _Clientfax;
    private string _Clientmobile;
    private string _Clientsms;
    private string _Clientemail;
    private string _Clientinst;
    private string _Clientminor;
    /// <summary>
    /// The date is held as a string, not a DateTime, so no parsing, culture or time-zone handling
    /// happens here. The reader receives exactly the text the caller wrote, in whatever format the
    /// caller chose.
    /// </summary>
    private string _Clientdob;
    private string _Clientoccupation;
    private string _Clientcommodity;
    private string _Clientauth;
    private string _Clientnonominee;
    private string _Clientfcadd1;
    private string _Clientfcadd2;
    private string _Clientfcadd3;
    private string _Clientfcadd4;
    private string _Clientfcpin;
    private string _Clientfctel;
    private string _Clientfcfax;
    private string _Clientfctype;
    private string _Clientpan;
    private string _Clientdedstatus;
    private string _Clientregno;
    private string _Clientrefno;
    private string _Clientappdate;
    private string _Clientclosurereason;
    private string _Secondname;
    private string _Secondfh;
    private string _Secondpan;
    private string _Secondmobile;
    private string _Secondsms;
    private string _Secondemail;
    private string _Secondauth;
    private string _Thirdname;
    private string _Thirdfh;
    private string _Thirdpan;
    private string _Thirdmobile;
    private string _Thirdsms;
    private string _Thirdemail;
    private string _Thirdauth;
    private string _Bankaccno;
    private string _Banktype;
    private string _Bankname;
    private string _Bankadd1;
    private string _Bankadd2;
    private string _Bankadd3;
    private string _Bankadd4;
    private string _Bankpin;
    private string _Bankmicrcode;
    private string _Bankifsccode;
    private string _Nomineename;
    private string _Nomineeadd1;
    private string _Nomineeadd2;
    private string _Nomineeadd3;
    private string _Nomineeadd4;
    private string _Nomineepin;
    private string _Nomineenomineeminor;
    private string _Nomineedob;
    private string _Guardianname;
    private string _Guardianadd1;
    private string _Guardianadd2;
    private string _Guardianadd3;
    private string _Guardianadd4;
    private string _Guardianpin;
    /// <summary>
    /// One of only three int fields. An instance whose Transactionno was never set reads 0, which a
    /// reader cannot tell apart from an explicit 0.
    /// </summary>
    private int _Transactionno;
    private string _BSDA;
    private string _Referenceno;
    private string _Rgessflag;
    private string _Namechangereasonfirstholder;
    private string _Namechangereasonsecondholder;
    private string _Namechangereasonthirdholder;
    private string _Typetobemodified;
    private string _Subtypetobemodified;
    private string _Dobsecondholder;
    private string _Dobthirdholder;
    private string _Alternateemailid;
    private string _Estatement;
    private string _Receiveannualreports;
    private string _Clmodificationclosurereason;
    private string _Emailidfamilyflag;
    private string _Mobilenumberfamilyflag;
    private string _Shemailidfamilyflag;
    private string _Shmobilenumberfamilyflag;
    private string _Themailidfamilyflag;
    private string _Thmobilenumberfamilyflag;
    private string _Saral;
    private string _Proofofaddresssubmitted;
    private string _Positiveconfirmation;
    private string _Shreceiveannualreports;
    private string _Threceiveannualreports;
    private string _Firstholderaadhaar;
    private string _Secondholderaadhaar;
    private string _Thirdholderaadhaar;
    private string _Ic2ndaltemailid;
    private string _Ic3rdaltemailid;
    private string _Iccustodialflag;
    private string _Icflagforsharepercentage;
    /// <summary>
    /// Share values are kept as text. For example, "33.33" and "33.330" are different values here,
    /// and nothing converts them to numbers or relates the first, second and third shares to one
    /// another.
    /// </summary>
    private string _Ic1stnomineesharepercentage;
    private string _Ic1stnomineeaadhaarid;
    private string _Ic1stnomineepan;
    private string _Ic1stnomineentelno;
    private string _Ic1stnomineenemailid;
    private string _Ic1stnomineenmobileno;
    private string _Ic1stguardiantelno;
    private string _Ic1stguardianemailid;
    private string _Ic1stguardianmobileno;
    private string _Ic2ndnomineepincode;
    private string _Ic2ndnomineeaddress4;
    private string _Ic2ndnomineeaddress3;
    private string _Ic2ndnomineeaddress2;
    private string _Ic2ndnomineeaddress1;
    private string _Ic2ndnomineename;
    private string _Ic2ndnomineesharepercentage;
    private string _Ic2ndnomineeaadhaarid;
    private string _Ic2ndnomineepan;
    private string _Ic2ndnomineentelno;
    private string _Ic2ndnomineenemailid;
    private string _Ic2ndnomineenmobileno;
    private string _Ic2ndguardianpincode;
    private string _Ic2ndguardianaddress4;
    private string _Ic2ndguardianaddress3;
    private string _Ic2ndguardianaddress2;
    private string _Ic2ndguardianaddress1;
    private string _Ic2ndminornomineeguardianname;
    private string _Ic2ndguardiantelno;
    private string _Ic2ndguardianemailid;
    private string _Ic2ndguardianmobileno;
    private string _Icdob2ndminornominee;
    private string _Ic3rdnomineepincode;
    private string _Ic3rdnomineeaddress4;
    private string _Ic3rdnomineeaddress3;
    private string _Ic3rdnomineeaddress2;
    private string _Ic3rdnomineeaddress1;
    private string _Ic3rdnomineename;
    private string _Ic3rdnomineesharepercentage;
    private string _Ic3rdnomineeaadhaarid;
    private string _Ic3rdnomineepan;
    private string _Ic3rdnomineentelno;
    private string _Ic3rdnomineenemailid;
    private string _Ic3rdnomineenmobileno;
    private string _Ic3rdguardianpincode;
    private string _Ic3rdguardianaddress4;
    private string _Ic3rdguardianaddress3;
    private string _Ic3rdguardianaddress2;
    private string _Ic3rdguardianaddress1;
    private string _Ic3rdminornomineeguardianname;
    private string _Ic3rdguardiantelno;
    private string _Ic3rdguardianemailid;
    private string _Ic3rdguardianmobileno;
    private string _Icdob3rdminornominee;
    private string _Ic2ndnomineeguardiansame1st;
    private string _Ic3rdnomineeguardiansame1st;
    private string _Ispoamodify;
    /// <summary>
    /// The directory and the file name are stored as two separate strings. Nothing here combines
    /// them into a path or touches the file system, so any joining or existence check belongs to
    /// the reader.
    /// </summary>
    private string _Filedirectory;
    private string _Filename;
    private string _innumberofcoparcenersormembers;
    private string _iddateofformation;
    private string _inancestralflag;
    private string _icnamechangereasonofkarta;
    private string _icnameofkarta;
    private string _icfathersnameofkarta;
    private string _ingenderofkarta;
    private string _iddobofkarta;
    private string _icpanofkarta;
    private string _inaadhaarofkarta;
    private string _icupiid;
    private string _icaadhaarauthenticatedwithuidai;
    private string _icreasonfornonupdationofaadhaar;
    private string _icshaadhaarauthwithuidai;
    private string _icshreasonfornonupofaadhaar;
    private string _icthaadhaarauthwithuidai;
    private string _icthreasonfornonupofaadhaar;
    private string _iddocumentreceiveddate;
    private string _iciscoparcenermodify;
    private string _iccoparcenerfile;
    private string _icgsecidtflag;
    private string _icvidkarta;
    private string _icvidfirstholder;
    private string _icvidsecondholder;
    private string _icvidthirdholder;
    private string _icvidfirstnominee;
    private string _icvidsecondnominee;
    private string _icvidthirdnominee;
    private string _iclocaladdresscountrycode;
    private string _iclocaladdressstatecode;
    private string _icforcoraddresscountrycode;
    private string _icforcoraddressstatecode;
    private string _Inaicode;
    private string _icdematgateway;
    private string _ic1stisdcodeformobileno;
    private string _ic1stpanflag;
    /// <summary>
    /// Kept as a string, so no decimal conversion or rounding happens. A value such as "1500.50" is
    /// returned exactly as written, trailing zero included.
    /// </summary>
    private string _innetworthamount;
    private string _idnetworthdate;
    private string _icleino;
    private string _ic2ndisdcodeformobileno;
    private string _ic3rdisdcodeformobileno;
    private string _ic2ndpanflag;
    private string _ic3rdpanflag;
    /// <summary>
    /// Like Transactionno, these two int fields default to 0 when never assigned. Unlike
    /// Transactionno, their properties have public getters, so code outside the assembly can read
    /// that 0 back.
    /// </summary>
    private int _inmodeofoperation;
    private int _incommunications;
    private string _icpmsflag;
    private string _ic1stholdergender;
    private string _ic2ndholdergender;
    private string _ic3rdholdergender;
    private string _icpmsclientaccountflag;
    private string _icpmssebiregistrationno;
    private string _icdateofintimationtobo;
    #endregion
	#region Constructor
	/// <summary>
	/// The constructor takes no arguments and has an empty body. Filling the instance is entirely
	/// up to the caller, no particular subset of properties is required, and nothing throws if
	/// every value is left unset.
	/// </summary>
	public IClientModificationSaveParametres()
	{
    }
    #endregion
	#region "getters and setters"
    /// <summary>
    /// The pattern shared by most properties below is a public setter with an internal getter. Code
    /// in another assembly can assign Clientboid, for example in an object initializer, but cannot
    /// read it. Even x.Clientboid += "1" fails to compile there, because a compound assignment
    /// needs the getter.
    /// </summary>
    public string Clientboid
        {
        // The internal modifier on the accessor limits reading to this assembly, while the
        // property's own public modifier still applies to the setter. C# only allows an accessor
        // modifier that is more restrictive than the property's.
        internal get
        {
        return _Clientboid;
        }
        set
        {
        _Clientboid = value;
        }
    }

    /// <summary>
    /// The setter stores the reference exactly as given. Null, an empty string and whitespace all
    /// pass through unchanged, with no trimming or case change.
    /// </summary>
    public string Clientclose
        {
        internal get
        {
        return _Clientclose;
        }
        set
        {
        _Clientclose = value;
        }
    }

    /// <summary>
    /// Assigning a new value simply replaces the old one. No earlier value is kept, so a reader
    /// sees only the last name written, not a history of changes.
    /// </summary>
    public string Clientname
        {
        internal get
        {
        return _Clientname;
        }
        set
        {
        _Clientname = value;
        }
    }

    public string Clientshortname
        {
        internal get
        {
        return _Clientshortname;
        }
        set
        {
        _Clientshortname = value;
        }
    }

    public string Clientfhname
        {
        internal get
        {
        return _Clientfhname;
        }
        set
        {
        _Clientfhname = value;
        }
    }

    /// <summary>
    /// The first of four address-line properties for this holder. Each line is stored on its own,
    /// so lines can be set in any order or left null individually, and nothing joins them into a
    /// single string.
    /// </summary>
    public string Clientadd1
        {
        internal get
        {
        return _Clientadd1;
        }
        set
        {
        _Clientadd1 = value;
        }
    }

    public string Clientadd2
        {
        internal get
        {
        return _Clientadd2;
        }
        set
        {
        _Clientadd2 = value;
        }
    }

    public string Clientadd3
        {
        internal get
        {
        return _Clientadd3;
        }
        set
        {
        _Clientadd3 = value;
        }
    }

    public string Clientadd4
        {
        internal get
        {
        return _Clientadd4;
        }
        set
        {
        _Clientadd4 = value;
        }
    }

    /// <summary>
    /// Because the field is a string, a value with letters or spaces is accepted just as readily as
    /// a digits-only value. Any check of the postal code's form has to happen outside this class.
    /// </summary>
    public string Clientpin
        {
        internal get
        {
        return _Clientpin;
        }
        set
        {
        _Clientpin = value;
        }
    }

    public string Clienttel
        {
        internal get
        {
        return _Clienttel;
        }
        set
        {
        _Clienttel = value;
        }
    }

    public string Clientfax
        {
        internal get
        {
        return _Clientfax;
        }
        set
        {
        _Clientfax = value;
        }
    }

    /// <summary>
    /// No format or length check is made. Digits, spaces, dashes or a leading plus sign are all
    /// kept exactly as passed.
    /// </summary>
    public string Clientmobile
        {
        internal get
        {
        return _Clientmobile;
        }
        set
        {
        _Clientmobile = value;
        }
    }

    public string Clientsms
        {
        internal get
        {
        return _Clientsms;
        }
        set
        {
        _Clientsms = value;
        }
    }

    /// <summary>
    /// The value is not checked for an @ or any other shape, so an invalid address is stored the
    /// same way as a valid one.
    /// </summary>
    public string Clientemail
        {
        internal get
        {
        return _Clientemail;
        }
        set
        {
        _Clientemail = value;
        }
    }

    public string Clientinst
        {
        internal get
        {
        return _Clientinst;
        }
        set
        {
        _Clientinst = value;
        }
    }

    /// <summary>
    /// This is a string, not a bool, so it can hold any text, including null. A reader that
    /// compares it against fixed values gets false for anything other than the exact expected text.
    /// </summary>
    public string Clientminor
        {
        internal get
        {
        return _Clientminor;
        }
        set
        {
        _Clientminor = value;
        }
    }

    public string Clientdob
        {
        internal get
        {
        return _Clientdob;
        }
        set
        {
        _Clientdob = value;
        }
    }

    public string Clientoccupation
        {
        internal get
        {
        return _Clientoccupation;
        }
        set
        {
        _Clientoccupation = value;
        }
    }

    public string Clientcommodity
        {
        internal get
        {
        return _Clientcommodity;
        }
        set
        {
        _Clientcommodity = value;
        }
    }

    public string Clientauth
        {
        internal get
        {
        return _Clientauth;
        }
        set
        {
        _Clientauth = value;
        }
    }

    public string Clientnonominee
        {
        internal get
        {
        return _Clientnonominee;
        }
        set
        {
        _Clientnonominee = value;
        }
    }

    /// <summary>
    /// Starts a second four-line address block that is independent of Clientadd1 to Clientadd4.
    /// Setting one block never copies into or clears the other.
    /// </summary>
    public string Clientfcadd1
        {
        internal get
        {
        return _Clientfcadd1;
        }
        set
        {
        _Clientfcadd1 = value;
        }
    }

    public string Clientfcadd2
        {
        internal get
        {
        return _Clientfcadd2;
        }
        set
        {
        _Clientfcadd2 = value;
        }
    }

    public string Clientfcadd3
        {
        internal get
        {
        return _Clientfcadd3;
        }
        set
        {
        _Clientfcadd3 = value;
        }
    }

    public string Clientfcadd4
        {
        internal get
        {
        return _Clientfcadd4;
        }
        set
        {
        _Clientfcadd4 = value;
        }
    }

    public string Clientfcpin
        {
        internal get
        {
        return _Clientfcpin;
        }
        set
        {
        _Clientfcpin = value;
        }
    }

    public string Clientfctel
        {
        internal get
        {
        return _Clientfctel;
        }
        set
        {
        _Clientfctel = value;
        }
    }

    public string Clientfcfax
        {
        internal get
        {
        return _Clientfcfax;
        }
        set
        {
        _Clientfcfax = value;
        }
    }

    /// <summary>
    /// The type value for the second address block is a separate string. The class does not require
    /// the Clientfcadd lines to be filled when this is set, nor the other way round.
    /// </summary>
    public string Clientfctype
        {
        internal get
        {
        return _Clientfctype;
        }
        set
        {
        _Clientfctype = value;
        }
    }

    /// <summary>
    /// Stored with its case and spacing as supplied, so "abcde1234f" and "ABCDE1234F" are held as
    /// different values. Any normalisation is the reader's job.
    /// </summary>
    public string Clientpan
        {
        internal get
        {
        return _Clientpan;
        }
        set
        {
        _Clientpan = value;
        }
    }

    public string Clientdedstatus
        {
        internal get
        {
        return _Clientdedstatus;
        }
        set
        {
        _Clientdedstatus = value;
        }
    }

    public string Clientregno
        {
        internal get
        {
        return _Clientregno;
        }
        set
        {
        _Clientregno = value;
        }
    }

    public string Clientrefno
        {
        internal get
        {
        return _Clientrefno;
        }
        set
        {
        _Clientrefno = value;
        }
    }

    /// <summary>
    /// Like the other date-like members, this is plain text. Two callers writing the same day in
    /// different formats produce different strings.
    /// </summary>
    public string Clientappdate
        {
        internal get
        {
        return _Clientappdate;
        }
        set
        {
        _Clientappdate = value;
        }
    }

    public string Clientclosurereason
        {
        internal get
        {
        return _Clientclosurereason;
        }
        set
        {
        _Clientclosurereason = value;
        }
    }

    /// <summary>
    /// Begins the second holder's group of properties. Nothing links it to the first holder's
    /// values, and the whole group can stay null, which a reader sees as every property returning
    /// null.
    /// </summary>
    public string Secondname
        {
        internal get
        {
        return _Secondname;
        }
        set
        {
        _Secondname = value;
        }
    }

    public string Secondfh
        {
        internal get
        {
        return _Secondfh;
        }
        set
        {
        _Secondfh = value;
        }
    }

    public string Secondpan
        {
        internal get
        {
        return _Secondpan;
        }
        set
        {
        _Secondpan = value;
        }
    }

    public string Secondmobile
        {
        internal get
        {
        return _Secondmobile;
        }
        set
        {
        _Secondmobile = value;
        }
    }

    public string Secondsms
        {
        internal get
        {
        return _Secondsms;
        }
        set
        {
        _Secondsms = value;
        }
    }

    public string Secondemail
        {
        internal get
        {
        return _Secondemail;
        }
        set
        {
        _Secondemail = value;
        }
    }

    public string Secondauth
        {
        internal get
        {
        return _Secondauth;
        }
        set
        {
        _Secondauth = value;
        }
    }

    /// <summary>
    /// The third holder's group mirrors the second holder's property for property. The two groups
    /// share no state, so filling one has no effect on the other.
    /// </summary>
    public string Thirdname
        {
        internal get
        {
        return _Thirdname;
        }
        set
        {
        _Thirdname = value;
        }
    }

    public string Thirdfh
        {
        internal get
        {
        return _Thirdfh;
        }
        set
        {
        _Thirdfh = value;
        }
    }

    public string Thirdpan
        {
        internal get
        {
        return _Thirdpan;
        }
        set
        {
        _Thirdpan = value;
        }
    }

    public string Thirdmobile
        {
        internal get
        {
        return _Thirdmobile;
        }
        set
        {
        _Thirdmobile = value;
        }
    }

    public string Thirdsms
        {
        internal get
        {
        return _Thirdsms;
        }
        set
        {
        _Thirdsms = value;
        }
    }

    public string Thirdemail
        {
        internal get
        {
        return _Thirdemail;
        }
        set
        {
        _Thirdemail = value;
        }
    }

    public string Thirdauth
        {
        internal get
        {
        return _Thirdauth;
        }
        set
        {
        _Thirdauth = value;
        }
    }

    /// <summary>
    /// Stored as a string, so leading zeros are kept and long digit runs cannot overflow. For
    /// example, a 20-digit account number exceeds long.MaxValue, 9223372036854775807, which has 19
    /// digits.
    /// </summary>
    public string Bankaccno
        {
        internal get
        {
        return _Bankaccno;
        }
        set
        {
        _Bankaccno = value;
        }
    }

    public string Banktype
        {
        internal get
        {
        return _Banktype;
        }
        set
        {
        _Banktype = value;
        }
    }

    public string Bankname
        {
        internal get
        {
        return _Bankname;
        }
        set
        {
        _Bankname = value;
        }
    }

    public string Bankadd1
        {
        internal get
        {
        return _Bankadd1;
        }
        set
        {
        _Bankadd1 = value;
        }
    }

    public string Bankadd2
        {
        internal get
        {
        return _Bankadd2;
        }
        set
        {
        _Bankadd2 = value;
        }
    }

    public string Bankadd3
        {
        internal get
        {
        return _Bankadd3;
        }
        set
        {
        _Bankadd3 = value;
        }
    }

    public string Bankadd4
        {
        internal get
        {
        return _Bankadd4;
        }
        set
        {
        _Bankadd4 = value;
        }
    }

    public string Bankpin
        {
        internal get
        {
        return _Bankpin;
        }
        set
        {
        _Bankpin = value;
        }
    }

    /// <summary>
    /// The bank codes are kept as separate strings from the bank name and address. The class does
    /// not check that a code matches the bank details around it.
    /// </summary>
    public string Bankmicrcode
        {
        internal get
        {
        return _Bankmicrcode;
        }
        set
        {
        _Bankmicrcode = value;
        }
    }

    public string Bankifsccode
        {
        internal get
        {
        return _Bankifsccode;
        }
        set
        {
        _Bankifsccode = value;
        }
    }

    /// <summary>
    /// The first nominee's values are spread across two groups: these unprefixed Nominee properties
    /// and the later Ic1stnominee ones. The second and third nominees use the Ic2nd and Ic3rd
    /// prefixes throughout, so matching fields must be paired by meaning rather than by prefix.
    /// </summary>
    public string Nomineename
        {
        internal get
        {
        return _Nomineename;
        }
        set
        {
        _Nomineename = value;
        }
    }

    public string Nomineeadd1
        {
        internal get
        {
        return _Nomineeadd1;
        }
        set
        {
        _Nomineeadd1 = value;
        }
    }

    public string Nomineeadd2
        {
        internal get
        {
        return _Nomineeadd2;
        }
        set
        {
        _Nomineeadd2 = value;
        }
    }

    public string Nomineeadd3
        {
        internal get
        {
        return _Nomineeadd3;
        }
        set
        {
        _Nomineeadd3 = value;
        }
    }

    public string Nomineeadd4
        {
        internal get
        {
        return _Nomineeadd4;
        }
        set
        {
        _Nomineeadd4 = value;
        }
    }

    public string Nomineepin
        {
        internal get
        {
        return _Nomineepin;
        }
        set
        {
        _Nomineepin = value;
        }
    }

    /// <summary>
    /// Nothing here ties the Guardian properties to this value. They keep whatever was assigned to
    /// them, whatever this string holds.
    /// </summary>
    public string Nomineenomineeminor
        {
        internal get
        {
        return _Nomineenomineeminor;
        }
        set
        {
        _Nomineenomineeminor = value;
        }
    }

    public string Nomineedob
        {
        internal get
        {
        return _Nomineedob;
        }
        set
        {
        _Nomineedob = value;
        }
    }

    /// <summary>
    /// Begins the guardian group for the first nominee. Like the nominee address, it has four
    /// separate address lines and a postal code, each stored independently.
    /// </summary>
    public string Guardianname
        {
        internal get
        {
        return _Guardianname;
        }
        set
        {
        _Guardianname = value;
        }
    }

    public string Guardianadd1
        {
        internal get
        {
        return _Guardianadd1;
        }
        set
        {
        _Guardianadd1 = value;
        }
    }

    public string Guardianadd2
        {
        internal get
        {
        return _Guardianadd2;
        }
        set
        {
        _Guardianadd2 = value;
        }
    }

    public string Guardianadd3
        {
        internal get
        {
        return _Guardianadd3;
        }
        set
        {
        _Guardianadd3 = value;
        }
    }

    public string Guardianadd4
        {
        internal get
        {
        return _Guardianadd4;
        }
        set
        {
        _Guardianadd4 = value;
        }
    }

    public string Guardianpin
        {
        internal get
        {
        return _Guardianpin;
        }
        set
        {
        _Guardianpin = value;
        }
    }

    /// <summary>
    /// An int, unlike most neighbouring identifiers. A caller holding text must parse it before
    /// assigning, and an unassigned instance reads 0 through the internal getter.
    /// </summary>
    public int Transactionno
        {
        internal get
        {
        return _Transactionno;
        }
        set
        {
        _Transactionno = value;
        }
    }

    /// <summary>
    /// Unlike the properties around it, BSDA has a public getter, so code outside the assembly can
    /// read the value back after setting it.
    /// </summary>
    public string BSDA
        {
        // A plain get with no modifier takes the property's public access, which is the one
        // difference from the accessors on either side.
        get
        {
        return _BSDA;
        }
        set
        {
        _BSDA = value;
        }
    }

    /// <summary>
    /// Returns to the internal-getter pattern, so Referenceno can be written from anywhere but read
    /// only within this assembly.
    /// </summary>
    public string Referenceno
        {
        internal get
        {
        return _Referenceno;
        }
        set
        {
        _Referenceno = value;
        }
    }

    public string Rgessflag
        {
        internal get
        {
        return _Rgessflag;
        }
        set
        {
        _Rgessflag = value;
        }
    }

    /// <summary>
    /// The three name-change reason properties, one per holder, are independent strings. A reason
    /// can be set without the matching name changing, and the reverse is also possible.
    /// </summary>
    public string Namechangereasonfirstholder
        {
        internal get
        {
        return _Namechangereasonfirstholder;
        }
        set
        {
        _Namechangereasonfirstholder = value;
        }
    }

    public string Namechangereasonsecondholder
        {
        internal get
        {
        return _Namechangereasonsecondholder;
        }
        set
        {
        _Namechangereasonsecondholder = value;
        }
    }

    public string Namechangereasonthirdholder
        {
        internal get
        {
        return _Namechangereasonthirdholder;
        }
        set
        {
        _Namechangereasonthirdholder = value;
        }
    }

    /// <summary>
    /// Type and subtype are two unrelated strings as far as this class goes. No check ensures that
    /// the subtype belongs to the type, and either one can be null while the other is set.
    /// </summary>
    public string Typetobemodified
        {
        internal get
        {
        return _Typetobemodified;
        }
        set
        {
        _Typetobemodified = value;
        }
    }

    public string Subtypetobemodified
        {
        internal get
        {
        return _Subtypetobemodified;
        }
        set
        {
        _Subtypetobemodified = value;
        }
    }

    public string Dobsecondholder
        {
        internal get
        {
        return _Dobsecondholder;
        }
        set
        {
        _Dobsecondholder = value;
        }
    }

    public string Dobthirdholder
        {
        internal get
        {
        return _Dobthirdholder;
        }
        set
        {
        _Dobthirdholder = value;
        }
    }

    /// <summary>
    /// Separate from Clientemail. Setting one does not fill or clear the other, and both may hold
    /// the same text.
    /// </summary>
    public string Alternateemailid
        {
        internal get
        {
        return _Alternateemailid;
        }
        set
        {
        _Alternateemailid = value;
        }
    }

    public string Estatement
        {
        internal get
        {
        return _Estatement;
        }
        set
        {
        _Estatement = value;
        }
    }

    public string Receiveannualreports
        {
        internal get
        {
        return _Receiveannualreports;
        }
        set
        {
        _Receiveannualreports = value;
        }
    }

    public string Clmodificationclosurereason
        {
        internal get
        {
        return _Clmodificationclosurereason;
        }
        set
        {
        _Clmodificationclosurereason = value;
        }
    }

    /// <summary>
    /// Starts six family-flag strings arranged as email and mobile pairs for the first, second and
    /// third holders. Each flag is stored alone, and none depends on the matching email or mobile
    /// being present.
    /// </summary>
    public string Emailidfamilyflag
        {
        internal get
        {
        return _Emailidfamilyflag;
        }
        set
        {
        _Emailidfamilyflag = value;
        }
    }

    public string Mobilenumberfamilyflag
        {
        internal get
        {
        return _Mobilenumberfamilyflag;
        }
        set
        {
        _Mobilenumberfamilyflag = value;
        }
    }

    public string Shemailidfamilyflag
        {
        internal get
        {
        return _Shemailidfamilyflag;
        }
        set
        {
        _Shemailidfamilyflag = value;
        }
    }

    public string Shmobilenumberfamilyflag
        {
        internal get
        {
        return _Shmobilenumberfamilyflag;
        }
        set
        {
        _Shmobilenumberfamilyflag = value;
        }
    }

    public string Themailidfamilyflag
        {
        internal get
        {
        return _Themailidfamilyflag;
        }
        set
        {
        _Themailidfamilyflag = value;
        }
    }

    public string Thmobilenumberfamilyflag
        {
        internal get
        {
        return _Thmobilenumberfamilyflag;
        }
        set
        {
        _Thmobilenumberfamilyflag = value;
        }
    }

    public string Saral
        {
        internal get
        {
        return _Saral;
        }
        set
        {
        _Saral = value;
        }
    }

    public string Proofofaddresssubmitted
        {
        internal get
        {
        return _Proofofaddresssubmitted;
        }
        set
        {
        _Proofofaddresssubmitted = value;
        }
    }

    public string Positiveconfirmation
        {
        internal get
        {
        return _Positiveconfirmation;
        }
        set
        {
        _Positiveconfirmation = value;
        }
    }

    /// <summary>
    /// Annual-report choices for the second and third holders are independent of
    /// Receiveannualreports, so each holder's value is set and read on its own.
    /// </summary>
    public string Shreceiveannualreports
        {
        internal get
        {
        return _Shreceiveannualreports;
        }
        set
        {
        _Shreceiveannualreports = value;
        }
    }

    public string Threceiveannualreports
        {
        internal get
        {
        return _Threceiveannualreports;
        }
        set
        {
        _Threceiveannualreports = value;
        }
    }

    /// <summary>
    /// Stored as supplied, with no masking or format check. Because the getter is internal, code
    /// outside the assembly cannot read it back from the instance.
    /// </summary>
    public string Firstholderaadhaar
        {
        internal get
        {
        return _Firstholderaadhaar;
        }
        set
        {
        _Firstholderaadhaar = value;
        }
    }

    public string Secondholderaadhaar
        {
        internal get
        {
        return _Secondholderaadhaar;
        }
        set
        {
        _Secondholderaadhaar = value;
        }
    }

    public string Thirdholderaadhaar
        {
        internal get
        {
        return _Thirdholderaadhaar;
        }
        set
        {
        _Thirdholderaadhaar = value;
        }
    }

    /// <summary>
    /// Alternate email values for the second and third holders. Each is separate from that holder's
    /// main email property and from the first holder's Alternateemailid.
    /// </summary>
    public string Ic2ndaltemailid
        {
        internal get
        {
        return _Ic2ndaltemailid;
        }
        set
        {
        _Ic2ndaltemailid = value;
        }
    }

    public string Ic3rdaltemailid
        {
        internal get
        {
        return _Ic3rdaltemailid;
        }
        set
        {
        _Ic3rdaltemailid = value;
        }
    }

    public string Iccustodialflag
        {
        internal get
        {
        return _Iccustodialflag;
        }
        set
        {
        _Iccustodialflag = value;
        }
    }

    /// <summary>
    /// A flag string stored apart from the three share values. Setting it neither fills nor clears
    /// any share percentage.
    /// </summary>
    public string Icflagforsharepercentage
        {
        internal get
        {
        return _Icflagforsharepercentage;
        }
        set
        {
        _Icflagforsharepercentage = value;
        }
    }

    public string Ic1stnomineesharepercentage
        {
        internal get
        {
        return _Ic1stnomineesharepercentage;
        }
        set
        {
        _Ic1stnomineesharepercentage = value;
        }
    }

    public string Ic1stnomineeaadhaarid
        {
        internal get
        {
        return _Ic1stnomineeaadhaarid;
        }
        set
        {
        _Ic1stnomineeaadhaarid = value;
        }
    }

    public string Ic1stnomineepan
        {
        internal get
        {
        return _Ic1stnomineepan;
        }
        set
        {
        _Ic1stnomineepan = value;
        }
    }

    /// <summary>
    /// The first nominee's phone, email and mobile are three separate strings with no format
    /// checks. Any of them may be null while the others are set.
    /// </summary>
    public string Ic1stnomineentelno
        {
        internal get
        {
        return _Ic1stnomineentelno;
        }
        set
        {
        _Ic1stnomineentelno = value;
        }
    }

    public string Ic1stnomineenemailid
        {
        internal get
        {
        return _Ic1stnomineenemailid;
        }
        set
        {
        _Ic1stnomineenemailid = value;
        }
    }

    public string Ic1stnomineenmobileno
        {
        internal get
        {
        return _Ic1stnomineenmobileno;
        }
        set
        {
        _Ic1stnomineenmobileno = value;
        }
    }

    /// <summary>
    /// The first guardian's contact values sit in this group, while that guardian's name and
    /// address are the unprefixed Guardian properties declared earlier.
    /// </summary>
    public string Ic1stguardiantelno
        {
        internal get
        {
        return _Ic1stguardiantelno;
        }
        set
        {
        _Ic1stguardiantelno = value;
        }
    }

    public string Ic1stguardianemailid
        {
        internal get
        {
        return _Ic1stguardianemailid;
        }
        set
        {
        _Ic1stguardianemailid = value;
        }
    }

    public string Ic1stguardianmobileno
        {
        internal get
        {
        return _Ic1stguardianmobileno;
        }
        set
        {
        _Ic1stguardianmobileno = value;
        }
    }

    /// <summary>
    /// The second nominee's block declares the postal code first and then the address lines from 4
    /// down to 1. Declaration order has no effect on behaviour, since each property touches only
    /// its own field.
    /// </summary>
    public string Ic2ndnomineepincode
        {
        internal get
        {
        return _Ic2ndnomineepincode;
        }
        set
        {
        _Ic2ndnomineepincode = value;
        }
    }

    public string Ic2ndnomineeaddress4
        {
        internal get
        {
        return _Ic2ndnomineeaddress4;
        }
        set
        {
        _Ic2ndnomineeaddress4 = value;
        }
    }

    public string Ic2ndnomineeaddress3
        {
        internal get
        {
        return _Ic2ndnomineeaddress3;
        }
        set
        {
        _Ic2ndnomineeaddress3 = value;
        }
    }

    public string Ic2ndnomineeaddress2
        {
        internal get
        {
        return _Ic2ndnomineeaddress2;
        }
        set
        {
        _Ic2ndnomineeaddress2 = value;
        }
    }

    public string Ic2ndnomineeaddress1
        {
        internal get
        {
        return _Ic2ndnomineeaddress1;
        }
        set
        {
        _Ic2ndnomineeaddress1 = value;
        }
    }

    public string Ic2ndnomineename
        {
        internal get
        {
        return _Ic2ndnomineename;
        }
        set
        {
        _Ic2ndnomineename = value;
        }
    }

    public string Ic2ndnomineesharepercentage
        {
        internal get
        {
        return _Ic2ndnomineesharepercentage;
        }
        set
        {
        _Ic2ndnomineesharepercentage = value;
        }
    }

    public string Ic2ndnomineeaadhaarid
        {
        internal get
        {
        return _Ic2ndnomineeaadhaarid;
        }
        set
        {
        _Ic2ndnomineeaadhaarid = value;
        }
    }

    public string Ic2ndnomineepan
        {
        internal get
        {
        return _Ic2ndnomineepan;
        }
        set
        {
        _Ic2ndnomineepan = value;
        }
    }

    public string Ic2ndnomineentelno
        {
        internal get
        {
        return _Ic2ndnomineentelno;
        }
        set
        {
        _Ic2ndnomineentelno = value;
        }
    }

    public string Ic2ndnomineenemailid
        {
        internal get
        {
        return _Ic2ndnomineenemailid;
        }
        set
        {
        _Ic2ndnomineenemailid = value;
        }
    }

    public string Ic2ndnomineenmobileno
        {
        internal get
        {
        return _Ic2ndnomineenmobileno;
        }
        set
        {
        _Ic2ndnomineenmobileno = value;
        }
    }

    /// <summary>
    /// The second nominee's guardian block follows the same layout as the second nominee's address
    /// block, and the two share no state.
    /// </summary>
    public string Ic2ndguardianpincode
        {
        internal get
        {
        return _Ic2ndguardianpincode;
        }
        set
        {
        _Ic2ndguardianpincode = value;
        }
    }

    public string Ic2ndguardianaddress4
        {
        internal get
        {
        return _Ic2ndguardianaddress4;
        }
        set
        {
        _Ic2ndguardianaddress4 = value;
        }
    }

    public string Ic2ndguardianaddress3
        {
        internal get
        {
        return _Ic2ndguardianaddress3;
        }
        set
        {
        _Ic2ndguardianaddress3 = value;
        }
    }

    public string Ic2ndguardianaddress2
        {
        internal get
        {
        return _Ic2ndguardianaddress2;
        }
        set
        {
        _Ic2ndguardianaddress2 = value;
        }
    }

    public string Ic2ndguardianaddress1
        {
        internal get
        {
        return _Ic2ndguardianaddress1;
        }
        set
        {
        _Ic2ndguardianaddress1 = value;
        }
    }

    public string Ic2ndminornomineeguardianname
        {
        internal get
        {
        return _Ic2ndminornomineeguardianname;
        }
        set
        {
        _Ic2ndminornomineeguardianname = value;
        }
    }

    public string Ic2ndguardiantelno
        {
        internal get
        {
        return _Ic2ndguardiantelno;
        }
        set
        {
        _Ic2ndguardiantelno = value;
        }
    }

    public string Ic2ndguardianemailid
        {
        internal get
        {
        return _Ic2ndguardianemailid;
        }
        set
        {
        _Ic2ndguardianemailid = value;
        }
    }

    public string Ic2ndguardianmobileno
        {
        internal get
        {
        return _Ic2ndguardianmobileno;
        }
        set
        {
        _Ic2ndguardianmobileno = value;
        }
    }

    /// <summary>
    /// The minor nominee's date of birth is held as a string. It is not checked against any minor
    /// flag or date range.
    /// </summary>
    public string Icdob2ndminornominee
        {
        internal get
        {
        return _Icdob2ndminornominee;
        }
        set
        {
        _Icdob2ndminornominee = value;
        }
    }

    /// <summary>
    /// The third nominee's block repeats the second nominee's property set with the Ic3rd prefix.
    /// Values assigned to one block never appear in the other.
    /// </summary>
    public string Ic3rdnomineepincode
        {
        internal get
        {
        return _Ic3rdnomineepincode;
        }
        set
        {
        _Ic3rdnomineepincode = value;
        }
    }

    public string Ic3rdnomineeaddress4
        {
        internal get
        {
        return _Ic3rdnomineeaddress4;
        }
        set
        {
        _Ic3rdnomineeaddress4 = value;
        }
    }

    public string Ic3rdnomineeaddress3
        {
        internal get
        {
        return _Ic3rdnomineeaddress3;
        }
        set
        {
        _Ic3rdnomineeaddress3 = value;
        }
    }

    public string Ic3rdnomineeaddress2
        {
        internal get
        {
        return _Ic3rdnomineeaddress2;
        }
        set
        {
        _Ic3rdnomineeaddress2 = value;
        }
    }

    public string Ic3rdnomineeaddress1
        {
        internal get
        {
        return _Ic3rdnomineeaddress1;
        }
        set
        {
        _Ic3rdnomineeaddress1 = value;
        }
    }

    public string Ic3rdnomineename
        {
        internal get
        {
        return _Ic3rdnomineename;
        }
        set
        {
        _Ic3rdnomineename = value;
        }
    }

    public string Ic3rdnomineesharepercentage
        {
        internal get
        {
        return _Ic3rdnomineesharepercentage;
        }
        set
        {
        _Ic3rdnomineesharepercentage = value;
        }
    }

    public string Ic3rdnomineeaadhaarid
        {
        internal get
        {
        return _Ic3rdnomineeaadhaarid;
        }
        set
        {
        _Ic3rdnomineeaadhaarid = value;
        }
    }

    public string Ic3rdnomineepan
        {
        internal get
        {
        return _Ic3rdnomineepan;
        }
        set
        {
        _Ic3rdnomineepan = value;
        }
    }

    public string Ic3rdnomineentelno
        {
        internal get
        {
        return _Ic3rdnomineentelno;
        }
        set
        {
        _Ic3rdnomineentelno = value;
        }
    }

    public string Ic3rdnomineenemailid
        {
        internal get
        {
        return _Ic3rdnomineenemailid;
        }
        set
        {
        _Ic3rdnomineenemailid = value;
        }
    }

    public string Ic3rdnomineenmobileno
        {
        internal get
        {
        return _Ic3rdnomineenmobileno;
        }
        set
        {
        _Ic3rdnomineenmobileno = value;
        }
    }

    public string Ic3rdguardianpincode
        {
        internal get
        {
        return _Ic3rdguardianpincode;
        }
        set
        {
        _Ic3rdguardianpincode = value;
        }
    }

    public string Ic3rdguardianaddress4
        {
        internal get
        {
        return _Ic3rdguardianaddress4;
        }
        set
        {
        _Ic3rdguardianaddress4 = value;
        }
    }

    public string Ic3rdguardianaddress3
        {
        internal get
        {
        return _Ic3rdguardianaddress3;
        }
        set
        {
        _Ic3rdguardianaddress3 = value;
        }
    }

    public string Ic3rdguardianaddress2
        {
        internal get
        {
        return _Ic3rdguardianaddress2;
        }
        set
        {
        _Ic3rdguardianaddress2 = value;
        }
    }

    public string Ic3rdguardianaddress1
        {
        internal get
        {
        return _Ic3rdguardianaddress1;
        }
        set
        {
        _Ic3rdguardianaddress1 = value;
        }
    }

    public string Ic3rdminornomineeguardianname
        {
        internal get
        {
        return _Ic3rdminornomineeguardianname;
        }
        set
        {
        _Ic3rdminornomineeguardianname = value;
        }
    }

    public string Ic3rdguardiantelno
        {
        internal get
        {
        return _Ic3rdguardiantelno;
        }
        set
        {
        _Ic3rdguardiantelno = value;
        }
    }

    public string Ic3rdguardianemailid
        {
        internal get
        {
        return _Ic3rdguardianemailid;
        }
        set
        {
        _Ic3rdguardianemailid = value;
        }
    }

    public string Ic3rdguardianmobileno
        {
        internal get
        {
        return _Ic3rdguardianmobileno;
        }
        set
        {
        _Ic3rdguardianmobileno = value;
        }
    }

    public string Icdob3rdminornominee
        {
        internal get
        {
        return _Icdob3rdminornominee;
        }
        set
        {
        _Icdob3rdminornominee = value;
        }
    }

    /// <summary>
    /// A plain string flag. Setting it does not copy the first guardian's values into the
    /// Ic2ndguardian properties, so a reader that relies on the flag must do any copying itself.
    /// </summary>
    public string Ic2ndnomineeguardiansame1st
        {
        internal get
        {
        return _Ic2ndnomineeguardiansame1st;
        }
        set
        {
        _Ic2ndnomineeguardiansame1st = value;
        }
    }

    public string Ic3rdnomineeguardiansame1st
        {
        internal get
        {
        return _Ic3rdnomineeguardiansame1st;
        }
        set
        {
        _Ic3rdnomineeguardiansame1st = value;
        }
    }

    /// <summary>
    /// A flag string with an internal getter. Its value is not tied to Filedirectory or Filename in
    /// this class.
    /// </summary>
    public string Ispoamodify
        {
        internal get
        {
        return _Ispoamodify;
        }
        set
        {
        _Ispoamodify = value;
        }
    }

    /// <summary>
    /// Only holds text. Nothing here checks that the directory exists or adds a trailing separator
    /// before the Filename value.
    /// </summary>
    public string Filedirectory
        {
        internal get
        {
        return _Filedirectory;
        }
        set
        {
        _Filedirectory = value;
        }
    }

    public string Filename
        {
        internal get
        {
        return _Filename;
        }
        set
        {
        _Filename = value;
        }
    }

    /// <summary>
    /// Although it holds a count-like value, the type is string, so a non-numeric value is accepted
    /// and no range is enforced.
    /// </summary>
    public string innumberofcoparcenersormembers
        {
        internal get
        {
        return _innumberofcoparcenersormembers;
        }
        set
        {
        _innumberofcoparcenersormembers = value;
        }
    }

    /// <summary>
    /// A formation date stored as text, with the same lack of parsing as the other date-like
    /// members.
    /// </summary>
    public string iddateofformation
        {
        internal get
        {
        return _iddateofformation;
        }
        set
        {
        _iddateofformation = value;
        }
    }

    public string inancestralflag
        {
        internal get
        {
        return _inancestralflag;
        }
        set
        {
        _inancestralflag = value;
        }
    }

    public string icnamechangereasonofkarta
        {
        internal get
        {
        return _icnamechangereasonofkarta;
        }
        set
        {
        _icnamechangereasonofkarta = value;
        }
    }

    public string icnameofkarta
        {
        internal get
        {
        return _icnameofkarta;
        }
        set
        {
        _icnameofkarta = value;
        }
    }

    public string icfathersnameofkarta
        {
        internal get
        {
        return _icfathersnameofkarta;
        }
        set
        {
        _icfathersnameofkarta = value;
        }
    }

    public string ingenderofkarta
        {
        internal get
        {
        return _ingenderofkarta;
        }
        set
        {
        _ingenderofkarta = value;
        }
    }

    public string iddobofkarta
        {
        internal get
        {
        return _iddobofkarta;
        }
        set
        {
        _iddobofkarta = value;
        }
    }

    public string icpanofkarta
        {
        internal get
        {
        return _icpanofkarta;
        }
        set
        {
        _icpanofkarta = value;
        }
    }

    public string inaadhaarofkarta
        {
        internal get
        {
        return _inaadhaarofkarta;
        }
        set
        {
        _inaadhaarofkarta = value;
        }
    }

    public string icupiid
        {
        internal get
        {
        return _icupiid;
        }
        set
        {
        _icupiid = value;
        }
    }

    /// <summary>
    /// Each holder has a pair here: an authentication value and a reason value. The pairs for the
    /// second and third holders follow. Nothing requires a reason when authentication is absent, or
    /// clears the reason when it is present.
    /// </summary>
    public string icaadhaarauthenticatedwithuidai
        {
        internal get
        {
        return _icaadhaarauthenticatedwithuidai;
        }
        set
        {
        _icaadhaarauthenticatedwithuidai = value;
        }
    }

    public string icreasonfornonupdationofaadhaar
        {
        internal get
        {
        return _icreasonfornonupdationofaadhaar;
        }
        set
        {
        _icreasonfornonupdationofaadhaar = value;
        }
    }

    public string icshaadhaarauthwithuidai
        {
        internal get
        {
        return _icshaadhaarauthwithuidai;
        }
        set
        {
        _icshaadhaarauthwithuidai = value;
        }
    }

    public string icshreasonfornonupofaadhaar
        {
        internal get
        {
        return _icshreasonfornonupofaadhaar;
        }
        set
        {
        _icshreasonfornonupofaadhaar = value;
        }
    }

    public string icthaadhaarauthwithuidai
        {
        internal get
        {
        return _icthaadhaarauthwithuidai;
        }
        set
        {
        _icthaadhaarauthwithuidai = value;
        }
    }

    public string icthreasonfornonupofaadhaar
        {
        internal get
        {
        return _icthreasonfornonupofaadhaar;
        }
        set
        {
        _icthreasonfornonupofaadhaar = value;
        }
    }

    /// <summary>
    /// A received date held as a string. It is not compared with any other date in the instance.
    /// </summary>
    public string iddocumentreceiveddate
        {
        internal get
        {
        return _iddocumentreceiveddate;
        }
        set
        {
        _iddocumentreceiveddate = value;
        }
    }

    public string iciscoparcenermodify
        {
        internal get
        {
        return _iciscoparcenermodify;
        }
        set
        {
        _iciscoparcenermodify = value;
        }
    }

    /// <summary>
    /// A file value separate from Filedirectory and Filename. It is stored as given, with no file
    /// access.
    /// </summary>
    public string iccoparcenerfile
        {
        internal get
        {
        return _iccoparcenerfile;
        }
        set
        {
        _iccoparcenerfile = value;
        }
    }

    /// <summary>
    /// From here to the end of the class, every getter is public. These properties can be both
    /// written and read from any assembly, unlike the internal-getter members above.
    /// </summary>
    public string icgsecidtflag
        {
        get
        {
        return _icgsecidtflag;
        }
        set
        {
        _icgsecidtflag = value;
        }
    }

    /// <summary>
    /// Starts seven VID strings: one for the named person, then three holders and three nominees.
    /// Each stands alone and follows the public get and set pattern.
    /// </summary>
    public string icvidkarta
        {
        get
        {
        return _icvidkarta;
        }
        set
        {
        _icvidkarta = value;
        }
    }

    public string icvidfirstholder
        {
        get
        {
        return _icvidfirstholder;
        }
        set
        {
        _icvidfirstholder = value;
        }
    }

    public string icvidsecondholder
        {
        get
        {
        return _icvidsecondholder;
        }
        set
        {
        _icvidsecondholder = value;
        }
    }

    public string icvidthirdholder
        {
        get
        {
        return _icvidthirdholder;
        }
        set
        {
        _icvidthirdholder = value;
        }
    }

    public string icvidfirstnominee
        {
        get
        {
        return _icvidfirstnominee;
        }
        set
        {
        _icvidfirstnominee = value;
        }
    }

    public string icvidsecondnominee
        {
        get
        {
        return _icvidsecondnominee;
        }
        set
        {
        _icvidsecondnominee = value;
        }
    }

    public string icvidthirdnominee
        {
        get
        {
        return _icvidthirdnominee;
        }
        set
        {
        _icvidthirdnominee = value;
        }
    }

    /// <summary>
    /// Country and state codes come in two pairs, one per address kind. Nothing checks that a state
    /// code fits its country code, and the two pairs are independent.
    /// </summary>
    public string iclocaladdresscountrycode
        {
        get
        {
        return _iclocaladdresscountrycode;
        }
        set
        {
        _iclocaladdresscountrycode = value;
        }
    }

    public string iclocaladdressstatecode
        {
        get
        {
        return _iclocaladdressstatecode;
        }
        set
        {
        _iclocaladdressstatecode = value;
        }
    }

    public string icforcoraddresscountrycode
        {
        get
        {
        return _icforcoraddresscountrycode;
        }
        set
        {
        _icforcoraddresscountrycode = value;
        }
    }

    public string icforcoraddressstatecode
        {
        get
        {
        return _icforcoraddressstatecode;
        }
        set
        {
        _icforcoraddressstatecode = value;
        }
    }

    /// <summary>
    /// Capitalised differently from its neighbours, but it follows the same public get and set
    /// pattern with no checks.
    /// </summary>
    public string Inaicode
        {
        get
        {
        return _Inaicode;
        }
        set
        {
        _Inaicode = value;
        }
    }

    public string icdematgateway
        {
        get
        {
        return _icdematgateway;
        }
        set
        {
        _icdematgateway = value;
        }
    }

    /// <summary>
    /// The ISD code is stored apart from Clientmobile, so no code is prefixed to the number. A
    /// reader that needs a full number must join the two values.
    /// </summary>
    public string ic1stisdcodeformobileno
        {
        get
        {
        return _ic1stisdcodeformobileno;
        }
        set
        {
        _ic1stisdcodeformobileno = value;
        }
    }

    /// <summary>
    /// The PAN flags for the three holders are plain strings. None is linked to the stored PAN
    /// values, so a flag and its PAN can disagree without any error.
    /// </summary>
    public string ic1stpanflag
        {
        get
        {
        return _ic1stpanflag;
        }
        set
        {
        _ic1stpanflag = value;
        }
    }

    /// <summary>
    /// Amount and date are stored separately, so either can be set without the other, and the
    /// amount is not checked to be numeric.
    /// </summary>
    public string innetworthamount
        {
        get
        {
        return _innetworthamount;
        }
        set
        {
        _innetworthamount = value;
        }
    }

    public string idnetworthdate
        {
        get
        {
        return _idnetworthdate;
        }
        set
        {
        _idnetworthdate = value;
        }
    }

    /// <summary>
    /// An identifier kept as raw text, with no length or character check.
    /// </summary>
    public string icleino
        {
        get
        {
        return _icleino;
        }
        set
        {
        _icleino = value;
        }
    }

    public string ic2ndisdcodeformobileno
        {
        get
        {
        return _ic2ndisdcodeformobileno;
        }
        set
        {
        _ic2ndisdcodeformobileno = value;
        }
    }

    public string ic3rdisdcodeformobileno
        {
        get
        {
        return _ic3rdisdcodeformobileno;
        }
        set
        {
        _ic3rdisdcodeformobileno = value;
        }
    }

    public string ic2ndpanflag
        {
        get
        {
        return _ic2ndpanflag;
        }
        set
        {
        _ic2ndpanflag = value;
        }
    }

    public string ic3rdpanflag
        {
        get
        {
        return _ic3rdpanflag;
        }
        set
        {
        _ic3rdpanflag = value;
        }
    }

    /// <summary>
    /// An int with a public getter. An instance where this was never assigned reads 0, so a reader
    /// cannot tell "not set" from an explicit 0.
    /// </summary>
    public int inmodeofoperation
        {
        get
        {
        return _inmodeofoperation;
        }
        set
        {
        _inmodeofoperation = value;
        }
    }

    /// <summary>
    /// Same as inmodeofoperation: an int that defaults to 0, with a value that is not limited to
    /// any range here.
    /// </summary>
    public int incommunications
        {
        get
        {
        return _incommunications;
        }
        set
        {
        _incommunications = value;
        }
    }

    /// <summary>
    /// A flag stored alone. The related account flag and registration number further down can be
    /// set or left null whatever this holds.
    /// </summary>
    public string icpmsflag
        {
        get
        {
        return _icpmsflag;
        }
        set
        {
        _icpmsflag = value;
        }
    }

    /// <summary>
    /// The gender values for the three holders are independent strings, not an enum, so any text is
    /// accepted.
    /// </summary>
    public string ic1stholdergender
        {
        get
        {
        return _ic1stholdergender;
        }
        set
        {
        _ic1stholdergender = value;
        }
    }

    public string ic2ndholdergender
        {
        get
        {
        return _ic2ndholdergender;
        }
        set
        {
        _ic2ndholdergender = value;
        }
    }

    public string ic3rdholdergender
        {
        get
        {
        return _ic3rdholdergender;
        }
        set
        {
        _ic3rdholdergender = value;
        }
    }

    public string icpmsclientaccountflag
        {
        get
        {
        return _icpmsclientaccountflag;
        }
        set
        {
        _icpmsclientaccountflag = value;
        }
    }

    /// <summary>
    /// A registration number held as raw text. It is not checked against icpmsflag or
    /// icpmsclientaccountflag.
    /// </summary>
    public string icpmssebiregistrationno
        {
        get
        {
        return _icpmssebiregistrationno;
        }
        set
        {
        _icpmssebiregistrationno = value;
        }
    }

    /// <summary>
    /// The last member, and like the rest of this final block it has a public getter. The date is
    /// stored as text exactly as assigned.
    /// </summary>
    public string icdateofintimationtobo
        {
        get
        {
        return _icdateofintimationtobo;
        }
        set
        {
        _icdateofintimationtobo = value;
        }
    }

    #endregion
     }
}
