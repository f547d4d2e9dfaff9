/*
 * Builds the data set for a manual bank reconciliation screen. ManualBankReconciliation checks the
 * caller and that the firm exists for the financial year, stores the request in fields, and works
 * out the selected month's first and last day. It then runs three queries in parallel: one yields
 * the opening balance, one a computed bank balance, and one the voucher rows to reconcile. Each
 * query writes its table to a shared field and any error to strOraError. Once all finish, the
 * opening balance may be moved forward by entries cleared on the clearance date, and the three
 * tables are returned as InsertBRD, UpdateBRD and DelBRD.
 */
using System.Data;
namespace sydaRio.Class.Transactions.BankReconciliation
{
    using System;
    using System.Linq;
    using sydaRio.Class.Utility;
    using sydaRio.Class.LibraryFunctions;
    using System.Threading.Tasks;


    public class DALDARA_ManualBankReconciliation : DALDARA_Connection

    {
        #region "Properties"

        /// <summary>
        /// These fields carry one request's inputs to the three query methods, which take no
        /// parameters, so ManualBankReconciliation must set them before starting the tasks.
        /// </summary>
        int pFirmNo = 0;
        DateTime pClearanceDate;
        string pBankCode;
        int pMonth = 0;
        ReconciliationType pRecoType;
        string pFinancialYear;
        /// <summary>
        /// Result tables for the opening balance, the computed bank balance and the voucher rows;
        /// each is replaced by the query method that fills it.
        /// </summary>
        DataTable dtTblInsertBRD = null;
        DataTable dtTblUpdateBRD = null;
        DataTable dtTblDelBRD = null;
        /// <summary>
        /// Shared error slot for the parallel queries; a failing query sets it to its error text
        /// plus a newline, and any non-empty value makes the public method return an empty DataSet.
        /// </summary>
        string strOraError = string.Empty;
        /// <summary>
        /// First and last day of the selected month, derived from pMonth and pFinancialYear.
        /// </summary>
        DateTime pDateFrom;
        DateTime pDateTo;
        #endregion
        #region "Constructor"

        /// <summary>
        /// This constructor is blank
        /// </summary>
        public DALDARA_ManualBankReconciliation()
        {

        }

