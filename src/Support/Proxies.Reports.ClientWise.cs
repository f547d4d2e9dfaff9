using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using sydaRio.Class.Reports;
using sydaRio.Class.Utility;

namespace Support
{
    // Reports, client-wise: the ordinary calls behind the proxy names these files use.

    #region credentials, gate, shared connection
    internal static partial class InstanceHolder053
    {
        /// <summary>
        /// Get and Invoke both return the connection's user name unchanged.
        /// </summary>
        internal static string Get(DALDARA_Connection Owner) { return Owner.OraUserName; }
        internal static string Invoke(DALDARA_Connection Owner) { return Owner.OraUserName; }
    }
    internal static partial class CredentialProvider
    {
        /// <summary>
        /// This hands the connection's password through as is. It is passed on to the child reports
        /// with the user name and data string.
        /// </summary>
        internal static string Get(DALDARA_Connection Owner) { return Owner.OraPassword; }
        internal static string Invoke(DALDARA_Connection Owner) { return Owner.OraPassword; }
    }
    internal static partial class InstanceHolder0082
    {
        /// <summary>
        /// This data string is the third credential the child-report calls take, after the user
        /// name and password.
        /// </summary>
        internal static string Get(DALDARA_Connection Owner) { return Owner.OraDataString; }
        internal static string Invoke(DALDARA_Connection Owner) { return Owner.OraDataString; }
    }
    // A child report runs on its parent's connection.
    internal static partial class InstanceHolder093 { internal static DALDARA_DbConnection InvokeStub(DALDARA_Connection Owner) { return Owner.DBConnection; } }
    internal static partial class InstanceHolder020 { internal static void InvokeStubVirtual(DALDARA_Connection Child, DALDARA_DbConnection Connection) { Child.DBConnection = Connection; } }
    internal static partial class SharedInstanceHolder04 { internal static void Release(DALDARA_Connection Child) { Child.Dispose(); } }
    #endregion

