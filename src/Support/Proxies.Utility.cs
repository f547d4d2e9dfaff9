using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;

namespace Support
{
    // Proxies over ordinary calls, used by Utility/DALDARA_Connection.2.cs and
    // Utility/DALDARA_Connections.cs. Each one is the plain .NET call or member access it stands for.
    // Classes are partial so that proxies written for other files can share a class name.

    // ---- Members of DALDARA_Connection (getters and setters) ----
    internal static partial class InstanceHolder062 { internal static string Invoke(DALDARA_Connection c) { return c.Clientid; } }
    internal static partial class AccountTypeProvider { internal static string Invoke(DALDARA_Connection c) { return c.AccountType; } internal static string GetAccountType(DALDARA_Connection c) { return c.AccountType; } }
    internal static partial class InstanceHolder083 { internal static string Invoke(DALDARA_Connection c) { return c.OraUserName; } internal static string Get(DALDARA_Connection c) { return c.OraUserName; } }
    internal static partial class InstanceHolder100 { internal static string Invoke(DALDARA_Connection c) { return c.DataResult; } }
    internal static partial class StaticHolder142 { internal static void Invoke(DALDARA_Connection c, string v) { c.DataResult = v; } }
    internal static partial class SharedInstanceHolder134 { internal static void Invoke(DALDARA_Connection c, bool v) { c.IsBranchUser = v; } }
    internal static partial class StaticHolder29 { internal static bool Invoke(DALDARA_Connection c) { return c.IsBranchUser; } }
    internal static partial class InstanceHolder10 { internal static void Invoke(DALDARA_Connection c, bool v) { c.IsViewOnly = v; } }
    internal static partial class SingletonHolder40 { internal static bool Invoke(DALDARA_Connection c) { return c.IsViewOnly; } }
    internal static partial class ValueAssigner { internal static void Invoke(DALDARA_Connection c, bool v) { c.IsShowSignature = v; } }
    internal static partial class InstanceHolder0582 { internal static bool Invoke(DALDARA_Connection c) { return c.IsShowSignature; } }
    internal static partial class InstanceHolder0152 { internal static void Invoke(DALDARA_Connection c, string[] v) { c.UserBranch = v; } }
    internal static partial class SingletonHolder132 { internal static string[] Invoke(DALDARA_Connection c) { return c.UserBranch; } }
    internal static partial class InstanceHolder0282 { internal static void Invoke(DALDARA_Connection c, int v) { c.TotalBranchLicense = v; } }
    internal static partial class SharedInstanceHolder49 { internal static int Invoke(DALDARA_Connection c) { return c.TotalBranchLicense; } }
    internal static partial class InstanceHolder1092 { internal static void Invoke(DALDARA_Connection c, int v) { c.AMCRemainingDay = v; } }

    // ---- Members of UserComputerDetails ----
    internal static partial class SingletonHolder1062 { internal static string Call(UserComputerDetails u) { return u.Computername; } }
    internal static partial class StaticHolder120 { internal static string Call(UserComputerDetails u) { return u.Ipaddress; } }
    internal static partial class SharedInstanceHolder105 { internal static string Call(UserComputerDetails u) { return u.OS; } }
    internal static partial class SharedInstanceHolder82 { internal static string Call(UserComputerDetails u) { return u.OSuser; } }
    internal static partial class ProtectedInstanceHolder127 { internal static int Call(UserComputerDetails u) { return u.Is64BitOS; } }
    internal static partial class UserDetailReader { internal static string Call(UserComputerDetails u) { return u.Processor; } }

