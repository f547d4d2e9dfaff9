/*
 * Builds one SQL statement for a client trial balance from resource text fragments and runs it,
 * optionally merging in a client holding valuation. TrialBalance stores the login on the inherited
 * connection, checks the call with MethodCheck and appends fragments in a fixed order, with some
 * chosen by the internal flags and by CombinedText. GetIncomeAndExpenditure runs the statement and
 * leaves its result and error in instance fields, which TrialBalance reads afterwards. When both
 * IsClientFinancial and IsHoldingValuation are set, the statement and ClientWiseHoldingPattern run
 * as two parallel tasks, and the holding rows are merged into the statement rows by key. Errors
 * come back through the ref message, paired with an empty table.
 */
using System;
using System.Data;
using sydaRio.Class.Reports.MIS;
using sydaRio.Class.Utility;
using sydaRio.Class.Masters;
using sydaRio.Properties;
using System.Threading.Tasks;
namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_TrialBalance : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Backing fields for the internal properties below. The caller sets them before calling
        /// TrialBalance, and TrialBalance reads them while it builds the statement.
        /// </summary>
        private bool _bIsClientFinancial;
        private bool _bIsDPAccount;
        private bool _bIsHoldingValuation;
        private decimal _iValuationValue;
        private bool _bIsShowAccountDetails;
        private DateTime _dtHoldingDate;
        private DateTime _dtClosingDate;
        private bool _bExcludeZeroBalance;
        /// <summary>
        /// Result of the last GetIncomeAndExpenditure run. It belongs to the instance, so each run
        /// replaces it, and on success TrialBalance returns this same object to the caller.
        /// </summary>
        private DataTable _dtFinStatement = new DataTable();
        /// <summary>
        /// Error text written by GetIncomeAndExpenditure. TrialBalance declares a local with the
        /// same name, so inside TrialBalance this field is reached only as this._strErrorMessage.
        /// </summary>
        private string _strErrorMessage = string.Empty;

        public DALDARA_TrialBalance()
        {
        }
        #region "MEMBER VARIABLE"
        /// <summary>
        /// When true, this adds the client-financial fragments to the statement. Together with
        /// IsHoldingValuation it selects the parallel holding-valuation path.
        /// </summary>
        internal bool IsClientFinancial { get { return _bIsClientFinancial; } set { _bIsClientFinancial = value; } }
        /// <summary>
        /// This flag is read only in tests that also require IsClientFinancial, so it has no effect
        /// on its own.
        /// </summary>
        internal bool IsDPAccount { get { return _bIsDPAccount; } set { _bIsDPAccount = value; } }
        /// <summary>
        /// Read only together with IsClientFinancial: both must be true for the holding pattern to
        /// be fetched and merged.
        /// </summary>
        internal bool IsHoldingValuation { get { return _bIsHoldingValuation; } set { _bIsHoldingValuation = value; } }
        internal decimal ValuationValue { get { return _iValuationValue; } set { _iValuationValue = value; } }
        /// <summary>
        /// False appends the ST_CLIENT_PARM45 fragment, and true appends a union block instead, so
        /// exactly one of the two is always present.
        /// </summary>
        internal bool IsShowAccountDetails { get { return _bIsShowAccountDetails; } set { _bIsShowAccountDetails = value; } }
        /// <summary>
        /// HoldingDate and ClosingDate are used only as arguments to ClientWiseHoldingPattern in
        /// the holding-valuation path.
        /// </summary>
        internal DateTime HoldingDate { get { return _dtHoldingDate; } set { _dtHoldingDate = value; } }
        internal DateTime ClosingDate { get { return _dtClosingDate; } set { _dtClosingDate = value; } }
        internal bool ExcludeZeroBalance { get { return _bExcludeZeroBalance; } set { _bExcludeZeroBalance = value; } }
        #endregion
        #region "Client Login -> Transaction -> Statement of Results"
        /// <summary>
        /// Function to get Client's Parameters for Financial Statements generation.
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="Datastring"></param>
        /// <param name="FirmNumber"></param>
        /// <param name="FromTBDate"></param>
        /// <param name="ToTBDate"></param>
        /// <param name="IsSummaryClient"></param>
        /// <param name="FinancialYear"></param>
        /// <param name="TrialBalance_ErrorMessage"></param>
        /// <param name="BranchCode"></param>
        /// <param name="FiredFrom"></param>
        /// <returns></returns>
        public DataTable TrialBalance(string UserName, string Password, string Datastring, int FirmNumber, DateTime FromTBDate, DateTime ToTBDate, bool IsSummaryClient, string FinancialYear, string BranchCode, string FiredFrom, ref string TrialBalance_ErrorMessage)
        {
            // Starts as an empty table. The catch block returns this variable, so after a failure
            // the caller gets either this empty table or whatever was assigned to it before the
            // exception.
            DataTable _dtDestination = new DataTable();
            string _strSelectQry = string.Empty;
            // Shadows the field of the same name. It receives only the holding-pattern error,
            // through the ref argument inside the second task.
            string _strErrorMessage = string.Empty;
            try
            {
                // The login goes onto the inherited connection members first, so it is in place
                // before MethodCheck and the query run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = Datastring;
                // If the check fails, no statement is built, and the caller gets an empty table
                // plus whatever message MethodCheck wrote into TrialBalance_ErrorMessage.
                if (!MethodCheck(FiredFrom, FirmNumber, ref TrialBalance_ErrorMessage))
                {
                    return DataTableExtension.Empty_Datatable();
                }
                // Client Parameter computation.
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM160);
                // Each ConcatWithSpace call returns the string with one more fragment added, and
                // the call order is the order of the SQL text. Moving, adding or dropping a call
                // therefore changes the statement that runs.
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM161);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM162);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM11);
                // The firm number is added with its fragment as plain integer text, so it needs no
                // quote escaping.
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM1369, FirmNumber.ToString());
                // FinancialYear goes through EscapeSqlValue before it is formatted in. For
                // example, ab'c becomes ab''c. A null year is passed on as null, which
                // string.Format renders as empty text.
                _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_OPR_ADV_P_02, EscapeSqlValue(FinancialYear)));
                // The date is put in through the fragment's format placeholder, so its text form
                // depends on that placeholder and on the current culture.
                _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_COMP_WITH_FROM_DATE, FromTBDate));
                // CombinedText is an inherited member. When it is null or empty, this filter is
                // left out. Here ST_OPR_ADV_P_34 inside it is swapped for ST_OPR_ADV_P_03, while
                // the later filter swaps it for ST_OPR_ADV_P_12.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_OPR_ADV_P_44, CombinedText.Replace(Resources.ST_OPR_ADV_P_34, Resources.ST_OPR_ADV_P_03)));
                }
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM163);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM164);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM165);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM18);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1158);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1159);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM16);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1161);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1160);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM18);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1158);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM22);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM16);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1161);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1235);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM18);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM12223);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1159);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM16);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1161);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM2);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM18);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM12223);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM22);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM16);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_TB_PARM1161);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM166);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM11);
                // This second block repeats the firm and year filters and is bounded by both
                // FromTBDate and ToTBDate, whereas the first block used only FromTBDate.
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM1369, FirmNumber.ToString());
                _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_OPR_ADV_P_02, EscapeSqlValue(FinancialYear)));
                _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_TB_CONST_FROM_DATE, FromTBDate));
                _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_TB_CONST_INCLUDE_TO_DATE, ToTBDate));
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_OPR_ADV_P_44, CombinedText.Replace(Resources.ST_OPR_ADV_P_34, Resources.ST_OPR_ADV_P_03)));
                }
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_STRING_OPR_ADVANCED);
                // IsSummaryClient is read here and again for the branch, grouping and closing
                // fragments further down. A summary run appends a union with client fragments, and
                // any other run appends the ordering fragment instead.
                if (IsSummaryClient)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_TB_CONST_UNION);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_CLIENT_PARM1);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_CLIENT_PARM2);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_CLIENT_PARM3);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_CLIENT_PARM4);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM13);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM6);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM11);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM12);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM14);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM66);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM13);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM6);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM11);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM12);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM21);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CONST_USERCONT_PARM48);
                }
                else
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_TB_CONST_ORDER_BY);
                }
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_STRING_OPER_ADV);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM3);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM34);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM353);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM354);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM355);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM356);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM357);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM358);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM359);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM354);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM360);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM361);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM357);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM358);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM362);
                // The IsClientFinancial and IsDPAccount checks below give three cases. With both
                // true, the balance-main-client fragments and ST_UTILITY_FP_VALIDATE_DDL_LAST are
                // added. With only IsClientFinancial true, ST_UTILITY_FP_VALIDATE_SDDL is added.
                // When IsClientFinancial is false, none of them is added.
                if (IsClientFinancial)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_FP_VALIDATE_CONDN);
                }
                if (IsClientFinancial && IsDPAccount)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT_WHERE_CLAUSE);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_BET_CM);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM37);
                }
                else if (IsClientFinancial && !IsDPAccount)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_FP_VALIDATE_SDDL);
                }
                // This fragment is added in every case, between the flag-dependent ones.
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_DIS_FIX_SHARE);
                if (IsClientFinancial && IsDPAccount)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_FP_VALIDATE_DDL_LAST);
                }
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM8);
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM363);
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // This is the same CombinedText filter as above, but ST_OPR_ADV_P_34 is
                    // replaced with ST_OPR_ADV_P_12 for this part of the statement.
                    _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_OPR_ADV_P_44, CombinedText.Replace(Resources.ST_OPR_ADV_P_34, Resources.ST_OPR_ADV_P_12)));
                }
                if (IsClientFinancial && IsDPAccount)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_SELECT_DUMP_NEW);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM364);
                }
                if (IsClientFinancial)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_USER_PARM2132);
                }
                _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM1369, FirmNumber.ToString());
                // The branch filter is optional. An empty or null BranchCode leaves the statement
                // unrestricted by branch, and a given code is quote-escaped first.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(string.Format(Resources.ST_SB_PARM1135, EscapeSqlValue(BranchCode)));
                }
                if (IsSummaryClient)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_USER_PARM48);
                }
                else
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM361);
                }
                // The same four fragments used earlier are added again at this later position when
                // both IsClientFinancial and IsDPAccount are true.
                if (IsClientFinancial && IsDPAccount)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_SELECT_BALANCE_MAIN_CLIENT_WHERE_CLAUSE);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_UTILITY_BET_CM);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM37);
                }
                if (!IsShowAccountDetails)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM45);
                }
                if (IsSummaryClient)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_USER_PARM4871);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_USER_PARM481);
                }
                if (IsShowAccountDetails)
                {
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_ANCH_UNION_PARM110);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM1);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM2);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM3);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM357);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM358);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM4);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM354);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM5);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM6);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM357);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_PARM358);
                    _strSelectQry = _strSelectQry.ConcatWithSpace(Resources.ST_CLIENT_PARM7);
                }
                // In this path the statement and the holding pattern run at the same time. Task 0
                // writes only the two instance fields, and task 1 writes only the locals
                // _dtDestination and _strErrorMessage, so the two tasks share no variable.
                if (IsClientFinancial && IsHoldingValuation)
                {
                    DALDARA_ClientWiseHoldingPattern _objHoldingPattern = new DALDARA_ClientWiseHoldingPattern();
                    System.Threading.Tasks.Task[] _tasks = new System.Threading.Tasks.Task[2];
                    _tasks[0] = System.Threading.Tasks.Task.Factory.StartNew(() => GetIncomeAndExpenditure(_strSelectQry));
                    // This call passes HoldingDate, ClosingDate, the branch and FiredFrom. Its
                    // table lands in _dtDestination and its error in the local _strErrorMessage.
                    _tasks[1] = System.Threading.Tasks.Task.Factory.StartNew<DataTable>(() => _dtDestination = _objHoldingPattern.ClientWiseHoldingPattern(UserName, Password, Datastring, FirmNumber, HoldingDate, ClosingDate, BranchCode, 0, decimal.Zero, decimal.Zero, decimal.Zero, string.Empty, FiredFrom, ref _strErrorMessage));
                    // Blocks until both tasks finish. If either task throws, WaitAll throws an
                    // AggregateException, which the catch below turns into an error message.
                    System.Threading.Tasks.Task.WaitAll(_tasks);
                    // Errors from both tasks are appended rather than assigned, so both can be
                    // reported. Any text the caller already put in TrialBalance_ErrorMessage also
                    // counts in the emptiness test that follows.
                    if (!IsErrorMessage(this._strErrorMessage))
                    {
                        TrialBalance_ErrorMessage = TrialBalance_ErrorMessage.ConcatWithSpace(this._strErrorMessage);
                    }
                    if (!IsErrorMessage(_strErrorMessage))
                    {
                        TrialBalance_ErrorMessage = TrialBalance_ErrorMessage.ConcatWithSpace(_strErrorMessage);
                    }
                    if (!string.IsNullOrEmpty(TrialBalance_ErrorMessage))
                    {
                        return new DataTable();
                    }
                    // Renames the holding table's columns to the names the statement table uses.
                    // The key column is then named ST_COLUMN_ADVICE_SIGN in both tables, so Merge
                    // can match rows.
                    _dtDestination.Columns[Resources.ST_MASTER_COLUMN_DESC].ColumnName = Resources.ST_COLUMN_ADVICE_SIGN;
                    _dtDestination.Columns[Resources.ST_COLUMN_TRADEMISC_BUYBROKREBMH].ColumnName = Resources.ST_MASTER_COLUMN_FIRMGROUPID;
                    // Makes the renamed column the key for Merge. Setting PrimaryKey throws if
                    // that column holds duplicate values, and that exception lands in the catch
                    // block.
                    _dtFinStatement.PrimaryKey = new DataColumn[] { _dtFinStatement.Columns[Resources.ST_COLUMN_ADVICE_SIGN] };
                    // Rows whose key matches a statement row take the holding table's values,
                    // unmatched rows are appended, and columns missing from _dtFinStatement are
                    // added by Merge's default schema handling.
                    _dtFinStatement.Merge(_dtDestination.Copy());
                    // The caller receives the instance field itself, now holding the merged rows.
                    _dtDestination = _dtFinStatement;
                }
                else
                {
                    // Without holding valuation, the statement runs on the calling thread and the
                    // result is read back from the fields.
                    GetIncomeAndExpenditure(_strSelectQry);
                    if (!IsErrorMessage(this._strErrorMessage))
                    {
                        // Unlike the parallel path, this replaces the caller's message instead of
                        // appending to it.
                        TrialBalance_ErrorMessage = this._strErrorMessage;
                        return DataTableExtension.Empty_Datatable();
                    }
                    _dtDestination = _dtFinStatement;
                }
                // Clears the message on success, so a non-empty message always comes with an empty
                // result.
                TrialBalance_ErrorMessage = string.Empty;
                return _dtDestination;
            }
            catch (Exception ex)
            {
                // Turns any exception, including one raised by WaitAll or by the key and merge
                // steps, into a message tagged with the trial-balance form id, a class path and
                // "-1".
                TrialBalance_ErrorMessage = BuildErrorMessage(ex, (int)BL_Exception_Frm.EnumExceptionFormID.TrialBalance, Resources.ST_ERRORLOG_FOR_CLASS_PATH + "/Reports/DALDARA_FinancialResults.cs", "-1");
                return _dtDestination;
            }
        }
        /// <summary>
        /// Private function to fill the financial statement datatable for the given query.
        /// </summary>
        /// <param name="strSelectQuery"></param>
        private void GetIncomeAndExpenditure(string strSelectQuery)
        {
            try
            {
                // Both the table and the error go into instance fields rather than return values,
                // so TrialBalance reads them only after this method, or its task, has finished.
                _dtFinStatement = ExecuteQuery(strSelectQuery, ref _strErrorMessage);
                if (!IsErrorMessage(_strErrorMessage))
                {
                    return;
                }
                // Only a successful result is also published to PublicValues.Instance.yDataTable.
                // After an error, that shared value keeps whatever it held before.
                PublicValues.Instance.yDataTable = _dtFinStatement;
            }
            catch (Exception ex)
            {
                // An exception is stored in the error field instead of being thrown, tagged with
                // ST_CONST_LBL_ZERO where TrialBalance uses "-1". The caller therefore sees it
                // only by checking this._strErrorMessage.
                _strErrorMessage = BuildErrorMessage(ex, (int)BL_Exception_Frm.EnumExceptionFormID.TrialBalance, Resources.ST_ERRORLOG_FOR_CLASS_PATH + "/Reports/DALDARA_FinancialResults.cs", Resources.ST_CONST_LBL_ZERO);
            }
        }
        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote, so ab'c becomes ab''c. A value without quotes comes back
            // unchanged, and null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
