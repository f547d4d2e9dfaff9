/*
 * Calls a database procedure that prepares instruction responses for a firm. When a server output
 * path is given, it downloads a tilde-delimited file into a local folder and turns each line into
 * a ROW XML element with six fields. That XML is loaded into a DataTable named ROWS. Credentials
 * and the firm number are set on the inherited connection members before MethodCheck and the query
 * run. Failures come back through the ref error message with an empty table instead of being
 * thrown.
 */
using sydaRio.Class.Utility;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace sydaRio.Class.Imports
{
    /// <summary>
    /// Imports the instructions response files sent by P2K.
    /// </summary>
    public sealed class DALDARA_ImportInstructionsResponse : DALDARA_Connection
    {
        /// <summary>
        /// Firm number from the current call, used both as the CLIENTMASTER_CODE parameter and for
        /// the file download, so it is assigned before either step.
        /// </summary>
        private Int32 _FirmNumber;

        public DALDARA_ImportInstructionsResponse()
        {
        }
        #region ImportInstructionsResponse
        /// <summary>
        /// This method is used to Import Instructions Response sent by P2K.
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <param name="Password">Password</param>
        /// <param name="DataString">Data String</param>
        /// <param name="InstructionType">InstructionType</param>
        /// <param name="IsSpeede">IsSpeede</param>
        /// <param name="FileName">FileName</param>
        /// <param name="ServerOutPutPath">Server OutPut Path</param>
        /// <param name="LocalOutPutPath">Local OutPut Path</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FiredFrom">Fired From</param>
        /// <param name="DBServerUserName">Web Configuration Database Server Connection User Name</param>
        /// <param name="DBServerUserPassword">Web Configuration Database Server Connection User Password</param>
        /// <param name="IsStandardization">Is Standardization</param>
        /// <param name="ImportMasterErrorMessage">Import Master Error Message</param>
        /// <returns>Data Table</returns>
        public DataTable ImportInstructionsResponse(string UserName, string Password, string DataString, String InstructionType, Boolean IsSpeede, String FileName, String ServerOutPutPath, String LocalOutPutPath, Int32 FirmNumber, String FiredFrom, String DBServerUserName, String DBServerUserPassword, Boolean IsStandardization, ref String ImportMasterErrorMessage)
        {
            try
            {
                // User name and password are passed as one concatenated string.
                SetDBServerCredential(DBServerUserName + DBServerUserPassword);
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                this._FirmNumber = FirmNumber;

                // On failure the message comes from MethodCheck through the ref parameter, and the
                // returned table is unnamed, unlike the other failure paths, which name it ROWS.
                if (!(MethodCheck(FiredFrom, FirmNumber, ref ImportMasterErrorMessage)))
                {
                    return new DataTable();
                }
                String ReturnResult = string.Empty;
                #region ParameterFilterInitialization
                // Each entry is an "@NAME=value" string, or a bare name where no value is given;
                // only the list is passed on, and the indexes returned by Add are not read. For
                // example, InstructionType "X" and firm 12 give "@PARAMETER_VALUE=X" and
                // "@CLIENTMASTER_CODE=12".
                ArrayList ParameterFilter = new ArrayList();
                int PARAMETER_VALUES = ParameterFilter.Add("@PARAMETER_VALUES");
                int PARAMETER_VALUE = ParameterFilter.Add("@PARAMETER_VALUE=" + InstructionType);
                int CLIENTMASTER_CODE = ParameterFilter.Add("@CLIENTMASTER_CODE=" + Convert.ToString(this._FirmNumber));
                int STANDARDIZATION = ParameterFilter.Add("@STANDARDIZATION=" + (IsStandardization == true ? "1" : "0"));
                int FILE_NAME = ParameterFilter.Add("@FILE_NAME=" + FileName);
                int APPLICATIONDB_CONFIGRATION = ParameterFilter.Add("@APPLICATIONDB_CONFIGRATION");
                int PRODUCTION_CONFIGRATION = ParameterFilter.Add("@PRODUCTION_CONFIGRATION");
                // Booleans become "1"/"0" for standardization and a quoted 'SPEEDE' or
                // 'NON-SPEEDE' literal here.
                int ISSPEEDE = ParameterFilter.Add("@ISSPEEDE=" + (IsSpeede == true ? "'SPEEDE'" : "'NON-SPEEDE'"));
                ArrayList t = ParameterFilter;
                #endregion

                ReturnResult = ExecuteParameterizedQuery("PCAPEXCEDATCOR_KG.LD_DOWNLOAD_INSTRUCTIONS_RESPONSE", t, ref ReturnResult);
                // Only the first seven characters are compared, so any result beginning with
                // "Success" passes. A result shorter than seven characters throws here, and the
                // catch block turns that into an error message and an empty table.
                if (ReturnResult.Substring(0, 7) != "Success")
                {
                    ImportMasterErrorMessage = ReturnResult;

                    return new DataTable("ROWS");
                }
                else
                {
                    // This value stays as the result only if the download and parsing below
                    // succeed; later failures overwrite it.
                    ImportMasterErrorMessage = "SUCCESS";
                }
                DataSet myDataSet = new DataSet();
                StringReader theReader = new StringReader(string.Empty);
                string[] strSubFilePath = new String[0];

                if (!string.IsNullOrEmpty(Convert.ToString(ServerOutPutPath)))
                {
                    // The trailing backslash lets the fixed file name be appended directly, so
                    // "C:\out" becomes "C:\out\IMPORT_FILE_SENT_PATH".
                    if (!LocalOutPutPath.EndsWith("\\"))
                        LocalOutPutPath = string.Concat(LocalOutPutPath, "\\");
                    ReturnResult = DownloadFile(_FirmNumber, LocalOutPutPath, "IMPORT_FILE_SENT_PATH");
                    // A download result shorter than nine characters makes Substring throw, which
                    // the catch block reports.
                    if (ReturnResult.Substring(0, 9) != "Error: $$")
                    {
                        ImportMasterErrorMessage = ReturnResult;
                        return new DataTable("ROWS");
                    }
                    strSubFilePath = File.ReadAllLines(string.Concat(LocalOutPutPath, "IMPORT_FILE_SENT_PATH"));
                }
                else
                {
                    strSubFilePath = File.ReadAllLines(string.Concat("SERVER OUTPUT PATH DOESN'T EXIST = ", ServerOutPutPath));
                }
                // Each line is split on '~' and its first six fields become the child elements, so
                // "T~C~=~5~a~b" gives TABLE_NAME T, COLUMN_NAME C and so on. Extra fields are
                // ignored, and a line with fewer than six fields throws, which the catch block
                // reports.
                theReader = new StringReader(new XElement("ROWS", strSubFilePath
                        .Select(Line => new Tuple<String, String[]>(Line, Line.Split(new char[] { '~' })))
                        .Select(Row =>
                           new XElement("ROW",
                                new XElement("TABLE_NAME", Row.Item2[0]),
                                new XElement("COLUMN_NAME", Row.Item2[1]),
                                new XElement("OPERATOR_SYMBOL", Row.Item2[2]),
                                new XElement("VALUE", Row.Item2[3]),
                                new XElement("FIELD_5", Row.Item2[4]),
                                new XElement("FIELD_6", Row.Item2[5])))).ToString());
                // ReadXml infers the schema from the ROW elements, so an empty file yields no
                // tables and the empty ROWS table below.
                myDataSet.ReadXml(theReader);
                if (myDataSet.Tables.Count > 0)
                {
                    // The inferred table is renamed ROWS so callers get the same name as on the
                    // error paths.
                    myDataSet.Tables[0].TableName = "ROWS";
                    return myDataSet.Tables[0];
                }
                else
                    return new DataTable("ROWS");
            }
            catch (Exception Ex)
            {
                // Any exception, including the Substring length failures, becomes the error
                // message built from the method name and a log file name.
                ImportMasterErrorMessage = BuildErrorMessage(Ex, 1, "ImportInstructionsResponse", "P2K_Exception_LOG.txt");
                return new DataTable("ROWS");
            }
        }
        #endregion
    }
}