    // ---- Strings, formatting and conversion ----
    internal static partial class InstanceHolder006
    {
        /// <summary>
        /// Every method in this class makes the same call, String.Trim with no arguments. It strips
        /// leading and trailing white space as char.IsWhiteSpace defines it and keeps interior
        /// spaces, so "  AB C \t" becomes "AB C". A null argument throws NullReferenceException; it
        /// is not passed through as null.
        /// </summary>
        internal static string Apply(string s) { return s.Trim(); }
        /// <summary>
        /// Call behaves exactly as Apply does, and picking one of these names over another changes
        /// no result.
        /// </summary>
        internal static string Call(string s) { return s.Trim(); }
        internal static string Invoke(string s) { return s.Trim(); }
        internal static string Trim(string s) { return s.Trim(); }
        /// <summary>
        /// Normalize only trims. It does no Unicode normalization or case folding, so "ABC" and
        /// "abc" stay different.
        /// </summary>
        internal static string Normalize(string s) { return s.Trim(); }
        /// <summary>
        /// Encode only trims. It does no escaping or byte encoding, so characters such as '&lt;' or
        /// '&amp;' come back unchanged.
        /// </summary>
        internal static string Encode(string s) { return s.Trim(); }
        internal static string ProcessString(string s) { return s.Trim(); }
    }
    internal static partial class SingletonHolder19 { internal static string Call(string s) { return s.ToUpper(); } }
    internal static partial class SingletonHolder1302 { internal static string Invoke(string a, string b, string c, string d) { return string.Concat(a, b, c, d); } }
    internal static partial class SingletonHolder1312 { internal static string Invoke(string f, object a, object b, object c) { return string.Format(f, a, b, c); } }
    internal static partial class InstanceHolder068 { internal static string Invoke(string f, object[] args) { return string.Format(f, args); } }
    internal static partial class SingletonHolder049
    {
        /// <summary>
        /// Invoke returns true when the strings differ. String == and != compare ordinally and
        /// case-sensitively, and two nulls count as equal, so Invoke(null, "") is true and
        /// Invoke(null, null) is false.
        /// </summary>
        internal static bool Invoke(string a, string b) { return a != b; }
        /// <summary>
        /// AreEqual is the plain ordinal equality, so "abc" against "ABC" gives false.
        /// </summary>
        internal static bool AreEqual(string a, string b) { return a == b; }
        /// <summary>
        /// IsMatch does no pattern or regex matching. It gives the same result as AreEqual.
        /// </summary>
        internal static bool IsMatch(string a, string b) { return a == b; }
        /// <summary>
        /// Compare returns a bool that is true when the strings differ, the same as Invoke and
        /// IsDifferent. It gives no ordering the way string.Compare does, so a caller expecting 0
        /// for equal strings reads it backwards.
        /// </summary>
        internal static bool Compare(string a, string b) { return a != b; }
        /// <summary>
        /// IsDifferent returns the same result as Invoke and Compare.
        /// </summary>
        internal static bool IsDifferent(string a, string b) { return a != b; }
    }
    internal static partial class SingletonHolder047 { internal static int Invoke(string s) { return s.Length; } }
    internal static partial class InstanceHolder036 { internal static char Invoke(string s, int index) { return s[index]; } }
    internal static partial class InstanceHolder0102 { internal static string Invoke(ref bool b) { return b.ToString(); } }
    internal static partial class InstanceHolder0312 { internal static string Invoke(object o) { return Convert.ToString(o); } }
    internal static partial class InstanceHolder137 { internal static int Invoke(object o) { return Convert.ToInt32(o); } }
    internal static partial class StaticHolder030 { internal static int Invoke(string s) { return Convert.ToInt32(s); } }
    internal static partial class StaticHolder134 { internal static bool Invoke(string s) { return Convert.ToBoolean(s); } }
    internal static partial class InstanceHolder117 { internal static double Invoke(string s) { return Convert.ToDouble(s); } }
    internal static partial class SharedInstanceHolder147 { internal static DateTime Invoke(string s) { return Convert.ToDateTime(s); } }
    internal static partial class SharedInstanceHolder202 { internal static int Invoke(double d) { return Convert.ToInt32(d); } }
    internal static partial class StaticHolder25 { internal static string Invoke(string s) { return Global.TrimAll(s); } }
    internal static partial class StringArrayLength { internal static int GetLength(string[] a) { return a.Length; } }
    internal static partial class DBNullAs { internal static DBNull AsDBNull(object o) { return o as DBNull; } }
    internal static partial class ByteArrayCast { internal static byte[] CastToByteArray(object o) { return (byte[])o; } }
    internal static partial class EncodingProvider { internal static Encoding Invoke() { return Encoding.UTF8; } }
    internal static partial class StaticHolder07 { internal static string Call(Encoding e, byte[] bytes) { return e.GetString(bytes); } }

    // ---- Dates and time spans ----
    internal static partial class InstanceHolder080 { internal static DateTime Invoke() { return DataAccess.GetCurrentDate(); } }
    internal static partial class InstanceHolder0792 { internal static string Invoke(ref DateTime d, string format) { return d.ToString(format); } }
    internal static partial class SharedInstanceHolder52 { internal static DateTime Invoke(ref DateTime d, double days) { return d.AddDays(days); } }
    internal static partial class StaticHolder036 { internal static int Invoke(DateTime a, DateTime b) { return DateTime.Compare(a, b); } }
    internal static partial class SingletonHolder131 { internal static TimeSpan Invoke(DateTime a, DateTime b) { return a - b; } }
    internal static partial class InstanceHolder120 { internal static double Invoke(ref TimeSpan t) { return t.TotalDays; } }

    // ---- Exceptions and environment ----
    internal static partial class SharedInstanceHolder118 { internal static string Apply(Exception e) { return e.Message; } internal static string Call(Exception e) { return e.Message; } }
    internal static partial class SingletonHolder42 { internal static string Call(Exception e) { return e.StackTrace; } }
    internal static partial class SingletonHolder111 { internal static void Invoke(string s) { Console.WriteLine(s); } }