        #endregion
        #region "Methods"
        /// <summary>
        /// Returns three tables on success and sets the message to the success constant; on a
        /// failed check, a query error or an exception it returns an empty DataSet with the reason
        /// in ManualBankReconciliationErrorMessage.
        /// </summary>
        public DataSet ManualBankReconciliation(string UserName, string Password, string DataString, Int32 FirmNumber, DateTime ClearanceDate, string BankCode, Int32 Month, ReconciliationType RecoType, string FinancialYear, string FiredFrom, ref string ManualBankReconciliationErrorMessage)
        {

            try
            {


                #region "Set Parameters"
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                #endregion
                // A false result leaves MethodCheck's message in the ref parameter and stops
                // before any query runs.
                if (MethodCheck(FiredFrom, FirmNumber, ref ManualBankReconciliationErrorMessage) == false)
                {
                    return new DataSet();
                }
                else
                {

                    pFirmNo = FirmNumber;
                    pClearanceDate = ClearanceDate;
                    pBankCode = BankCode;
                    pMonth = Month;
                    pRecoType = RecoType;
                    pFinancialYear = FinancialYear;
                    string SqlQry = string.Empty;
                    string strError = string.Empty;
                    SqlQry = "";
                    SqlQry += " Select Firm_No, Firm_Name, Firm_StartDate "; // 0,1,2
                    SqlQry += " From Firm ";
                    SqlQry += " Where Firm_No = " + pFirmNo.ToString();
                    SqlQry += string.Format(" And Fin_Year = '{0}' ", EscapeSqlText(pFinancialYear));
                    SqlQry += string.Format(" And Firm_StartDate <= '{0:dd-MMM-yyyy}' ", pClearanceDate);
                    DataTable dtTblFirmNo = ExecuteQuery(SqlQry, ref strError);
                    // A query counts as successful only when the first seven characters of
                    // strError match the success constant; any other text is passed back
                    // unchanged.
                    if (strError.Substring(0, 7) != ConstantFunctions.GetStringAlreadyCorrect)
                    {
                        ManualBankReconciliationErrorMessage = strError;
                        return new DataSet();
                    }
                    // Only the first row is checked; a zero Firm_No there is treated as no
                    // matching firm.
                    if (Convert.ToInt32(dtTblFirmNo.Rows[0]["Firm_No"]) == 0)
                    {
                        ManualBankReconciliationErrorMessage = ConstantFunctions.GetStringNoFirmExists;
                        return new DataSet();
                    }

                    #region "To Get Year Period"
                    // Months 4 to 12 take their year from the first four characters of the
                    // financial-year string, and months 1 to 3 from index 5 on; with a string of
                    // the form YYYY-YYYY, month 11 uses the first four digits and month 2 the four
                    // after the dash.
                    if (pMonth >= 4 && pMonth <= 12)
                    {
                        pDateFrom = new DateTime(Convert.ToInt32(pFinancialYear.Substring(0, 4)), pMonth, 1);
                    }
                    else
                    {
                        pDateFrom = new DateTime(Convert.ToInt32(pFinancialYear.Substring(5)), pMonth, 1);
                    }
                    // Last day of the same month, so month 2 ends on the 29th in a leap year and
                    // on the 28th otherwise.
                    pDateTo = new DateTime(pDateFrom.Year, pDateFrom.Month, DateTime.DaysInMonth(pDateFrom.Year, pDateFrom.Month));
                    // Resets the shared results so nothing from an earlier call survives; the
                    // tasks then replace these tables.
                    dtTblInsertBRD = new DataTable();
                    dtTblUpdateBRD = new DataTable();
                    dtTblDelBRD = new DataTable();
                    strOraError = string.Empty;
                    #endregion

                    #region " To Get Data to Process as per Selection on Form"

                    // The three queries only read the request fields and each writes its own
                    // table, so they run concurrently; WaitAll blocks until all have finished
                    // before any result or error is read.
                    Task[] taskModules = new Task[3];
                    taskModules[0] = Task.Factory.StartNew(() => GetDataForReco());
                    taskModules[1] = Task.Factory.StartNew(() => GetViewData());
                    taskModules[2] = Task.Factory.StartNew(() => GetRecoDefaultBankData());
                    Task.WaitAll(taskModules);

                    if (string.IsNullOrEmpty(strOraError) == false)
                    {
                        ManualBankReconciliationErrorMessage = strOraError;
                        return new DataSet();
                    }
                    #endregion
                }

                // For bank and cash accounts, the opening balance in the first row is moved
                // forward by the net of voucher rows cleared on the clearance date.
                if (AccountType == "Bank" || AccountType == "Cash")
                {
                    if (dtTblInsertBRD != null)
                    {
                        if (dtTblInsertBRD.Rows.Count > 0)
                        {
                            double dbAmnt = Convert.ToDouble(dtTblInsertBRD.Rows[0]["OpeningBalance"]);
                            double dbTotEntryAmnt = 0;
                            if (dtTblDelBRD != null)
                            {
                                if (dtTblDelBRD.Rows.Count > 0)
                                {
                                    // Keeps rows whose clearance date falls on the same calendar
                                    // day as ClearanceDate and not later in time, then sums debit
                                    // minus credit; an opening balance of 1000 plus one such row
                                    // with Dr 200 and Cr 50 gives 1150.
                                    dbTotEntryAmnt = dtTblDelBRD.AsEnumerable().Where(drRow => !drRow.IsNull("BRV_ClearanceDate")).Where(drRow => drRow.Field<DateTime>("BRV_ClearanceDate").ToString("dd/MM/yyyy") == ClearanceDate.ToString("dd/MM/yyyy")).Where(drRow => drRow.Field<DateTime>("BRV_ClearanceDate") <= ClearanceDate).Select(drRow => Convert.ToDouble(drRow["BRV_DrAmount"]) - Convert.ToDouble(drRow["BRV_CrAmount"])).Sum();
                                }
                            }
                            dbAmnt += dbTotEntryAmnt;
                            dtTblInsertBRD.Rows[0]["OpeningBalance"] = dbAmnt;
                        }
                    }
                }

                // The table names are how the caller tells the three results apart.
                dtTblInsertBRD.TableName = "InsertBRD";
                dtTblUpdateBRD.TableName = "UpdateBRD";
                dtTblDelBRD.TableName = "DelBRD";
                DataSet dsNew = new DataSet();
                dsNew.Tables.Add(dtTblInsertBRD);
                dsNew.Tables.Add(dtTblUpdateBRD);
                dsNew.Tables.Add(dtTblDelBRD);
                ManualBankReconciliationErrorMessage = ConstantFunctions.GetStringAlreadyCorrect;

                return dsNew;
            }
            catch (Exception ex)
            {
                // Any exception, such as an empty firm result or a badly formed financial year,
                // ends here with an empty DataSet.
                ManualBankReconciliationErrorMessage = BuildErrorMessage(ex, 2, "ClsBankReconciliationGet.ManualBankReconciliation", ConstantFunctions.GetCalledFrom);
                return new DataSet();
            }

        }



