/*
 * Produces a bill summary as a DataTable from one aggregate Oracle query over bill header rows.
 * The method stores the caller's credentials on inherited members and runs MethodCheck. It then
 * builds the SQL, runs it through ExecuteQuery and turns the outcome into a message returned
 * through the ref parameter. Rows from bill_hdr_new_eq and bill_hdr_new are stacked, can be
 * narrowed by branch, and are grouped per client, settlement and security.
 */
using System;

using System.Data;

using System.Data.OleDb;

using System.Data.SqlClient;

using sydaRio.Class.Utility;



namespace sydaRio.Class.Reports {//Bill Summary Branchwise

    public sealed class DALDARA_BillSummaryBranchWise : DALDARA_Connection {

        public DALDARA_BillSummaryBranchWise() {

        }

        /// <summary>
        /// A failed MethodCheck leaves its own message in the ref parameter and returns null rather
        /// than an empty table, so callers must test for null. FirmNumber is only passed to that
        /// check.
        /// </summary>
        public DataTable BillSummaryBranchWise(String UserName, String Password, String DataString, Int32 FirmNumber, DateTime FromTranDate, DateTime ToTranDate, String FromBranchCode, String ToBranchCode, String FromBranchName, String ToBranchName, String USDBranchCode, string FiredFrom, ref String BillSummaryBranchWise_ErrorMessage) {

            DataTable dtTable = new DataTable();

            try {

                //===========Authenticate User

                OraUserName = UserName;

                //===========Authenticate Password

                OraPassword = Password;

                //===========Authenticate Datastring

                OraDataString = DataString;

                if (!MethodCheck(FiredFrom, FirmNumber, ref BillSummaryBranchWise_ErrorMessage)) {

                    return null;

                }

                String str_Command = string.Empty;

                String str_Errormsg = string.Empty;



                str_Command = string.Empty;

                // SEGMENT counts zero for any row whose isin begins with 'DS'. For example, gross
                // 100 on an 'IN…' row and 40 on a 'DS…' row give SEGMENT 100 and sum_GROSS 140.
                str_Command = str_Command + "SELECT SUM(DECODE(SUBSTR(isin, 1, 2), 'DS', 0, gross)) SEGMENT, ";
                str_Command = str_Command + "SUM(GROSS) sum_GROSS, ";
                // GR adds both charges to gross per row before summing: 100 + 5 + 2 gives 107. In
                // Oracle a null in any term makes that row's sum null, and SUM skips it.
                str_Command = str_Command + " SUM(GROSS+PTRANSACTION_CHG+DIS_SLIE_CHARGE) GR, ";
                str_Command = str_Command + "SUM(NET) NET, ";
                str_Command = str_Command + "SUM(PTRANSACTION_CHG) PTRANSACTION_CHG,";
                str_Command = str_Command + "SUM(DIS_SLIE_CHARGE) DIS_SLIE_CHARGE, ";
                str_Command = str_Command + "CUR_BRK_TYPE, ";
                str_Command = str_Command + "NVL(isincode,' ') isincode, ";
                str_Command = str_Command + "isinname,bra,sett,cname,isin,clientid,hdrid FROM (select gross,net,ptransaction_chg,DIS_SLIE_CHARGE, ";
                str_Command = str_Command + "CASE WHEN cur_brk_type='N' THEN 'Normal' END cur_brk_type, hdrid, ";
                // isincode keeps characters three to five when the isin starts with 'IN' and those
                // characters are a listed code; otherwise it is a single space. For 'ININE001' the
                // result is 'INE'.
                str_Command = str_Command + "CASE WHEN SUBSTR(A.ISIN,1,2) = 'IN' AND (SUBSTR(isin,3,3) ='INE' OR SUBSTR(isin,3,3) ='EQG' OR SUBSTR(isin,3,3) ='ECG') THEN SUBSTR(isin,3,3) ELSE ' ' END isincode, ";
                str_Command = str_Command + "CASE WHEN SUBSTR(A.ISIN,1,2) = 'IN' AND (SUBSTR(isin,3,3)  ='INF' OR   SUBSTR(isin,3,3) ='INW' OR  SUBSTR(isin,3,3) ='IN8' OR SUBSTR(isin,3,3)='IN9' ) THEN A.ISIN ELSE ' ' END isincode2, ";
                str_Command = str_Command + "SUBSTR(isin,3,2)||SUBSTR(isin,1,2) secode, ";
                str_Command = str_Command + "isinname,A.bra,CLIENTCODE,SETT,canm cname,isin,hdrid,'E' se FROM bill_hdr_new_eq a ";
                str_Command = str_Command + "UNION ALL ";
                str_Command = str_Command + "select gross,net,ptransaction_chg,DIS_SLIE_CHARGE, ";
                str_Command = str_Command + "CASE WHEN cur_brk_type='N' THEN 'Normal' END cur_brk_type,hdrid, ";
                str_Command = str_Command + "CASE WHEN SUBSTR(A.ISIN,1,2) = 'IN' AND (SUBSTR(isin,3,3) ='INE' OR SUBSTR(isin,3,3) ='EQG' OR SUBSTR(isin,3,3) ='ECG') THEN SUBSTR(isin,3,3) ELSE ' ' END isincode, ";
                str_Command = str_Command + "CASE WHEN SUBSTR(A.ISIN,1,2) = 'IN' AND (SUBSTR(isin,3,3)  ='INF' OR   SUBSTR(isin,3,3) ='INW' OR  SUBSTR(isin,3,3) ='IN8' OR SUBSTR(isin,3,3)='IN9' ) THEN A.ISIN ELSE ' ' END isincode2, ";
                str_Command = str_Command + "SUBSTR(isin,3,2)||SUBSTR(isin,1,2) secode, ";
                str_Command = str_Command + "isinname,A.bra,CLIENTCODE,SETT,canm cname,isin,hdrid,'N' se  ";
                str_Command = str_Command + "from bill_hdr_new a) WHERE 1=1 ";
                if (USDBranchCode != "")
                {
                    // Doubling single quotes keeps the branch text inside the literal. The % on
                    // both sides matches any bra containing it, and a null code passes the check
                    // above and becomes '%%'.
                    str_Command = str_Command + "AND BRA LIKE '%" + (USDBranchCode ?? "").Replace("'", "''") + "%' ";
                }

                str_Command = str_Command + "GROUP BY CUR_BRK_TYPE, NVL(isincode,' '), isinname, bra, sett, cname, isin, clientid, hdrid ";
                dtTable = ExecuteQuery(str_Command, ref str_Errormsg);
                // Text starting with the MSG0005 text returns the rows with MSG0011. Otherwise,
                // empty text or zero rows gives MSG0015 and a fresh empty table, and any other
                // text with rows returns them with MSG0011.
                if (str_Errormsg.StartsWith(setAppMessage.ConstMessageText(MessageConstants.MSG0005)) == true) {
                    BillSummaryBranchWise_ErrorMessage = setAppMessage.ConstMessageText(MessageConstants.MSG0011);
                    return dtTable;
                } else if (str_Errormsg.ToString().Length == 0 || dtTable.Rows.Count == 0) {
                    BillSummaryBranchWise_ErrorMessage = setAppMessage.ConstMessageText(MessageConstants.MSG0015);
                    return new DataTable();
                } else {
                    BillSummaryBranchWise_ErrorMessage = setAppMessage.ConstMessageText(MessageConstants.MSG0011);
                    return dtTable;
                }

            } catch (Exception ex) {
                // The table created at the start, possibly still empty, is returned instead of
                // rethrowing.
                BillSummaryBranchWise_ErrorMessage = BuildErrorMessage(ex, 0, ExceptionConstants.PRMERROR, setAppMessage.ConstMessageText(MessageConstants.MSG0011));

                return dtTable;

            }

        }

    }

}
