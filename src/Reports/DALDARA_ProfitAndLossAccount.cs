/*
 * Runs one Oracle SQL query for a firm's profit and loss figures and returns the result as a
 * DataTable, passing error text back through a ref string instead of throwing. The credentials are
 * stored on the base class, MethodCheck validates the request, and the SQL is built by
 * concatenating the firm number, financial year and start date. ExecuteQuery runs it, and the rows
 * are then merged and totalled in a copy of the result. On success the error string is cleared and
 * the merged copy is returned; on failure the caller gets the unmerged table and a message.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Holds no state of its own; it uses the credential properties, MethodCheck, ExecuteQuery and
    /// BuildErrorMessage from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_ProfitAndLossAccount : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Method to use within SELVOTEC Utility to extract data for Profit And Loss Account
        /// </summary>
        public DataTable ProfitAndLossAccount(string UserName, string Password, string DataString, Int32 FirmNumber, DateTime FromPLDate, DateTime ToPLDate, string FinancialYear, string FiredFrom, ref string ProfitAndLossAccount_ErrorMessage)
        {
            // Starts as an empty table with no columns, so the early exits return something
            // non-null.
            DataTable dtReturn = new DataTable();
            string SQLSMT = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                // The credentials are stored on the base class before MethodCheck is called, so
                // that call runs with the values passed in here.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;

                // When the check fails, the ref message is left as MethodCheck set it and no query
                // runs.
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref ProfitAndLossAccount_ErrorMessage))
                {
                    return dtReturn;
                }

                // Null becomes an empty string, and each apostrophe is doubled so the value stays
                // inside its SQL string literal; for example 20'24 becomes 20''24.
                string financialYearValue = (FinancialYear ?? string.Empty).Replace("'", "''");

                SQLSMT = SQLSMT + "WITH TBL1 AS " ; 
                SQLSMT = SQLSMT + "( SELECT BUD.FINYEAR, BUD.FUSEFUL_COD, BUD.NCLOS_BAL " ; 
                SQLSMT = SQLSMT + "FROM DAX.WS_TBALANCE_DET BUD,DAX.WS_TBALANCE BUC WHERE BUD.FDEL='N' AND BUC.FDEL='N' " ; 
                SQLSMT = SQLSMT + "AND BUD.FIRMNO = BUC.FIRMNO AND BUD.APPVNO=BUC.APPVNO AND BUD.T7_SERNO = BUC.SERNO " ; 
                SQLSMT = SQLSMT + "AND BUC.FAPPROVED='Y' AND dax_get_fin.f_get_finyear(BUC.APPVDT) = BUD.FINYEAR " ; 
                // The date is written as day/month/year text, so 1 April 2023 becomes
                // '01/04/2023'. BUD.FINYEAR must equal both the FinancialYear argument and the
                // year derived from this date, so if the two disagree this branch returns no rows.
                SQLSMT = SQLSMT + "AND BUD.FINYEAR = '" + financialYearValue + "'  AND BUD.FINYEAR  = dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "')  AND BUD.FIRMNO = " + FirmNumber + " " ; 
                SQLSMT = SQLSMT + "AND FCAL_TYPE='B' AND NVL(BUC.APPVDT,BUC.APPLDT) < '01/APR/'||( dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "') )+1 " ; 
                SQLSMT = SQLSMT + "AND dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "') = dax_get_fin.f_get_finyear(BUC.APPVDT) " ; 
                // Only codes starting with 01 and headers with MONTH_NO 3 are kept here.
                SQLSMT = SQLSMT + "AND bud.FUSEFUL_COD like '01%' AND BUC.MONTH_NO  = 3 UNION ALL  " ; 
                // The second branch multiplies each closing balance by its conversion rate,
                // treating a missing rate as 0, then sums and rounds to two places; for example
                // 1000 × 1.25 gives 1250.00.
                SQLSMT = SQLSMT + "SELECT dax_get_fin.f_get_finyear(BUC.APPLDT) AS FINYEAR , HIE.FUSEFUL_COD ,ROUND(SUM(BUD.NCLOS_BAL*NVL(CONVERT_RATE,0)),2) " ; 
                SQLSMT = SQLSMT + "FROM DAX.WS_TBALANCE_DET BUD,DAX.WS_TBALANCE BUC,DAX.WS_SCHEDULE_HIE HIE WHERE BUD.FDEL='N' AND BUC.FDEL='N' AND " ; 
                SQLSMT = SQLSMT + "BUD.FIRMNO = BUC.FIRMNO AND BUD.APPLNO=BUC.APPLNO AND BUD.SCHEDSERNO = BUC.SERNO AND BUD.FIRMNO = " + FirmNumber + " " ; 
                SQLSMT = SQLSMT + "AND BUC.FDEL='N' AND BUD.FDEL='N' AND dax_get_fin.f_get_finyear(BUC.APPLDT) = dax_get_fin.f_get_finyear(BUD.FINYEAR_DT) " ; 
                SQLSMT = SQLSMT + "AND dax_get_fin.f_get_finyear(BUC.APPLDT) = dax_get_fin.f_get_finyear(HIE.FIN_YEAR) AND BUD.FUSEFUL_COD =  HIE.FUSEFUL_COD  AND HIE.FCAL_TYPE = 'B' " ; 
                SQLSMT = SQLSMT + "AND dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "') = dax_get_fin.f_get_finyear(BUC.APPLDT) AND BUD.FINYEAR_DT ='" + FromPLDate.ToString("dd/MM/yyyy") + "'  " ; 
                SQLSMT = SQLSMT + "AND BUD.FCHARC CONNECT BY PRIOR BUD.BACCTCD= BUD.FUSEFUL_COD AND dax_get_fin.f_get_finyear(BUD.FINYEAR_DT)= dax_get_fin.f_get_finyear(BUC.APPLDT) AND " ; 
                SQLSMT = SQLSMT + "BUD.FCHARC = 'Y' AND BUD.FIRMNO = " + FirmNumber + " AND BUD.FINYEAR_DT = '" + FromPLDate.ToString("dd/MM/yyyy") + "' " ; 
                SQLSMT = SQLSMT + "AND BUD.DEPR_RATE != '5383334' GROUP BY dax_get_fin.f_get_finyear(BUC.APPLDT) , HIE.FUSEFUL_COD HAVING SUM(BUD.NCLOS_BAL) NOT IN (0,5383334) ) " ; 
                // TBLSUM appends schedule fund rows to TBL1 using the same three columns: year,
                // code and amount.
                SQLSMT = SQLSMT + ", TBLSUM AS ( SELECT * FROM TBL1 UNION ALL " ; 
                SQLSMT = SQLSMT + "SELECT ASD.FINYEAR,SCH.S1,(ASD.DC_BAL * ASD.CONVERT_RATE) FROM DAX.WS_SFUNDTRAN_DET ASD,DAX.WS_SFUNDTRAN ASC,DAX.WS_SCHEDULE SCH " ; 
                SQLSMT = SQLSMT + "WHERE ASD.FDEL='N' AND ASC.FDEL='N' AND ASD.FIRMNO = ASC.FIRMNO AND ASD.SERNO=ASC.SERNO AND ASD.FIRMNO = " + FirmNumber + "  " ; 
                SQLSMT = SQLSMT + "AND ASD.FDEL = 'N' AND ASC.FDEL = 'N' AND ASC.FAPPROVED = 'Y' AND dax_get_fin.f_get_finyear(ASC.APPVDT) = ASD.FINYEAR   " ; 
                SQLSMT = SQLSMT + "AND ASD.FINYEAR  = dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "') AND SCH.TYPE='R' " ; 
                SQLSMT = SQLSMT + "AND SCH.SCHNO = ASD.SCHNO AND SCH.FACCT_TYPE = ASD.FACTTYPE  AND ASD.FINYEAR = '" + financialYearValue + "' AND ASC.MONTH_NO  = 3 " ; 
                SQLSMT = SQLSMT + "AND NVL(ASC.APPVDT,ASC.APPLDT) < '01/APR/'||( dax_get_fin.f_get_finyear('" + FromPLDate.ToString("dd/MM/yyyy") + "') )+1 ) " ; 
                // TBL2 groups TBLSUM rows against type P schedule rows whose CUTOFF lies outside 1
                // to 29, weighting each sum by MULTIPLIER.
                SQLSMT = SQLSMT + ",TBL2 AS ( SELECT S2 AS \"S1\" , T1.FUSEFUL_COD,SUM((SQ) * T2.MULTIPLIER) AS BF FROM TBLSUM T1 JOIN " ; 
                SQLSMT = SQLSMT + "(SELECT * FROM DAX.WS_SCHEDULE SBS WHERE SBS.TYPE = 'P' AND SBS.CUTOFF NOT BETWEEN 1 AND 29 ) T2 ON(T1.FUSEFUL_COD = NVL('" + financialYearValue + "','') " ; 
                SQLSMT = SQLSMT + "AND T1.FINYEAR = '" + financialYearValue + "') GROUP BY T1.FINYEAR,S2,T1.FUSEFUL_COD ORDER BY S2 ) SELECT * FROM TBLSUM x " ; 
                SQLSMT = SQLSMT + "INNER JOIN TBL2 XX ON(XX.S1 IN (323,373,403,433,466,494,606)) WHERE XX.S1 = X.FINYEAR ORDER BY \"S1\" " ; 
                // Failure is detected from ErrorMessage, not from the returned table.
                dtReturn = ExecuteQuery(SQLSMT, ref ErrorMessage);
                // Any non-blank message counts as a failure.
                if (ErrorMessage.ToUpper().Trim() != string.Empty)
                {
                    // The full SQL text is included in the message returned to the caller.
                    ProfitAndLossAccount_ErrorMessage = "ProfitAndLossAccount : " + ErrorMessage + " Error in SQLSMT = " + SQLSMT;
                    return dtReturn;
                }

                // Changes go into a copy so that dtReturn can be enumerated while rows are added
                // to dt1Return; adding rows to the table being enumerated would throw.
                DataTable dt1Return = dtReturn.Copy();

                if (dtReturn.Rows.Count > 0)
                {
                    // The first row decides the merge direction. If it has S1, rows missing S1 are
                    // folded into rows missing ACCT_CD; if it has only ACCT_CD, the mirror rule
                    // applies. If it has neither, only the total is added.
                    if (!string.IsNullOrEmpty(dtReturn.Rows[0].Field<string>("S1")))
                    {
                        // dtReturn.Rows[0].Table.Rows is dtReturn's own Rows collection, so this
                        // visits every result row.
                        foreach (DataRow drBalanceSheet in dtReturn.Rows[0].Table.Rows)
                        {
                            if (string.IsNullOrEmpty(drBalanceSheet.Field<string>("S1")))
                            {
                                bool blnAccountExists = false;
                                // Each source row fills only the first row in dt1Return that still
                                // has no ACCT_CD, and the break stops the scan there. For example,
                                // if rows A and B both lack ACCT_CD, the first source row fills A
                                // and the next fills B.
                                foreach (DataRow drBalanceSheet1 in dt1Return.Rows[0].Table.Rows)
                                {
                                    if (string.IsNullOrEmpty(drBalanceSheet1.Field<string>("ACCT_CD")))
                                    {
                                        drBalanceSheet1.SetField<string>("ACCT_CD", drBalanceSheet.Field<string>("ACCT_CD"));
                                        drBalanceSheet1.SetField<string>("GROUP_NAME", drBalanceSheet.Field<string>("GROUP_NAME"));
                                        drBalanceSheet1.SetField<decimal>("NAMT", drBalanceSheet.Field<decimal>("NAMT"));
                                        blnAccountExists = true;
                                        break;
                                    }
                                }
                                if (!blnAccountExists)
                                {
                                    // When no row is free to receive the values, ImportRow adds a
                                    // copy of the source row, keeping its values and row state.
                                    dt1Return.ImportRow(drBalanceSheet);
                                }
                            }
                            else
                            {
                                dt1Return.ImportRow(drBalanceSheet);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(dtReturn.Rows[0].Field<string>("ACCT_CD")))
                    {
                        foreach (DataRow drBalanceSheet in dtReturn.Rows[0].Table.Rows)
                        {
                            if (string.IsNullOrEmpty(drBalanceSheet.Field<string>("ACCT_CD")))
                            {
                                bool blnAccountExists = false;
                                // Mirror of the loop above: S1, S2 and BF go into the first row
                                // that has no S1.
                                foreach (DataRow drBalanceSheet1 in dt1Return.Rows[0].Table.Rows)
                                {
                                    if (string.IsNullOrEmpty(drBalanceSheet1.Field<string>("S1")))
                                    {
                                        drBalanceSheet1.SetField<string>("S1", drBalanceSheet.Field<string>("S1"));
                                        drBalanceSheet1.SetField<string>("S2", drBalanceSheet.Field<string>("S2"));
                                        drBalanceSheet1.SetField<decimal>("BF", drBalanceSheet.Field<decimal>("BF"));
                                        blnAccountExists = true;
                                        break;
                                    }
                                }
                                if (!blnAccountExists)
                                {
                                    dt1Return.ImportRow(drBalanceSheet);
                                }
                            }
                            else
                            {
                                dt1Return.ImportRow(drBalanceSheet);
                            }
                        }
                    }
                    Decimal balance;
                    // Sums Amount over every row now in dt1Return, including merged and imported
                    // rows; for example 1500 and -400 give 1100. If every Amount is null, Compute
                    // returns DBNull and Convert.ToDecimal throws, which ends in the catch block.
                    balance = Convert.ToDecimal(dt1Return.Compute("Sum(Amount)", ""));
                    if (balance != 0)
                    {
                        // The seven values fill columns by position, so dt1Return must have at
                        // least seven columns whose types accept them, with S1 still present at
                        // this point.
                        dt1Return.Rows.Add("", "", 89, "", balance, "", "Profit & Loss A/c.");
                    }
                    else
                    {
                        // When the total is zero, the line is still added, using the same
                        // column layout.
                        dt1Return.Rows.Add("", "", 85, "", balance, "", "Profit & Loss A/c.");
                    }
                }
                // S1 is removed only after the summary row is added, because Rows.Add relies on
                // the full column layout. This step also runs when the query returned no rows.
                dt1Return.Columns.Remove("S1");

                // Cleared so the caller can treat an empty string as success, replacing any text
                // MethodCheck may have left.
                ProfitAndLossAccount_ErrorMessage = string.Empty;
                return dt1Return;
            }
            catch (Exception ex)
            {
                // Exceptions from anywhere in the method end here. The table returned is dtReturn,
                // which is either empty or the unmerged query result.
                ProfitAndLossAccount_ErrorMessage = BuildErrorMessage(ex, 0, "ProfitAndLossAccount", "S1");
                return dtReturn;
            }
        }
    }
}