        /// <summary>
        /// Builds a one-row table holding the computed bank balance. It adds statement entries
        /// cleared by the clearance date but dated after the period to closing balances up to the
        /// period end, then negates the sum.
        /// </summary>
        private void GetViewData()
        {
            string strSqlQryView = string.Empty;
            string strError = string.Empty;
            dtTblUpdateBRD = new DataTable();
            dtTblUpdateBRD.Columns.Add("BankBalance", typeof(decimal));
            strSqlQryView = "";
            // Nvl turns an empty sum into 0, and an aggregate without grouping returns one row.
            strSqlQryView += " Select Nvl(Sum(Dr_Amount), 0) ";
            strSqlQryView += " - Nvl(Sum(Cr_Amount), 0) BankBalance ";
            strSqlQryView += " From Bank_Statement ";
            strSqlQryView += " Where Firm_No = " + pFirmNo.ToString();
            strSqlQryView += string.Format(" And Bank_Code = '{0}' ", EscapeSqlText(pBankCode));
            strSqlQryView += string.Format(" And Clearance_Date <= '{0}' ", pClearanceDate.ToString("dd-MMM-yyyy"));
            strSqlQryView += string.Format(" And Voucher_Date > '{0:dd-MMM-yyyy}' ", pDateTo);

            DataTable dtTblView = new DataTable();
            dtTblView = ExecuteQuery(strSqlQryView, ref strError);
            if (strError.Substring(0, 7) != ConstantFunctions.GetStringAlreadyCorrect)
            {
                strOraError = strError + Environment.NewLine;
                return;
            }

            if (dtTblView != null && dtTblView.Rows.Count > 0)
            {
                dtTblUpdateBRD.Rows.Add(new object[] { dtTblView.Rows[0]["BankBalance"] });
            }
            else
            {
                // The fallback zero row guarantees row 0 exists for the second step to update.
                dtTblUpdateBRD.Rows.Add(new object[] { 0 });
            }

            strSqlQryView = "";
            strSqlQryView += " Select Nvl(Sum(Closing_Balance), 0) BankBalance ";
            strSqlQryView += " From Bank_Balance ";
            strSqlQryView += " Where Firm_No = " + pFirmNo.ToString();
            strSqlQryView += string.Format(" And Bank_Code = '{0}' ", EscapeSqlText(pBankCode));
            strSqlQryView += string.Format(" And Fin_Year = '{0}' ", EscapeSqlText(pFinancialYear));
            strSqlQryView += string.Format(" And Balance_Date <= '{0:dd-MMM-yyyy}' ", pDateTo);

            dtTblView = new DataTable();
            dtTblView = ExecuteQuery(strSqlQryView, ref strError);
            if (strError.Substring(0, 7) != ConstantFunctions.GetStringAlreadyCorrect)
            {
                strOraError = strError + Environment.NewLine;
                return;
            }

            if (dtTblView != null && dtTblView.Rows.Count > 0)
            {
                // Adds the closing-balance sum and flips the sign, so a statement figure of 300
                // and closing balances of 700 give -1000; with no rows from the second query, the
                // first figure stays as it was.
                dtTblUpdateBRD.Rows[0]["BankBalance"] = (Convert.ToDecimal(dtTblUpdateBRD.Rows[0]["BankBalance"]) + Convert.ToDecimal(dtTblView.Rows[0]["BankBalance"])) * -1;
            }
        }


        #region "To Get Opening Balance"

        /// <summary>
        /// Fills dtTblInsertBRD with one OpeningBalance value. For month 4 it is the year's
        /// recorded opening balance; for any other month it is the sum of closing balances dated
        /// before the month's first day.
        /// </summary>
        private void GetDataForReco()
        {
            string strQry = string.Empty;
            string strError = string.Empty;

            if (pMonth == 4)
            {
                strQry = "";
                strQry += " Select Nvl(Sum(Opening_Balance), 0) OpeningBalance ";
                strQry += " From Bank_Balance ";
                strQry += " Where Firm_No = " + pFirmNo.ToString();
                strQry += string.Format(" And Bank_Code = '{0}' ", EscapeSqlText(pBankCode));
                strQry += string.Format(" And Fin_Year = '{0}' ", EscapeSqlText(pFinancialYear));
                strQry += " And Balance_Type = 'O' ";
            }
            else
            {
                strQry = "";
                strQry += " Select Nvl(Sum(Closing_Balance), 0) OpeningBalance ";
                strQry += " From Bank_Balance ";
                strQry += " Where Firm_No = " + pFirmNo.ToString();
                strQry += string.Format(" And Bank_Code = '{0}' ", EscapeSqlText(pBankCode));
                strQry += string.Format(" And Balance_Date < '{0:dd-MMM-yyyy}' ", pDateFrom);
                strQry += string.Format(" And Fin_Year = '{0}' ", EscapeSqlText(pFinancialYear));
            }

            dtTblInsertBRD = ExecuteQuery(strQry, ref strError);
            if (strError.Substring(0, 7) != ConstantFunctions.GetStringAlreadyCorrect)
            {
                strOraError = strError + Environment.NewLine;
                return;
            }
        }
        #endregion

