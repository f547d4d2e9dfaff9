using System;
using System.Data;
using System.Diagnostics;
using Support;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    // Project helpers that the report files of src/Reports call. Each does what its name and uses
    // say; constants and messages whose text nothing shows are hidden values and throw.

    #region Members of the report classes
    public sealed partial class DALDARA_IPOAllotmentDetails
    {
        /// <summary>
        /// Writes the row count of a result to the debug output.
        /// </summary>
        private void DebugPrint(DataTable objDT, string strName)
        {
            // objDT must not be null, because Rows.Count is read directly. Debug.WriteLine calls
            // are compiled only when DEBUG is defined, so release builds neither format nor print
            // this line.
            Debug.WriteLine(string.Format("{0}: {1} row(s)", strName, objDT.Rows.Count));
        }
    }

    public sealed partial class DALDARA_BillSummaryClientWise
    {
        /// <summary>
        /// Each read builds a new table with no columns, so a caller that changes one result never
        /// affects the next read.
        /// </summary>
        private DataTable blankDataTable
        {
            get { return new DataTable(); }
        }
    }

    public sealed partial class DALDARA_ChequeBookInventoryMaintenance
    {
        /// <summary>
        /// This starts as empty text rather than null, so callers can test or concatenate it
        /// without a null check.
        /// </summary>
        private string fFieldMessage = string.Empty;
        private DALDARA_Commen _aDALDARA_Commen;

        private DALDARA_Commen aDALDARA_Commen
        {
            // The instance is created on the first read and kept in the backing field. Every later
            // read returns that same object.
            get { return _aDALDARA_Commen ?? (_aDALDARA_Commen = new DALDARA_Commen()); }
        }
    }

    public sealed partial class DALDARA_ClientWiseBillSummary
    {
        /// <summary>
        /// noerror is declared first, so its value is 0. That is the enum's default, so an
        /// unassigned field of this type reads as noerror.
        /// </summary>
        private enum ClientWiseBillSummary_errorno
        {
            noerror,
            ErrorOccured
        }

        private static bool IsEmptyString(string strText)
        {
            // Only null and "" count as empty here. A whitespace-only string such as " " returns
            // false, unlike Misc.IsBlank.
            return string.IsNullOrEmpty(strText);
        }
    }

    public sealed partial class DALDARA_GeneralAccountMaster
    {
        /// <summary>
        /// The binder text for a list of values; the binders themselves are hidden.
        /// </summary>
        private string EvaluateSQLQuery_Binder(string strBinder, string strValue)
        {
            // This is plain concatenation with no separator, quoting or escaping, and a null part
            // adds nothing. For example, "AND X=" and "5" give "AND X=5".
            return strBinder + strValue;
        }

        private string EvaluateSQLQuery_BinderDynamic(string strOperand, string strName, string strValue)
        {
            // The parts are joined in the order operand, name, value. A null part adds nothing, so
            // a missing name leaves operand and value side by side.
            return strOperand + strName + strValue;
        }

        // What it does to the named column is not shown anywhere.
        private void ModifyTable(DataTable objDT, string strColumn) { throw HiddenData.Missing("method DALDARA_GeneralAccountMaster.ModifyTable", 0); }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The parameter checks of ChequeBookInventoryMaintenance: an empty text when the value is
    /// fine, else the reason, whose text nothing shows.
    /// </summary>
    internal sealed class DALDARA_Commen
    {
        internal string fCheckStringParameter(string strName, string strValue)
        {
            if (string.IsNullOrWhiteSpace(strValue)) throw HiddenData.Missing("message DALDARA_Commen.fCheckStringParameter", 0);
            // Any value with at least one non-whitespace character gets the empty text, which
            // callers treat as passing the check.
            return string.Empty;
        }
    }

    internal static class Class_CatchBlock
    {
        internal static string SQLParameters { get { throw HiddenData.Missing("constant Class_CatchBlock.SQLParameters", 0); } }
    }

    internal static class StringConversion
    {
        internal const int NumberZero = 0;
        internal const int DQuote = 34;
        internal const int NumberFour = 4;
    }

    /// <summary>
    /// The message catalogue of BillSummaryBranchWise and SettlementWiseHolding; its texts
    /// nothing shows.
    /// </summary>
    internal static class MessageConstants
    {
        /// <summary>
        /// Each constant's value is its own name, so the value can be used directly as a lookup
        /// key.
        /// </summary>
        internal const string MSG0005 = "MSG0005";
        internal const string MSG0011 = "MSG0011";
        internal const string MSG0015 = "MSG0015";
    }

    internal static class setAppMessage
    {
        internal static string ConstMessageText(string strCode)
        {
            throw HiddenData.Missing("message " + strCode, 0);
        }
    }

    internal static class ExceptionConstants
    {
        internal static string PRMERROR { get { throw HiddenData.Missing("constant ExceptionConstants.PRMERROR", 0); } }
    }

    internal static class Utils
    {
        internal static string ValidateDate(ref DateTime dtDate, string strFormat)
        {
            // dtDate is taken by ref but never changed. The text uses the current culture. A null
            // or empty format gives the general "G" pattern, and an invalid format throws
            // FormatException.
            return dtDate.ToString(strFormat);
        }
    }

    internal static class ExportToExcelTemplates
    {
        /// <summary>
        /// The value is the report class name written out as text, so renaming the class leaves
        /// this string unchanged.
        /// </summary>
        internal const string eDALDARA_BillSummaryClientWise = "DALDARA_BillSummaryClientWise";
    }

    internal static class GlobalVariables
    {
        internal enum enumTypeOfErrors
        {
            /// <summary>
            /// This is the only member, so its value is 0, the enum's default.
            /// </summary>
            ET_INFORMATION_MESSAGE
        }
    }

    internal static class Misc
    {
        internal static bool IsEmpty(object objValue)
        {
            // null counts as empty, and so does DBNull.Value, because Convert.ToString turns it
            // into "". Whitespace does not count, so " " returns false here while
            // StringHelper.CheckNull returns true for it.
            return objValue == null || Convert.ToString(objValue).Length == 0;
        }

        internal static bool IsBlank(string strText)
        {
            // null, "" and any whitespace-only text count as blank. This is the same rule as
            // DALDARA_Check.IsBlank, so the two should change together.
            return string.IsNullOrWhiteSpace(strText);
        }

        internal static string getString(string strText)
        {
            // The argument comes back unchanged. null stays null and is not turned into "".
            return strText;
        }

        internal static string getMessageForFooter() { throw HiddenData.Missing("message Misc.getMessageForFooter", 0); }
    }

    internal static class DALDARA_Check
    {
        internal static bool IsBlank(string strText)
        {
            // This is the same rule as Misc.IsBlank: null, "" and whitespace-only text all return
            // true.
            return string.IsNullOrWhiteSpace(strText);
        }
    }

    internal static class DALDARA_StringManipulation
    {
        internal static bool IsStringNullorEmpty(string strText)
        {
            // Only null and "" return true, so "  " is not treated as empty here.
            return string.IsNullOrEmpty(strText);
        }
    }

    internal static class DALDARA_Conversion
    {
        internal static string Int32ToString(ref int intValue)
        {
            // intValue is taken by ref but never changed. The text uses the current culture's
            // negative sign, so -5 can print differently under another culture, while 42 is always
            // "42".
            return intValue.ToString();
        }
    }

    internal static class DALDARA_IntegerConstants
    {
        internal const int DALDARA_0 = 0;
    }

    internal static class StringHelper
    {
        internal static bool CheckNull(object objValue)
        {
            // Trim removes leading and trailing whitespace before the length test, so null,
            // DBNull.Value, "" and "   " all count as null here. A single non-space character does
            // not.
            return objValue == null || Convert.ToString(objValue).Trim().Length == 0;
        }

        internal static string StringConcatenation(params object[] arrValues)
        {
            // Null elements add nothing, so ("A", 1, null, "B") gives "A1B". Passing a null array
            // itself makes string.Concat throw ArgumentNullException.
            return string.Concat(arrValues);
        }

        internal static string DateDisplay(object objDate, string strFormat)
        {
            // A null objDate becomes DateTime.MinValue, which "dd/MM/yyyy" shows as 01/01/0001.
            // DBNull.Value throws InvalidCastException. Text is parsed with the current culture,
            // and unreadable text throws FormatException.
            return Convert.ToDateTime(objDate).ToString(strFormat);
        }
    }

    internal static class SetSingleAmpersandSign
    {
        /// <summary>
        /// One "&amp;name=value" pair of a parameter list.
        /// </summary>
        internal static string SetAmpersandSign(string strName, object objValue)
        {
            // Neither part is escaped, so callers must pass names and values without & or =. A
            // null value gives an empty value, so ("id", null) gives "&id=" and ("id", 5) gives
            // "&id=5".
            return "&" + strName + "=" + Convert.ToString(objValue);
        }
    }

    internal static partial class msComman
    {
        // The shared from-date of the voucher series list, set by the caller.
        internal static object mdt_VSFromDate;
        internal static string cs_SUCCESS_STRING { get { throw HiddenData.Missing("constant msComman.cs_SUCCESS_STRING", 0); } }
        internal static string cs_ENCRYPT_SUCCESS_STRING { get { throw HiddenData.Missing("constant msComman.cs_ENCRYPT_SUCCESS_STRING", 0); } }
        internal static int CLASS_METHOD_RETURN_MESSAGE { get { throw HiddenData.Missing("constant msComman.CLASS_METHOD_RETURN_MESSAGE", 0); } }
    }

    internal static class EnDALDARA_BinderOperands
    {
        internal static string EQUALS { get { throw HiddenData.Missing("constant EnDALDARA_BinderOperands.EQUALS", 0); } }
    }

    internal static class EnDALDARA_Type
    {
        internal static int INFORMATION { get { throw HiddenData.Missing("constant EnDALDARA_Type.INFORMATION", 0); } }
    }

    internal static class DALDARA_Columns
    {
        internal static class DALDARA_COLUMNS_EMPTY
        {
            internal static string BENAME { get { throw HiddenData.Missing("constant DALDARA_Columns.DALDARA_COLUMNS_EMPTY.BENAME", 0); } }
        }
    }


    internal static partial class Constants
    {
        internal static string ACCOUNT_NAME { get { throw HiddenData.Missing("constant Constants.ACCOUNT_NAME", 0); } }
        internal static string ACSEG5 { get { throw HiddenData.Missing("constant Constants.ACSEG5", 0); } }
        internal static string AUTO_REVERSAL { get { throw HiddenData.Missing("constant Constants.AUTO_REVERSAL", 0); } }
        internal static string BTCH_NO { get { throw HiddenData.Missing("constant Constants.BTCH_NO", 0); } }
        internal static string CASH_FLOW_CODE { get { throw HiddenData.Missing("constant Constants.CASH_FLOW_CODE", 0); } }
        internal static string CHQ_DET { get { throw HiddenData.Missing("constant Constants.CHQ_DET", 0); } }
        internal static string COST_CENTRE { get { throw HiddenData.Missing("constant Constants.COST_CENTRE", 0); } }
        internal static string CO_CNT { get { throw HiddenData.Missing("constant Constants.CO_CNT", 0); } }
        internal static string CREDIT_AMOUNT { get { throw HiddenData.Missing("constant Constants.CREDIT_AMOUNT", 0); } }
        internal static string CombinedText_Replace_JournalRegister { get { throw HiddenData.Missing("constant Constants.CombinedText_Replace_JournalRegister", 0); } }
        internal static string CombinedText_Replace_JournalVoucher { get { throw HiddenData.Missing("constant Constants.CombinedText_Replace_JournalVoucher", 0); } }
        internal static string CombinedText_Search { get { throw HiddenData.Missing("constant Constants.CombinedText_Search", 0); } }
        internal static string DALDARA_Transaction_ACSEG5 { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_ACSEG5", 0); } }
        internal static string DALDARA_Transaction_FLEX_TOP { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_FLEX_TOP", 0); } }
        internal static string DALDARA_Transaction_REF_NO_2 { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_REF_NO_2", 0); } }
        internal static string DALDARA_Transaction_SHORT_NARRATION { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_SHORT_NARRATION", 0); } }
        internal static string DALDARA_Transaction_TRAN_DATE { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_TRAN_DATE", 0); } }
        internal static string DALDARA_Transaction_TRAN_MASTER_NO { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_TRAN_MASTER_NO", 0); } }
        internal static string DALDARA_Transaction_TRAN_TYPE { get { throw HiddenData.Missing("constant Constants.DALDARA_Transaction_TRAN_TYPE", 0); } }
        internal static string DEBIT_AMOUNT { get { throw HiddenData.Missing("constant Constants.DEBIT_AMOUNT", 0); } }
        internal static int ERROR_CODE { get { throw HiddenData.Missing("constant Constants.ERROR_CODE", 0); } }
        internal static string Foreign_Currency { get { throw HiddenData.Missing("constant Constants.Foreign_Currency", 0); } }
        internal static string HOST { get { throw HiddenData.Missing("constant Constants.HOST", 0); } }
        internal static string PARA_xxx { get { throw HiddenData.Missing("constant Constants.PARA_xxx", 0); } }
        internal static string PRODUCT { get { throw HiddenData.Missing("constant Constants.PRODUCT", 0); } }
        internal static string SHORT_NARRATION { get { throw HiddenData.Missing("constant Constants.SHORT_NARRATION", 0); } }
        internal static string TABLE_JournalRegister { get { throw HiddenData.Missing("constant Constants.TABLE_JournalRegister", 0); } }
        internal static string TABLE_JournalVoucher { get { throw HiddenData.Missing("constant Constants.TABLE_JournalVoucher", 0); } }
        internal static string TRANSACTION_DATE { get { throw HiddenData.Missing("constant Constants.TRANSACTION_DATE", 0); } }
        internal static string TRAN_VOUCHER_NO { get { throw HiddenData.Missing("constant Constants.TRAN_VOUCHER_NO", 0); } }
        internal static string VARIOUS_ACOUNT { get { throw HiddenData.Missing("constant Constants.VARIOUS_ACOUNT", 0); } }
        internal static string VOUCHER_NO { get { throw HiddenData.Missing("constant Constants.VOUCHER_NO", 0); } }
        internal static string WHERE_COMBINED_TEXT { get { throw HiddenData.Missing("constant Constants.WHERE_COMBINED_TEXT", 0); } }
        internal static string WHERE_Date_BETWEEN_DATE { get { throw HiddenData.Missing("constant Constants.WHERE_Date_BETWEEN_DATE", 0); } }
        internal static string WHERE_FINANCIAL_YEAR_2 { get { throw HiddenData.Missing("constant Constants.WHERE_FINANCIAL_YEAR_2", 0); } }
        internal static string WHERE_FIRM_NUMBER { get { throw HiddenData.Missing("constant Constants.WHERE_FIRM_NUMBER", 0); } }
        internal static string WHERE_Financial_Year { get { throw HiddenData.Missing("constant Constants.WHERE_Financial_Year", 0); } }
    }

    internal static partial class LCT
    {
        /// <summary>
        /// Exactly one space is appended, so "AND" becomes "AND ". A null argument gives " ".
        /// </summary>
        internal static string DALDARA_AppendText(string strText) { return strText + " "; }
        internal static string SQL_AND_POA_INS_DATE_FROM { get { throw HiddenData.Missing("constant LCT.SQL_AND_POA_INS_DATE_FROM", 0); } }
        internal static string SQL_AND_POA_INS_DATE_TO { get { throw HiddenData.Missing("constant LCT.SQL_AND_POA_INS_DATE_TO", 0); } }
        internal static string SQL_AND_POA_INS_FIRED_FROM_IN { get { throw HiddenData.Missing("constant LCT.SQL_AND_POA_INS_FIRED_FROM_IN", 0); } }
        internal static string SQL_AND_POA_INS_NO_FROM { get { throw HiddenData.Missing("constant LCT.SQL_AND_POA_INS_NO_FROM", 0); } }
        internal static string SQL_AND_POA_INS_NO_TO { get { throw HiddenData.Missing("constant LCT.SQL_AND_POA_INS_NO_TO", 0); } }
        internal static string SQL_LIST_SEPARATOR { get { throw HiddenData.Missing("constant LCT.SQL_LIST_SEPARATOR", 0); } }
        internal static string SQL_POA_DEPO_DPID { get { throw HiddenData.Missing("constant LCT.SQL_POA_DEPO_DPID", 0); } }
        internal static string SQL_POA_INS_ACCEPT_REVOKE { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_ACCEPT_REVOKE", 0); } }
        internal static string SQL_POA_INS_CDSL_GEN { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_CDSL_GEN", 0); } }
        internal static string SQL_POA_INS_DATE { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_DATE", 0); } }
        internal static string SQL_POA_INS_DESPATCH_DETAILS { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_DESPATCH_DETAILS", 0); } }
        internal static string SQL_POA_INS_FILE_DETAILS { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_FILE_DETAILS", 0); } }
        internal static string SQL_POA_INS_FIRM { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_FIRM", 0); } }
        internal static string SQL_POA_INS_FROM { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_FROM", 0); } }
        internal static string SQL_POA_INS_HOLDER1 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_HOLDER1", 0); } }
        internal static string SQL_POA_INS_HOLDER2 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_HOLDER2", 0); } }
        internal static string SQL_POA_INS_HOLDER3 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_HOLDER3", 0); } }
        internal static string SQL_POA_INS_IMAGE { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_IMAGE", 0); } }
        internal static string SQL_POA_INS_JOIN_1 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_JOIN_1", 0); } }
        internal static string SQL_POA_INS_JOIN_2 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_JOIN_2", 0); } }
        internal static string SQL_POA_INS_JOIN_3 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_JOIN_3", 0); } }
        internal static string SQL_POA_INS_JOIN_4 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_JOIN_4", 0); } }
        internal static string SQL_POA_INS_JOIN_5 { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_JOIN_5", 0); } }
        internal static string SQL_POA_INS_NO { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_NO", 0); } }
        internal static string SQL_POA_INS_NO_VALUE { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_NO_VALUE", 0); } }
        internal static string SQL_POA_INS_PDF_REQUIRED { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_PDF_REQUIRED", 0); } }
        internal static string SQL_POA_INS_POA_NO { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_POA_NO", 0); } }
        internal static string SQL_POA_INS_POA_NO_DT { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_POA_NO_DT", 0); } }
        internal static string SQL_POA_INS_PROCESS_DT { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_PROCESS_DT", 0); } }
        internal static string SQL_POA_INS_REGN { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_REGN", 0); } }
        internal static string SQL_POA_INS_SIGN_BY { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_SIGN_BY", 0); } }
        internal static string SQL_POA_INS_STATUS { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_STATUS", 0); } }
        internal static string SQL_POA_INS_VALUE { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_VALUE", 0); } }
        internal static string SQL_POA_INS_WEB_APP { get { throw HiddenData.Missing("constant LCT.SQL_POA_INS_WEB_APP", 0); } }
        internal static string SQL_SELECT { get { throw HiddenData.Missing("constant LCT.SQL_SELECT", 0); } }
        internal static string STR_FUNCTION { get { throw HiddenData.Missing("constant LCT.STR_FUNCTION", 0); } }
        internal static string STR_LIST_SEPARATOR { get { throw HiddenData.Missing("constant LCT.STR_LIST_SEPARATOR", 0); } }
        internal static string STR_OK { get { throw HiddenData.Missing("constant LCT.STR_OK", 0); } }
        internal static string STR_POA_INSTRUCTIONS_LIST { get { throw HiddenData.Missing("constant LCT.STR_POA_INSTRUCTIONS_LIST", 0); } }
        internal static string SYS_OPERATION_FAILED_WITH_STRING_VALUE_ { get { throw HiddenData.Missing("constant LCT.SYS_OPERATION_FAILED_WITH_STRING_VALUE_", 0); } }
    }

    internal static partial class DALDARA_AvailabilityCheck
    {
        internal static string DALDARA_ac03061d9998a2a787f04de43fc242e70e { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac03061d9998a2a787f04de43fc242e70e", 0); } }
        internal static string DALDARA_ac0510e6117097db12f033ec7d0b55908e { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac0510e6117097db12f033ec7d0b55908e", 0); } }
        internal static string DALDARA_ac078cb846b66da7e7437100ee95c15207 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac078cb846b66da7e7437100ee95c15207", 0); } }
        internal static string DALDARA_ac16b30965b4ad777a42a00fb7395c568f { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac16b30965b4ad777a42a00fb7395c568f", 0); } }
        internal static string DALDARA_ac2014798810a431ded6d4436556daa60c { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac2014798810a431ded6d4436556daa60c", 0); } }
        internal static string DALDARA_ac28c9afe9e17e04d761fdeca885b1b228 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac28c9afe9e17e04d761fdeca885b1b228", 0); } }
        internal static string DALDARA_ac304960326d3fbe370428d32c149e8160 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160", 0); } }
        internal static string DALDARA_ac31de66493a0c1c07533ee92f06d78956 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac31de66493a0c1c07533ee92f06d78956", 0); } }
        internal static string DALDARA_ac3e1da43731f09be6de30259365ed6187 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac3e1da43731f09be6de30259365ed6187", 0); } }
        internal static string DALDARA_ac3e7ca8c03be93989e65183933b161c93 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac3e7ca8c03be93989e65183933b161c93", 0); } }
        internal static string DALDARA_ac3efe1127b2c568996ae573f89073e4d5 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac3efe1127b2c568996ae573f89073e4d5", 0); } }
        internal static string DALDARA_ac4108bc4028c195146113ce54f50be703 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac4108bc4028c195146113ce54f50be703", 0); } }
        internal static string DALDARA_ac44ee33fec1e29ec6f7f45203f68e54ef { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac44ee33fec1e29ec6f7f45203f68e54ef", 0); } }
        internal static string DALDARA_ac5687ec7d45a4e542c7c28dd4eae9fb40 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac5687ec7d45a4e542c7c28dd4eae9fb40", 0); } }
        internal static string DALDARA_ac58ab3c0454615efe62664b9b7b9b42ed { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac58ab3c0454615efe62664b9b7b9b42ed", 0); } }
        internal static string DALDARA_ac617f5dff0c877ad40fc877b2c4cc88bf { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac617f5dff0c877ad40fc877b2c4cc88bf", 0); } }
        internal static string DALDARA_ac63b8c41eb617cbf50915b58f929ad0ee { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac63b8c41eb617cbf50915b58f929ad0ee", 0); } }
        internal static string DALDARA_ac65e95eaafb4c83d67b440e324a7589b5 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac65e95eaafb4c83d67b440e324a7589b5", 0); } }
        internal static string DALDARA_ac6c54d64232737cf75b29b9b9940ec7d0 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac6c54d64232737cf75b29b9b9940ec7d0", 0); } }
        internal static string DALDARA_ac7cb6ab8b04a26cd17e92bb00c077ec99 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac7cb6ab8b04a26cd17e92bb00c077ec99", 0); } }
        internal static string DALDARA_ac7ec4acfdaaaac3218cca3694c5c23063 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac7ec4acfdaaaac3218cca3694c5c23063", 0); } }
        internal static string DALDARA_ac841985ac7370e23182974883f9de4ff1 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac841985ac7370e23182974883f9de4ff1", 0); } }
        internal static string DALDARA_ac84ea66b0c0ac25f2f91229d540c967df { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac84ea66b0c0ac25f2f91229d540c967df", 0); } }
        internal static string DALDARA_ac8c7fa73b0a9860e1ac24eb9f0f804291 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac8c7fa73b0a9860e1ac24eb9f0f804291", 0); } }
        internal static string DALDARA_ac97ec34da8a3fd671eed732f8293f7994 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_ac97ec34da8a3fd671eed732f8293f7994", 0); } }
        internal static string DALDARA_aca653af6b1100dc74b0047d185b0dfba3 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_aca653af6b1100dc74b0047d185b0dfba3", 0); } }
        internal static string DALDARA_aca9b871c5f3360eb74f8ae384189bb225 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_aca9b871c5f3360eb74f8ae384189bb225", 0); } }
        internal static string DALDARA_acafb70daa9707a7552d87fd706ffccfe6 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acafb70daa9707a7552d87fd706ffccfe6", 0); } }
        internal static string DALDARA_acb9f7063c60984326a0ff54b40170ac29 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acb9f7063c60984326a0ff54b40170ac29", 0); } }
        internal static string DALDARA_accd7f35e8888c7d75297e9a5cb7828930 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_accd7f35e8888c7d75297e9a5cb7828930", 0); } }
        internal static string DALDARA_accec145ec42fc4016c730995752090848 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_accec145ec42fc4016c730995752090848", 0); } }
        internal static string DALDARA_acd0509b9aba4fd597ed5b3fd0f5bafef9 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acd0509b9aba4fd597ed5b3fd0f5bafef9", 0); } }
        internal static string DALDARA_acd634a1860f317163fd5436479e2bdc7d { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acd634a1860f317163fd5436479e2bdc7d", 0); } }
        internal static string DALDARA_acd7bd08abfb7c858bc8c9f3d7c0405628 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acd7bd08abfb7c858bc8c9f3d7c0405628", 0); } }
        internal static string DALDARA_acda37052e50ef94287dec1734a798f090 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acda37052e50ef94287dec1734a798f090", 0); } }
        internal static string DALDARA_acdec21125c814b772ac46405592d15704 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acdec21125c814b772ac46405592d15704", 0); } }
        internal static string DALDARA_acea1d86d38ef3fb7dd30d62aa7bbba49b { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acea1d86d38ef3fb7dd30d62aa7bbba49b", 0); } }
        internal static string DALDARA_acfcbd080c3cc5c50ecb686404af61212d { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acfcbd080c3cc5c50ecb686404af61212d", 0); } }
        internal static string DALDARA_acfe2b084e4e4c2908a3c6f93e682d9d47 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acfe2b084e4e4c2908a3c6f93e682d9d47", 0); } }
        internal static string DALDARA_acfe41105e950a5849160e89c850debb54 { get { throw HiddenData.Missing("constant DALDARA_AvailabilityCheck.DALDARA_acfe41105e950a5849160e89c850debb54", 0); } }
    }

    internal static partial class msComman_sp_VoucherSeriesMaster
    {
        internal static string cs_ERROR_MESSAGE_PROCEDURE { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_ERROR_MESSAGE_PROCEDURE", 0); } }
        internal static string cs_FinancialYear { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_FinancialYear", 0); } }
        internal static string cs_FromVSCode { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_FromVSCode", 0); } }
        internal static string cs_FromVSName { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_FromVSName", 0); } }
        internal static string cs_TableName { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_TableName", 0); } }
        internal static string cs_ToVSCode { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_ToVSCode", 0); } }
        internal static string cs_ToVSName { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_ToVSName", 0); } }
        internal static string cs_UDSVSCode { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_UDSVSCode", 0); } }
        internal static string cs_VSClassIfSet { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSClassIfSet", 0); } }
        internal static string cs_VSClassType { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSClassType", 0); } }
        internal static string cs_VSCode { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSCode", 0); } }
        internal static string cs_VSFirmNo { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSFirmNo", 0); } }
        internal static string cs_VSFromDate { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSFromDate", 0); } }
        internal static string cs_VSFromDateFormat { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSFromDateFormat", 0); } }
        internal static string cs_VSListID { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSListID", 0); } }
        internal static string cs_VSName { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSName", 0); } }
        internal static string cs_VSNumberGroupingStyle { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSNumberGroupingStyle", 0); } }
        internal static string cs_VSSrtuccLevel { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSSrtuccLevel", 0); } }
        internal static string cs_VSUSDUDSVSCode { get { throw HiddenData.Missing("constant msComman_sp_VoucherSeriesMaster.cs_VSUSDUDSVSCode", 0); } }
    }

    internal static partial class EnDALDARA_Queries
    {
        internal static string DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER { get { throw HiddenData.Missing("constant EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER", 0); } }
        internal static string DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_BEGIN { get { throw HiddenData.Missing("constant EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_BEGIN", 0); } }
        internal static string DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_CLOSECURSOR { get { throw HiddenData.Missing("constant EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_CLOSECURSOR", 0); } }
        internal static string DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_OPENCURSOR { get { throw HiddenData.Missing("constant EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_OPENCURSOR", 0); } }
        internal static string DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_PARAMETERS { get { throw HiddenData.Missing("constant EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_PARAMETERS", 0); } }
    }

    internal static partial class EnDALDARA_Queries_Install
    {
        internal static string DALDARA_PKG_REPORTS_INSTALLER_1 { get { throw HiddenData.Missing("constant EnDALDARA_Queries_Install.DALDARA_PKG_REPORTS_INSTALLER_1", 0); } }
        internal static string DALDARA_PKG_REPORTS_INSTALLER_2 { get { throw HiddenData.Missing("constant EnDALDARA_Queries_Install.DALDARA_PKG_REPORTS_INSTALLER_2", 0); } }
    }

    internal static partial class EnDALDARA_Binders
    {
        internal static string ACCOUNTNUMBER { get { throw HiddenData.Missing("constant EnDALDARA_Binders.ACCOUNTNUMBER", 0); } }
        internal static string FIRMNUMBER { get { throw HiddenData.Missing("constant EnDALDARA_Binders.FIRMNUMBER", 0); } }
        internal static string SEPARATOR { get { throw HiddenData.Missing("constant EnDALDARA_Binders.SEPARATOR", 0); } }
        internal static string SEPARATOR_QUOTED { get { throw HiddenData.Missing("constant EnDALDARA_Binders.SEPARATOR_QUOTED", 0); } }
    }

    internal static partial class EnDALDARA_Messages
    {
        internal static string EC_SUCCESS { get { throw HiddenData.Missing("constant EnDALDARA_Messages.EC_SUCCESS", 0); } }
    }

    internal static partial class EnDALDARA_Errors
    {
        internal static string FETCHING_REPORT { get { throw HiddenData.Missing("constant EnDALDARA_Errors.FETCHING_REPORT", 0); } }
    }

    internal static partial class ERR
    {
        internal static int AINT_CONNTACT_SYSTEM_ADMIN { get { throw HiddenData.Missing("constant ERR.AINT_CONNTACT_SYSTEM_ADMIN", 0); } }
        internal static string ASTR_REASONS_CANNOT_FOLLOW_OPERATION { get { throw HiddenData.Missing("constant ERR.ASTR_REASONS_CANNOT_FOLLOW_OPERATION", 0); } }
        /// <summary>
        /// This is a compile-time constant of a single space, so it is available where the other
        /// members of ERR throw.
        /// </summary>
        internal const string ASTR_SPACE = " ";
    }

    internal static partial class DALDARA_DatabaseConstants
    {
        internal static string DALDARA_EN_SUCCESS { get { throw HiddenData.Missing("constant DALDARA_DatabaseConstants.DALDARA_EN_SUCCESS", 0); } }
    }

    internal static partial class DALDARA_ConnectionGlobal
    {
        internal static string HelperGlobalContactSupport { get { throw HiddenData.Missing("constant DALDARA_ConnectionGlobal.HelperGlobalContactSupport", 0); } }
    }

    #endregion
}