    #region child reports
    internal static partial class SingletonHolder105 { internal static DALDARA_ClientWiseLedger CreateLedger() { return new DALDARA_ClientWiseLedger(); } }
    internal static partial class SingletonHolder112 { internal static DALDARA_ClientWiseTransaction CreateTransaction() { return new DALDARA_ClientWiseTransaction(); } }
    internal static partial class LedgerQueryProxy
    {
        /// <summary>
        /// Every argument is passed by position in the order ClientWiseLedger declares them. Most
        /// are strings or bools, so swapping two of them still compiles and silently queries the
        /// wrong range. SortOrder is long here but int for the transaction report.
        /// </summary>
        internal static DataSet Fetch(DALDARA_ClientWiseLedger Ledger, string UserName, string Password, string DataString, DateTime FromLedgerDate, DateTime ToLedgerDate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, int FirmNumber, long SortOrder, string FinancialYear, string FiredFrom, bool IsScreen, string ScreenClientcode, bool sTemp, bool IsPrintSysAccounts)
        { return Ledger.ClientWiseLedger(UserName, Password, DataString, FromLedgerDate, ToLedgerDate, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClientId, FromClientName, ToClientName, FromClientCode, ToClientCode, FirmNumber, SortOrder, FinancialYear, FiredFrom, IsScreen, ScreenClientcode, sTemp, IsPrintSysAccounts); }
    }
    internal static partial class ProtectedInstanceHolder096
    {
        /// <summary>
        /// Arguments are positional, as with the ledger. ErrorMessage is passed by ref, so any text
        /// the report sets is returned to the caller's variable after the call.
        /// </summary>
        internal static DataSet Fetch(DALDARA_ClientWiseTransaction Transaction, string UserName, string Password, string DataString, DateTime FromTransactionDate, DateTime ToTransactionDate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, int FirmNumber, int SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool UnBilledClient, bool AllHolding, bool SELVOTECFormat, bool OmitTransaction, string ReportOption, string IsinCode, bool IsIncludeClosedAccount, bool IsBounce, DateTime BounceDateFrom, DateTime BounceDateTo, ref string ErrorMessage)
        { return Transaction.ClientWiseTransaction(UserName, Password, DataString, FromTransactionDate, ToTransactionDate, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClientId, FromClientName, ToClientName, FromClientCode, ToClientCode, FirmNumber, SortOrder, FinancialYear, FiredFrom, IsLedgerBalance, UnBilledClient, AllHolding, SELVOTECFormat, OmitTransaction, ReportOption, IsinCode, IsIncludeClosedAccount, IsBounce, BounceDateFrom, BounceDateTo, ref ErrorMessage); }
        /// <summary>
        /// Invoke only forwards to Fetch, so the two names always behave the same. A change to the
        /// forwarded list belongs in Fetch alone.
        /// </summary>
        internal static DataSet Invoke(DALDARA_ClientWiseTransaction Transaction, string UserName, string Password, string DataString, DateTime FromTransactionDate, DateTime ToTransactionDate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, int FirmNumber, int SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool UnBilledClient, bool AllHolding, bool SELVOTECFormat, bool OmitTransaction, string ReportOption, string IsinCode, bool IsIncludeClosedAccount, bool IsBounce, DateTime BounceDateFrom, DateTime BounceDateTo, ref string ErrorMessage)
        { return Fetch(Transaction, UserName, Password, DataString, FromTransactionDate, ToTransactionDate, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClientId, FromClientName, ToClientName, FromClientCode, ToClientCode, FirmNumber, SortOrder, FinancialYear, FiredFrom, IsLedgerBalance, UnBilledClient, AllHolding, SELVOTECFormat, OmitTransaction, ReportOption, IsinCode, IsIncludeClosedAccount, IsBounce, BounceDateFrom, BounceDateTo, ref ErrorMessage); }
    }
    internal static partial class SingletonHolder103
    {
        /// <summary>
        /// Positional forwarding to ClientWiseHolding, 28 arguments. HoldingDate comes before
        /// ClosingDate, and IsClosingDate follows them both. Both dates are DateTime, so swapping
        /// them still compiles.
        /// </summary>
        internal static DataSet Invoke(DALDARA_ClientWiseHolding Holding, string UserName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingDate, bool IsClosingDate, bool EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, int FirmNumber, long SortOrder, string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool NoHolding, string ReportOption, bool sTemp, bool IsIncludeClosedAccount, bool IsBounce, DateTime BounceDateFrom, DateTime BounceDateTo)
        { return Holding.ClientWiseHolding(UserName, Password, DataString, HoldingDate, ClosingDate, IsClosingDate, EntireClient, BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClientId, FromClientName, ToClientName, FromClientCode, ToClientCode, FirmNumber, SortOrder, FinancialYear, FiredFrom, IsLedgerBalance, NoHolding, ReportOption, sTemp, IsIncludeClosedAccount, IsBounce, BounceDateFrom, BounceDateTo); }
    }
    #endregion

    #region text
    internal static partial class SharedInstanceHolder90 { internal static string Append(string Text, string Value) { return Text + Value; } }
    internal static partial class SingletonHolder1312
    {
        /// <summary>
        /// string.Format throws FormatException when a placeholder index reaches past Values. For
        /// example, "{0}-{1}" with one value fails, while "{0}-{1}" with "A" and 5 gives "A-5". A
        /// null Format throws ArgumentNullException.
        /// </summary>
        internal static string Compose(string Format, params object[] Values) { return string.Format(Format, Values); }
        /// <summary>
        /// Identical to Compose; the same placeholder rules apply.
        /// </summary>
        internal static string Format(string Format, params object[] Values) { return string.Format(Format, Values); }
        /// <summary>
        /// Identical to Compose; the same placeholder rules apply.
        /// </summary>
        internal static string FormatMessage(string Format, params object[] Values) { return string.Format(Format, Values); }
    }
    internal static partial class StaticHolder094 { internal static string Remainder(string Text, int Start) { return Text.Substring(Start); } }
    internal static partial class SharedInstanceHolder162
    {
        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "abc" does not match "ABC". Two nulls
        /// are equal, but null against an empty string is false.
        /// </summary>
        internal static bool IsEqual(string Left, string Right) { return string.Equals(Left, Right); }
        /// <summary>
        /// Same rule as IsEqual.
        /// </summary>
        internal static bool Invoke(string Left, string Right) { return string.Equals(Left, Right); }
        /// <summary>
        /// Same rule as IsEqual.
        /// </summary>
        internal static bool Matches(string Left, string Right) { return string.Equals(Left, Right); }
    }
    internal static partial class SharedInstanceHolder86 { internal static DateTime ToDate(object Value) { return Convert.ToDateTime(Value); } }
    internal static partial class ProtectedInstanceHolder092 { internal static string Convert(object Value) { return System.Convert.ToString(Value); } }
    #endregion

