/*
 * Builds and runs an Oracle query that lists instruction slips from BTRSLIP joined with CLIENT and
 * INSTRUCTION_LOG for one firm. It applies optional branch, client code and client name filters
 * and a creation-time range, and returns the rows as a table named "OverDueRegister". The
 * instruction type picks which transaction-code blocks are appended, and type 0 joins all four
 * blocks with UNION. Credentials go onto the inherited connection fields before MethodCheck and
 * ExecuteQuery run, and failures are reported through the ref error message.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{

    #region OverDueRegister
    /// <summary>
    /// Sealed data-access class whose only state is what it inherits from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_OverDueRegister : sydaRio.Class.Utility.DALDARA_Connection
    {
        #region Constructor
        public DALDARA_OverDueRegister()
        { }
        #endregion

        /// <summary>
        /// Returns the result table, or null when MethodCheck fails, the instruction type is
        /// outside 0–5, or ExecuteQuery reports a non-success status; in those cases
        /// OverDueRegister_ErrorMessage explains why.
        /// </summary>
        public DataTable OverDueRegister(
            string UserName, string Password, string DataString, int FirmNumber,
            int InstructionType, DateTime FromDate, DateTime ToDate, string FromClientCode,
            string ToClientCode, string FromClientName, string ToClientName, string UDSClientCode,
            string BranchCode, string FiredFrom, ref string OverDueRegister_ErrorMessage)
        {
            DataTable OverDueRegisterDataTable = new DataTable();

            try
            {
                // Stored on the inherited connection fields before any check or query runs in this
                // call.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // On false the method returns null and leaves the error message as MethodCheck set
                // it through the ref argument.
                if (!MethodCheck(FiredFrom, FirmNumber, ref OverDueRegister_ErrorMessage))
                {
                    return null;
                }

                string SQLQuery = string.Empty;
                string GeneratedSQL = string.Empty;
                // Only types 0 to 5 build a query; any other value falls to the else branch and
                // returns null with an error message.
                if (InstructionType == 0 || InstructionType == 1 || InstructionType == 2 ||
                    InstructionType == 3 || InstructionType == 4 || InstructionType == 5)
                {
                    // The nested Decode gives Status: codes 992 and 944 become 'Outdefer' and 955
                    // becomes 'Rejindefer'. Otherwise a slip status of -1 becomes 'Indefect',
                    // closed 'N' becomes 'Not Executed', and anything else becomes 'Closed'.
                    SQLQuery = SQLQuery + " SELECT rownum SRNo, CLIENT.Transin, CLIENT.hldname, Decode(BTRSLIP.trans_code,992,'Outdefer', ";
                    SQLQuery = SQLQuery + " Decode(BTRSLIP.trans_code,944,'Outdefer',Decode(BTRSLIP.trans_code,955,'Rejindefer', ";
                    SQLQuery = SQLQuery + " Decode(BTRSLIP.STATUS,-1,'Indefect',Decode(BTRSLIP.closed,'N','Not Executed','Closed'))))) Status, ";
                    // For code 991 Transdate holds a short code from instruction_dp_status, for
                    // other codes a longer text; any unmatched status yields 'Error'.
                    SQLQuery = SQLQuery + " Decode(BTRSLIP.Trans_Code,991,decode(instruction_dp_status,'F','SEHI','H','HI','M','MI','Error'), ";
                    SQLQuery = SQLQuery + " decode(instruction_dp_status,'F','INSTRUCTION TO SELVOTEC','H','INSTRUCTION CONF TO CDSL' ";
                    SQLQuery = SQLQuery + ",'M','INSTRUCTION CONF TO CDSL / SELVOTEC','Error')) Transdate, BTRSLIP.Qty, BTRSLIP.Reason, ";
                    SQLQuery = SQLQuery + " BTRSLIP.Resptime, BTRSLIP.Exectime, BTRSLIP.CreationTime, BTRSLIP.Source, BTRSLIP.DPID, ";
                    SQLQuery = SQLQuery + " BTRSLIP.under_objection, BTRSLIP.PRN, BTRSLIP.Client1, BTRSLIP.Client2, BTRSLIP.Slip_No, ";
                    SQLQuery = SQLQuery + " BTRSLIP.inout, client.Status CHolderstatus, BTRSLIP.CHKDIGIT, BTRSLIP.STATUS Status_code, ";
                    SQLQuery = SQLQuery + " to_char(INSTRUCTION_LOG.SELVOTEC_REQ_TIME,'DD-MON-YYYY HH:MI AM') REQUESTNSDLTIME, ";
                    SQLQuery = SQLQuery + " to_char(INSTRUCTION_LOG.CDSL_CON_REQ_TIME,'DD-MON-YYYY HH:MI AM') REQUESTCDSLTIME, ";
                    SQLQuery = SQLQuery + " to_char(INSTRUCTION_LOG.SELVOTEC_INWARD_TIME,'DD-MON-YYYY HH:MI AM') NSDLRESPTIME, ";
                    SQLQuery = SQLQuery + " to_char(INSTRUCTION_LOG.CDSL_INWARD_TIME,'DD-MON-YYYY HH:MI AM') CDSLRESPTIME ";
                    SQLQuery = SQLQuery + " FROM CLIENT CLIENT, BTRSLIP BTRSLIP, INSTRUCTION_LOG INSTRUCTION_LOG ";
                    SQLQuery = SQLQuery + " Where BTRSLIP.FIRM_NO= " + FirmNumber.ToString();

                    // Each optional filter is added only when its argument is non-empty, so null
                    // or "" leaves that column unrestricted.
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and client.Branch_Code ", BranchCode);
                    }

                    if (!string.IsNullOrEmpty(UDSClientCode))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and client.UDSCLIENT_CODE ", UDSClientCode);
                    }

                    // The code and name ranges are inclusive, and either bound may be given
                    // without the other.
                    if (!string.IsNullOrEmpty(FromClientCode))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and Client.Client_Code>=", FromClientCode);
                    }

                    if (!string.IsNullOrEmpty(ToClientCode))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and Client.Client_Code<=", ToClientCode);
                    }

                    if (!string.IsNullOrEmpty(FromClientName))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and Client.hldname>=", FromClientName);
                    }

                    if (!string.IsNullOrEmpty(ToClientName))
                    {
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and Client.hldname<=", ToClientName);
                    }

                    // Join conditions tie each slip to its log row by PRN, firm and exchange
                    // source, and to its client by account number.
                    SQLQuery = SQLQuery + " and BTRSLIP.prn=instruction_log.prn ";
                    SQLQuery = SQLQuery + " and BTRSLIP.Firm_no = INSTRUCTION_LOG.firm_no ";
                    SQLQuery = SQLQuery + " and BTRSLIP.exchg_source = INSTRUCTION_LOG.exchange_source ";
                    SQLQuery = SQLQuery + " and CLIENT.Acct_No=BTRSLIP.Acct_No ";
                    // Captures the shared select, filters and joins, so each UNION branch repeats
                    // them in full before adding its own transaction-code conditions.
                    string UnionSelect = SQLQuery;

                    // Types 1 and 2 also filter on Source; for example, type 2 adds Trans_Code=991
                    // and Source = 2, while type 0 takes every 991 row regardless of source.
                    if (InstructionType == 0 || InstructionType == 1 || InstructionType == 2)
                    {
                        SQLQuery = SQLQuery + " and BTRSLIP.Trans_Code=991 ";
                        if (InstructionType != 0)
                        {
                            SQLQuery = SQLQuery + " and Source = " + InstructionType.ToString();
                        }
                        SQLQuery = SQLQuery + " and BTRSLIP.Firm_no = " + FirmNumber.ToString();
                        // The two AppendCondition calls together form the "CreationTime between
                        // FromDate and ToDate" range.
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and CreationTime between ", FromDate);
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and ", ToDate);
                    }

                    // For type 0 a fresh copy of the shared select follows, and the next block's
                    // conditions attach to that copy.
                    if (InstructionType == 0)
                    {
                        SQLQuery = SQLQuery + " UNION " + UnionSelect;
                    }

                    // Unlike the 991 block, the 992, 944 and 955 blocks also require a slip status
                    // of -1.
                    if (InstructionType == 0 || InstructionType == 3)
                    {
                        SQLQuery = SQLQuery + " and BTRSLIP.Trans_Code=992 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Status=-1 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Firm_no = " + FirmNumber.ToString();
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and CreationTime between ", FromDate);
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and ", ToDate);
                    }

                    if (InstructionType == 0)
                    {
                        SQLQuery = SQLQuery + " UNION " + UnionSelect;
                    }

                    if (InstructionType == 0 || InstructionType == 4)
                    {
                        SQLQuery = SQLQuery + " and BTRSLIP.Trans_Code=944 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Status=-1 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Firm_no = " + FirmNumber.ToString();
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and CreationTime between ", FromDate);
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and ", ToDate);
                    }

                    if (InstructionType == 0)
                    {
                        SQLQuery = SQLQuery + " UNION " + UnionSelect;
                    }

                    if (InstructionType == 0 || InstructionType == 5)
                    {
                        SQLQuery = SQLQuery + " and BTRSLIP.Trans_Code=955 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Status=-1 ";
                        SQLQuery = SQLQuery + " and BTRSLIP.Firm_no = " + FirmNumber.ToString();
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and CreationTime between ", FromDate);
                        SQLQuery = SQLQuery + SQLString.AppendCondition(" and ", ToDate);
                    }
                }
                else
                {
                    OverDueRegister_ErrorMessage = "Instruction Type is Wrong";
                    return null;
                }

                // ExecuteQuery returns the table and writes a status text into GeneratedSQL.
                OverDueRegisterDataTable = ExecuteQuery(SQLQuery, ref GeneratedSQL);

                // Any status not starting with "Success" discards the result: the method returns
                // null and the status text is appended to the error message.
                if (!GeneratedSQL.StartsWith("Success"))
                {
                    OverDueRegister_ErrorMessage = "Harmful Input, checked by blacklisting technique" + GeneratedSQL + Environment.NewLine;
                    return null;
                }

                // Named so callers that work with table names can pick this result out.
                OverDueRegisterDataTable.TableName = "OverDueRegister";

                // Cleared on success, so an empty message means the returned table is valid.
                OverDueRegister_ErrorMessage = string.Empty;
                return (OverDueRegisterDataTable);
            }
            catch (Exception ex)
            {
                // Here the table is returned rather than null: it is the empty one made at the
                // start, or whatever ExecuteQuery had returned before the exception. Callers must
                // check the message, not null.
                OverDueRegister_ErrorMessage = BuildErrorMessage(ex, 0, string.Empty, "OverDueRegister");
                return (OverDueRegisterDataTable);
            }
        }//End of OverDueRegister
    }//End of DALDARA_OverDueRegister class
    #endregion
}
