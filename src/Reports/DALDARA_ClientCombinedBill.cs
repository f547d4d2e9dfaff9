/*
 * Builds a combined client bill report for one firm as a DataSet of five tables, all read from
 * Oracle through the inherited ExecuteQuery. ClientCombinedBill checks firm access, looks up the
 * first financial year's start and end dates and a second-year start date, then assembles a client
 * filter query from the caller's criteria. That filter text goes to six worker methods, each run
 * on its own thread; each worker replaces one shared table field or writes an error into one of
 * the ClientCombinedBill_n string fields. The caller polls the threads, stops them, and, when no
 * error was written, subtracts detail amounts from matching rows of the main table before copying
 * the tables into the result. The year dates must be in their fields before the threads start,
 * because the workers read them from there and not from parameters.
 */
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using Support;
using System;
using System.Data;
using System.Linq;
using System.Threading;


namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Holds all inputs and results of one report run in instance fields that the worker threads
    /// read and write, so two overlapping calls on the same instance would overwrite each other's
    /// dates, tables and error text.
    /// </summary>
    public sealed class DALDARA_ClientCombinedBill : DALDARA_Connection
    {
        # region "Variable Declaration"
        /// <summary>
        /// Appended as plain digits to every query, both in ClientCombinedBill and in each worker,
        /// so no escaping is needed for it.
        /// </summary>
        private int _FirmNumber;
        /// <summary>
        /// Together with _ToBillDate, this bounds the year lookup, both client filter branches and
        /// worker 1's bill query.
        /// </summary>
        private DateTime _FromBillDate;
        private DateTime _ToBillDate;
        /// <summary>
        /// Set from the first lookup, together with _FirstFinancialYearToDate. Workers 2, 3, 4 and
        /// 6 bound their queries with these two dates rather than with the bill dates.
        /// </summary>
        private DateTime _FirstFinancialYearFromDate;
        private DateTime _FirstFinancialYearToDate;
        /// <summary>
        /// Taken from the second lookup or derived from the first year's start by a fixed day
        /// offset. Only worker 3 reads it.
        /// </summary>
        private DateTime _SecondFinancialYearFromDate;
        /// <summary>
        /// The bounce flag and range are stored here, but the bounce query itself is built from the
        /// method's own parameters.
        /// </summary>
        private bool _IsBounce;
        private DateTime _BounceFromDate;
        private DateTime _BounceToDate;

        /// <summary>
        /// The stored report option; the branch logic compares the ReportOption parameter, not this
        /// field.
        /// </summary>
        private string _ReportOption = string.Empty;
        /// <summary>
        /// Escaped and placed in a literal by the bounce filter and by worker 4's second query.
        /// </summary>
        private string _FinancialYear = string.Empty;

        /// <summary>
        /// Replaced by worker 1's result. After all threads stop, it is adjusted with the rows of
        /// _Table_IncorrectUPItransaction and returned as the first table.
        /// </summary>
        private DataTable _Table = new DataTable();
        /// <summary>
        /// Each of these empty tables stands only until its worker assigns the query result to the
        /// field.
        /// </summary>
        private DataTable _Table_BackOfficeGST = new DataTable();
        private DataTable _Table_TransactionGST = new DataTable();
        private DataTable _Table_FoundationFeeGST = new DataTable();
        private DataTable _Table_YearMaster  = new DataTable();
        /// <summary>
        /// Filled by worker 6 and used only to adjust _Table. It is never added to the returned
        /// DataSet.
        /// </summary>
        private DataTable _Table_IncorrectUPItransaction  = new DataTable();

        /// <summary>
        /// Error slots written by the workers: _1 by worker 1, _2 by worker 2, _3 by worker 3, _4
        /// by both queries of worker 4, and _5 by both worker 5 and worker 6. Any non-empty slot
        /// ends the polling loop. Nothing in this class clears them, so a run depends on starting
        /// with them empty.
        /// </summary>
        private string ClientCombinedBill_1 = string.Empty;
        private string ClientCombinedBill_2 = string.Empty;
        private string ClientCombinedBill_3 = string.Empty;
        private string ClientCombinedBill_4 = string.Empty;
        private string ClientCombinedBill_5 = string.Empty;
        #endregion

        /// <summary>
        /// Returns the report tables and reports status through ClientCombinedBill_ErrorMessage. On
        /// success the message is set to the shared status text also used to test each query. After
        /// a failed lookup or worker the DataSet comes back with no tables and the message holds
        /// formatted error text. After an exception a new empty DataSet is returned along with
        /// BuildErrorMessage's text. When access is refused, DataSetHolder.DataSet is returned
        /// instead of a new set.
        /// </summary>
        public DataSet ClientCombinedBill(string UserName, string Password, string DataString,
                                            int FirmNumber, DateTime FromBillDate, DateTime ToBillDate, string FinancialYear,
                                            Boolean EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                            string GroupCode, string UDSClientId, string FromClientName, string ToClientName,
                                            string FromClientCode, string ToClientCode, string ReportOption, string FiredFrom,
                                            Boolean IsBounce, DateTime BounceDateFrom, DateTime BounceDateTo,
                                            ref string ClientCombinedBill_ErrorMessage)
        {
            string strSql = string.Empty;
            DataSet ds = new DataSet();
            try
            {
                // The credentials go into inherited properties before any ExecuteQuery, since
                // every query, including those run on the worker threads, goes through this same
                // instance.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // Inputs are copied into fields because the workers receive only the filter text
                // and read the firm, dates and financial year from the instance.
                this._FirmNumber = FirmNumber;
                this._ReportOption = ReportOption;
                this._FinancialYear = FinancialYear;
                this._FromBillDate = FromBillDate;
                this._ToBillDate = ToBillDate;
                this._IsBounce = IsBounce;
                _BounceFromDate = BounceDateFrom;
                _BounceToDate = BounceDateTo;

                String ErrorString = string.Empty;

                // Reused for the two date lookups below; each result is disposed once its values
                // have been read.
                DataTable ds_Dt = new DataTable();

                // The access check runs before any query. On refusal the method returns without
                // touching the database, leaving the message as Authorize set it through the ref
                // parameter.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ClientCombinedBill_ErrorMessage))
                {
                    return DataSetHolder.DataSet;
                }

                // First lookup: a row for the firm bounded by the bill dates, narrowed by
                // CombinedText when it is set. The row supplies the two first-year dates that the
                // workers depend on.
                strSql = "";
                strSql = strSql + EmbeddedStringReader.ReadString(131484);
                strSql = strSql + EmbeddedStringReader.ReadString(131583);
                strSql = strSql + EmbeddedStringReader.ReadString(62988);
                strSql = strSql + EmbeddedStringReader.ReadString(131658) + _FirmNumber.ToString();
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // CombinedText goes into its template only after one substring is swapped.
                    // This lookup swaps in a different replacement text from the one the three
                    // client filter branches use.
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(95731)));
                }
                // Dates go in through string.Format, so their text form is whatever format the
                // placeholder inside the template requests.
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(131701), _FromBillDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(131774), _ToBillDate);
                ds_Dt = ExecuteQuery(strSql, ref ErrorString);
                // ExecuteQuery reports status through ErrorString. A slice of it, with offset and
                // length from EmbeddedBlobReader, is compared to the shared status text, and any
                // difference is treated as failure. The ignoreCase argument is true when the
                // stored integer is non-zero. If ErrorString is shorter than the slice, Substring
                // throws and the outer catch answers. The same test follows every query in this
                // class.
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(5804), EmbeddedBlobReader.ReadInt(5808)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5812) != 0) != 0)
                {
                    ClientCombinedBill_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(131847), ErrorString, Environment.NewLine);
                    return ds;
                }
                // A row count not above the stored threshold means no matching year, and the
                // method stops with a message. A null start-date column in the first row stops it
                // as well.
                if (ds_Dt.Rows.Count > EmbeddedBlobReader.ReadInt(5816))
                {
                    if (ds_Dt.Rows[EmbeddedBlobReader.ReadInt(5820)].IsNull(EmbeddedStringReader.ReadString(63574)))
                    {
                        ClientCombinedBill_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(131890), Environment.NewLine);
                        return ds;
                    }
                    // Both dates are cast straight to DateTime. Only the start column was checked
                    // for null, so a DBNull end date throws InvalidCastException, which the catch
                    // turns into the returned message.
                    _FirstFinancialYearFromDate = (DateTime)ds_Dt.Rows[EmbeddedBlobReader.ReadInt(5824)][EmbeddedStringReader.ReadString(63574)];
                    _FirstFinancialYearToDate = (DateTime)ds_Dt.Rows[EmbeddedBlobReader.ReadInt(5828)][EmbeddedStringReader.ReadString(63593)];
                }
                else
                {
                    ClientCombinedBill_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(131931), Environment.NewLine);
                    return ds;
                }
                // Disposed before the variable takes the next lookup's result.
                ds_Dt.Dispose();

                // Second lookup: a date for the firm chosen relative to the first year's start
                // date, with no client criteria applied.
                strSql = "";
                strSql = strSql + EmbeddedStringReader.ReadString(131998);
                strSql = strSql + EmbeddedStringReader.ReadString(132128) + _FirmNumber.ToString();
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(132175), _FirstFinancialYearFromDate);
                ds_Dt = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(5832), EmbeddedBlobReader.ReadInt(5836)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5840) != 0) != 0)
                {
                    ClientCombinedBill_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(131847), ErrorString, Environment.NewLine);
                    return ds;
                }
                // With no row, or a null value in the returned column, the second-year start
                // becomes the first year's start plus a day count read as a double from
                // EmbeddedBlobReader. The two fallbacks each read their own stored offset.
                if (ds_Dt.Rows.Count > EmbeddedBlobReader.ReadInt(5844))
                {
                    if (ds_Dt.Rows[EmbeddedBlobReader.ReadInt(5848)].IsNull(EmbeddedStringReader.ReadString(132252)))
                    {
                        _SecondFinancialYearFromDate = _FirstFinancialYearFromDate.AddDays(EmbeddedBlobReader.ReadDouble(5852));
                    }
                    else
                    {
                        _SecondFinancialYearFromDate = (DateTime)ds_Dt.Rows[EmbeddedBlobReader.ReadInt(5860)][EmbeddedStringReader.ReadString(132252)];
                    }
                }
                else
                {
                    _SecondFinancialYearFromDate = _FirstFinancialYearFromDate.AddDays(EmbeddedBlobReader.ReadDouble(5864));
                }
                ds_Dt.Dispose();

                // Reset here; one of the three branches below rebuilds it as the client filter
                // that the caller later extends and then hands to every worker except worker 5.
                strSql = string.Empty;

                // The bounce branch filters by the escaped financial year and the bounce date
                // range from the parameters instead of the bill dates. It takes priority over
                // EntireClient and ignores ReportOption and FiredFrom.
                if (IsBounce)
                {
                    strSql = "";
                    strSql = strSql + EmbeddedStringReader.ReadString(132275);
                    strSql = strSql + EmbeddedStringReader.ReadString(132366);
                    strSql = strSql + EmbeddedStringReader.ReadString(132477);
                    strSql = strSql + EmbeddedStringReader.ReadString(132552);
                    strSql = strSql + EmbeddedStringReader.ReadString(132623) + _FirmNumber.ToString();
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strSql = strSql + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }
                    // Escaping keeps a quote inside the financial year text from ending the SQL
                    // literal early.
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(132666), EscapeSqlText(_FinancialYear));
                    strSql = strSql + EmbeddedStringReader.ReadString(132727);
                    strSql = strSql + EmbeddedStringReader.ReadString(132786);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(132827), BounceDateFrom);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(132924), BounceDateTo);
                }
                else if (!EntireClient)
                {
                    strSql = "";
                    strSql = strSql + EmbeddedStringReader.ReadString(133021);
                    strSql = strSql + EmbeddedStringReader.ReadString(133084);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133256), FirmNumber);
                    strSql = strSql + EmbeddedStringReader.ReadString(133309);
                    strSql = strSql + EmbeddedStringReader.ReadString(133380);
                    strSql = strSql + EmbeddedStringReader.ReadString(133451);
                    strSql = strSql + EmbeddedStringReader.ReadString(133522);
                    strSql = strSql + EmbeddedStringReader.ReadString(133593);
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strSql = strSql + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133676), _FromBillDate);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133755), _ToBillDate);
                    // string.Compare returns 0 on a match. The boolean third argument is the
                    // ignoreCase flag, true when the stored integer is non-zero, so here the block
                    // runs when FiredFrom does not match.
                    if (string.Compare(FiredFrom, EmbeddedStringReader.ReadString(1498), EmbeddedBlobReader.ReadInt(5872) != 0) != 0)
                    {
                        // For the three listed ReportOption values only the first adds an extra
                        // clause. The other two add nothing, and all three skip the equal-range
                        // clause below.
                        if (string.Compare(ReportOption, EmbeddedStringReader.ReadString(133834), EmbeddedBlobReader.ReadInt(5876) != 0) == 0
                            || string.Compare(ReportOption, EmbeddedStringReader.ReadString(133849), EmbeddedBlobReader.ReadInt(5880) != 0) == 0
                            || string.Compare(ReportOption, EmbeddedStringReader.ReadString(133856), EmbeddedBlobReader.ReadInt(5884) != 0) == 0)
                        {
                            if (string.Compare(ReportOption, EmbeddedStringReader.ReadString(133834), EmbeddedBlobReader.ReadInt(5888) != 0) == 0)
                            {
                                strSql = strSql + EmbeddedStringReader.ReadString(133869);
                            }
                        }
                        else if (FromClientName == ToClientName || FromClientCode == ToClientCode)
                        {
                            strSql = strSql + EmbeddedStringReader.ReadString(133916);
                        }
                    }
                }
                else
                {
                    // The entire-client branch applies the same ReportOption rules as the partial
                    // branch, but whatever FiredFrom is.
                    strSql = "";
                    strSql = strSql + EmbeddedStringReader.ReadString(133021);
                    strSql = strSql + EmbeddedStringReader.ReadString(133084);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133256), FirmNumber);
                    strSql = strSql + EmbeddedStringReader.ReadString(133380);
                    strSql = strSql + EmbeddedStringReader.ReadString(133309);
                    strSql = strSql + EmbeddedStringReader.ReadString(133451);
                    strSql = strSql + EmbeddedStringReader.ReadString(133522);
                    strSql = strSql + EmbeddedStringReader.ReadString(133593);
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strSql = strSql + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133676), _FromBillDate);
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133755), _ToBillDate);
                    if (string.Compare(ReportOption, EmbeddedStringReader.ReadString(133834), EmbeddedBlobReader.ReadInt(5892) != 0) == 0
                        || string.Compare(ReportOption, EmbeddedStringReader.ReadString(133849), EmbeddedBlobReader.ReadInt(5896) != 0) == 0
                        || string.Compare(ReportOption, EmbeddedStringReader.ReadString(133856), EmbeddedBlobReader.ReadInt(5900) != 0) == 0)
                    {
                        if (string.Compare(ReportOption, EmbeddedStringReader.ReadString(133834), EmbeddedBlobReader.ReadInt(5904) != 0) == 0)
                        {
                            strSql = strSql + EmbeddedStringReader.ReadString(133869);
                        }
                    }
                    else if (FromClientName == ToClientName || FromClientCode == ToClientCode)
                    {
                        strSql = strSql + EmbeddedStringReader.ReadString(133916);
                    }
                }

                // The criteria below are appended after whichever branch built strSql, so they
                // narrow the bounce filter too. Each one is added only when its value is
                // non-empty, and each value passes through EscapeSqlText before reaching its
                // template.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91525), EscapeSqlText(BranchCode));
                }
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91525), EscapeSqlText(BranchCode));
                }
                // Family bounds are independent, so giving only one yields an open-ended range on
                // that side.
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91580), EscapeSqlText(FromFamilyCode));
                }
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91637), EscapeSqlText(ToFamilyCode));
                }
                if (!string.IsNullOrEmpty(GroupCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(133963), EscapeSqlText(GroupCode));
                }
                if (!string.IsNullOrEmpty(UDSClientId))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91694), EscapeSqlText(UDSClientId));
                }
                // Name and code bounds are appended the same way; these are the values the
                // equal-range test above compared.
                if (!string.IsNullOrEmpty(FromClientName))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(134016), EscapeSqlText(FromClientName));
                }
                if (!string.IsNullOrEmpty(ToClientName))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(134073), EscapeSqlText(ToClientName));
                }
                if (!string.IsNullOrEmpty(FromClientCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91889), EscapeSqlText(FromClientCode));
                }
                if (!string.IsNullOrEmpty(ToClientCode))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(91946), EscapeSqlText(ToClientCode));
                }

                // Each lambda captures strSql, which is not reassigned after this point, so every
                // worker sees the finished filter. Worker 5 gets no filter and reads the firm's
                // year rows unfiltered.
                Thread threadClient = new Thread(() => ClientCombinedBill_1_GST(strSql));
                Thread threadBill = new Thread(() => ClientCombinedBill_2_GST(strSql));
                Thread threadCharge = new Thread(() => ClientCombinedBill_3_GST(strSql));
                Thread threadAdjustment = new Thread(() => ClientCombinedBill_4_GST(strSql));
                Thread threadSummary = new Thread(() => ClientCombinedBill_5_GST());
                Thread threadDetail = new Thread(() => ClientCombinedBill_6_GST(strSql));
                // Thread names come from EmbeddedStringReader. The names given to the charge and
                // detail threads are the same texts that workers 3 and 6 give to their tables.
                threadClient.Name = EmbeddedStringReader.ReadString(134130);
                threadBill.Name = EmbeddedStringReader.ReadString(134153);
                threadCharge.Name = EmbeddedStringReader.ReadString(134186);
                threadAdjustment.Name = EmbeddedStringReader.ReadString(134227);
                threadSummary.Name = EmbeddedStringReader.ReadString(134254);
                threadDetail.Name = EmbeddedStringReader.ReadString(134277);
                // Start order differs from creation order. The workers do not wait on each other,
                // since each replaces only its own table field, and they share an error slot only
                // between workers 5 and 6.
                threadAdjustment.Start();
                threadBill.Start();
                threadClient.Start();
                threadCharge.Start();
                threadSummary.Start();
                threadDetail.Start();

                // Polls until each thread's ThreadState, cast to int, equals one of two values
                // read for that thread from EmbeddedBlobReader. The non-short-circuit & evaluates
                // all six state tests on every pass.
                while (true)
                {
                    if (((int)threadClient.ThreadState == EmbeddedBlobReader.ReadInt(5908) || (int)threadClient.ThreadState == EmbeddedBlobReader.ReadInt(5912))
                        & ((int)threadBill.ThreadState == EmbeddedBlobReader.ReadInt(5920) || (int)threadBill.ThreadState == EmbeddedBlobReader.ReadInt(5924))
                        & ((int)threadCharge.ThreadState == EmbeddedBlobReader.ReadInt(5932) || (int)threadCharge.ThreadState == EmbeddedBlobReader.ReadInt(5936))
                        & ((int)threadAdjustment.ThreadState == EmbeddedBlobReader.ReadInt(5944) || (int)threadAdjustment.ThreadState == EmbeddedBlobReader.ReadInt(5948))
                        & ((int)threadDetail.ThreadState == EmbeddedBlobReader.ReadInt(5956) || (int)threadDetail.ThreadState == EmbeddedBlobReader.ReadInt(5960))
                        & ((int)threadSummary.ThreadState == EmbeddedBlobReader.ReadInt(5968) || (int)threadSummary.ThreadState == EmbeddedBlobReader.ReadInt(5972)))
                    {
                        break;
                    }
                    // A non-empty error slot ends the wait at once, without waiting for the other
                    // workers to reach a final state.
                    if (!string.IsNullOrEmpty(ClientCombinedBill_4))
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(ClientCombinedBill_1))
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(ClientCombinedBill_2))
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(ClientCombinedBill_3))
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(ClientCombinedBill_5))
                    {
                        break;
                    }
                    // The pause between polls, in milliseconds, is read from EmbeddedBlobReader.
                    Thread.Sleep(EmbeddedBlobReader.ReadInt(5980));
                }
                // All six threads get Abort whether they finished or an error cut the wait short.
                // A thread stopped mid-query leaves its table field holding whatever it last
                // assigned.
                threadClient.Abort();
                threadBill.Abort();
                threadCharge.Abort();
                threadAdjustment.Abort();
                threadSummary.Abort();
                threadDetail.Abort();

                // The slots are joined in a fixed order, starting with worker 4's. Any non-empty
                // result gets a prefix and ends the call with ds still holding no tables.
                ClientCombinedBill_ErrorMessage = ClientCombinedBill_4;
                ClientCombinedBill_ErrorMessage = ClientCombinedBill_ErrorMessage + ClientCombinedBill_1;
                ClientCombinedBill_ErrorMessage = ClientCombinedBill_ErrorMessage + ClientCombinedBill_2;
                ClientCombinedBill_ErrorMessage = ClientCombinedBill_ErrorMessage + ClientCombinedBill_3;
                ClientCombinedBill_ErrorMessage = ClientCombinedBill_ErrorMessage + ClientCombinedBill_5;
                if (!string.IsNullOrEmpty(ClientCombinedBill_ErrorMessage))
                {
                    ClientCombinedBill_ErrorMessage = EmbeddedStringReader.ReadString(9923) + ClientCombinedBill_ErrorMessage;
                    return ds;
                }

                // Names any result table whose worker left TableName empty, so every table added
                // to the result carries a name. For the transaction table this name differs from
                // the one worker 3 assigns on success.
                if (string.IsNullOrEmpty(_Table.TableName))
                {
                    _Table.TableName = EmbeddedStringReader.ReadString(134328);
                }
                if (string.IsNullOrEmpty(_Table_BackOfficeGST.TableName))
                {
                    _Table_BackOfficeGST.TableName = EmbeddedStringReader.ReadString(134351);
                }
                if (string.IsNullOrEmpty(_Table_TransactionGST.TableName))
                {
                    _Table_TransactionGST.TableName = EmbeddedStringReader.ReadString(134384);
                }
                if (string.IsNullOrEmpty(_Table_FoundationFeeGST.TableName))
                {
                    _Table_FoundationFeeGST.TableName = EmbeddedStringReader.ReadString(134425);
                }
                if (string.IsNullOrEmpty(_Table_YearMaster.TableName))
                {
                    _Table_YearMaster.TableName = EmbeddedStringReader.ReadString(134452);
                }

                // Clone copies _Table's columns and constraints without rows. ds_Adjusted collects
                // the changed copies of matched rows and the extra rows built from detail rows,
                // and it is renamed so it does not clash with _Table.
                DataTable ds_Adjusted = _Table.Clone();
                ds_Adjusted.TableName = EmbeddedStringReader.ReadString(134475);
                // Each detail row from worker 6 selects the _Table rows matching its value in the
                // column named by EmbeddedStringReader.ReadString(57352). Select returns current
                // rows only, so a row already deleted for an earlier detail row is not matched
                // again. Each bill row is therefore moved at most once.
                foreach (DataRow drDetail in _Table_IncorrectUPItransaction.Rows)
                {
                    DataRow[] drMatches = _Table.Select(string.Format(EmbeddedStringReader.ReadString(134482), drDetail.Field<string>(EmbeddedStringReader.ReadString(57352))));
                    // The start index and step of this loop are read from EmbeddedBlobReader.
                    for (int index = EmbeddedBlobReader.ReadInt(5984); index < drMatches.Length; index += EmbeddedBlobReader.ReadInt(6008))
                    {
                        DataRow drMatch = drMatches[index];
                        // When the matched row's column named by
                        // EmbeddedStringReader.ReadString(134517) equals one stored text, its
                        // value column is reduced by the detail's value. For example, a row value
                        // of 500 and a detail value of 120 leave 380 in the row. That row is
                        // imported, and a separate row carrying the firm, the detail's match
                        // value, its column text and the 120 is added.
                        if (drMatch.Field<string>(EmbeddedStringReader.ReadString(134517)) == EmbeddedStringReader.ReadString(134550))
                        {
                            // The subtraction happens before ImportRow, so the copy taken into
                            // ds_Adjusted already holds the reduced value.
                            drMatch[EmbeddedStringReader.ReadString(134589)] = drMatch.Field<decimal>(EmbeddedStringReader.ReadString(134589)) - drDetail.Field<decimal>(EmbeddedStringReader.ReadString(134600));
                            ds_Adjusted.ImportRow(drMatch);
                            // Four positions, read from EmbeddedBlobReader, are filled. Rows.Add
                            // maps array entries to ds_Adjusted's columns by position, and entries
                            // left unset stay null.
                            object[] values = new object[EmbeddedBlobReader.ReadInt(5988)];
                            values[EmbeddedBlobReader.ReadInt(5992)] = _FirmNumber;
                            values[EmbeddedBlobReader.ReadInt(5996)] = drDetail.Field<string>(EmbeddedStringReader.ReadString(57352));
                            values[EmbeddedBlobReader.ReadInt(6000)] = drDetail.Field<string>(EmbeddedStringReader.ReadString(134517));
                            values[EmbeddedBlobReader.ReadInt(6004)] = drDetail.Field<decimal>(EmbeddedStringReader.ReadString(134600));
                            ds_Adjusted.Rows.Add(values);
                        }
                        else
                        {
                            // Rows that do not match the stored text are moved unchanged, so every
                            // selected row ends up in ds_Adjusted.
                            ds_Adjusted.ImportRow(drMatch);
                        }
                        // Marks the original row for removal; once AcceptChanges runs, only the
                        // copy in ds_Adjusted remains in the data.
                        drMatch.Delete();
                    }
                }
                // Merge brings ds_Adjusted's rows into _Table. AcceptChanges then drops the rows
                // marked deleted and commits the rest, so the copies replace the originals.
                _Table.Merge(ds_Adjusted);
                _Table.AcceptChanges();

                // Copies keep the returned tables apart from the instance fields, which a later
                // run would overwrite.
                ds.Tables.Add(_Table.Copy());
                ds.Tables.Add(_Table_BackOfficeGST.Copy());
                ds.Tables.Add(_Table_TransactionGST.Copy());
                ds.Tables.Add(_Table_FoundationFeeGST.Copy());
                ds.Tables.Add(_Table_YearMaster.Copy());
                // Success leaves the shared status text in the message, the same text each query's
                // ErrorString is compared against.
                ClientCombinedBill_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return ds;
            }
            catch (Exception ex)
            {
                // Any exception in the setup, the polling or the adjustment returns a new empty
                // DataSet rather than ds, with the message built by BuildErrorMessage.
                ClientCombinedBill_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6012), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(134769));
                return new DataSet();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one SQL string literal; for example,
        /// O'Neil becomes O''Neil. Null comes back as null, and an empty string stays empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Worker 1: builds the main bill query from two sections, each bounded by the firm and the
        /// bill date range. The second section is narrowed by the client filter when one is given.
        /// The result replaces _Table, and failures go to ClientCombinedBill_1.
        /// </summary>
        private void ClientCombinedBill_1_GST(string FrontEndFilter)
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            try
            {
                strSql = strSql + EmbeddedStringReader.ReadString(134806);
                strSql = strSql + EmbeddedStringReader.ReadString(134827);
                strSql = strSql + EmbeddedStringReader.ReadString(135021);
                strSql = strSql + EmbeddedStringReader.ReadString(135217);
                strSql = strSql + EmbeddedStringReader.ReadString(135473);
                strSql = strSql + EmbeddedStringReader.ReadString(135661);
                strSql = strSql + EmbeddedStringReader.ReadString(135821);
                strSql = strSql + EmbeddedStringReader.ReadString(136013);
                strSql = strSql + EmbeddedStringReader.ReadString(136203);
                strSql = strSql + EmbeddedStringReader.ReadString(136292);
                strSql = strSql + EmbeddedStringReader.ReadString(136494);
                strSql = strSql + EmbeddedStringReader.ReadString(136634);
                strSql = strSql + EmbeddedStringReader.ReadString(136729) + _FirmNumber.ToString();
                strSql = strSql + EmbeddedStringReader.ReadString(136814);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(136911), _FromBillDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(137045), _ToBillDate);
                strSql = strSql + EmbeddedStringReader.ReadString(137179);
                strSql = strSql + EmbeddedStringReader.ReadString(137226);
                strSql = strSql + EmbeddedStringReader.ReadString(137333);
                strSql = strSql + EmbeddedStringReader.ReadString(137440) + _FirmNumber.ToString();
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(137503), _FromBillDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(137600), _ToBillDate);
                // The filter is placed whole into a template, so it must already be complete SQL
                // text. Its user values were escaped one by one in the caller.
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(137697), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(137772);
                strSql = strSql + EmbeddedStringReader.ReadString(137863);
                strSql = strSql + EmbeddedStringReader.ReadString(137976);
                strSql = strSql + EmbeddedStringReader.ReadString(138116);
                strSql = strSql + EmbeddedStringReader.ReadString(138211);
                strSql = strSql + EmbeddedStringReader.ReadString(138276);
                strSql = strSql + EmbeddedStringReader.ReadString(138355);
                strSql = strSql + EmbeddedStringReader.ReadString(138422);
                strSql = strSql + EmbeddedStringReader.ReadString(138501);
                strSql = strSql + EmbeddedStringReader.ReadString(138572);
                strSql = strSql + EmbeddedStringReader.ReadString(138671);
                strSql = strSql + EmbeddedStringReader.ReadString(138744);
                strSql = strSql + EmbeddedStringReader.ReadString(138859);
                strSql = strSql + EmbeddedStringReader.ReadString(138950);
                strSql = strSql + EmbeddedStringReader.ReadString(139043);
                strSql = strSql + EmbeddedStringReader.ReadString(139134);
                strSql = strSql + EmbeddedStringReader.ReadString(139227);
                strSql = strSql + EmbeddedStringReader.ReadString(139304);
                strSql = strSql + EmbeddedStringReader.ReadString(139383);
                strSql = strSql + EmbeddedStringReader.ReadString(139460);
                strSql = strSql + EmbeddedStringReader.ReadString(139535);
                strSql = strSql + EmbeddedStringReader.ReadString(139612);
                strSql = strSql + EmbeddedStringReader.ReadString(139707);
                strSql = strSql + EmbeddedStringReader.ReadString(139784);
                strSql = strSql + EmbeddedStringReader.ReadString(139869);
                strSql = strSql + EmbeddedStringReader.ReadString(139960);
                strSql = strSql + EmbeddedStringReader.ReadString(140051);
                strSql = strSql + EmbeddedStringReader.ReadString(140120);
                strSql = strSql + EmbeddedStringReader.ReadString(140197);
                // The field is replaced with whatever ExecuteQuery returns before the status is
                // checked, so a failed query still overwrites _Table.
                _Table = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6016), EmbeddedBlobReader.ReadInt(6020)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6024) != 0) != 0)
                {
                    ClientCombinedBill_1 = string.Format(EmbeddedStringReader.ReadString(140236), ErrorString, Environment.NewLine);
                    return;
                }
                // The name is set only on success. On failure the error already ends the caller
                // before its naming step.
                _Table.TableName = EmbeddedStringReader.ReadString(134328);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_1 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6028), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(140271));
            }
        }

        /// <summary>
        /// Worker 2: joins two sections, each bounded by the firm and the first financial year's
        /// dates and each narrowed by the client filter when one is given. The result goes to
        /// _Table_BackOfficeGST, and failures go to ClientCombinedBill_2.
        /// </summary>
        private void ClientCombinedBill_2_GST(string FrontEndFilter)
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            try
            {
                strSql = strSql + EmbeddedStringReader.ReadString(140300);
                strSql = strSql + EmbeddedStringReader.ReadString(140419);
                strSql = strSql + EmbeddedStringReader.ReadString(140605);
                strSql = strSql + EmbeddedStringReader.ReadString(140666);
                strSql = strSql + EmbeddedStringReader.ReadString(140814);
                strSql = strSql + EmbeddedStringReader.ReadString(140869) + _FirmNumber.ToString();
                // This worker uses the first year's bounds, not the bill dates the caller filtered
                // on.
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(140914), _FirstFinancialYearFromDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(140997), _FirstFinancialYearToDate);
                strSql = strSql + EmbeddedStringReader.ReadString(141080);
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(141127), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(141204);
                strSql = strSql + EmbeddedStringReader.ReadString(141253);
                strSql = strSql + EmbeddedStringReader.ReadString(141276);
                strSql = strSql + EmbeddedStringReader.ReadString(141383);
                // The second section repeats the firm and date pieces of the first, so a change to
                // one bound needs the same change in both places.
                strSql = strSql + EmbeddedStringReader.ReadString(140814);
                strSql = strSql + EmbeddedStringReader.ReadString(140869) + _FirmNumber.ToString();
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(140914), _FirstFinancialYearFromDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(140997), _FirstFinancialYearToDate);
                strSql = strSql + EmbeddedStringReader.ReadString(141508);
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(141127), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(141581);
                _Table_BackOfficeGST = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6032), EmbeddedBlobReader.ReadInt(6036)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6040) != 0) != 0)
                {
                    ClientCombinedBill_2 = string.Format(EmbeddedStringReader.ReadString(141656), ErrorString, Environment.NewLine);
                    return;
                }
                _Table_BackOfficeGST.TableName = EmbeddedStringReader.ReadString(134351);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_2 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6044), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(141701));
            }
        }

        /// <summary>
        /// Worker 3: builds the transaction query from several sections that use the first year's
        /// start and end dates and, in one place, _SecondFinancialYearFromDate. Two of those
        /// sections are narrowed by the client filter. The result goes to _Table_TransactionGST,
        /// and failures go to ClientCombinedBill_3.
        /// </summary>
        private void ClientCombinedBill_3_GST(string FrontEndFilter)
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            try
            {
                strSql = strSql + EmbeddedStringReader.ReadString(141740);
                strSql = strSql + EmbeddedStringReader.ReadString(141775);
                strSql = strSql + EmbeddedStringReader.ReadString(141925);
                strSql = strSql + EmbeddedStringReader.ReadString(142008);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(142075), _FirstFinancialYearFromDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(142170), _FirstFinancialYearToDate);
                strSql = strSql + EmbeddedStringReader.ReadString(142269);
                strSql = strSql + EmbeddedStringReader.ReadString(142300);
                strSql = strSql + EmbeddedStringReader.ReadString(142480);
                strSql = strSql + EmbeddedStringReader.ReadString(142523);
                strSql = strSql + EmbeddedStringReader.ReadString(142715);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(142828), _FirstFinancialYearFromDate);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(142980);
                strSql = strSql + EmbeddedStringReader.ReadString(143059);
                // The same group of fragments recurs here with a different middle piece each time;
                // the second half of the query repeats the pattern with its own pieces.
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143147);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(143190);
                strSql = strSql + EmbeddedStringReader.ReadString(143059);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143269);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(143314);
                strSql = strSql + EmbeddedStringReader.ReadString(143059);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143393);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(143438);
                strSql = strSql + EmbeddedStringReader.ReadString(143059);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143517);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(143564);
                strSql = strSql + EmbeddedStringReader.ReadString(143059);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143645);
                strSql = strSql + EmbeddedStringReader.ReadString(143770);
                strSql = strSql + EmbeddedStringReader.ReadString(140869) + _FirmNumber.ToString();
                // The only use of _SecondFinancialYearFromDate, which must be set before this
                // thread starts.
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(143831), _SecondFinancialYearFromDate);
                strSql = strSql + EmbeddedStringReader.ReadString(143912);
                // The first of the two places where the client filter enters this query, using the
                // same template that worker 6 uses.
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(143995), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(141253);
                strSql = strSql + EmbeddedStringReader.ReadString(142480);
                strSql = strSql + EmbeddedStringReader.ReadString(142523);
                strSql = strSql + EmbeddedStringReader.ReadString(144048);
                strSql = strSql + EmbeddedStringReader.ReadString(144200);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144277);
                strSql = strSql + EmbeddedStringReader.ReadString(144364);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143147);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144483);
                strSql = strSql + EmbeddedStringReader.ReadString(144364);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143269);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144570);
                strSql = strSql + EmbeddedStringReader.ReadString(144364);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143393);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144657);
                strSql = strSql + EmbeddedStringReader.ReadString(144364);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(143517);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144744);
                strSql = strSql + EmbeddedStringReader.ReadString(144364);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(71579);
                strSql = strSql + EmbeddedStringReader.ReadString(144833);
                strSql = strSql + EmbeddedStringReader.ReadString(142953);
                strSql = strSql + EmbeddedStringReader.ReadString(144983);
                strSql = strSql + EmbeddedStringReader.ReadString(145080);
                strSql = strSql + EmbeddedStringReader.ReadString(143112);
                strSql = strSql + EmbeddedStringReader.ReadString(145153);
                strSql = strSql + EmbeddedStringReader.ReadString(145224);
                strSql = strSql + EmbeddedStringReader.ReadString(145297);
                strSql = strSql + EmbeddedStringReader.ReadString(145414);
                strSql = strSql + EmbeddedStringReader.ReadString(145493);
                strSql = strSql + EmbeddedStringReader.ReadString(145598);
                strSql = strSql + EmbeddedStringReader.ReadString(145677) + _FirmNumber.ToString();
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(145722), _FirstFinancialYearFromDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(145815), _FirstFinancialYearToDate);
                strSql = strSql + EmbeddedStringReader.ReadString(145908);
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(143995), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(145999);
                _Table_TransactionGST = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6048), EmbeddedBlobReader.ReadInt(6052)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6056) != 0) != 0)
                {
                    ClientCombinedBill_3 = string.Format(EmbeddedStringReader.ReadString(146038), ErrorString, Environment.NewLine);
                    return;
                }
                _Table_TransactionGST.TableName = EmbeddedStringReader.ReadString(134186);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_3 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6060), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(146091));
            }
        }

        /// <summary>
        /// Worker 4: runs two queries into _Table_FoundationFeeGST. After the first, the table gets
        /// a primary key on the column named by EmbeddedStringReader.ReadString(57352). The second
        /// result is merged in by that key: rows with an existing key update the matching row, and
        /// new keys are appended. A failure in either query writes ClientCombinedBill_4 and stops
        /// the worker.
        /// </summary>
        private void ClientCombinedBill_4_GST(string FrontEndFilter)
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            string strFromDate = string.Empty;
            try
            {
                // Here the first year's start becomes text through a format pattern read from
                // EmbeddedStringReader, instead of through a placeholder format.
                strFromDate = _FirstFinancialYearFromDate.ToString(EmbeddedStringReader.ReadString(31213));
                strSql = "";
                strSql = strSql + EmbeddedStringReader.ReadString(146138);
                strSql = strSql + EmbeddedStringReader.ReadString(146241);
                strSql = strSql + EmbeddedStringReader.ReadString(146421);
                strSql = strSql + EmbeddedStringReader.ReadString(146601);
                strSql = strSql + EmbeddedStringReader.ReadString(146781);
                strSql = strSql + EmbeddedStringReader.ReadString(146961);
                strSql = strSql + EmbeddedStringReader.ReadString(147135);
                strSql = strSql + EmbeddedStringReader.ReadString(147325);
                strSql = strSql + EmbeddedStringReader.ReadString(147533);
                strSql = strSql + EmbeddedStringReader.ReadString(147669);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(147809), strFromDate);
                strSql = strSql + EmbeddedStringReader.ReadString(147880);
                strSql = strSql + EmbeddedStringReader.ReadString(148206);
                strSql = strSql + EmbeddedStringReader.ReadString(35171);
                strSql = strSql + EmbeddedStringReader.ReadString(148372);
                strSql = strSql + EmbeddedStringReader.ReadString(148457);
                strSql = strSql + EmbeddedStringReader.ReadString(148574);
                strSql = strSql + EmbeddedStringReader.ReadString(148691);
                strSql = strSql + EmbeddedStringReader.ReadString(148821);
                strSql = strSql + EmbeddedStringReader.ReadString(148912);
                strSql = strSql + EmbeddedStringReader.ReadString(149003);
                strSql = strSql + EmbeddedStringReader.ReadString(149088);
                strSql = strSql + EmbeddedStringReader.ReadString(149173);
                strSql = strSql + EmbeddedStringReader.ReadString(149258);
                strSql = strSql + EmbeddedStringReader.ReadString(149343);
                strSql = strSql + EmbeddedStringReader.ReadString(149428);
                strSql = strSql + EmbeddedStringReader.ReadString(149513);
                strSql = strSql + EmbeddedStringReader.ReadString(149638) + _FirmNumber.ToString();
                // The client filter narrows only this query's closing part. The second query
                // applies it again on its own.
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(149695), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(149752);
                _Table_FoundationFeeGST = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6064), EmbeddedBlobReader.ReadInt(6068)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6072) != 0) != 0)
                {
                    ClientCombinedBill_4 = string.Format(EmbeddedStringReader.ReadString(149801), ErrorString, Environment.NewLine);
                    return;
                }
                // The key must be set before the Merge below so that rows are matched by key. A
                // duplicate key value in the first result makes this assignment throw, and the
                // catch turns that into ClientCombinedBill_4.
                DataColumn[] keyColumns = new DataColumn[EmbeddedBlobReader.ReadInt(6076)];
                keyColumns[EmbeddedBlobReader.ReadInt(6080)] = _Table_FoundationFeeGST.Columns[EmbeddedStringReader.ReadString(57352)];
                _Table_FoundationFeeGST.PrimaryKey = keyColumns;

                // A separate local table receives the second result so the first one stays in the
                // field until the merge.
                DataTable ds_Dt = new DataTable();
                strSql = "";
                strSql = strSql + EmbeddedStringReader.ReadString(149840);
                strSql = strSql + EmbeddedStringReader.ReadString(150038);
                strSql = strSql + EmbeddedStringReader.ReadString(35171);
                strSql = strSql + EmbeddedStringReader.ReadString(72130);
                strSql = strSql + EmbeddedStringReader.ReadString(35400) + _FirmNumber.ToString();
                strSql = strSql + EmbeddedStringReader.ReadString(150145);
                // The financial year is escaped before it goes into its literal, as in the bounce
                // filter.
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(53399), EscapeSqlText(_FinancialYear));
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(150200), _FirstFinancialYearFromDate);
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(150330), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(150389);
                ds_Dt = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6084), EmbeddedBlobReader.ReadInt(6088)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6092) != 0) != 0)
                {
                    ClientCombinedBill_4 = string.Format(EmbeddedStringReader.ReadString(150442), ErrorString, Environment.NewLine);
                    return;
                }
                // By default Merge also adds any column that exists only in ds_Dt, so the merged
                // table can end up wider than the first result.
                _Table_FoundationFeeGST.Merge(ds_Dt);
                _Table_FoundationFeeGST.TableName = EmbeddedStringReader.ReadString(134425);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_4 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6096), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(150487));
            }
        }

        /// <summary>
        /// Worker 5: reads the firm's year rows with no client filter into _Table_YearMaster.
        /// Failures go to ClientCombinedBill_5, the same slot worker 6 writes to.
        /// </summary>
        private void ClientCombinedBill_5_GST()
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            try
            {
                strSql = "";
                strSql = strSql + EmbeddedStringReader.ReadString(150520);
                strSql = strSql + EmbeddedStringReader.ReadString(11341) + _FirmNumber.ToString();
                strSql = strSql + EmbeddedStringReader.ReadString(150587);
                _Table_YearMaster = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6100), EmbeddedBlobReader.ReadInt(6104)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6108) != 0) != 0)
                {
                    ClientCombinedBill_5 = string.Format(EmbeddedStringReader.ReadString(150618), ErrorString, Environment.NewLine);
                    return;
                }
                _Table_YearMaster.TableName = EmbeddedStringReader.ReadString(134452);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_5 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6112), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(150653));
            }
        }

        /// <summary>
        /// Worker 6: reads rows bounded by the first year's dates and narrowed by the client filter
        /// into _Table_IncorrectUPItransaction. The caller uses them only to adjust _Table. Its
        /// failures are written to ClientCombinedBill_5, so they reach the caller through the same
        /// slot as worker 5's.
        /// </summary>
        private void ClientCombinedBill_6_GST(string FrontEndFilter)
        {
            string ErrorString = string.Empty;
            string strSql = string.Empty;
            try
            {
                strSql = strSql + EmbeddedStringReader.ReadString(150682);
                strSql = strSql + EmbeddedStringReader.ReadString(122277);
                strSql = strSql + EmbeddedStringReader.ReadString(43976) + _FirmNumber.ToString();
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(150896), _FirstFinancialYearFromDate);
                strSql = strSql + string.Format(EmbeddedStringReader.ReadString(150989), _FirstFinancialYearToDate);
                strSql = strSql + EmbeddedStringReader.ReadString(151082);
                if (!string.IsNullOrEmpty(FrontEndFilter))
                {
                    strSql = strSql + string.Format(EmbeddedStringReader.ReadString(143995), FrontEndFilter);
                }
                strSql = strSql + EmbeddedStringReader.ReadString(151129);
                // The caller's adjustment reads a match column, a text column and a decimal column
                // from these rows, so the query result must provide all three.
                _Table_IncorrectUPItransaction = ExecuteQuery(strSql, ref ErrorString);
                if (string.Compare(ErrorString.Substring(EmbeddedBlobReader.ReadInt(6116), EmbeddedBlobReader.ReadInt(6120)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6124) != 0) != 0)
                {
                    ClientCombinedBill_5 = string.Format(EmbeddedStringReader.ReadString(151238), ErrorString, Environment.NewLine);
                    return;
                }
                // The table name is the same text used as this thread's name.
                _Table_IncorrectUPItransaction.TableName = EmbeddedStringReader.ReadString(134277);
            }
            catch (Exception ex)
            {
                ClientCombinedBill_5 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6128), EmbeddedStringReader.ReadString(134625), EmbeddedStringReader.ReadString(151301));
            }
        }
    }
}