    #region time and logging
    internal static partial class SingletonHolder109
    {
        /// <summary>
        /// This reads local wall-clock time on every call. Two calls used as a start and end time
        /// can differ, and can jump when the clock changes.
        /// </summary>
        internal static DateTime GetValue() { return DateTime.Now; }
        /// <summary>
        /// Same as GetValue: local time, read afresh on every call.
        /// </summary>
        internal static DateTime Now() { return DateTime.Now; }
        internal static DateTime Value() { return DateTime.Now; }
    }
    internal static partial class InstanceHolder080
    {
        /// <summary>
        /// Same as the holder above: local time, read afresh on every call.
        /// </summary>
        internal static DateTime GetValue() { return DateTime.Now; }
        internal static DateTime Now() { return DateTime.Now; }
        internal static DateTime Value() { return DateTime.Now; }
    }
    // The method that asks: the caller of the proxy.
    internal static partial class InstanceHolder002
    {
        /// <summary>
        /// NoInlining keeps this proxy as a frame of its own, so StackFrame(1) is the method that
        /// called it. If the proxy were inlined, frame 1 would be that caller's own caller, and the
        /// wrong method name would be logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static MethodBase Current() { return new StackFrame(1).GetMethod(); }
        /// <summary>
        /// Same as Current: marked NoInlining for the same reason, so frame 1 is the method that
        /// called this proxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static MethodBase GetCurrent() { return new StackFrame(1).GetMethod(); }
        /// <summary>
        /// Same as Current: marked NoInlining for the same reason, so frame 1 is the method that
        /// called this proxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static MethodBase Value() { return new StackFrame(1).GetMethod(); }
    }
    internal static partial class InstanceHolder077
    {
        /// <summary>
        /// Only the bare method name is returned, without its type or parameters. Overloads, and
        /// same-named methods in different classes, therefore log identically.
        /// </summary>
        internal static string GetName(MethodBase Method) { return Method.Name; }
        internal static string Convert(MethodBase Method) { return Method.Name; }
    }
    internal static partial class InstanceHolder1112
    {
        /// <summary>
        /// The header comes first and the text second. All four names forward the same two strings
        /// in the same order, so any of them writes the same entry.
        /// </summary>
        internal static void Log(string Header, string Text) { ErrorLogger.Log(Header, Text); }
        internal static void Show(string Header, string Text) { ErrorLogger.Log(Header, Text); }
        internal static void Write(string Header, string Text) { ErrorLogger.Log(Header, Text); }
        internal static void WriteEntry(string Header, string Text) { ErrorLogger.Log(Header, Text); }
    }
    internal static partial class SingletonHolder057
    {
        /// <summary>
        /// With FileInfo true the frames carry file and line data read from debug symbols. With
        /// false, or with no symbols, every line number later comes back as 0.
        /// </summary>
        internal static StackTrace Capture(Exception Error, bool FileInfo) { return new StackTrace(Error, FileInfo); }
        internal static StackTrace Create(Exception Error, bool FileInfo) { return new StackTrace(Error, FileInfo); }
        internal static StackTrace CreateStackTrace(Exception Error, bool FileInfo) { return new StackTrace(Error, FileInfo); }
    }
    internal static partial class SingletonHolder61
    {
        /// <summary>
        /// An exception that was created but never thrown has no frames, so the count is 0. Loops
        /// over frames must then do nothing.
        /// </summary>
        internal static int Count(StackTrace Trace) { return Trace.FrameCount; }
        internal static int CountFrames(StackTrace Trace) { return Trace.FrameCount; }
        internal static int FrameCount(StackTrace Trace) { return Trace.FrameCount; }
        internal static int GetFrameCount(StackTrace Trace) { return Trace.FrameCount; }
    }
    internal static partial class ProtectedInstanceHolder062
    {
        /// <summary>
        /// Valid indexes run from 0 to count - 1, and frame 0 is the innermost one, where the
        /// exception was thrown. An index outside that range gives null rather than throwing.
        /// </summary>
        internal static StackFrame FrameAt(StackTrace Trace, int Index) { return Trace.GetFrame(Index); }
        internal static StackFrame GetFrame(StackTrace Trace, int Index) { return Trace.GetFrame(Index); }
    }
    internal static partial class SharedInstanceHolder07
    {
        /// <summary>
        /// This returns 0 when the line is unknown, either because the trace was built without file
        /// info or because symbols are absent. A logged line of 0 means "unknown", not a real line.
        /// </summary>
        internal static int GetLineNumber(StackFrame Frame) { return Frame.GetFileLineNumber(); }
        internal static int LineOf(StackFrame Frame) { return Frame.GetFileLineNumber(); }
    }
    #endregion