    // ---- Files, folders and streams ----
    internal static partial class StaticHolder101 { internal static string Invoke(string a, string b) { return Path.Combine(a, b); } }
    internal static partial class InstanceHolder123 { internal static string Invoke(string path) { return Path.GetFileName(path); } }
    internal static partial class SingletonHolder23 { internal static string[] Invoke(string path, string pattern) { return Directory.GetFiles(path, pattern); } }
    internal static partial class StaticHolder085 { internal static string[] Invoke(string path, string pattern) { return Directory.GetDirectories(path, pattern); } }
    internal static partial class StaticHolder061 { internal static bool Invoke(string path) { return Directory.Exists(path); } }
    internal static partial class SingletonHolder74 { internal static DirectoryInfo Invoke(string path) { return Directory.CreateDirectory(path); } }
    internal static partial class InstanceHolder041 { internal static void Invoke(string path, bool recursive) { Directory.Delete(path, recursive); } }
    internal static partial class InstanceHolder129 { internal static void Invoke(string path) { File.Delete(path); } }
    internal static partial class StaticHolder04 { internal static MemoryStream Invoke(byte[] data) { return new MemoryStream(data); } }
    internal static partial class StreamFactory { internal static StreamReader Invoke(Stream s) { return new StreamReader(s); } }
    internal static partial class StaticHolder108 { internal static string Apply(StreamReader r) { return r.ReadToEnd(); } }
    internal static partial class SingletonHolder1422 { internal static void Apply(StreamReader r) { r.Close(); } }
    internal static partial class SingletonHolder048 { internal static StreamWriter Invoke(string path) { return new StreamWriter(path); } }
    internal static partial class ProtectedInstanceHolder091 { internal static void Call(StreamWriter w, string s) { w.Write(s); } }
    internal static partial class SingletonHolder1382 { internal static void Call(StreamWriter w) { w.Close(); } }

    // ---- XML ----
    internal static partial class SingletonHolder081 { internal static XmlDocument Invoke() { return new XmlDocument { XmlResolver = null }; } }
    internal static partial class SharedInstanceHolder56 { internal static void Apply(XmlDocument d, string xml) { d.LoadXml(xml); } internal static void Call(XmlDocument d, string xml) { d.LoadXml(xml); } }
    internal static partial class InstanceHolder115 { internal static XmlNode Apply(XmlDocument d, string xpath) { return d.SelectSingleNode(xpath); } internal static XmlNode Call(XmlDocument d, string xpath) { return d.SelectSingleNode(xpath); } }
    internal static partial class SharedInstanceHolder7 { internal static string Apply(XmlNode n) { return n.InnerText; } internal static string Call(XmlNode n) { return n.InnerText; } }
    internal static partial class StaticHolder10 { internal static StringBuilder Invoke() { return new StringBuilder(); } }
    internal static partial class ProtectedInstanceHolder092 { internal static string Call(StringBuilder sb) { return sb.ToString(); } }
    internal static partial class SharedInstanceHolder106 { internal static XmlWriterSettings Invoke() { return new XmlWriterSettings(); } }
    internal static partial class SharedInstanceHolder146 { internal static XmlWriter Invoke(StringBuilder sb, XmlWriterSettings s) { return XmlWriter.Create(sb, s); } }
    internal static partial class StaticHolder017 { internal static void Call(XmlWriter w) { w.WriteStartDocument(); } }
    internal static partial class SingletonHolder60 { internal static void Call(XmlWriter w, string name) { w.WriteStartElement(name); } }
    internal static partial class SharedInstanceHolder192 { internal static void Call(XmlWriter w, string name, string value) { w.WriteElementString(name, value); } }
    internal static partial class SingletonHolder71 { internal static void Call(XmlWriter w) { w.WriteEndElement(); } }
    internal static partial class SingletonHolder13 { internal static void Call(XmlWriter w) { w.WriteEndDocument(); } }
    internal static partial class SharedInstanceHolder63 { internal static void Call(XmlWriter w) { w.Close(); } }

    // ---- Data tables and rows ----
    internal static partial class SingletonHolder029 { internal static DataRowCollection Call(DataTable t) { return t.Rows; } }
    internal static partial class ProtectedInstanceHolder052 { internal static int Call(DataRowCollection r) { return r.Count; } }
    internal static partial class RowAccessor { internal static DataRow Call(DataRowCollection r, int index) { return r[index]; } }
    internal static partial class SingletonHolder033 { internal static object Call(DataRow r, string column) { return r[column]; } }
    internal static partial class StaticHolder110 { internal static object Call(DataRow r, int column) { return r[column]; } }
    internal static partial class CreateDataView { internal static DataView Call(DataTable t) { return new DataView(t); } }
    internal static partial class ProtectedInstanceHolder033 { internal static DataTable Call(DataView v, bool distinct, string[] columns) { return v.ToTable(distinct, columns); } }
    internal static partial class StaticHolder115 { internal static void Call(DataTable t) { t.Dispose(); } }
    internal static partial class SharedInstanceHolder04 { internal static void Call(IDisposable d) { d.Dispose(); } }

    // ---- Database connection ----
    internal static partial class ConnectionFactory { internal static DbConnection Connection { get { return new OracleConnection(); } } }
    internal static partial class StaticHolder037 { internal static void Apply(DbConnection c, string connectionString) { c.ConnectionString = connectionString; } }
    internal static partial class SharedInstanceHolder120 { internal static void Apply(DbConnection c) { c.Open(); } }
    internal static partial class ProtectedInstanceHolder011 { internal static void Apply(DbConnection c) { c.Close(); } }
    internal static partial class StaticHolder102 { internal static void Apply(DbConnection c) { c.Dispose(); } }
}
