/*
 * Reads and writes scanned slip instructions for one firm, using a database reached with
 * credentials the caller supplies. ScanInstructions builds a single SELECT over the instruction
 * master, detail and cheque tables. It narrows the rows by firm, run date range and an optional
 * slip book tag, serial number and transaction type, then passes the query to ExecuteQuery. Save
 * walks a table of scanned rows and calls the mbr_SP_ScannedInstructions stored procedure once per
 * row, each on its own connection and transaction. Both methods store the credentials and pass
 * MethodCheck before touching the database, and both report problems through a ref error string
 * instead of throwing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Text;

namespace sydaRio.Class.Transactions.Instructions
{
    /// <summary>
    /// Inherits the credential fields OraUserName, OraPassword and OraDataString and the helpers
    /// MethodCheck, ExecuteQuery and BuildErrorMessage that are used below.
    /// </summary>
    public class DALDARA_ScanInstructions : Utility.DALDARA_Connection
    {
        #region Constructor
        /// <summary>
        /// Cons
        /// </summary>
        public DALDARA_ScanInstructions()
        {
        }
        #endregion

        #region Function To Scan
        /// <summary>
        /// Scan of Instructions
        /// </summary>
        /// <param name="UserName">Login Name</param>
        /// <param name="Password">Login Password</param>
        /// <param name="DataString">Data String</param>
        /// <param name="FirmNumber">firm no</param>
        /// <param name="FromDate">Scan From Date</param>
        /// <param name="ToDate">Scan  To Date</param>
        /// <param name="Serialno">Serial No.</param>
        /// <param name="SlipBookTag">Slip Book Tag</param>
        /// <param name="Instructionstype">Instructionstype</param>
        /// <param name="FiredFrom">FiredFrom</param>
        /// <param name="ScanInstructionsErrorMessage">ScanInstructionsErrorMessage</param>
        /// <returns>Returns DataTable</returns>
        public DataTable
            ScanInstructions(
                string UserName,
                string Password,
                string DataString,
                int FirmNumber,
                DateTime FromDate,
                DateTime ToDate,
                string Serialno,
                string SlipBookTag,
                int Instructionstype,
                string FiredFrom,
                ref string ScanInstructionsErrorMessage)
        {
            // Any exception escaping the steps below lands in the catch, which turns it into error
            // text and returns an empty table named ScanInstructions.
            try
            {
                // The credentials are stored on the inherited fields before MethodCheck and
                // ExecuteQuery are called, so they are in place for the rest of the call.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ScanInstructionsErrorMessage))
                {
                    // A rejected check returns null, while the exception path returns an empty
                    // table, so callers must test for both.
                    return null;
                }
                StringBuilder strSql = new StringBuilder();
                // Only the instruction number is selected, and the joins act as filters. There is
                // no DISTINCT, so one instruction can appear once for each matching combination of
                // detail, cheque and joined rows.
                strSql = strSql.Append("SELECT T2.INSTRUCTIONS_NO ");
                strSql = strSql.Append("FROM SELVOTEC_INSTRUCTION_MASTER T1 ");
                strSql = strSql.Append("INNER JOIN SELVOTEC_INSTRUCTION_DETAIL T2 ");
                strSql = strSql.Append("	ON  T1.INSTRUCTION_NO = T2.INSTRUCTIONS_NO ");
                strSql = strSql.Append("INNER JOIN SLIP_CHEQUE_DETAILS S1 ");
                strSql = strSql.Append("	ON  T2.INSTRUCTIONS_NO = S1.INSTRUCTION_NO ");
                strSql = strSql.Append("INNER JOIN DP_ACNT_MSTR T3 ");
                strSql = strSql.Append("	ON  T1.DP_ACCOUNT_NUMBER = T3.CDA_NO ");
                strSql = strSql.Append("	AND T1.DEFDPID = T3.CDA_DPID ");
                // Slip book, bank and authorised person are outer joins, so a missing match in any
                // of them never removes an instruction.
                strSql = strSql.Append("LEFT OUTER JOIN SLIP_BOOK_ALLOTED S2 ");
                strSql = strSql.Append("	ON  S2.CONSTITUTION_ID = T3.CONSTITUTION_ID ");
                strSql = strSql.Append("	AND T1.SERIAL_NUMBER = S2.FIRST_SNO ");
                strSql = strSql.Append("	AND T1.SLIP_BOOK_TAG = S2.SLIP_BOOK_TAG ");
                strSql = strSql.Append("LEFT OUTER JOIN BANK_MSTR S4 ");
                strSql = strSql.Append("	ON  T2.BANK_NO = S4.BANK_ID ");
                strSql = strSql.Append("LEFT OUTER JOIN AUTHORISED_PERSON S5 ");
                strSql = strSql.Append("	ON  S5.CONSTITUTION_ID = T3.CONSTITUTION_ID ");
                strSql = strSql.Append("	AND S5.CDA_NO = T1.DP_ACCOUNT_NUMBER ");
                // Only accepted master rows that have at least one detail row and one cheque row
                // are returned.
                strSql = strSql.Append("WHERE T1.ACCEPTED = 1 ");
                strSql = strSql.Append("AND T2.ID IS NOT NULL ");
                strSql = strSql.AppendFormat("AND T1.FIRM_NUMBER = {0} ", FirmNumber);
                strSql = strSql.Append("AND S1.ID IS NOT NULL ");
                // Both dates are written as yyyy-MM-dd, so any time of day is dropped, and BETWEEN
                // includes both ends; a FromDate later than ToDate yields no rows.
                strSql = strSql.AppendFormat("AND T2.RUN_DATE BETWEEN DATE('{0:yyyy-MM-dd}') ", FromDate);
                strSql = strSql.AppendFormat("AND DATE('{0:yyyy-MM-dd}') ", ToDate);
                // A null or empty SlipBookTag adds no condition. Single quotes are doubled so the
                // value stays one literal: a tag A'B becomes 'A''B'.
                if (!string.IsNullOrEmpty(SlipBookTag))
                {
                    strSql = strSql.AppendFormat("AND T1.SLIP_BOOK_TAG= '{0}' ", SlipBookTag.Replace("'", "''"));
                }
                // The serial number follows the same rule: null or empty means any serial.
                if (!string.IsNullOrEmpty(Serialno))
                {
                    strSql = strSql.AppendFormat("AND T1.SERIAL_NUMBER= '{0}' ", Serialno.Replace("'", "''"));
                }
                // Zero or a negative value means any transaction type; for example, 3 adds AND
                // S1.TRANS_TYPE = 3.
                if (Instructionstype > 0)
                {
                    strSql = strSql.AppendFormat("AND S1.TRANS_TYPE = {0} ", Instructionstype);
                }
                strSql = strSql.Append("ORDER BY T1.INSTRUCTION_NO");


                DataTable ScanTable = ExecuteQuery(strSql.ToString(), ref ScanInstructionsErrorMessage);
                // This is the same table name the exception path gives its empty table.
                ScanTable.TableName = "ScanInstructions";
                strSql = strSql.Clear();

                return ScanTable;
            }
            catch (Exception ex)
            {
                ScanInstructionsErrorMessage = BuildErrorMessage(ex, 0,
                    "DALDARA_ScanInstructions", "ScanInstructions");
                return new DataTable("ScanInstructions");
            }
        }
        #endregion

        #region Function To Save
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="UserName">Login Name</param>
        /// <param name="Password">Login Password</param>
        /// <param name="DataString">Data String</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="SaveDataTable">Table Saved</param>
        /// <param name="FiredFrom">FiredFrom</param>
        /// <param name="ScanInstructionsErrorMessage">ScanInstructionsErrorMessage</param>
        /// <returns>Returns true when the table was processed</returns>
        public bool
            Save(
                string UserName,
                string Password,
                string DataString,
                int FirmNumber,
                DataTable SaveDataTable,
                string FiredFrom,
                ref string ScanInstructionsErrorMessage)
        {
            DbParameter objDbParameter;
            string strSql;
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ScanInstructionsErrorMessage))
                {
                    // A failed check returns false before any row is touched, leaving whatever
                    // message MethodCheck set.
                    return false;
                }
                objDbParameter = null;
                strSql = string.Empty;
                // The text holds the procedure name followed by a parameter list; only the part
                // before the opening parenthesis is later used as the command name.
                strSql = strSql + "mbr_SP_ScannedInstructions(";
                strSql = strSql + "pmbr_Scaninstructionnumber,";
                strSql = strSql + "pmbr_ScanImage,";
                strSql = strSql + "pmbr_VerifyImage,";
                strSql = strSql + "pmbr_ScanSrNO)";
                // Cleared here so that after the loop the message holds only the row errors from
                // this call.
                ScanInstructionsErrorMessage = string.Empty;
                // Each row gets its own connection and transaction, so rows already committed stay
                // committed if a later row fails.
                foreach (DataRow dr in SaveDataTable.Rows)
                {
                    DbConnection connect = GetConnection();
                    try
                    {
                        // ConnectOpen and BeginTransaction sit outside the inner catch. A failure
                        // in either skips to the outer catch, which replaces the gathered row
                        // errors and returns false even though earlier rows were saved.
                        ConnectOpen(ref connect, UserName, Password, DataString);
                        DbTransaction trans = connect.BeginTransaction();
                        try
                        {
                            DbCommand Cmd = connect.CreateCommand();
                            // IndexOf('(') cuts the text down to mbr_SP_ScannedInstructions, the
                            // bare name a StoredProcedure command expects.
                            Cmd.CommandText = strSql.Substring(0, strSql.IndexOf('('));
                            Cmd.CommandType = CommandType.StoredProcedure;
                            Cmd.Transaction = trans;
                            objDbParameter = Cmd.CreateParameter();
                            objDbParameter.Direction = ParameterDirection.Input;
                            objDbParameter.ParameterName = "pmbr_Scaninstructionnumber";
                            objDbParameter.DbType = DbType.Int32;
                            // Each row must have the columns INSTRUCTION_NUMBER, VERIFY_IMAGE and
                            // SCAN_NUMBER; Field throws if a column is absent.
                            objDbParameter.Value = dr.Field<string>("INSTRUCTION_NUMBER");
                            int pmbr_Scaninstructionnumber = Cmd.Parameters.Add(objDbParameter);

                            objDbParameter = Cmd.CreateParameter();
                            objDbParameter.Direction = ParameterDirection.InputOutput;
                            objDbParameter.ParameterName = "pmbr_VerifyImage";
                            objDbParameter.DbType = DbType.Binary;
                            objDbParameter.Value = dr.Field<System.Byte[]>("VERIFY_IMAGE");
                            int pmbr_VerifyImage = Cmd.Parameters.Add(objDbParameter);

                            objDbParameter = Cmd.CreateParameter();
                            objDbParameter.Direction = ParameterDirection.Output;
                            // pmbrOutput is an Output parameter and starts as the string 0.
                            objDbParameter.ParameterName = "pmbrOutput";
                            objDbParameter.DbType = DbType.String;
                            objDbParameter.Value = "0";
                            int pmbrOutput = Cmd.Parameters.Add(objDbParameter);

                            objDbParameter = Cmd.CreateParameter();
                            objDbParameter.Direction = ParameterDirection.InputOutput;
                            objDbParameter.ParameterName = "pmbr_ScanSrNO";
                            objDbParameter.DbType = DbType.String;
                            objDbParameter.Value = dr.Field<string>("SCAN_NUMBER");
                            int pmbr_ScanSrNO = Cmd.Parameters.Add(objDbParameter);

                            int RowsEffected = Cmd.ExecuteNonQuery();

                            // Commit runs only after ExecuteNonQuery succeeds. An exception before
                            // this point goes to the catch below, which rolls the row back.
                            trans.Commit();
                            Cmd.Parameters.Clear();
                            Cmd.Dispose();

                        }
                        catch (Exception ex)
                        {
                            // The row's instruction number and the exception text are appended,
                            // and the loop continues with the next row.
                            ScanInstructionsErrorMessage += dr.Field<string>("INSTRUCTION_NUMBER") +
                                Environment.NewLine + ex.Message;
                            trans.Rollback();
                        }
                        // Close runs after each row whether it saved or not; if Open or
                        // BeginTransaction threw, the finally still disposes the connection.
                        connect.Close();

                    }
                    finally
                    {
                        if (connect != null) { connect.Dispose(); }
                    }
                }
                // Row errors get a leading heading, but the method still returns true. True means
                // the whole table was walked, not that every row saved, so callers must also check
                // the message.
                if (!string.IsNullOrEmpty(ScanInstructionsErrorMessage)) { ScanInstructionsErrorMessage = "Following error reported during provess :" + ScanInstructionsErrorMessage; }
                return true;
            }
            catch (Exception ex)
            {
                // BuildErrorMessage overwrites any row errors gathered before the exception.
                ScanInstructionsErrorMessage = BuildErrorMessage(ex, 0,
                "DALDARA_ScanInstructions", "Save");
                return false;
            }
        }
        #endregion

        #region Connection
        /// <summary>
        /// A new, unopened connection of the Oracle client
        /// </summary>
        private DbConnection GetConnection()
        {
            // Returns the factory's Connection property as it is; Save calls this once per row and
            // disposes each result in its finally block.
            return Support.ConnectionFactory.Connection;
        }

        /// <summary>
        /// Points the connection at the caller's data source and opens it
        /// </summary>
        private void ConnectOpen(ref DbConnection Connection, string UserName, string Password, string DataString)
        {
            // Builds a string such as Data Source=X;User Id=u;Password=p; from the three arguments
            // in that order, then opens the connection. The ref does not replace the connection
            // object; the same instance is configured and opened.
            Connection.ConnectionString = string.Format("Data Source={0};User Id={1};Password={2};", DataString, UserName, Password);
            Connection.Open();
        }
        #endregion
    }
}