    #region tables
    internal static partial class DataSetHolder { internal static DataSet DataSet { get { return new DataSet(); } } }
    internal static partial class SingletonHolder130 { internal static DataTable CopyTable(DataTable Table) { return Table.Copy(); } }
    internal static partial class StaticHolder115
    {
        /// <summary>
        /// After this the table must not be used again by the caller. Disposing one that another
        /// holder still reads leaves that holder with a disposed object.
        /// </summary>
        internal static void Discard(DataTable Table) { Table.Dispose(); }
        internal static void Invoke(DataTable Table) { Table.Dispose(); }
    }
    internal static partial class StaticHolder123
    {
        /// <summary>
        /// The collection is live: tables added to or removed from the set later show up through
        /// it.
        /// </summary>
        internal static DataTableCollection Invoke(DataSet Set) { return Set.Tables; }
    }
    internal static partial class SharedInstanceHolder139
    {
        /// <summary>
        /// A name with no matching table yields null rather than an exception. Check the result
        /// before reading its rows.
        /// </summary>
        internal static DataTable GetItem(DataTableCollection Tables, string Name) { return Tables[Name]; }
        internal static DataTable Invoke(DataTableCollection Tables, string Name) { return Tables[Name]; }
    }
    internal static partial class SingletonHolder029
    {
        /// <summary>
        /// The collection is live, so the rows added after this call are counted too.
        /// </summary>
        internal static DataRowCollection GetRows(DataTable Table) { return Table.Rows; }
        internal static DataRowCollection Invoke(DataTable Table) { return Table.Rows; }
    }
    internal static partial class ProtectedInstanceHolder052
    {
        /// <summary>
        /// An empty table gives 0, and a loop from 0 to count - 1 then runs no times.
        /// </summary>
        internal static int GetCount(DataRowCollection Rows) { return Rows.Count; }
    }
    internal static partial class RowAccessor
    {
        /// <summary>
        /// The index must lie between 0 and count - 1; anything else throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static DataRow GetRow(DataRowCollection Rows, int Index) { return Rows[Index]; }
        internal static DataRow Invoke(DataRowCollection Rows, int Index) { return Rows[Index]; }
    }
    internal static partial class SingletonHolder033
    {
        /// <summary>
        /// A column name the table lacks throws ArgumentException. A database null comes back as
        /// DBNull.Value, not null, so test for that before converting.
        /// </summary>
        internal static object GetField(DataRow Row, string Column) { return Row[Column]; }
        /// <summary>
        /// Same lookup as GetField, with the same rules.
        /// </summary>
        internal static object GetItem(DataRow Row, string Column) { return Row[Column]; }
        /// <summary>
        /// Same lookup as GetField, with the same rules.
        /// </summary>
        internal static object GetValue(DataRow Row, string Column) { return Row[Column]; }
    }
    internal static partial class StaticHolder082 { internal static void SetValue(DataRow Row, string Column, object Value) { Row[Column] = Value; } }
    internal static partial class SingletonHolder67 { internal static DataRow CreateRow(DataTable Table) { return Table.NewRow(); } }
    internal static partial class SingletonHolder98 { internal static int CountRows(IEnumerable<DataRow> Rows) { return Rows.Count(); } }
    internal static partial class ColumnsAccessor { internal static DataColumnCollection GetColumns(DataTable Table) { return Table.Columns; } }
    internal static partial class ColumnCollection { internal static DataColumn GetColumn(DataColumnCollection Columns, string Name) { return Columns[Name]; } }
    internal static partial class SharedInstanceHolder22 { internal static void Assign(DataColumn Column, string Name) { Column.ColumnName = Name; } }
    internal static partial class InstanceHolder085 { internal static void Assign(DataColumn Column, string Caption) { Column.Caption = Caption; } }
    internal static partial class SingletonHolder116 { internal static DataColumn Create(string Name, Type DataType, string Expression) { return new DataColumn(Name, DataType, Expression); } }
    internal static partial class InstanceHolder103 { internal static Type FromHandle(RuntimeTypeHandle Handle) { return Type.GetTypeFromHandle(Handle); } }
    internal static partial class DoubleTypeHandle { internal static RuntimeTypeHandle GetTypeHandle() { return typeof(double).TypeHandle; } }
    internal static partial class ProtectedInstanceHolder029 { internal static void Add(DataColumnCollection Columns, DataColumn Column) { Columns.Add(Column); } }
    internal static partial class InstanceHolder1082 { internal static DALDARA_ClientGobalBill.ColumnSelectors Create() { return new DALDARA_ClientGobalBill.ColumnSelectors(); } }
    #endregion
}