        #region "To Get Data For Selection of pRecoType"
        /// <summary>
        /// Fills dtTblDelBRD from the view with voucher lines whose sub-ledger is the bank and
        /// whose ledger is not. Rows run up to the period end in this financial year, are filtered
        /// by the chosen reconciliation type, and are ordered by voucher date, then reference.
        /// </summary>
        private void GetRecoDefaultBankData()
        {
            string SqlQuery = string.Empty;
            string strError = string.Empty;
            // The year start is the first of April in the first year of the financial-year string,
            // formatted like the other date literals.
            int yearFrom = Convert.ToInt32(pFinancialYear.Substring(0, 4));
            string strYearStart;
            DateTime dtYearStart = new DateTime(yearFrom, 4, 1);
            strYearStart = dtYearStart.ToString("dd-MMM-yyyy");
            SqlQuery += " Select brv.BRV_RefNo, brv.BRV_VoucherNo, brv.BRV_VoucherDate, brv.BRV_GLCode, brv.BRV_SGLCode, ";
            SqlQuery += " brv.BRV_Ledgeracct, brv.BRV_Particulars, brv.BRV_Narration, brv.BRV_MasterRefNo, brv.BRV_MasterType, ";
            SqlQuery += " brv.BRV_ChequeNo, brv.BRV_ChequeDate, brv.BRV_ShowAt, brv.BRV_TranStatus, brv.BRV_ClearanceDate, ";
            SqlQuery += " brv.BRV_DrAmount, brv.BRV_CrAmount, brv.BRV_LineTranNo, brv.BRV_TranSource, brv.BRV_TranType, ";
            SqlQuery += " brv.BRV_PostedOn, brv.BRV_UserId ";
            SqlQuery += " From vw_FBSTBRecRev brv ";
            SqlQuery += " Where brv.BRV_SchemeCode IN('BR','CP','CR') "; //Code For Bank Branch  Cash
            SqlQuery += string.Format(" And brv.BRV_SGLCode = '{0}' ", EscapeSqlText(pBankCode));
            SqlQuery += string.Format(" And brv.BRV_FrmNo = {0} ", pFirmNo);
            SqlQuery += string.Format(" And brv.BRV_GLCode <> '{0}' ", EscapeSqlText(pBankCode));
            SqlQuery += string.Format(" And brv.BRV_VoucherDate <= '{0:dd-MMM-yyyy}' ", pDateTo);
            SqlQuery += string.Format(" And brv.BRV_FinYear = '{0}' ", EscapeSqlText(pFinancialYear));
            // AllEntries keeps uncleared rows and rows cleared from the year start on;
            // OnlyReconcilied keeps only the cleared rows of that set; OnlyUnreconcilied keeps
            // only uncleared rows.
            switch (pRecoType)
            {
                case ReconciliationType.AllEntries:
                    SqlQuery += string.Format(" And (brv.BRV_ClearanceDate Is Null Or brv.BRV_FinYear <> '{0}' Or brv.BRV_ClearanceDate >= '{1}') ", EscapeSqlText(pFinancialYear), strYearStart);
                    break;
                case ReconciliationType.OnlyReconcilied:
                    SqlQuery += string.Format(" And brv.BRV_ClearanceDate Is Not Null And (brv.BRV_FinYear <> '{0}' Or brv.BRV_ClearanceDate >= '{1}') ", EscapeSqlText(pFinancialYear), strYearStart);
                    break;
                case ReconciliationType.OnlyUnreconcilied:
                    SqlQuery += " And brv.BRV_ClearanceDate Is Null ";
                    break;
            }
            SqlQuery += " Order By brv.BRV_VoucherDate, brv.BRV_RefNo ";

            dtTblDelBRD = ExecuteQuery(SqlQuery, ref strError);
            if (strError.Substring(0, 7) != ConstantFunctions.GetStringAlreadyCorrect)
            {
                strOraError = strError + Environment.NewLine;
                return;
            }
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null
        /// and formats as empty text.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
        /// <summary>
        /// Chooses which voucher rows GetRecoDefaultBankData returns.
        /// </summary>
        public enum ReconciliationType
        {
            AllEntries,
            OnlyReconcilied,
            OnlyUnreconcilied
        }

    }
}
