using System;
using System.Data;
using Support;

namespace sydaRio.Class.Masters
{
    // Constants and small helpers the plain master files name. A value that the name, the uses or
    // the comments show is given here; one that nothing shows stays hidden and throws.

    internal static class DALDARA_Information
    {
        /// <summary>
        /// Returns the text unchanged, so wrapping a literal in it changes nothing at run time.
        /// </summary>
        internal static string SetString(string Text) { return Text; }
    }

    internal static class DALDARA_Functions
    {
        /// <summary>
        /// string.Concat treats a null part as empty, so a null part never throws here. A null
        /// Parts array does throw.
        /// </summary>
        internal static string StringAppend(params string[] Parts) { return string.Concat(Parts); }

        // As VB's StrComp: -1, 0 or 1; Compare 1 compares as text (case ignored).
        internal static int StringStrComp(string First, string Second, int Compare)
        {
            // Math.Sign reduces string.Compare's result to -1, 0 or 1, because Compare promises
            // only a sign. Any Compare other than 1 is ordinal and case-sensitive. For example,
            // "a" against "A" gives 1 with Compare 0 and 0 with Compare 1.
            return Math.Sign(string.Compare(First, Second, Compare == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }
    }

    internal static class DALDARA_Conventions
    {
        internal const string OPERATION_SUCCESSFUL = "Operation Successful";
        internal const string OPERATION_MODE_NEW = "NEW";
        internal const string OPERATION_MODE_MODIFY = "MODIFY";
        internal const string OPERATION_MODE_DELETE = "DELETE";
    }

    internal static class GlobalCommon
    {
        internal const string SUCCESS = "Success";
        /// <summary>
        /// Only SUCCESS has a value here. Reading FAIL throws instead of returning text.
        /// </summary>
        internal static string FAIL { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static class GlobalErrorLogs
    {
        /// <summary>
        /// Reading this throws, so any path that logs under this id fails at that point.
        /// </summary>
        internal static int ZonalMasterServices { get { throw HiddenData.Missing("number", 0); } }
    }

    internal static class ErrorMessageCode
    {
        internal static string ErrorMessageCode_9_ToAppendInMessage() { throw HiddenData.Missing("string", 9); }
    }

    internal static class DatatableUtils
    {
        /// <summary>
        /// Each read builds a new, empty table, so a caller that fills it never alters what the
        /// next caller gets.
        /// </summary>
        internal static DataTable BadDataTable { get { return new DataTable(); } }
    }

    /// <summary>
    /// The coded messages ("31...^") of the error file; its text is not part of this source.
    /// </summary>
    internal sealed class ErrorFile
    {
        /// <summary>
        /// There is one shared instance. Lookup throws for every code, so any message read through
        /// it ends in an exception.
        /// </summary>
        internal static readonly ErrorFile Instance = new ErrorFile();

        internal string Lookup(string Code) { throw HiddenData.Missing("string", 31); }
    }

    internal static class avoFunctions
    {
        internal static string EncryptWord(string Word) { throw HiddenData.Missing("string", 0); }
        internal static string NullDateTimeEncryption() { throw HiddenData.Missing("string", 0); }
    }

    internal static class avoMessage
    {
        // The success parameter of a list: its status when the table holds rows, else empty.
        internal static string GetSuccessMessageParameter(DataTable Table, string Status) { return Table.Rows.Count > 0 ? Status : string.Empty; }
    }

    internal static class Variables
    {
        internal const string DQ = "\"";
        internal const string EMPTY = "";
        internal const string PROCEDURE = "PROCEDURE";
        internal const string ADD = "ADD";
        internal const string MODIFY = "MODIFY";
        internal const string DELETE = "DELETE";
        internal const string ADD_CLIENT_PROMOTERS = "ADD_CLIENT_PROMOTERS";
        internal const string ADD_REJECTION = "ADD_REJECTION";
        internal const string ADD_REMISSIER = "ADD_REMISSIER";
    }

    internal static class DALDARA_Global
    {
        // The text between the first Open tag and the Close tag after it; empty when either is missing.
        internal static string getNodeValue_FromAsciiXML(string Text, string Open, string Close)
        {
            // A null Text is read as empty and gives an empty result. A null Open or Close throws,
            // and an empty Open matches at index 0.
            int start = (Text ?? string.Empty).IndexOf(Open, StringComparison.Ordinal);
            if (start < 0) { return string.Empty; }
            // Close is searched for only after the end of Open. For example, Text "<a>x</a>" with
            // Open "<a>" and Close "</a>" gives start 3 and end 4, so the result is "x".
            start += Open.Length;
            int end = Text.IndexOf(Close, start, StringComparison.Ordinal);
            // Only the first pair counts and later pairs are ignored. An empty Close matches at
            // start and gives an empty result.
            return end < 0 ? string.Empty : Text.Substring(start, end - start);
        }
    }

    internal static class Extension
    {
        internal static string MessageLog(sydaRio.Class.Utility.DALDARA_Connection Connection, string Message, string UserName, int FirmNumber)
        {
            // For FirmNumber 7, UserName "U1" and Message "Saved", this logs "7 U1: Saved". The
            // message is returned unchanged so a caller can log and return it in one step.
            Connection.LogMessage(string.Format("{0} {1}: {2}", FirmNumber, UserName, Message));
            return Message;
        }
    }

    internal static class csCommonClass
    {
        /// <summary>
        /// Every member here without a literal value throws on read. Only csComplete and QueryEqual
        /// can be read.
        /// </summary>
        internal static string Flower1 { get { throw HiddenData.Missing("string", 1); } }
        internal static string Flower2 { get { throw HiddenData.Missing("string", 2); } }
        internal static string Flower3 { get { throw HiddenData.Missing("string", 3); } }
        internal static int ResourceId { get { throw HiddenData.Missing("number", 0); } }
        internal const string csComplete = "Complete";
        internal static string QueryParameter { get { throw HiddenData.Missing("string", 0); } }
        internal const string QueryEqual = "=";
        internal static string EnAdd { get { throw HiddenData.Missing("string", 0); } }
        internal static string EnEdit { get { throw HiddenData.Missing("string", 0); } }
        internal static string EnDelete { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static class DataSetComonMethod
    {
        // Marks the column as one a grid shows as a combo box.
        internal static void SetDataColumnToComboBoxColumn(DataTable Table, string ColumnName)
        {
            // Columns[name] is null for an absent column, so a wrong name throws
            // NullReferenceException here. Setting it again just rewrites true.
            Table.Columns[ColumnName].ExtendedProperties["ComboBoxColumn"] = true;
        }
    }

    internal static class wsGeneralFunction
    {
        // The MS SQL (OLE DB) connection a wsRs request names: its settings are not part of this source.
        internal static string CreateMsSqlOleDbForwordOnlyConnection(string TableName, ref int FirmNumber) { throw HiddenData.Missing("string", 0); }
    }
}

namespace sydaRio.Class.Utility
{
    internal static partial class Constant
    {
        /// <summary>
        /// This is the same text as GlobalCommon.SUCCESS, so a result checked against either
        /// constant matches both.
        /// </summary>
        internal const string NoErrorReceived = "Success";
        internal static string CommonMaster { get { throw HiddenData.Missing("string", 0); } }
        internal static string ResidentialStatus { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static partial class CommonConstant
    {
        /// <summary>
        /// Each function id here throws on read, so a master list that needs one fails before any
        /// query runs.
        /// </summary>
        internal static int FnAadhaarNonUpdationReasonMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetAnnualIncomeDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetBankAccountType { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetBankMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetBillingFrequency { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetBranchMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCategoryLookUp { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetClientBoid { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetClientStatus { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCommonMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCommunications { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCoparcenerMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCountryMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCustomerCategory { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCustomerOccupation { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCustomerStatus { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetCustomerSubStatus { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetDispatchDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetDocumentDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetFamilyMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetFeesMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetGroupMaster { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetISDCodeDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetModeofOperation { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetPANflagDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetPOADetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetREMISSIERDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetSMSDetails { get { throw HiddenData.Missing("number", 0); } }
        internal static int FnGetStateMaster { get { throw HiddenData.Missing("number", 0); } }
    }
}
