using Support;

namespace sydaRio.Class.Imports
{
    /// <summary>
    /// Names, markers and formats that DALDARA_ImportTransactions reads. Values that nothing in this
    /// source shows (the LD settings queries and their columns, the source-file date positions,
    /// the LD segment keys, the output field delimiter and the generic result columns) are not
    /// part of it.
    /// </summary>
    internal static class DALDARA_Constants
    {
        #region Import options
        /// <summary>
        /// Some options are prefixes of others: "ImportTransactions" is a prefix of
        /// "ImportTransactions_IsEPN" and "ImportTransactions_IsEPNExcess". Options must therefore
        /// be matched whole, never with StartsWith.
        /// </summary>
        internal const string const_ImportDBTransactions = "ImportDBTransactions";
        internal const string const_ImportFPTransactions = "ImportFPTransactions";
        internal const string const_ImportBSETransactions = "ImportBSETransactions";
        internal const string const_ImportBSEDBTransactions = "ImportBSEDBTransactions";
        internal const string const_ImportMDTransactions = "ImportMDTransactions";
        internal const string const_ImportBORTransactionClientOid = "ImportBORTransactionClientOid";
        internal const string const_ImportTransactions_IsEPN = "ImportTransactions_IsEPN";
        internal const string const_ImportTransactions_IsEPNExcess = "ImportTransactions_IsEPNExcess";
        /// <summary>
        /// This has the same text as const_ImportTransactionsProc, but the two are separate
        /// constants. Changing one leaves the other as it is.
        /// </summary>
        internal const string const_ImportTransactions = "ImportTransactions";
        internal const string const_ImportMFolio = "ImportMFolio";
        internal const string const_ImportBORTransaction = "ImportBORTransaction";
        internal const string const_ImportMultipleTrans_IsEPN = "ImportMultipleTrans_IsEPN";
        internal const string cst_Normal = "Normal";
        internal const string cst_Standardization = "Standardization";
        /// <summary>
        /// GetInfrastructureDTResult names its empty table after the text it is given, so passing
        /// this gives a table named "Failure".
        /// </summary>
        internal const string cst_failure = "Failure";
        /// <summary>
        /// These are single upper-case letters, so an == comparison with "y" or "n" does not match.
        /// </summary>
        internal const string const_Yes = "Y";
        internal const string const_No = "N";
        #endregion

        #region Procedures and their reply
        internal const string const_ImportSegmentTransactionsProc = "ImportSegmentTransactions";
        internal const string const_ImportFolioTransactionsProc = "ImportFolioTransactions";
        internal const string const_ImportTransactionsProc = "ImportTransactions";
        internal const string const_ImportDateParameter = "p_ImportDate";
        /// <summary>
        /// This is a property, not a const, so it is not copied into callers at compile time. It
        /// reads CurrentDateProvider.Today on every access.
        /// </summary>
        internal static string const_CurrentDate { get { return CurrentDateProvider.Today; } }
        // The executors start a good reply with "Success".
        internal const int const_StatusLength = 7;
        internal const string const_Successful = "Success";
        #endregion

        #region Output file
        // The output is the file DownloadFile fetches: the option followed by "Walking".
        internal const string const_OutputFilePathFormat = "{0}{1}Walking";
        internal static char const_FileDelimiter { get { throw HiddenData.Missing("number", 0); } }
        internal const string const_InstTran = "InstTran";
        internal const string const_DpInsTran = "DpInsTran";
        internal const string const_ClientInsTran = "ClientInsTran";
        internal const string const_Delivery = "Delivery";
        internal const string const_DpClientObsolete = "DpClientObsolete";
        internal const string const_ExportToBrodGrand = "ExportToBrodGrand";
        internal static string const_ResultColumn01 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn02 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn03 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn04 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn05 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn06 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn07 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn08 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn09 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn10 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn11 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn12 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn13 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn14 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn15 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn16 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn17 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn18 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn19 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn20 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn21 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn22 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn23 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn24 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn25 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn26 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn27 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn28 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn29 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn30 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn31 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn32 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn33 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn34 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn35 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn36 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn37 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn38 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn39 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn40 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn41 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn42 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn43 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn44 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn45 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn46 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn47 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn48 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn49 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn50 { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_ResultColumn51 { get { throw HiddenData.Missing("string", 0); } }
        #endregion

        #region LD link
        internal static string const_LDLinkSettingsQuery { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_LDUploadSettingsQuery { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_EnableLinkColumn { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_EnableUploadColumn { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_LinkServerPathColumn { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_LinkOption1Column { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_LinkOption2Column { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_UploadOption1Column { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_UploadOption2Column { get { throw HiddenData.Missing("string", 0); } }
        internal static int const_FileYearIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int const_FileYearLength { get { throw HiddenData.Missing("number", 0); } }
        internal static int const_FileMonthIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int const_FileMonthLength { get { throw HiddenData.Missing("number", 0); } }
        internal static int const_FileDayIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int const_FileDayLength { get { throw HiddenData.Missing("number", 0); } }
        internal static string const_LDSegmentDBTransactions { get { throw HiddenData.Missing("string", 0); } }
        internal static string const_LDSegmentBSETransactions { get { throw HiddenData.Missing("string", 0); } }
        /// <summary>
        /// The header and the error prefix are the same text, so a message cannot be classed as an
        /// error by its prefix alone.
        /// </summary>
        internal const string const_LDLinkMessageHeader = "LD Link: ";
        internal const string const_LDLinkErrorPrefix = "LD Link: ";
        #endregion

        #region Log
        /// <summary>
        /// The leading spaces are part of the values. Joined straight onto other text they still
        /// leave a gap, as in "Run ImportTransactions File Name: a.txt".
        /// </summary>
        internal const string const_ImportTransactionsLogTitle = " ImportTransactions";
        internal const string const_FileNameSeparator = " File Name: ";
        internal const string const_LogTitleSuffix = " ActivateLDLink";
        internal const string const_UploadLogTitle = " UploadLDLink";
        /// <summary>
        /// It ends with ": " so the reason can be appended directly.
        /// </summary>
        internal const string const_UploadFailedMessage = "Upload to LD: ";
        internal const string const_UploadSkippedMessage = "Upload to LD skipped: link and upload are off";
        internal const int const_ImportTransactionsErrorLine = 0;
        internal const string const_ImportTransactionsErrorSource = "DALDARA_ImportTransactions";
        internal const string const_ImportTransactionsErrorMethod = "ImportTransactions";
        #endregion
    }
}