namespace sydaRio.Properties
{
    // The product's resource strings: hidden, every member throws.
    internal static partial class Resources
    {
        /// <summary>
        /// GetString never returns, whatever name it is given.
        /// </summary>
        internal static class ResourceManager
        {
            /// <summary>
            /// The thrown text carries the name that was asked for. For example, "ST_PARM3" gives
            /// "resource ST_PARM3".
            /// </summary>
            internal static string GetString(string strName) { throw Support.HiddenData.Missing("resource " + strName, 0); }
        }

        /// <summary>
        /// The Messages members throw in the same way, with "Messages." before the name in their
        /// text.
        /// </summary>
        internal static class Messages
        {
            internal static string Error_In_Running_Report { get { throw Support.HiddenData.Missing("resource Messages.Error_In_Running_Report", 0); } }
            internal static string Code_Location { get { throw Support.HiddenData.Missing("resource Messages.Code_Location", 0); } }
        }
        /// <summary>
        /// Each property passes its own name, so whichever resource was read is identifiable from
        /// the exception.
        /// </summary>
        internal static string ST_ANCH_UNION_PARM110 { get { throw Support.HiddenData.Missing("resource ST_ANCH_UNION_PARM110", 0); } }
        internal static string ST_CLIENT_PARM1 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM1", 0); } }
        internal static string ST_CLIENT_PARM1369 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM1369", 0); } }
        internal static string ST_CLIENT_PARM2 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM2", 0); } }
        internal static string ST_CLIENT_PARM3 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM3", 0); } }
        internal static string ST_CLIENT_PARM361 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM361", 0); } }
        internal static string ST_CLIENT_PARM37 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM37", 0); } }
        internal static string ST_CLIENT_PARM4 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM4", 0); } }
        internal static string ST_CLIENT_PARM45 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM45", 0); } }
        internal static string ST_CLIENT_PARM5 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM5", 0); } }
        internal static string ST_CLIENT_PARM6 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM6", 0); } }
        internal static string ST_CLIENT_PARM7 { get { throw Support.HiddenData.Missing("resource ST_CLIENT_PARM7", 0); } }
        internal static string ST_COLUMN_ADVICE_SIGN { get { throw Support.HiddenData.Missing("resource ST_COLUMN_ADVICE_SIGN", 0); } }
        internal static string ST_COLUMN_TRADEMISC_BUYBROKREBMH { get { throw Support.HiddenData.Missing("resource ST_COLUMN_TRADEMISC_BUYBROKREBMH", 0); } }
        internal static string ST_COMP_WITH_FROM_DATE { get { throw Support.HiddenData.Missing("resource ST_COMP_WITH_FROM_DATE", 0); } }
        internal static string ST_CONST_CLIENT_PARM1 { get { throw Support.HiddenData.Missing("resource ST_CONST_CLIENT_PARM1", 0); } }
        internal static string ST_CONST_CLIENT_PARM2 { get { throw Support.HiddenData.Missing("resource ST_CONST_CLIENT_PARM2", 0); } }
        internal static string ST_CONST_CLIENT_PARM3 { get { throw Support.HiddenData.Missing("resource ST_CONST_CLIENT_PARM3", 0); } }
        internal static string ST_CONST_CLIENT_PARM4 { get { throw Support.HiddenData.Missing("resource ST_CONST_CLIENT_PARM4", 0); } }
        internal static string ST_CONST_LBL_ZERO { get { throw Support.HiddenData.Missing("resource ST_CONST_LBL_ZERO", 0); } }
        internal static string ST_CONST_TB_PARM1158 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM1158", 0); } }
        internal static string ST_CONST_TB_PARM1159 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM1159", 0); } }
        internal static string ST_CONST_TB_PARM1160 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM1160", 0); } }
        internal static string ST_CONST_TB_PARM1161 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM1161", 0); } }
        internal static string ST_CONST_TB_PARM12223 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM12223", 0); } }
        internal static string ST_CONST_TB_PARM1235 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM1235", 0); } }
        internal static string ST_CONST_TB_PARM16 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM16", 0); } }
        internal static string ST_CONST_TB_PARM18 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM18", 0); } }
        internal static string ST_CONST_TB_PARM2 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM2", 0); } }
        internal static string ST_CONST_TB_PARM22 { get { throw Support.HiddenData.Missing("resource ST_CONST_TB_PARM22", 0); } }
        internal static string ST_CONST_USERCONT_PARM11 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM11", 0); } }
        internal static string ST_CONST_USERCONT_PARM12 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM12", 0); } }
        internal static string ST_CONST_USERCONT_PARM13 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM13", 0); } }
        internal static string ST_CONST_USERCONT_PARM14 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM14", 0); } }
        internal static string ST_CONST_USERCONT_PARM21 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM21", 0); } }
        internal static string ST_CONST_USERCONT_PARM48 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM48", 0); } }
        internal static string ST_CONST_USERCONT_PARM6 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM6", 0); } }
        internal static string ST_CONST_USERCONT_PARM66 { get { throw Support.HiddenData.Missing("resource ST_CONST_USERCONT_PARM66", 0); } }
        internal static string ST_ERRORLOG_FOR_CLASS_PATH { get { throw Support.HiddenData.Missing("resource ST_ERRORLOG_FOR_CLASS_PATH", 0); } }
        internal static string ST_MASTER_COLUMN_DESC { get { throw Support.HiddenData.Missing("resource ST_MASTER_COLUMN_DESC", 0); } }
        internal static string ST_MASTER_COLUMN_FIRMGROUPID { get { throw Support.HiddenData.Missing("resource ST_MASTER_COLUMN_FIRMGROUPID", 0); } }
        internal static string ST_OPR_ADV_P_02 { get { throw Support.HiddenData.Missing("resource ST_OPR_ADV_P_02", 0); } }
        internal static string ST_OPR_ADV_P_03 { get { throw Support.HiddenData.Missing("resource ST_OPR_ADV_P_03", 0); } }
        internal static string ST_OPR_ADV_P_12 { get { throw Support.HiddenData.Missing("resource ST_OPR_ADV_P_12", 0); } }
        internal static string ST_OPR_ADV_P_34 { get { throw Support.HiddenData.Missing("resource ST_OPR_ADV_P_34", 0); } }
        internal static string ST_OPR_ADV_P_44 { get { throw Support.HiddenData.Missing("resource ST_OPR_ADV_P_44", 0); } }
        internal static string ST_PARM11 { get { throw Support.HiddenData.Missing("resource ST_PARM11", 0); } }
        internal static string ST_PARM1369 { get { throw Support.HiddenData.Missing("resource ST_PARM1369", 0); } }
        internal static string ST_PARM160 { get { throw Support.HiddenData.Missing("resource ST_PARM160", 0); } }
        internal static string ST_PARM161 { get { throw Support.HiddenData.Missing("resource ST_PARM161", 0); } }
        internal static string ST_PARM162 { get { throw Support.HiddenData.Missing("resource ST_PARM162", 0); } }
        internal static string ST_PARM163 { get { throw Support.HiddenData.Missing("resource ST_PARM163", 0); } }
        internal static string ST_PARM164 { get { throw Support.HiddenData.Missing("resource ST_PARM164", 0); } }
        internal static string ST_PARM165 { get { throw Support.HiddenData.Missing("resource ST_PARM165", 0); } }
        internal static string ST_PARM166 { get { throw Support.HiddenData.Missing("resource ST_PARM166", 0); } }
        internal static string ST_PARM3 { get { throw Support.HiddenData.Missing("resource ST_PARM3", 0); } }
        internal static string ST_PARM34 { get { throw Support.HiddenData.Missing("resource ST_PARM34", 0); } }
        internal static string ST_PARM353 { get { throw Support.HiddenData.Missing("resource ST_PARM353", 0); } }
        internal static string ST_PARM354 { get { throw Support.HiddenData.Missing("resource ST_PARM354", 0); } }
        internal static string ST_PARM355 { get { throw Support.HiddenData.Missing("resource ST_PARM355", 0); } }
        internal static string ST_PARM356 { get { throw Support.HiddenData.Missing("resource ST_PARM356", 0); } }
        internal static string ST_PARM357 { get { throw Support.HiddenData.Missing("resource ST_PARM357", 0); } }
        internal static string ST_PARM358 { get { throw Support.HiddenData.Missing("resource ST_PARM358", 0); } }
        internal static string ST_PARM359 { get { throw Support.HiddenData.Missing("resource ST_PARM359", 0); } }
        internal static string ST_PARM360 { get { throw Support.HiddenData.Missing("resource ST_PARM360", 0); } }
        internal static string ST_PARM361 { get { throw Support.HiddenData.Missing("resource ST_PARM361", 0); } }
        internal static string ST_PARM362 { get { throw Support.HiddenData.Missing("resource ST_PARM362", 0); } }
        internal static string ST_PARM363 { get { throw Support.HiddenData.Missing("resource ST_PARM363", 0); } }
        internal static string ST_PARM364 { get { throw Support.HiddenData.Missing("resource ST_PARM364", 0); } }
        internal static string ST_PARM8 { get { throw Support.HiddenData.Missing("resource ST_PARM8", 0); } }
        internal static string ST_SB_PARM1135 { get { throw Support.HiddenData.Missing("resource ST_SB_PARM1135", 0); } }
        internal static string ST_STRING_OPER_ADV { get { throw Support.HiddenData.Missing("resource ST_STRING_OPER_ADV", 0); } }
        internal static string ST_STRING_OPR_ADVANCED { get { throw Support.HiddenData.Missing("resource ST_STRING_OPR_ADVANCED", 0); } }
        internal static string ST_TB_CONST_FROM_DATE { get { throw Support.HiddenData.Missing("resource ST_TB_CONST_FROM_DATE", 0); } }
        internal static string ST_TB_CONST_INCLUDE_TO_DATE { get { throw Support.HiddenData.Missing("resource ST_TB_CONST_INCLUDE_TO_DATE", 0); } }
        internal static string ST_TB_CONST_ORDER_BY { get { throw Support.HiddenData.Missing("resource ST_TB_CONST_ORDER_BY", 0); } }
        internal static string ST_TB_CONST_UNION { get { throw Support.HiddenData.Missing("resource ST_TB_CONST_UNION", 0); } }
        internal static string ST_USER_PARM2132 { get { throw Support.HiddenData.Missing("resource ST_USER_PARM2132", 0); } }
        internal static string ST_USER_PARM48 { get { throw Support.HiddenData.Missing("resource ST_USER_PARM48", 0); } }
        internal static string ST_USER_PARM481 { get { throw Support.HiddenData.Missing("resource ST_USER_PARM481", 0); } }
        internal static string ST_USER_PARM4871 { get { throw Support.HiddenData.Missing("resource ST_USER_PARM4871", 0); } }
        internal static string ST_UTILITY_BET_CM { get { throw Support.HiddenData.Missing("resource ST_UTILITY_BET_CM", 0); } }
        internal static string ST_UTILITY_DIS_FIX_SHARE { get { throw Support.HiddenData.Missing("resource ST_UTILITY_DIS_FIX_SHARE", 0); } }
        internal static string ST_UTILITY_FP_VALIDATE_CONDN { get { throw Support.HiddenData.Missing("resource ST_UTILITY_FP_VALIDATE_CONDN", 0); } }
        internal static string ST_UTILITY_FP_VALIDATE_DDL_LAST { get { throw Support.HiddenData.Missing("resource ST_UTILITY_FP_VALIDATE_DDL_LAST", 0); } }
        internal static string ST_UTILITY_FP_VALIDATE_SDDL { get { throw Support.HiddenData.Missing("resource ST_UTILITY_FP_VALIDATE_SDDL", 0); } }
        internal static string ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT { get { throw Support.HiddenData.Missing("resource ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT", 0); } }
        internal static string ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT_WHERE_CLAUSE { get { throw Support.HiddenData.Missing("resource ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT_WHERE_CLAUSE", 0); } }
        internal static string ST_UTILITY_SELECT_DUMP_NEW { get { throw Support.HiddenData.Missing("resource ST_UTILITY_SELECT_DUMP_NEW", 0); } }
    }
}
