/*
 * Builds and runs a debtors/creditors ageing report for one firm and merges optional lookup
 * figures into it. The SQL is assembled from resource fragments, filtered by parameters and by
 * instance members, and then run through ExecuteQuery. When a holding date is given, a
 * DebtorsQuery object fills its own table on a background task while the main query runs. The
 * method waits for that task before merging. Every query result is checked against one
 * success-prefix constant, and failures come back to the caller as null plus a message in the ref
 * parameter.
 */
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis : DALDARA_Connection
    {
        #region --( Control Methods )--------------------------------------------------

        /// <summary>
        /// Returns the ageing table, or null when validation or a query fails, with the reason
        /// written to the ref message. On success the ref message is set to the success constant.
        /// The Amount parameter is not read in this method.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysisOnBalance(string UserName, string Password, string DataString, int FirmNumber, DateTime AgeingDate, int AgeingNumber1, int AgeingNumber2, int AgeingNumber3, int AgeingNumber4, int AgeingNumber5, int AgeingNumber6, int AgeingNumber7, int AgeingNumber8, int AgeingNumber9, int AgeingNumber10, int AgeingNumber11, int AgeingNumber12, string DrCr, string FinancialYear, string BranchCode, string FromBranchCode, string ToBranchCode, string UDSBranchCode, decimal Amount, string FiredFrom, Boolean IsPreviousYear, DateTime? HoldingDate, DateTime? MarketRateDate, ref string DebitorsCreditorsAgeingAnalysis_ErrorMessage)
        {
            #region --( Local Variables )--

            // Holds the inputs for the background fill. The values are copied as the code assigns
            // them: UserName goes to CompanyCode, Password to BranchCode, DataString to UserName,
            // and FirmNumber to Period.
            DebtorsQuery State = new DebtorsQuery();
            State.CompanyCode = UserName;
            State.BranchCode = Password;
            State.UserName = DataString;
            State.Period = FirmNumber;
            State.FromDate = HoldingDate;
            State.ToDate = MarketRateDate;
            State.CurrencyCode = BranchCode;
            State.Reference = FiredFrom;

            // Stays empty unless the previous-year lookup returns a code. An empty value sends the
            // filter step down the same branch as a current-year run.
            String HoldingAccountCode = String.Empty;
            String QueryMessage = String.Empty;

            // Only slot 2 is ever assigned. The other slots stay null and are filtered out before
            // waiting.
            Task[] Async = new Task[10];

            // This one variable holds the holding-code lookup result first and the final report
            // table afterwards. The catch block returns whatever it holds at that moment.
            DataTable PreviousYearHoldingDataTable = new DataTable();

            #endregion

            try
            {
                #region --( Database Connection )--

                // The credentials are stored on the instance before any query runs, so that
                // ExecuteQuery uses them.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                #endregion

                #region --( Variable Initialization & Validation )--

                // MethodCheck fills the error message itself. This method only returns null and
                // sends no query.
                if (!MethodCheck(FiredFrom, FirmNumber, ref DebitorsCreditorsAgeingAnalysis_ErrorMessage))
                {
                    return null;
                }

                String SQL_Query = String.Empty;

                // The table and message are reset before the task starts, so FillTable begins from
                // a fresh table and not from one left by an earlier call.
                State.Table = new DataTable();
                State.Message = String.Empty;

                // The background fill starts only when HoldingDate has a value. The same test
                // later decides whether to wait for it and merge its rows.
                if (State.FromDate.HasValue)
                {
                    Async[2] = Task.Factory.StartNew(new Action(State.FillTable));
                }

                #region --( Code Body )--

                #region --( Get Receivable & Payable Holding A/c Code )--

                // The previous-year case first looks up a holding account code for the firm and
                // financial year. That code later picks the filter fragment to use.
                if (IsPreviousYear)
                {
                    // QuoteSafeText doubles single quotes in the year text before it is spliced
                    // into the SQL text.
                    SQL_Query = string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_1, FirmNumber, QuoteSafeText(FinancialYear));

                    PreviousYearHoldingDataTable = ExecuteQuery(SQL_Query, ref QueryMessage);

                    // A case-insensitive prefix test checks that the query message starts with the
                    // success constant. Any other message is wrapped with the newline into the
                    // caller's error text.
                    if (string.Compare(QueryMessage.Substring(0, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_34.Length), ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_34, true) != 0)
                    {
                        DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Format(ldMessages.DALDARA_DebitorsCreditorsAgeingAnalysis_Message, QueryMessage, Environment.NewLine);
                        return null;
                    }
                    else
                    {
                        // Only the first row's HOLDING_AC value is used, in upper case. Further
                        // rows are ignored.
                        HoldingAccountCode = PreviousYearHoldingDataTable.Rows[0].Field<String>("HOLDING_AC").ToUpper();
                        // The lookup table is disposed and replaced by an empty one. If an
                        // exception is thrown before the main query returns, the catch then hands
                        // back an empty table, not the disposed one.
                        PreviousYearHoldingDataTable.Dispose();

                        PreviousYearHoldingDataTable = new DataTable();
                    }
                }

                #endregion

                // The main query is built by appending fragments in a fixed order. Reordering the
                // appends changes the SQL text itself.
                SQL_Query = String.Empty;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_2;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_3;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_4;
                // FirmNumber is formatted into this fragment and appended again to fragment 66
                // further down, so the firm filter appears in two places.
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_5, FirmNumber);
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_6;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_45;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_8;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                // Each of the thirteen bucket blocks formats fragment 9 with a date and then
                // appends the fragment 10, 11 and 46 pattern plus a distinct closing fragment.
                // This first block uses AgeingDate itself.
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays(0));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_47;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                // Bucket boundary is AgeingDate plus (AgeingNumber - 1) * 30 days. For example,
                // AgeingNumber1 = 3 gives AgeingDate + 60 days, and a value of 1 gives AgeingDate
                // itself. The blocks below repeat this for AgeingNumber2 through AgeingNumber12.
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber1 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_48;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber2 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_49;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber3 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_50;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber4 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_51;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber5 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_52;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber6 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_53;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber7 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_54;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber8 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_55;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber9 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_56;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber10 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_57;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber11 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_58;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_7;
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_9, AgeingDate.AddDays((AgeingNumber12 - 1) * (30)));
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_59;
                // From here the fixed tail of the query follows, before the optional filters are
                // added.
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_13;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_14;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_15;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_60;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_61;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_62;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_63;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_64;
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_65;
                // The firm number is appended with a plain ToString and not through string.Format.
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_66 + FirmNumber.ToString();
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_67;
                // AgeingDate.AddDays(0) is the date itself, formatted into fragment 16.
                SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_16, AgeingDate.AddDays(0));
                // Both a current-year run and a previous-year run that found no holding code use
                // fragment 18 with the year. Only a found holding code switches to fragment 20,
                // which takes the code and the year.
                if (!(IsPreviousYear))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_18, QuoteSafeText(FinancialYear));
                }
                else if (String.IsNullOrEmpty(HoldingAccountCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_18, QuoteSafeText(FinancialYear));
                }
                else
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_20, QuoteSafeText(HoldingAccountCode), QuoteSafeText(FinancialYear));
                }
                // CombinedText, ReportTitle, CustomerCode, CustomerName, AccountCode and
                // AccountName are instance members, not parameters. Each one adds its filter only
                // when it is non-empty.
                if (!String.IsNullOrEmpty(CombinedText))
                {
                    // Quotes are doubled first, then every @ becomes ',' so that those inserted
                    // quotes are not doubled. For example, A@B becomes A','B.
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_21, QuoteSafeText(CombinedText).Replace("@", "','"));
                }
                // Each branch filter is added on its own, so any mix of branch, UDS branch,
                // from-branch and to-branch can apply together.
                if (!String.IsNullOrEmpty(BranchCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_68, QuoteSafeText(BranchCode));
                }
                if (!String.IsNullOrEmpty(UDSBranchCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_24, QuoteSafeText(UDSBranchCode));
                }
                if (!String.IsNullOrEmpty(FromBranchCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_22, QuoteSafeText(FromBranchCode));
                }
                if (!String.IsNullOrEmpty(ToBranchCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_23, QuoteSafeText(ToBranchCode));
                }
                if (!String.IsNullOrEmpty(ReportTitle))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_69, QuoteSafeText(ReportTitle));
                }
                if (!String.IsNullOrEmpty(CustomerCode))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_70, QuoteSafeText(CustomerCode));
                }
                if (!String.IsNullOrEmpty(CustomerName))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_71, QuoteSafeText(CustomerName));
                }
                if (!String.IsNullOrEmpty(AccountCode))
                {
                    // Account code and account name are upper-cased before quoting. Customer code
                    // and customer name are passed as given.
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_72, QuoteSafeText(AccountCode.ToUpper()));
                }
                if (!String.IsNullOrEmpty(AccountName))
                {
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_73, QuoteSafeText(AccountName.ToUpper()));
                }
                // Fragment 26 is appended whatever DrCr holds. Only the clause that follows
                // depends on DrCr.
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_26;
                // DrCr is compared ordinally and case-sensitively against two constants. The two
                // branches differ only in their last fragment, 74 or 31. Any other DrCr value adds
                // no clause here.
                if (String.Equals(DrCr, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_27))
                {
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_28;
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_29, AgeingDate.AddDays(0));
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_74;
                }
                else if (String.Equals(DrCr, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_30))
                {
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_28;
                    SQL_Query += string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_29, AgeingDate.AddDays(0));
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_10;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_11;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_46;
                    SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_31;
                }
                // The closing fragment is appended, and its result is then stored in the same
                // variable that the method returns.
                SQL_Query += ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_32;
                PreviousYearHoldingDataTable = ExecuteQuery(SQL_Query, ref QueryMessage);

                // The main query gets the same success-prefix test as the holding lookup. A
                // failure returns null, and any background task is not waited on.
                if (string.Compare(QueryMessage.Substring(0, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_34.Length), ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_34, true) != 0)
                {
                    DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Format(ldMessages.DALDARA_DebitorsCreditorsAgeingAnalysis_Message, QueryMessage, Environment.NewLine);
                    return null;
                }

                // The result table is given a fixed name from the constants before it is returned.
                PreviousYearHoldingDataTable.TableName = ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_33;

                // Setting the ref message to the success constant tells the caller this run
                // succeeded.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_34;

                // Two decimal columns are added to every row. They stay DBNull unless the merge
                // below finds a matching lookup row.
                DataColumn VisibleBalance = PreviousYearHoldingDataTable.Columns.Add(ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_35, typeof(decimal));
                DataColumn DisplayRound = PreviousYearHoldingDataTable.Columns.Add(ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_37, typeof(decimal));

                #region --( BulkBalance )--

                // The merge runs only in the same case that started the background fill.
                if (State.FromDate.HasValue)
                {
                    // Null slots are removed because Task.WaitAll throws on a null element. An
                    // exception raised in FillTable surfaces here as an AggregateException and
                    // goes to the catch.
                    Task.WaitAll(Async.Where(AsyncTask => AsyncTask != null).ToArray());

                    // The merge is skipped when FillTable leaves no table or a table with no
                    // columns. The added columns then stay DBNull.
                    if (State.Table != null)
                    {
                        if (State.Table.Columns.Count > 0)
                        {
                            // Each report row is matched to the lookup table by the value of one
                            // of its columns.
                            foreach (DataRow Row2 in PreviousYearHoldingDataTable.Rows)
                            {
                                // The row's column value is formatted into filter fragment 38 for
                                // DataTable.Select. Only the first matching row is used.
                                DataRow[] FilteredRow = State.Table.Select(string.Format(ldResources.DALDARA_DebitorsCreditorsAgeingAnalysis_38, Row2.Field<String>(ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_39)));

                                // A report row with no match keeps DBNull in both added columns.
                                if (FilteredRow.Length != 0)
                                {
                                    // A DBNull lookup value is stored as 0, so a matched row with
                                    // an empty lookup value shows zero rather than null.
                                    Row2[ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_35] = FilteredRow[0].IsNull(ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_41) ? 0m : Convert.ToDecimal(FilteredRow[0][ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_41]);
                                    // The second added column takes its value from column 42 of
                                    // the same matched row.
                                    Row2[ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_37] = FilteredRow[0].IsNull(ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_42) ? 0m : Convert.ToDecimal(FilteredRow[0][ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_42]);
                                }
                            }
                        }
                    }
                }

                // The table is returned with the two merged columns filled wherever a lookup row
                // matched.
                return PreviousYearHoldingDataTable;

                #endregion

                #endregion

                #endregion
            }
            catch (Exception Exception)
            {
                #region --( Exception Catch )--

                // BuildErrorMessage turns the exception and two constants into the caller's
                // message text.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = BuildErrorMessage(Exception, 0, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_43, ldConstants.DALDARA_DebitorsCreditorsAgeingAnalysis_44);
                // This returns the current contents of the shared table variable: an empty table
                // before the main query, or the partly merged result after it. It does not return
                // null.
                return PreviousYearHoldingDataTable;

                #endregion
            }
        }

        /// <summary>
        /// Prepares text for splicing into SQL literals. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static String QuoteSafeText(String Value)
        {
            // A null input is returned as null. Callers pass the result into string.Format, which
            // renders null as empty text.
            return Value == null ? Value : Value.Replace("'", "''");
        }

        #endregion
    }
}
