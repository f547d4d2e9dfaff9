using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace sydaRio.Class.Utility
{
    /// <summary>
    /// SQL text helpers of DALDARA_DPPerformance.
    /// </summary>
    internal static class Assistant
    {
        // Appends the condition text as it is.
        internal static string Append(string Text, string Condition) { return Text + Condition; }

        internal static string ConstructErrorMsg(string ClassName, string ErrorMessage, int LineNumber)
        {
            return string.Format("{0} (line {2}): {1}", ClassName, ErrorMessage, LineNumber);
        }

        // The line of the caller.
        internal static int GetLineNumber() { return new StackFrame(1, true).GetFileLineNumber(); }

        internal static void AddColumnToDataTable(DataTable Table, string ColumnName)
        {
            if (!Table.Columns.Contains(ColumnName)) { Table.Columns.Add(ColumnName); }
        }
    }

    /// <summary>
    /// A value as SQL literal text: dates as TO_DATE, anything else as a quoted string.
    /// </summary>
    internal static class ObjectSQLString
    {
        internal static string GetString(object Value)
        {
            if (Value is DateTime) { return string.Format(CultureInfo.InvariantCulture, "TO_DATE('{0:yyyy-MM-dd HH:mm:ss}','YYYY-MM-DD HH24:MI:SS')", Value); }
            return "'" + Convert.ToString(Value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }

    internal static class DALDARA_DONOTCOPY
    {
        internal static readonly string EmptyString = string.Empty;
    }

    internal static class SqlStringUtility
    {
        internal static string AddQuote(string Value) { return "'" + Value.Replace("'", "''") + "'"; }
    }
}

namespace sydaRio.Class.Reports.MIS
{
    internal static class StringOperation
    {
        internal static bool IsBlankString(string Text) { return string.IsNullOrWhiteSpace(Text); }
        internal static string FormatString(string Text, params object[] Values) { return string.Concat(new object[] { Text }.Concat(Values)); }
    }

    internal static class CommonData
    {
        internal const string ErrorOccurred = "Error occurred";
        internal const string SuccessStatus = "Success";
        // Nothing shows the name these reports give their table.
        internal static string TableName { get { throw Support.HiddenData.Missing("constant", 0); } }
    }

    internal static class ModuleNumber
    {
        // Nothing shows the number of the MIS module.
        internal static int MIS { get { throw Support.HiddenData.Missing("constant", 0); } }
    }

    /// <summary>
    /// Helpers of DALDARA_HighValueTransactions.
    /// </summary>
    internal static class Utilities
    {
        internal static bool CNullCheckStr(string Text) { return string.IsNullOrEmpty(Text); }
        internal static string CSrtingReplace(string Text, string OldValue, string NewValue) { return Text.Replace(OldValue, NewValue); }
        // The file name of the running library.
        internal static string CPathNameWithExtention() { return System.IO.Path.GetFileName(typeof(Utilities).Assembly.Location); }
    }

    /// <summary>
    /// Condition text of DALDARA_OverDueRegister: the value as a SQL literal, after an "=" when
    /// the text does not end with a comparison of its own (an operator, BETWEEN or AND).
    /// </summary>
    internal static class SQLString
    {
        internal static string AppendCondition(string Text, object Value)
        {
            string literal = Utility.ObjectSQLString.GetString(Value);
            string end = Text.TrimEnd().ToUpperInvariant();
            bool compares = end.EndsWith("=") || end.EndsWith("<") || end.EndsWith(">") || end.EndsWith(" BETWEEN") || end.EndsWith(" AND");
            return Text + (compares ? " " : " = ") + literal;
        }
    }

    internal static class DALDARA_Constants
    {
        internal const string strErrorMsg_NoRecords = "No records found";
        internal const int DALDARA_Position05 = 5;
        internal const int DALDARA_Number01 = 1;
        internal const int DALDARA_Number04 = 4;
        internal const string strLine = "Line ";
    }

    internal static class ErrorHandler
    {
        internal const string Get_Single_Quote = "'";
        internal const string Yes = "Yes";
        // A message text looked up by its code; the texts are not in this source.
        internal static string Get_String_Format(string Code) { throw Support.HiddenData.Missing("message", 0); }
    }

    internal static class DALDARA_DateTimeFunctions
    {
        // The first day of the month Months - 1 months before Date's month (1 is Date's own month).
        internal static DateTime Get_FirstDateOfMonth(ref DateTime Date, int Months)
        {
            return new DateTime(Date.Year, Date.Month, 1).AddMonths(1 - Months);
        }
    }

    internal static class StringExtensions
    {
        // Doubles single quotes so the text stays inside its SQL literal.
        internal static string PreventDB(this string Text) { return Text == null ? null : Text.Replace("'", "''"); }
    }

    internal static class Information
    {
        // The layout of this message is not shown anywhere in this source.
        internal static string CustomErrMsg(string SystemMessage, string ErrorMessage, string Title) { throw Support.HiddenData.Missing("message", 0); }
    }

    internal static class PublicMethod
    {
        internal static string DataBaseErrorStr() { throw Support.HiddenData.Missing("message", 0); }
    }

    public sealed partial class DALDARA_DigitalInstructionsImportDetails
    {
        private const string c_s_daldara_admin = "daldara_admin";
        private const string c_s_PKGDIGINST = "PKGDIGINST";
    }

    public sealed partial class DALDARA_DormantAccountsReports
    {
        private const string c_s_daldara_admin = "daldara_admin";
        private const string c_s_PKG_REPORT = "PKG_REPORT";
    }

    public sealed partial class DALDARA_ImportedInstructionsDetails
    {
        private const string REFCURSOR_SUCCESS = "Success";
        private const string REFCURSOR_SQL_PROCEDURE_ERROR = "RefCursor SQL procedure error";
        private const string C_DATATABLE_DPM_IMPORTED_INSTRUCTION = "DPM_IMPORTED_INSTRUCTION";
        private const int C_INT_CONST_19028 = 19028;

        private static bool Query_Validator_RefCursor(string Result, string SuccessMarker) { return Result != null && Result.StartsWith(SuccessMarker, StringComparison.OrdinalIgnoreCase); }
        private static string Error_Returned_By_SQLPROCEDURE(string Title, string Result, string Trace) { return string.Format("{0}: {1}{2}{3}", Title, Result, Environment.NewLine, Trace); }
        private static string stackTrace() { return new StackTrace(1, true).ToString(); }
    }

    public sealed partial class DALDARA_ScripWiseHoldingPattern
    {
        private const string strEventName = "ScripWiseHoldingPattern";
    }

    public sealed partial class DALDARA_DematAgeingAnalysis
    {
        // The DP id of the firm: nothing in this source holds it.
        private string GetFirmID() { throw Support.HiddenData.Missing("constant", 0); }
        private static string GetDebugInfo() { return Environment.NewLine + new StackTrace(1, true).ToString(); }
    }

    public sealed partial class DALDARA_TransactionBreakup
    {
        private static string GetSystemErrorMessage(string ErrorMessage) { return ErrorMessage; }
    }
}

namespace sydaRio.Class.Reports.Main
{
    internal static class FormatControl
    {
        // Account type code of a CM/RBO account: its value is not in this source.
        internal static string GetCMRBOId { get { throw Support.HiddenData.Missing("constant", 0); } }
    }

    internal static class FlagDataIGenericFilter
    {
        // Status flags: their values are not in this source.
        internal static string Commit { get { throw Support.HiddenData.Missing("constant", 0); } }
        internal static string TransactionValidateStatusN { get { throw Support.HiddenData.Missing("constant", 0); } }
    }
}
