/*
 * Builds and runs one Oracle SELECT that lists POA instructions for a firm, returning the rows as
 * a DataTable and reporting the outcome through a ref error-message string. The caller's
 * credentials are copied into inherited connection fields, then MethodCheck gates the call. Next
 * the SQL is assembled from LCT fragments: a column list (whose value column depends on
 * ShowValue), then FROM and joins, then WHERE filters for firm, source, date range and optional
 * slip-number range. ExecuteQuery runs it, and its log string decides success. Callers should read
 * the error message, not the table, to tell success from failure.
 */
using System;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Report: DALDARA_POAInstructionsList, Method: POAInstructionsList
    /// </summary>
    public sealed class DALDARA_POAInstructionsList : DALDARA_Connection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DALDARA_POAInstructionsList()
        {

        }

        /// <summary>
        /// Method: POAInstructionsList
        /// Description: This method will search POA uploaded Instructions by different parameters
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <param name="Password">User's Password</param>
        /// <param name="DataString">Database Pointer</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FromDate">Instruction Date</param>
        /// <param name="ToDate">Instruction Date</param>
        /// <param name="FromSlipNo">Slip No</param>
        /// <param name="ToSlipNo">Slip No</param>
        /// <param name="ShowValue">ShowValue</param>
        /// <param name="FiredFrom">Fired From Where. Application or WebSite</param>
        /// <param name="POAInstructionsList_ErrorMessage">Error Message, if any</param>
        /// <returns>Matching POA Instruction Details</returns>
        public DataTable POAInstructionsList(String UserName, String Password, String DataString, Int32 FirmNumber, DateTime FromDate, DateTime ToDate, String FromSlipNo, String ToSlipNo, Boolean ShowValue, String FiredFrom, ref String POAInstructionsList_ErrorMessage)
        {
            // Created up front so every exit path, including the catch, returns a non-null table;
            // it is empty if the method leaves before ExecuteQuery.
            DataTable POAInstructionsList_dtbPOAInstructions = new DataTable();
            try
            {
                // Set before any other call so the inherited members used below see this call's
                // credentials and database pointer.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                //Check App Access
                if (!MethodCheck(FiredFrom, FirmNumber, ref POAInstructionsList_ErrorMessage))
                {
                    // Access was refused; MethodCheck has already filled the error message, so the
                    // empty table goes back as is.
                    return POAInstructionsList_dtbPOAInstructions;
                }
                String SQLQuery = String.Empty;
                String LogString = String.Empty;
                // The column list is built one LCT fragment at a time, so the order of these lines
                // is the order of the selected columns.
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_SELECT);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_NO);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_DATE);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_STATUS);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_CDSL_GEN);
                // The firm number is appended directly after this fragment rather than through
                // DALDARA_AppendText.
                SQLQuery = SQLQuery + LCT.SQL_POA_DEPO_DPID + FirmNumber.ToString();
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_IMAGE);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_FILE_DETAILS);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_PDF_REQUIRED);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_REGN);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_DESPATCH_DETAILS);
                // ShowValue picks one of two fragments for the same position in the column list,
                // so the column count stays the same either way.
                if (ShowValue)
                {
                    SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_VALUE);
                }
                else
                {
                    SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_NO_VALUE);
                }
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_PROCESS_DT);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_ACCEPT_REVOKE);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_SIGN_BY);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_HOLDER1);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_HOLDER2);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_HOLDER3);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_POA_NO);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_POA_NO_DT);
                // The FROM clause and five joins follow the columns, and the firm filter then
                // opens the WHERE conditions that the AND fragments extend.
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_FROM);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_JOIN_1);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_JOIN_2);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_JOIN_3);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_JOIN_4);
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_JOIN_5);
                SQLQuery = SQLQuery + LCT.SQL_POA_INS_FIRM + FirmNumber.ToString();
                SQLQuery = SQLQuery + LCT.DALDARA_AppendText(LCT.SQL_POA_INS_WEB_APP);
                // The inherited CombinedText adds a source filter only when it is not blank; its
                // STR_LIST_SEPARATOR separators are swapped for SQL_LIST_SEPARATOR to build the
                // list.
                if (!DALDARA_Check.IsBlank(CombinedText))
                {
                    SQLQuery = SQLQuery + String.Format(LCT.SQL_AND_POA_INS_FIRED_FROM_IN, CombinedText.Replace(LCT.STR_LIST_SEPARATOR, LCT.SQL_LIST_SEPARATOR));
                }
                // Both date bounds are always applied, each rendered by the format string in its
                // LCT constant.
                SQLQuery = SQLQuery + String.Format(LCT.SQL_AND_POA_INS_DATE_FROM, FromDate);
                SQLQuery = SQLQuery + String.Format(LCT.SQL_AND_POA_INS_DATE_TO, ToDate);
                //Slip No
                if (!DALDARA_Check.IsBlank(FromSlipNo))
                {
                    // Each single quote is doubled, as SQL requires inside a quoted literal; a
                    // blank bound adds no condition, leaving that end of the range open.
                    SQLQuery = SQLQuery + String.Format(LCT.SQL_AND_POA_INS_NO_FROM, FromSlipNo.Replace("'", "''"));
                }
                if (!DALDARA_Check.IsBlank(ToSlipNo))
                {
                    SQLQuery = SQLQuery + String.Format(LCT.SQL_AND_POA_INS_NO_TO, ToSlipNo.Replace("'", "''"));
                }
                //Get Data
                POAInstructionsList_dtbPOAInstructions = ExecuteQuery(SQLQuery, ref LogString);
                // Success is judged only by whether the upper-cased log starts with STR_OK; on
                // failure the table ExecuteQuery returned is still handed back, so it may hold
                // rows.
                if (LogString.ToUpper().StartsWith(LCT.STR_OK) == false)
                {
                    POAInstructionsList_ErrorMessage = String.Format(LCT.SYS_OPERATION_FAILED_WITH_STRING_VALUE_, LogString, ERR.ASTR_SPACE + ERR.ASTR_REASONS_CANNOT_FOLLOW_OPERATION);
                    return POAInstructionsList_dtbPOAInstructions;
                }
                // The table name is set only on success.
                POAInstructionsList_dtbPOAInstructions.TableName = LCT.STR_POA_INSTRUCTIONS_LIST;

                // STR_OK in the error message is how callers recognise success.
                POAInstructionsList_ErrorMessage = LCT.STR_OK;
                return POAInstructionsList_dtbPOAInstructions;
            }
            catch (Exception POAInstructionsList_excError)
            {
                // Any exception is turned into a message, and the table as last assigned is
                // returned.
                POAInstructionsList_ErrorMessage =  BuildErrorMessage(POAInstructionsList_excError, ERR.AINT_CONNTACT_SYSTEM_ADMIN, LCT.STR_FUNCTION, LCT.STR_POA_INSTRUCTIONS_LIST );
                return POAInstructionsList_dtbPOAInstructions;
            }
        }
    }
}
