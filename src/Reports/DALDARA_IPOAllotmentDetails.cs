/*
 * Builds and runs two Oracle reports of IPO allotment rows for one firm, limited to applications
 * whose end date falls in a date range, and returns each report as a DataTable. Each method stores
 * the caller's credentials in inherited connection fields and passes a gate check. It then builds
 * a SELECT joining the IPO company, account, client, state and payment-check tables and runs it
 * through the inherited query helper. Errors come back through the ref message argument, not as
 * exceptions, and every failure path returns an empty table. The second method narrows the result
 * to one ISIN and may add an inherited filter, while the first filters on client status instead.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_IPOAllotmentDetails:sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_IPOAllotmentDetails()
        {

        }
        /// <summary>
        /// Returns allotment rows across all ISINs for the firm. Callers must read the ref message,
        /// because an empty table means either no rows or a failure.
        /// </summary>
        public DataTable ISINIPOAllotmentDetails(string UserName, string Password, string DataString, DateTime FromDate, DateTime ToDate, Int32 FirmNumber, string FiredFrom, ref string ISINIPOAllotmentDetails_ErrorMessage)
        {
            try
            {
                // These are set before the gate check and the query, because the query helper is
                // given only the SQL text and the message.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                DataTable ISINIPOAllotmentDetailsTbl = new DataTable();
                string sSQL = string.Empty;
                // When the gate check fails, its message stays in the ref argument and no SQL
                // runs.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ISINIPOAllotmentDetails_ErrorMessage))
                {
                    return new DataTable();
                }


                sSQL = "";
                sSQL = sSQL + " SELECT Comp.SHORT_NAME PC,Acc.ISIN,Acc.IPO_NAME IPOName,Acc.BOOK_BUILD_FLAG BBFlag,";
                sSQL = sSQL + " Acc.SHORT_NAME ShortName,Acc.VALUATION_RATE CutOffPrice,Acc.DISCOUNT_AMT DiscountAmt,";
                sSQL = sSQL + " Acc.NO_SHARE FillRequired,Acc.BASIS OffT,Acc.INVESTOR_CATEGORY IC,";
                sSQL = sSQL + " Cl.LEDGER_CODE DPID,Cl.CLIENT_CODE BOID,Cl.CLIENT_NAME BONAME,";
                sSQL = sSQL + " POC.APPLICATION_NO ASBA_APPL_NO,POC.BANK_ACCOUNT ASBA_ACCT_NO,";
                sSQL = sSQL + " Acc.TRN_DATE IPOStartDate,Acc.END_DATE IPOEndDate,Acc.BILL_REF ClientDPBillRef,";
                sSQL = sSQL + " Acc.OS_NO_SHARE Fill,Acc.WASTE Reject,Acc.FINAL_NO_SHARE NIS,Acc.FINAL_AMOUNT AllottedAmount,";
                sSQL = sSQL + " Shr.STATE_NAME State,POC.BANK_ACNO_NOT_MATCH BankAcnoMatchFlag,POC.INCOMPLETE_FLAG IncompleteFlag";
                sSQL = sSQL + " FROM ism_ipo_pc Comp,ism_ipo_account Acc,ism_ipo_client Cl,state_m Shr,ism_ipo_pay_chk POC";
                // Both bounds are formatted with the invariant culture so the text fits the Oracle
                // mask. For example, 14:30 on day 5 of month 3 becomes '05/03/', then the year,
                // then ' 02:30:00 PM'. BETWEEN includes both ends, so the times decide which rows
                // sit at the edges.
                sSQL = sSQL + " WHERE Acc.DPM_ID = " + FirmNumber + " AND Acc.END_DATE BETWEEN TO_DATE('" + FromDate.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','DD/MM/YYYY HH:MI:SS AM') AND TO_DATE('" + ToDate.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','DD/MM/YYYY HH:MI:SS AM')";
                sSQL = sSQL + " AND Comp.IPON_NO = Acc.IPON_NO AND Cl.ACC_NO = Acc.ACC_NO AND Cl.IPON_NO = Acc.IPON_NO AND Cl.APPLICATION_NO = Acc.APPLICATION_NO";
                // A null client status counts as 'I' and is dropped, so only status 'A' remains. A
                // null bonus flag counts as 'N', so only rows flagged 'H' are excluded.
                sSQL = sSQL + " and nvl(Cl.CLIENT_STATUS,'I')='A' AND nvl(Cl.MARK_BONUS_FLAG,'N')!='H'";
                sSQL = sSQL + " AND Shr.STATE_CODE = Cl.STATE_CODE AND POC.IPON_NO = Cl.IPON_NO AND POC.ACC_NO = Cl.ACC_NO AND POC.CLIENT_NO = Cl.CLIENT_NO AND POC.APPLICATION_NO = Cl.APPLICATION_NO AND POC.APPL_CLIENT_NO = Cl.APPL_CLIENT_NO"; 


                // ExecuteQuery may write to the message instead of throwing, which is why the
                // message is scanned next.
                ISINIPOAllotmentDetailsTbl = ExecuteQuery(sSQL, ref ISINIPOAllotmentDetails_ErrorMessage);

                // Failure is detected only by the substring ERROR or error in the message. Any
                // other text lets the table through.
                if (((ISINIPOAllotmentDetails_ErrorMessage.IndexOf("ERROR") > -1) | (ISINIPOAllotmentDetails_ErrorMessage.IndexOf("error") > -1)) == true)
                {
                    return new DataTable();
                }

                // Writes a diagnostic dump tagged with the transaction name; it runs only on
                // success.
                DebugPrint(ISINIPOAllotmentDetailsTbl, "ISINIPOAllotmentDetails_Transaction");

                return ISINIPOAllotmentDetailsTbl;
            }
            catch (Exception ex)
            {
                // Any exception inside the try, including one from the gate check or the query,
                // becomes a message and an empty table.
                ISINIPOAllotmentDetails_ErrorMessage = BuildErrorMessage(ex, 0, "ISINIPOAllotmentDetails", "ISINIPOAllotmentDetails_Transaction");
                return new DataTable();
            }
        }
        /// <summary>
        /// Uses the same joins and date range as the all-ISIN report, but limits rows to one ISIN
        /// and drops the client status and bonus flag filters.
        /// </summary>
        public DataTable IPOAllotmentDetails(string UserName, string Password, string DataString, DateTime FromDate, DateTime ToDate, string ISINCode, Int32 FirmNumber, string FiredFrom, ref string IPOAllotmentDetails_ErrorMessage)
        {
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                DataTable IPOAllotmentDetailsTbl = new DataTable();
                string sSQL = string.Empty;
                if (!MethodCheck(FiredFrom, FirmNumber, ref IPOAllotmentDetails_ErrorMessage))
                {
                    return new DataTable();
                }


                sSQL = "";
                sSQL = sSQL + " SELECT Comp.SHORT_NAME PC,Acc.ISIN,Acc.IPO_NAME IPOName,Acc.BOOK_BUILD_FLAG BBFlag,";
                sSQL = sSQL + " Acc.SHORT_NAME ShortName,Acc.VALUATION_RATE CutOffPrice,Acc.DISCOUNT_AMT DiscountAmt,";
                sSQL = sSQL + " Acc.NO_SHARE FillRequired,Acc.BASIS OffT,Acc.INVESTOR_CATEGORY IC,Acc.BROKER_BILL_REF BidRef,";
                sSQL = sSQL + " POC.APPLICATION_NO ASBA_APPL_NO,POC.BANK_ACCOUNT ASBA_ACCT_NO,POC.IPO_MEMO_NO MEMO_NO,";
                sSQL = sSQL + " Acc.TRN_DATE IPOStartDate,Acc.END_DATE IPOEndDate,Acc.OS_NO_SHARE Fill,";
                sSQL = sSQL + " Acc.WASTE Reject,Shr.STATE_NAME State,Acc.FINAL_NO_SHARE NIS,Acc.FINAL_AMOUNT AllottedAmount,";
                sSQL = sSQL + " Acc.FINAL_AMOUNT AllottedAmount,POC.BANK_ACNO_NOT_MATCH BankAcnoMatchFlag,POC.INCOMPLETE_FLAG IncompleteFlag";
                sSQL = sSQL + " FROM ISM_IPO_PC Comp,ISM_IPO_ACCOUNT Acc,ISM_IPO_CLIENT Cl,state_m Shr,ISM_IPO_PAY_CHK POC";
                sSQL = sSQL + " WHERE Acc.DPM_ID = " + FirmNumber + " AND Acc.END_DATE BETWEEN TO_DATE('" + FromDate.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','DD/MM/YYYY HH:MI:SS AM') AND TO_DATE('" + ToDate.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','DD/MM/YYYY HH:MI:SS AM')";
                // A null code becomes an empty string, and each single quote is doubled so the
                // value stays inside the literal. For example, AB'C is sent as 'AB''C'.
                sSQL = sSQL + " AND ACC.ISIN = '" + (ISINCode ?? string.Empty).Replace("'", "''") + "'";
                // CombinedText is an inherited value. When it is set, it is added as written as
                // one more AND condition, ahead of the join conditions.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    sSQL = sSQL + " AND " + CombinedText;
                }
                sSQL = sSQL + " AND Comp.IPON_NO = Acc.IPON_NO AND Cl.ACC_NO = Acc.ACC_NO AND Cl.IPON_NO = Acc.IPON_NO AND Cl.APPLICATION_NO = Acc.APPLICATION_NO";
                sSQL = sSQL + " AND Shr.STATE_CODE = Cl.STATE_CODE AND POC.IPON_NO = Cl.IPON_NO AND POC.ACC_NO = Cl.ACC_NO AND POC.CLIENT_NO = Cl.CLIENT_NO AND POC.APPLICATION_NO = Cl.APPLICATION_NO AND POC.APPL_CLIENT_NO = Cl.APPL_CLIENT_NO"; 


                IPOAllotmentDetailsTbl = ExecuteQuery(sSQL, ref IPOAllotmentDetails_ErrorMessage);

                if (((IPOAllotmentDetails_ErrorMessage.IndexOf("ERROR") > -1) | (IPOAllotmentDetails_ErrorMessage.IndexOf("error") > -1)) == true)
                {
                    return new DataTable();
                }

                DebugPrint(IPOAllotmentDetailsTbl, "IPOAllotmentDetails_Transaction");

                return IPOAllotmentDetailsTbl;
            }
            catch (Exception ex)
            {
                // Converts the exception the same way as the other report, tagged with this
                // method's name.
                IPOAllotmentDetails_ErrorMessage = BuildErrorMessage(ex, 0, "IPOAllotmentDetails", "IPOAllotmentDetails_Transaction");
                return new DataTable();
            }
        }
        
    }
}
