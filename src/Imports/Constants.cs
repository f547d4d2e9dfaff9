using Support;

namespace sydaRio.Class.Imports
{
    /// <summary>
    /// Names, markers and positions that DALDARA_ImportClientPOAMapping reads. The reply code, the
    /// path-token positions and the table-name filter are not shown anywhere in this source.
    /// </summary>
    internal static class Constants
    {
        #region Procedure and its parameters
        internal const string DALDARA_CLIENT_POA_MAPPING_PROCEDURE = "DALDARA_CLIENT_POA_MAPPING";
        internal const string strFirmNumber = "FIRM_NUMBER";
        internal const string strInitiatedBy = "INITIATED_BY";
        internal const string strSourceFileDateTime = "SOURCE_FILE_DATE_TIME";
        internal const string strVersion = "VERSION";
        internal const string strSourceFileName = "SOURCE_FILE_NAME";
        internal const string strFile_Date_Time = "FILE_DATE_TIME";
        internal const string strApplicationServerName = "APPLICATION_SERVER_NAME";
        internal const string strSourceFileDirectory = "SOURCE_FILE_DIRECTORY";
        #endregion

        #region Reply of the procedure
        // The code, its position and the position of the text after it are not shown anywhere in
        // this source.
        internal static string strErrorNumber { get { throw HiddenData.Missing("string", 0); } }
        internal static int intErrorCodeStart { get { throw HiddenData.Missing("number", 0); } }
        internal static int intErrorCodeLength { get { throw HiddenData.Missing("number", 0); } }
        internal static int intErrorMessageStart { get { throw HiddenData.Missing("number", 0); } }
        #endregion

        #region Output listing
        internal const string strSemiColan = ";";
        /// <summary>
        /// This is a verbatim literal, so it holds two backslash characters, not one.
        /// </summary>
        internal const string strBackSlashBackSlash = @"\\";
        /// <summary>
        /// It is given without a leading dot, unlike GENERIC_XML and GENERIC_JSON in the export
        /// helpers.
        /// </summary>
        internal const string strcsv = "csv";
        internal const string strROOT = "ROOT";
        internal const string strRECORD = "RECORD";
        /// <summary>
        /// FILE_NAME through OLDEST_RECORDS each pair with the index of the same name below. Change
        /// a name and its index together.
        /// </summary>
        internal const string strFileName = "FILE_NAME";
        internal const string strFilePath = "FILE_PATH";
        internal const string strFileDate = "FILE_DATE";
        internal const string strFileSize = "FILE_SIZE";
        internal const string strRowCount = "ROW_COUNT";
        internal const string strOldestRecords = "OLDEST_RECORDS";
        internal static string strTableNameFilter { get { throw HiddenData.Missing("string", 0); } }
        internal static int intFileNameIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intFilePathIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intFileDateIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intFileSizeIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intRowCountIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intSourceFileNameIndex { get { throw HiddenData.Missing("number", 0); } }
        internal static int intOldestRecordsIndex { get { throw HiddenData.Missing("number", 0); } }
        #endregion

        #region Error log
        internal const int intExceptionErrorCode = 0;
        internal const string BUSINESS_RULE_LOG_PREFIX = "DALDARA_ImportClientPOAMapping";
        internal const string IMPORT_CLIENT_POA_MAPPING_FILE = "ClientPOAMapping";
        #endregion
    }

    /// <summary>
    /// The current date that DALDARA_ImportClientPOAMapping passes as its version.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Every access goes back to CurrentDateProvider.Today, and nothing is kept here.
        /// </summary>
        internal static string CurrentDate { get { return CurrentDateProvider.Today; } }
    }
}
