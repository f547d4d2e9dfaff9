/*
 * Builds report queries from many filter options, runs them through the inherited ExecuteQuery,
 * and returns the results as DataSet or DataTable objects. ClientWiseTransaction copies its
 * arguments into fields and checks firm access. It then builds one SQL filter fragment, QueryPart,
 * and hands it to ClientInformationReport and ClientWiseBalance, which run on their own threads
 * beside GetISINCaption. The workers write their tables and error texts into shared fields, which
 * the caller polls, then joins and copies into a three-table DataSet. ClientDetails runs
 * separately and returns a single client table. Most SQL pieces and constants come from Text and
 * Number by numeric id.
 */
namespace sydaRio.Class.Reports
{
    using sydaRio.Class.Utility;
    using Support;
    using System;
    using System.Data;
    using System.Text;
    using System.Threading;

    public sealed partial class DALDARA_ClientWiseTransaction : DALDARA_Connection
    {
        /// <summary>
        /// Report parameters copied from ClientWiseTransaction's arguments, so that the worker
        /// methods, which take at most the filter string, can read them from their threads; they
        /// must be set before the threads start.
        /// </summary>
        private int _FirmNumber;
        private bool _AllHolding;
        private int _SortOrder;
        private bool _SELVOTECFormat;
        private bool _OmitTransaction;
        private bool _IsLedgerBalance;
        private DateTime _FromTransactionDate;
        private DateTime _ToTransactionDate;
        private string _ReportOption;
        private string _FiredFrom;
        private string _IsinCode;
        /// <summary>
        /// Empty until ClientWiseTransaction assigns it; it is formatted into the bounce filter and
        /// into the ledger and balance queries.
        /// </summary>
        private string _FinancialYear = string.Empty;
        /// <summary>
        /// Result tables filled by the worker threads. The initial empty instances matter when a
        /// worker never runs, for example the client-information thread when extraFilter is set:
        /// the returned DataSet still gets three tables.
        /// </summary>
        private DataTable _ClientColumnInfomation = new DataTable();
        private DataTable _BalanceColumnInformaiton = new DataTable();
        private DataTable _ISINCaption = new DataTable();
        /// <summary>
        /// Error texts written by ClientInformationReport and ClientWiseBalance. The polling loop
        /// ends as soon as either is non-empty. Their concatenation decides whether
        /// ClientWiseTransaction returns data or an empty DataSet.
        /// </summary>
        private string _ClientInformationError = string.Empty;
        private string _ClientBalanceError = string.Empty;
        /// <summary>
        /// When non-empty, replaces the whole QueryPart built in ClientWiseTransaction and stops
        /// the client-information thread from starting; it is set from elsewhere in the assembly
        /// before the call.
        /// </summary>
        internal string extraFilter = string.Empty;
        /// <summary>
        /// Appended to the balance query only when non-empty, through its own format fragment; the
        /// client-information query never uses it.
        /// </summary>
        internal string reportFilter = string.Empty;

        /// <summary>
        /// Nothing is prepared here: connection credentials and every report parameter are assigned
        /// on each public call.
        /// </summary>
        public DALDARA_ClientWiseTransaction()
        {
        }

        /// <summary>
        /// Returns the text fragment stored under the given id by EmbeddedStringReader; the SQL
        /// clauses, format strings and captions in this class are assembled from these fragments.
        /// </summary>
        private static string Text(int id)
        {
            return EmbeddedStringReader.ReadString(id);
        }

        /// <summary>
        /// Returns the integer stored under the given id by EmbeddedBlobReader. The results serve
        /// as row indexes, substring bounds, case-comparison flags, sort codes, array lengths and
        /// the polling interval.
        /// </summary>
        private static int Number(int id)
        {
            return EmbeddedBlobReader.ReadInt(id);
        }

        /// <summary>
        /// Doubles every single quote so the value can be placed inside a '...' SQL literal, for
        /// example O'Neil becomes O''Neil; a null value is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated list into the inside of a quoted IN list. For example "A1, 'B2'"
        /// splits into " A1" and " 'B2'", which become A1 and B2 after trimming spaces and quotes
        /// and escaping. They are joined as A1','B2, and the caller's ('...') completes this to
        /// ('A1','B2'). An empty item such as in "A,,B" stays as '' in the list.
        /// </summary>
        private static string SqlTextList(string value)
        {
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = SqlText(items[i].Trim().Trim('\'').Trim());
            }
            return string.Join("','", items);
        }

        /// <summary>
        /// Returns null when the firm check fails. On any error it returns an empty DataSet with
        /// the reason in ClientWiseTransaction_ErrorMessage. Otherwise it returns the
        /// client-information, balance and ISIN-caption tables, in that order, and clears the
        /// message.
        /// </summary>
        public DataSet ClientWiseTransaction(string UserName, string Password, string DataString,
            DateTime FromTransactionDate, DateTime ToTransactionDate, bool EntireClient, string BranchCode,
            string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName,
            string ToClientName, string FromClientCode, string ToClientCode, int FirmNumber, int SortOrder,
            string FinancialYear, string FiredFrom, bool IsLedgerBalance, bool UnBilledClient, bool AllHolding,
            bool SELVOTECFormat, bool OmitTransaction, string ReportOption, string IsinCode,
            bool IsIncludeClosedAccount, bool IsBounce, DateTime BounceDateFrom,
            DateTime BounceDateTo, ref string ClientWiseTransaction_ErrorMessage)
        {
            // Declared outside the try so the catch block can list the names of any tables already
            // added before the failure.
            DataSet DS = new DataSet();
            string QueryPart = string.Empty;
            try
            {
                // The inherited connection properties are set first because the firm check and
                // every later query run under these credentials.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                _FirmNumber = FirmNumber;
                _SortOrder = SortOrder;
                _FromTransactionDate = FromTransactionDate;
                _ToTransactionDate = ToTransactionDate;
                _FinancialYear = FinancialYear;
                _AllHolding = AllHolding;
                _SELVOTECFormat = SELVOTECFormat;
                _ReportOption = ReportOption;
                _FiredFrom = FiredFrom;
                _OmitTransaction = OmitTransaction;
                _IsLedgerBalance = IsLedgerBalance;
                // Appending string.Empty turns a null ISIN into "", so the string calls below
                // cannot receive null.
                _IsinCode = IsinCode + string.Empty;
                // Makes sure the ISIN begins and ends with the Text(29552) fragment, adding it
                // only on the sides where it is missing, so the value is wrapped exactly once
                // before ClientWiseBalance formats it into its query.
                if (!string.IsNullOrEmpty(_IsinCode))
                {
                    if (!_IsinCode.StartsWith(Text(29552)))
                    {
                        _IsinCode = Text(29552) + _IsinCode;
                    }
                    if (!_IsinCode.EndsWith(Text(29552)))
                    {
                        _IsinCode = _IsinCode + Text(29552);
                    }
                }
                // The checker fills the error message itself. A refusal returns null, not an empty
                // DataSet, so callers can tell it apart from a query failure.
                if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber,
                    ref ClientWiseTransaction_ErrorMessage) == false)
                {
                    return null;
                }

                // QueryPart is the filter shared by the client-information and balance queries;
                // each branch below rebuilds it from scratch.
                QueryPart = string.Empty;
                // Bounce mode: the filter is driven by the bounce date range and the financial
                // year, not by the transaction-date fragment used in the other branch.
                if (IsBounce)
                {
                    QueryPart = "";
                    QueryPart = QueryPart + Text(226103);
                    QueryPart = QueryPart + Text(226194);
                    QueryPart = QueryPart + Text(226301);
                    QueryPart = QueryPart + Text(132552);
                    QueryPart = QueryPart + Text(132623) + _FirmNumber.ToString();
                    // Including closed accounts still keeps out rows whose CLOSED_ACCOUNT is 'R';
                    // excluding them keeps only rows marked 'N'.
                    if (IsIncludeClosedAccount)
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT <> 'R'";
                    }
                    else
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT = 'N'";
                    }
                    QueryPart = QueryPart + string.Format(Text(191280), _FinancialYear);
                    QueryPart = QueryPart + "  AND BOUNCE.BOUNCE_SOURCE IS NULL                                ";
                    QueryPart = QueryPart + Text(226435);
                    // A filter built from CombinedText is added only when it is non-empty, after
                    // one stored fragment inside it is replaced by another.
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        QueryPart = QueryPart + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(72453)));
                    }
                    // The bounce dates are formatted into their fragments with string.Format, so
                    // the fragment text decides how each date is written into the SQL.
                    QueryPart = QueryPart + string.Format(Text(132827), BounceDateFrom);
                    QueryPart = QueryPart + string.Format(Text(132924), BounceDateTo);
                    // Each optional filter is appended only when its value is non-empty. From/To
                    // pairs give inclusive bounds through >= and <=, and either bound may be given
                    // alone. Values pass through SqlText because they sit inside quotes.
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.BRANCH = '" + SqlText(BranchCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(FromFamilyCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE >= '" + SqlText(FromFamilyCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(ToFamilyCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE <= '" + SqlText(ToFamilyCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(GroupCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.GROUPCODE = '" + SqlText(GroupCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(UDSClientId))
                    {
                        // UDSClientId may hold several ids separated by commas; SqlTextList
                        // expands them into a quoted IN list.
                        QueryPart = QueryPart + " AND INSTANTREF.CLIENT_ID  IN ('" + SqlTextList(UDSClientId) + "')";
                    }
                    if (!string.IsNullOrEmpty(FromClientName))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.NAME1 >= '" + SqlText(FromClientName) + "'";
                    }
                    if (!string.IsNullOrEmpty(ToClientName))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.NAME1 <= '" + SqlText(ToClientName) + "'";
                    }
                    if (!string.IsNullOrEmpty(FromClientCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.CLIENTCODE >= '" + SqlText(FromClientCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(ToClientCode))
                    {
                        QueryPart = QueryPart + " AND INSTANTREF.CLIENTCODE <= '" + SqlText(ToClientCode) + "'";
                    }
                    // Unbilled clients add a clause tied to the firm and the transaction date
                    // range. It is built the same way again at the end of the non-bounce branch.
                    if (UnBilledClient)
                    {
                        QueryPart = QueryPart + Text(269236);
                        QueryPart = QueryPart + Text(213376) + _FirmNumber.ToString();
                        QueryPart = QueryPart + string.Format(Text(269406), FromTransactionDate);
                        QueryPart = QueryPart + string.Format(Text(269546), ToTransactionDate);
                    }
                }
                else
                {
                    // Client-range mode: it uses the same opening fragments as the entire-client
                    // branch, but it also honours the client id, name and code filters.
                    if (!EntireClient)
                    {
                        QueryPart = "";
                        QueryPart = QueryPart + Text(226472);
                        QueryPart = QueryPart + "   , 'DD/MM/YYYY')                                           ";
                        QueryPart = QueryPart + "  AND INSTANTREF.BO_COMPANY = " + FirmNumber;
                        QueryPart = QueryPart + Text(133380);
                        QueryPart = QueryPart + Text(133309);
                        if (IsIncludeClosedAccount)
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT <> 'R'";
                        }
                        else
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT = 'N'";
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            QueryPart = QueryPart + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(72453)));
                        }
                        // The ignoreCase argument of each string.Compare comes from a stored
                        // number (non-zero means ignore case). The transaction clauses below are
                        // considered only when FiredFrom differs from "INSTANT".
                        if (string.Compare(FiredFrom, "INSTANT", Number(8688) != 0) != 0)
                        {
                            // If ReportOption matches one of three stored options, only the first
                            // of them adds Text(269688). Otherwise OmitTransaction adds that same
                            // fragment. Otherwise Text(269767) is added unless the request names a
                            // single client, meaning From and To are equal for both name and code
                            // and a From name or From code is given. For example, names "X"/"X"
                            // and codes "C1"/"C1" add nothing.
                            if (string.Compare(ReportOption, Text(133834), Number(8692) != 0) == 0
                                || string.Compare(ReportOption, Text(133849), Number(8696) != 0) == 0
                                || string.Compare(ReportOption, Text(133856), Number(8700) != 0) == 0)
                            {
                                if (string.Compare(ReportOption, Text(133834), Number(8704) != 0) == 0)
                                {
                                    QueryPart = QueryPart + Text(269688);
                                }
                            }
                            else if (OmitTransaction)
                            {
                                QueryPart = QueryPart + Text(269688);
                            }
                            else if (!(StringLibrary.IsEqual(FromClientName, ToClientName) && StringLibrary.IsEqual(FromClientCode, ToClientCode)
                                && (!string.IsNullOrEmpty(FromClientName) || !string.IsNullOrEmpty(FromClientCode))))
                            {
                                QueryPart = QueryPart + Text(269767);
                            }
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.BRANCH = '" + SqlText(BranchCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE >= '" + SqlText(FromFamilyCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE <= '" + SqlText(ToFamilyCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(GroupCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.GROUPCODE = '" + SqlText(GroupCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(UDSClientId))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLIENT_ID  IN ('" + SqlTextList(UDSClientId) + "')";
                        }
                        if (!string.IsNullOrEmpty(FromClientName))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.NAME1 >= '" + SqlText(FromClientName) + "'";
                        }
                        if (!string.IsNullOrEmpty(ToClientName))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.NAME1 <= '" + SqlText(ToClientName) + "'";
                        }
                        if (!string.IsNullOrEmpty(FromClientCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLIENTCODE >= '" + SqlText(FromClientCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(ToClientCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLIENTCODE <= '" + SqlText(ToClientCode) + "'";
                        }
                    }
                    else
                    {
                        // Entire-client mode: unlike the branch above, there is no FiredFrom
                        // check, and only the branch, family and group filters apply, never the
                        // client id, name or code filters.
                        QueryPart = "";
                        QueryPart = QueryPart + Text(226472);
                        QueryPart = QueryPart + "   , 'DD/MM/YYYY')                                           ";
                        QueryPart = QueryPart + "  AND INSTANTREF.BO_COMPANY = " + FirmNumber;
                        QueryPart = QueryPart + Text(133380);
                        QueryPart = QueryPart + Text(133309);
                        if (IsIncludeClosedAccount)
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT <> 'R'";
                        }
                        else
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.CLOSED_ACCOUNT = 'N'";
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            QueryPart = QueryPart + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(72453)));
                        }
                        if (string.Compare(ReportOption, Text(133834), Number(8708) != 0) == 0
                            || string.Compare(ReportOption, Text(133849), Number(8712) != 0) == 0
                            || string.Compare(ReportOption, Text(133856), Number(8716) != 0) == 0)
                        {
                            if (string.Compare(ReportOption, Text(133834), Number(8720) != 0) == 0)
                            {
                                QueryPart = QueryPart + Text(269688);
                            }
                        }
                        else if (OmitTransaction)
                        {
                            QueryPart = QueryPart + Text(269688);
                        }
                        else if (!(StringLibrary.IsEqual(FromClientName, ToClientName) && StringLibrary.IsEqual(FromClientCode, ToClientCode)
                            && (!string.IsNullOrEmpty(FromClientName) || !string.IsNullOrEmpty(FromClientCode))))
                        {
                            QueryPart = QueryPart + Text(269767);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.BRANCH = '" + SqlText(BranchCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE >= '" + SqlText(FromFamilyCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.FAMILYCODE <= '" + SqlText(ToFamilyCode) + "'";
                        }
                        if (!string.IsNullOrEmpty(GroupCode))
                        {
                            QueryPart = QueryPart + " AND INSTANTREF.GROUPCODE = '" + SqlText(GroupCode) + "'";
                        }
                    }
                    if (UnBilledClient)
                    {
                        QueryPart = QueryPart + Text(269236);
                        QueryPart = QueryPart + Text(213376) + _FirmNumber.ToString();
                        QueryPart = QueryPart + string.Format(Text(269406), FromTransactionDate);
                        QueryPart = QueryPart + string.Format(Text(269546), ToTransactionDate);
                    }
                }
                // A non-empty extraFilter discards everything built above, including the bounce
                // and unbilled clauses, and the client-information thread is then not started.
                if (!string.IsNullOrEmpty(this.extraFilter))
                {
                    QueryPart = this.extraFilter;
                }
                // The delegates capture the QueryPart variable, not a copy of it, so it must not
                // change until the threads are joined; it is cleared only after the joins.
                ThreadStart ClientInfomationThreadDelegate = new ThreadStart(delegate ()
                {
                    ClientInformationReport(QueryPart);
                });
                ThreadStart ClientWiseBalanceThreadDelegate = new ThreadStart(delegate ()
                {
                    ClientWiseBalance(QueryPart);
                });
                ThreadStart ISINCaptionThreadDelegate = new ThreadStart(delegate ()
                {
                    GetISINCaption();
                });
                Thread ClientThread = new Thread(ClientInfomationThreadDelegate);
                Thread ClientBalanceThread = new Thread(ClientWiseBalanceThreadDelegate);
                Thread ISINCaptionThread = new Thread(ISINCaptionThreadDelegate);
                ClientThread.Name = "Client Information";
                ClientBalanceThread.Name = "Client Wise Balance";
                ISINCaptionThread.Name = "ISIN Caption";
                // The ISIN and balance threads always start. The client thread starts only without
                // extraFilter, and otherwise stays Unstarted, which the join below relies on.
                ISINCaptionThread.Start();
                if (string.IsNullOrEmpty(this.extraFilter))
                {
                    ClientThread.Start();
                }
                ClientBalanceThread.Start();
                // Polls until every worker reports done or a shared error appears. Each Done flag
                // comes from comparing the thread's state with two stored state values.
                // GetISINCaption writes no shared error field, so only the other two workers can
                // end the wait early.
                while (true)
                {
                    int ClientDone = ClientThread.ThreadState == (ThreadState)Number(8724) ? Number(8732) : (ClientThread.ThreadState == (ThreadState)Number(8728) ? 1 : 0);
                    int ISINCaptionDone = ISINCaptionThread.ThreadState == (ThreadState)Number(8736) ? Number(8744) : (ISINCaptionThread.ThreadState == (ThreadState)Number(8740) ? 1 : 0);
                    int ClientBalanceDone = ClientBalanceThread.ThreadState == (ThreadState)Number(8748) ? Number(8756) : (ClientBalanceThread.ThreadState == (ThreadState)Number(8752) ? 1 : 0);
                    // With all three flags equal to 1, (1 & 1) gives 1, then 1 & 1 gives 1 and the
                    // loop breaks; if the balance flag is still 0, the result is 0 and polling
                    // continues.
                    if ((((ClientDone & ISINCaptionDone) != 0 ? 1 : 0) & ClientBalanceDone) != 0)
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(_ClientInformationError))
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(_ClientBalanceError))
                    {
                        break;
                    }
                    // Waits a stored number of milliseconds between polls.
                    Thread.Sleep(Number(8760));
                }
                // Joining an unstarted thread throws ThreadStateException, so the client thread is
                // joined only if it was started. After an early break the joins still wait for the
                // remaining workers before their shared tables are read.
                if (ClientThread.ThreadState != ThreadState.Unstarted)
                {
                    ClientThread.Join();
                }
                ClientBalanceThread.Join();
                ISINCaptionThread.Join();
                ClientInfomationThreadDelegate = null;
                ClientWiseBalanceThreadDelegate = null;
                ClientThread = null;
                ClientBalanceThread = null;
                ISINCaptionThread = null;
                // Both worker errors are joined into one message. Any text there yields an empty
                // DataSet with the message prefixed by "Error While Connection ".
                ClientWiseTransaction_ErrorMessage = _ClientInformationError;
                ClientWiseTransaction_ErrorMessage = ClientWiseTransaction_ErrorMessage + _ClientBalanceError;
                if (!string.IsNullOrEmpty(ClientWiseTransaction_ErrorMessage))
                {
                    ClientWiseTransaction_ErrorMessage = "Error While Connection " + ClientWiseTransaction_ErrorMessage;
                    return new DataSet();
                }
                // Tables the workers never named, such as the untouched initial tables, get their
                // expected names here so the DataSet receives three distinctly named tables.
                if (string.IsNullOrEmpty(_ClientColumnInfomation.TableName))
                {
                    _ClientColumnInfomation.TableName = "Client Information";
                }
                if (string.IsNullOrEmpty(_BalanceColumnInformaiton.TableName))
                {
                    _BalanceColumnInformaiton.TableName = "Client Wise Balance";
                }
                if (string.IsNullOrEmpty(_ISINCaption.TableName))
                {
                    _ISINCaption.TableName = Text(134452);
                }
                // Copies are added because a DataTable can belong to only one DataSet. This also
                // leaves the fields free for the next call to replace.
                DS = new DataSet();
                DS.Tables.Add(_ClientColumnInfomation.Copy());
                DS.Tables.Add(_BalanceColumnInformaiton.Copy());
                DS.Tables.Add(_ISINCaption.Copy());
                ClientWiseTransaction_ErrorMessage = "";
                QueryPart = string.Empty;
                return DS;
            }
            catch (Exception e)
            {
                // BuildErrorMessage is inherited. The names of any tables already in DS are
                // appended one per line, with the loop's start index and step taken from stored
                // numbers.
                ClientWiseTransaction_ErrorMessage = BuildErrorMessage(e, Number(8764), "sydaRio", "RALDAVAN.Class.Reports.ClientWiseTransaction.ClientWiseTransaction");
                for (int i = Number(8768); i < DS.Tables.Count; i += Number(8772))
                {
                    ClientWiseTransaction_ErrorMessage = ClientWiseTransaction_ErrorMessage + Environment.NewLine + DS.Tables[i].TableName;
                }
                return new DataSet();
            }
        }

        /// <summary>
        /// Returns the client list for the given filters. Null means the firm check failed, and an
        /// empty table means a query failed or threw. The AllHolding option prepends a second query
        /// part that depends on a date looked up first.
        /// </summary>
        public DataTable ClientDetails(string UserName, string Password, string DataString, DateTime FromTransactionDate,
            DateTime ToTransactionDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode,
            bool AllHolding, int FirmNumber, int SortOrder, string FiredFrom, ref string ErrorMessage, string ClientNameLike = "", string UDSClientId = "")
        {
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                DataTable ClientTable = new DataTable();
                string CommandText = string.Empty;
                // As in ClientWiseTransaction, a refusal returns null and the checker fills
                // ErrorMessage.
                if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber,
                    ref ErrorMessage) == false)
                {
                    return null;
                }
                CommandText = "";
                if (AllHolding)
                {
                    // First query for AllHolding: it fetches a date row for the firm relative to
                    // FromTransactionDate. The result temporarily occupies ClientTable until the
                    // final query replaces it.
                    CommandText = CommandText + string.Format(Text(270039), FromTransactionDate);
                    CommandText = CommandText + Text(270215);
                    CommandText = CommandText + Text(11341) + FirmNumber.ToString();
                    CommandText = CommandText + string.Format(Text(270264), FromTransactionDate);
                    ClientTable = ExecuteQuery(CommandText, ref ErrorMessage);
                    // A failure is detected by comparing a slice of the returned message, with
                    // stored start and length, against the empty string; a non-empty slice ends
                    // the method with an empty table.
                    if (string.Compare(ErrorMessage.Substring(Number(8776), Number(8780)), "", Number(8784) != 0) != 0)
                    {
                        return new DataTable();
                    }
                    CommandText = "";
                    CommandText = CommandText + Text(270383);
                    CommandText = CommandText + Text(270508);
                    CommandText = CommandText + Text(270666);
                    CommandText = CommandText + Text(270850) + FirmNumber.ToString();
                    CommandText = CommandText + Text(133309);
                    CommandText = CommandText + Text(133380);
                    CommandText = CommandText + Text(270901);
                    CommandText = CommandText + Text(270972);
                    CommandText = CommandText + Text(251667);
                    CommandText = CommandText + Text(271043);
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        CommandText = CommandText + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(83910)));
                    }
                    // The date from the lookup, read from a stored row index and column of
                    // ClientTable, is formatted into this part; the part then ends with
                    // Text(41804) before the date-range query that follows.
                    CommandText = CommandText + string.Format(Text(271114), ClientTable.Rows[Number(8788)][Text(271215)]);
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        CommandText = CommandText + " AND INSTANTREF.BRANCH = '" + SqlText(BranchCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(FromFamilyCode))
                    {
                        CommandText = CommandText + " AND INSTANTREF.FAMILYCODE >= '" + SqlText(FromFamilyCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(ToFamilyCode))
                    {
                        CommandText = CommandText + " AND INSTANTREF.FAMILYCODE <= '" + SqlText(ToFamilyCode) + "'";
                    }
                    if (!string.IsNullOrEmpty(GroupCode))
                    {
                        CommandText = CommandText + " AND INSTANTREF.GROUPCODE = '" + SqlText(GroupCode) + "'";
                    }
                    // NAME1 LIKE takes ClientNameLike as given, so any SQL wildcards in it stay
                    // active and only quotes are escaped.
                    if (!string.IsNullOrEmpty(ClientNameLike))
                    {
                        CommandText = CommandText + " AND INSTANTREF.NAME1 LIKE '" + SqlText(ClientNameLike) + "'";
                    }
                    if (!string.IsNullOrEmpty(UDSClientId))
                    {
                        CommandText = CommandText + " AND INSTANTREF.CLIENT_ID IN ('" + SqlTextList(UDSClientId) + "')";
                    }
                    CommandText = CommandText + Text(41804);
                }
                // This date-range query is built for every call, with or without AllHolding, and
                // carries the same branch, family, group, name and id filters.
                CommandText = CommandText + Text(270383);
                CommandText = CommandText + Text(270508);
                CommandText = CommandText + Text(271240);
                CommandText = CommandText + Text(230976);
                CommandText = CommandText + Text(133380);
                CommandText = CommandText + Text(270901);
                CommandText = CommandText + Text(270972);
                CommandText = CommandText + Text(251667);
                CommandText = CommandText + Text(271043);
                CommandText = CommandText + Text(231051) + FirmNumber.ToString();
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    CommandText = CommandText + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(83910)));
                }
                CommandText = CommandText + string.Format(Text(271428), FromTransactionDate);
                CommandText = CommandText + string.Format(Text(271547), ToTransactionDate);
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    CommandText = CommandText + " AND INSTANTREF.BRANCH = '" + SqlText(BranchCode) + "'";
                }
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    CommandText = CommandText + " AND INSTANTREF.FAMILYCODE >= '" + SqlText(FromFamilyCode) + "'";
                }
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    CommandText = CommandText + " AND INSTANTREF.FAMILYCODE <= '" + SqlText(ToFamilyCode) + "'";
                }
                if (!string.IsNullOrEmpty(GroupCode))
                {
                    CommandText = CommandText + " AND INSTANTREF.GROUPCODE = '" + SqlText(GroupCode) + "'";
                }
                if (!string.IsNullOrEmpty(ClientNameLike))
                {
                    CommandText = CommandText + " AND INSTANTREF.NAME1 LIKE '" + SqlText(ClientNameLike) + "'";
                }
                if (!string.IsNullOrEmpty(UDSClientId))
                {
                    CommandText = CommandText + " AND INSTANTREF.CLIENT_ID IN ('" + SqlTextList(UDSClientId) + "')";
                }
                // SortOrder 0 sorts by CLIENT_ID. Three stored codes sort by NAME1, by
                // BO_ACCOUNT_NUMBER, or by FAMILYCODE and then ROLE descending. Any other value
                // adds no ORDER BY.
                if (SortOrder == 0)
                {
                    CommandText = CommandText + " ORDER BY INSTANTREF.CLIENT_ID";
                }
                else if (SortOrder == Number(8792))
                {
                    CommandText = CommandText + " ORDER BY INSTANTREF.NAME1";
                }
                else if (SortOrder == Number(8796))
                {
                    CommandText = CommandText + " ORDER BY INSTANTREF.BO_ACCOUNT_NUMBER";
                }
                else if (SortOrder == Number(8800))
                {
                    CommandText = CommandText + " ORDER BY INSTANTREF.FAMILYCODE, INSTANTREF.ROLE DESC";
                }
                // ClientTable is overwritten with the final result. The same message-slice test
                // decides between returning it and returning an empty table.
                ClientTable = ExecuteQuery(CommandText, ref ErrorMessage);
                CommandText = string.Empty;
                if (string.Compare(ErrorMessage.Substring(Number(8804), Number(8808)), "", Number(8812) != 0) != 0)
                {
                    return new DataTable();
                }
                return ClientTable;
            }
            catch (Exception e)
            {
                // Exceptions are turned into a message through the inherited BuildErrorMessage and
                // reported as an empty table, never rethrown.
                ErrorMessage = BuildErrorMessage(e, Number(8816), "sydaRio",
                    "RALDAVAN.Class.Reports.ClientWiseTransaction.ClientInformation");
                return new DataTable();
            }
        }

        /// <summary>
        /// Runs on the client-information thread. It builds the client query from the shared fields
        /// plus QueryPart and stores the result in _ClientColumnInfomation. Any failure goes to
        /// _ClientInformationError, which the polling loop in ClientWiseTransaction watches.
        /// </summary>
        private void ClientInformationReport(string QueryPart)
        {
            string ErrorText = string.Empty;
            try
            {
                string CommandText = "";
                CommandText = CommandText + Text(252710);
                CommandText = CommandText + Text(229089);
                CommandText = CommandText + Text(229255);
                CommandText = CommandText + Text(229421);
                CommandText = CommandText + Text(229587);
                CommandText = CommandText + Text(229753);
                CommandText = CommandText + Text(229913);
                CommandText = CommandText + Text(252779);
                CommandText = CommandText + Text(230261);
                CommandText = CommandText + Text(230421);
                CommandText = CommandText + Text(271776);
                CommandText = CommandText + Text(272108);
                // With ledger balance on, a block is added that uses the firm, the to-date, the
                // financial year and, when present, QueryPart; otherwise the single fragment
                // Text(272414) takes its place.
                if (_IsLedgerBalance)
                {
                    CommandText = CommandText + Text(272149);
                    CommandText = CommandText + Text(236039);
                    CommandText = CommandText + Text(11341) + _FirmNumber.ToString();
                    CommandText = CommandText + string.Format(Text(236090), _ToTransactionDate);
                    CommandText = CommandText + string.Format(Text(191280), _FinancialYear);
                    if (!string.IsNullOrEmpty(QueryPart))
                    {
                        CommandText = CommandText + string.Format(Text(192635), QueryPart);
                    }
                    CommandText = CommandText + Text(236207);
                    CommandText = CommandText + Text(272291);
                }
                else
                {
                    CommandText = CommandText + Text(272414);
                }
                // The firm condition is added after either branch, so both ledger and non-ledger
                // queries are restricted to _FirmNumber.
                CommandText = CommandText + Text(11341) + _FirmNumber.ToString();
                CommandText = CommandText + Text(272527);
                // Only when neither the SELVOTEC format nor AllHolding is set is the transaction
                // date range from _FromTransactionDate to _ToTransactionDate added.
                if (!_SELVOTECFormat && !_AllHolding)
                {
                    CommandText = CommandText + Text(272618);
                    CommandText = CommandText + Text(272667);
                    CommandText = CommandText + Text(228706);
                    CommandText = CommandText + Text(272734) + _FirmNumber.ToString();
                    CommandText = CommandText + string.Format(Text(272787), _FromTransactionDate);
                    CommandText = CommandText + string.Format(Text(272870), _ToTransactionDate);
                    CommandText = CommandText + Text(113174);
                }
                // AllHolding looks up a date first. If that lookup fails, LastDate falls back to
                // _ToTransactionDate shifted by a stored number of days and formatted with
                // Text(31213). ErrorText is then cleared so the failed lookup does not count as a
                // report error.
                if (_AllHolding)
                {
                    string DateQuery = string.Empty;
                    string LastDate = string.Empty;
                    DataTable DateTable = new DataTable();
                    DateQuery = DateQuery + string.Format(Text(270039), _FromTransactionDate);
                    DateQuery = DateQuery + Text(270215);
                    DateQuery = DateQuery + Text(11341) + _FirmNumber.ToString();
                    DateQuery = DateQuery + string.Format(Text(270264), _FromTransactionDate);
                    DateTable = ExecuteQuery(DateQuery, ref ErrorText);
                    if (string.Compare(ErrorText.Substring(Number(8820), Number(8824)), "", Number(8828) != 0) != 0)
                    {
                        DateTime PreviousDate = _ToTransactionDate.AddDays(EmbeddedBlobReader.ReadDouble(8832));
                        LastDate = PreviousDate.ToString(Text(31213));
                    }
                    else
                    {
                        LastDate = DateTable.Rows[Number(8840)][Text(271215)].ToString();
                    }
                    ErrorText = string.Empty;
                    CommandText = CommandText + Text(272618);
                    CommandText = CommandText + Text(272667);
                    CommandText = CommandText + Text(272953);
                    CommandText = CommandText + Text(272734) + _FirmNumber.ToString();
                    CommandText = CommandText + string.Format(Text(273016), LastDate);
                    CommandText = CommandText + Text(113174);
                }
                // The shared filter is wrapped in the Text(143995) format here, on top of its
                // earlier use inside the ledger block.
                if (!string.IsNullOrEmpty(QueryPart))
                {
                    CommandText = CommandText + string.Format(Text(143995), QueryPart);
                }
                // Eleven stored sort codes are checked in order and the first match chooses the
                // ordering fragment; any other _SortOrder falls back to Text(253070).
                string SortText;
                if (_SortOrder == Number(8844))
                {
                    SortText = Text(274083);
                }
                else if (_SortOrder == Number(8848))
                {
                    SortText = Text(274008);
                }
                else if (_SortOrder == Number(8852))
                {
                    SortText = Text(273935);
                }
                else if (_SortOrder == Number(8856))
                {
                    SortText = Text(273866);
                }
                else if (_SortOrder == Number(8860))
                {
                    SortText = Text(273773);
                }
                else if (_SortOrder == Number(8864))
                {
                    SortText = Text(273674);
                }
                else if (_SortOrder == Number(8868))
                {
                    SortText = Text(273577);
                }
                else if (_SortOrder == Number(8872))
                {
                    SortText = Text(273484);
                }
                else if (_SortOrder == Number(8876))
                {
                    SortText = Text(273367);
                }
                else if (_SortOrder == Number(8880))
                {
                    SortText = Text(273244);
                }
                else if (_SortOrder == Number(8884))
                {
                    SortText = Text(273123);
                }
                else
                {
                    SortText = Text(253070);
                }
                CommandText = CommandText + SortText;
                // The result replaces the shared table. A detected failure formats ErrorText into
                // _ClientInformationError and returns, which ends the caller's polling loop.
                _ClientColumnInfomation = ExecuteQuery(CommandText, ref ErrorText);
                if (string.Compare(ErrorText.Substring(Number(8888), Number(8892)), "", Number(8896) != 0) != 0)
                {
                    _ClientInformationError = string.Format(Text(199055), ErrorText, Environment.NewLine);
                    return;
                }
                _ClientColumnInfomation.TableName = "Client Information";
                CommandText = string.Empty;
                ErrorText = string.Empty;
            }
            catch (Exception ex)
            {
                _ClientInformationError = BuildErrorMessage(ex, Number(8900), "sydaRio",
                    "RALDAVAN.Class.Reports.ClientWiseTransaction.ClientInformation");
            }
        }

        /// <summary>
        /// Runs on the balance thread in three steps. It first reads an opening date and then a
        /// firm setting. It then assembles the long balance query with those values, QueryPart, the
        /// ISIN, reportFilter and the shared dates, and writes the result or error into the shared
        /// fields.
        /// </summary>
        private void ClientWiseBalance(string QueryPart)
        {
            StringBuilder Query = new StringBuilder();
            string OpeningDate = string.Empty;
            // Defaults to Text(3532) when the setting query returns no rows. The later check adds
            // Text(286227) only while the setting equals this default.
            string SettingValue = Text(3532);
            try
            {
                // Each AppendFormat with new object[n] passes an array whose elements are all
                // null; any placeholder in such a fragment is formatted as an empty string.
                Query.AppendFormat(Text(274152), new object[Number(8904)]);
                Query.AppendFormat(Text(270215), new object[Number(8908)]);
                Query.AppendFormat(Text(274284), _FirmNumber);
                Query.AppendFormat(Text(274333), _FromTransactionDate);
                string ErrorText = string.Empty;
                DataTable ResultTable = ExecuteQuery(Query.ToString(), ref ErrorText);
                // Each of the three queries uses the same failure test. A failure sets
                // _ClientBalanceError through the Text(215486) format and stops the method before
                // the next query runs.
                if (string.Compare(ErrorText.Substring(Number(8912), Number(8916)), "", Number(8920) != 0) != 0)
                {
                    _ClientBalanceError = string.Format(Text(215486), ErrorText, Environment.NewLine);
                    return;
                }
                // The opening date is taken only if the row count exceeds a stored number;
                // otherwise it stays empty and is replaced by the from-date below.
                if (ResultTable.Rows.Count > Number(8924))
                {
                    OpeningDate = ResultTable.Rows[Number(8928)][Text(274452)].ToString();
                }
                Query.Clear();
                Query.AppendFormat(Text(274479), _FirmNumber);
                ErrorText = string.Empty;
                ResultTable = ExecuteQuery(Query.ToString(), ref ErrorText);
                if (string.Compare(ErrorText.Substring(Number(8932), Number(8936)), "", Number(8940) != 0) != 0)
                {
                    _ClientBalanceError = string.Format(Text(215486), ErrorText, Environment.NewLine);
                    return;
                }
                if (ResultTable.Rows.Count > Number(8944))
                {
                    SettingValue = ResultTable.Rows[Number(8948)][Text(274621)].ToString();
                }
                // Without a stored opening date, _FromTransactionDate formatted with Text(31213)
                // is used, so the main query always receives a date string.
                if (string.IsNullOrEmpty(OpeningDate))
                {
                    OpeningDate = _FromTransactionDate.ToString(Text(31213));
                }
                Query.Clear();
                Query.AppendFormat(Text(274654), new object[Number(8952)]);
                // The shared filter from ClientWiseTransaction (or extraFilter) is inserted near
                // the start of the main query.
                Query.AppendFormat(Text(274693), QueryPart);
                Query.AppendFormat(Text(274712), new object[Number(8956)]);
                Query.AppendFormat(Text(274737), new object[Number(8960)]);
                Query.AppendFormat(Text(274814), new object[Number(8964)]);
                Query.AppendFormat(Text(275018), new object[Number(8968)]);
                Query.AppendFormat(Text(275188), new object[Number(8972)]);
                Query.AppendFormat(Text(275219), new object[Number(8976)]);
                Query.AppendFormat(Text(275296), new object[Number(8980)]);
                Query.AppendFormat(Text(275351), new object[Number(8984)]);
                Query.AppendFormat(Text(275390), new object[Number(8988)]);
                Query.AppendFormat(Text(275425), new object[Number(8992)]);
                Query.AppendFormat(Text(275188), new object[Number(8996)]);
                Query.AppendFormat(Text(275486), new object[Number(9000)]);
                Query.AppendFormat(Text(275296), new object[Number(9004)]);
                Query.AppendFormat(Text(275351), new object[Number(9008)]);
                Query.AppendFormat(Text(275390), new object[Number(9012)]);
                Query.AppendFormat(Text(275563), new object[Number(9016)]);
                Query.AppendFormat(Text(275682), new object[Number(9020)]);
                Query.AppendFormat(Text(275898), new object[Number(9024)]);
                Query.AppendFormat(Text(275188), new object[Number(9028)]);
                Query.AppendFormat(Text(275969), new object[Number(9032)]);
                Query.AppendFormat(Text(276070), new object[Number(9036)]);
                Query.AppendFormat(Text(275351), new object[Number(9040)]);
                Query.AppendFormat(Text(276147), new object[Number(9044)]);
                Query.AppendFormat(Text(276222), new object[Number(9048)]);
                Query.AppendFormat(Text(276283), new object[Number(9052)]);
                Query.AppendFormat(Text(276354), new object[Number(9056)]);
                Query.AppendFormat(Text(276409), new object[Number(9060)]);
                Query.AppendFormat(Text(276490), _FirmNumber);
                Query.AppendFormat(Text(276551), new object[Number(9064)]);
                // The ISIN value, already wrapped in ClientWiseTransaction, adds its filter only
                // when one was supplied.
                if (!string.IsNullOrEmpty(_IsinCode))
                {
                    Query.AppendFormat(Text(276620), _IsinCode);
                }
                if (!string.IsNullOrEmpty(reportFilter))
                {
                    Query.AppendFormat(Text(276683), reportFilter);
                }
                Query.AppendFormat(Text(276760), _FromTransactionDate);
                Query.AppendFormat(Text(276857), _ToTransactionDate);
                Query.AppendFormat(Text(276958), new object[Number(9068)]);
                Query.AppendFormat(Text(276989), new object[Number(9072)]);
                Query.AppendFormat(Text(277141), new object[Number(9076)]);
                Query.AppendFormat(Text(277166), new object[Number(9080)]);
                Query.AppendFormat(Text(277207), new object[Number(9084)]);
                Query.AppendFormat(Text(277244), new object[Number(9088)]);
                Query.AppendFormat(Text(277271), new object[Number(9092)]);
                Query.AppendFormat(Text(277403), new object[Number(9096)]);
                Query.AppendFormat(Text(277522), _FirmNumber);
                Query.AppendFormat(Text(277712), new object[Number(9100)]);
                Query.AppendFormat(Text(277866), _FromTransactionDate);
                Query.AppendFormat(Text(278064), new object[Number(9104)]);
                Query.AppendFormat(Text(278228), new object[Number(9108)]);
                Query.AppendFormat(Text(278428), _FirmNumber);
                Query.AppendFormat(Text(278676), _FirmNumber);
                Query.AppendFormat(Text(278793), new object[Number(9112)]);
                Query.AppendFormat(Text(278840), new object[Number(9116)]);
                Query.AppendFormat(Text(278919), new object[Number(9120)]);
                Query.AppendFormat(Text(279000), new object[Number(9124)]);
                Query.AppendFormat(Text(279093), new object[Number(9128)]);
                Query.AppendFormat(Text(279166), _FirmNumber);
                // The opening date is used twice, each time paired with a firm condition just
                // before it.
                Query.AppendFormat(Text(279227), OpeningDate);
                Query.AppendFormat(Text(279336), new object[Number(9132)]);
                Query.AppendFormat(Text(279516), new object[Number(9136)]);
                Query.AppendFormat(Text(277244), new object[Number(9140)]);
                Query.AppendFormat(Text(279633), new object[Number(9144)]);
                Query.AppendFormat(Text(279767), new object[Number(9148)]);
                Query.AppendFormat(Text(279931), _ToTransactionDate);
                Query.AppendFormat(Text(280145), new object[Number(9152)]);
                Query.AppendFormat(Text(280329), new object[Number(9156)]);
                Query.AppendFormat(Text(280475), new object[Number(9160)]);
                Query.AppendFormat(Text(280586), new object[Number(9164)]);
                // One number is chosen for this fragment: the SELVOTEC format takes precedence
                // over AllHolding, and neither gives the third value.
                Query.AppendFormat(Text(280794), _SELVOTECFormat ? Number(9176) : _AllHolding ? Number(9172) : Number(9168));
                Query.AppendFormat(Text(280936), new object[Number(9180)]);
                Query.AppendFormat(Text(276354), new object[Number(9184)]);
                Query.AppendFormat(Text(281005), new object[Number(9188)]);
                Query.AppendFormat(Text(279166), _FirmNumber);
                Query.AppendFormat(Text(279227), OpeningDate);
                Query.AppendFormat(Text(281086), new object[Number(9192)]);
                Query.AppendFormat(Text(281153), new object[Number(9196)]);
                Query.AppendFormat(Text(281216), new object[Number(9200)]);
                Query.AppendFormat(Text(281313), new object[Number(9204)]);
                Query.AppendFormat(Text(281422), new object[Number(9208)]);
                Query.AppendFormat(Text(281513), new object[Number(9212)]);
                Query.AppendFormat(Text(281659), new object[Number(9216)]);
                Query.AppendFormat(Text(281845), new object[Number(9220)]);
                Query.AppendFormat(Text(282043), new object[Number(9224)]);
                Query.AppendFormat(Text(282146), new object[Number(9228)]);
                Query.AppendFormat(Text(33889), new object[Number(9232)]);
                Query.AppendFormat(Text(282310), new object[Number(9236)]);
                Query.AppendFormat(Text(282444), new object[Number(9240)]);
                Query.AppendFormat(Text(282606), new object[Number(9244)]);
                Query.AppendFormat(Text(34046), new object[Number(9248)]);
                Query.AppendFormat(Text(282683), new object[Number(9252)]);
                Query.AppendFormat(Text(282720), new object[Number(9256)]);
                Query.AppendFormat(Text(282866), _FromTransactionDate);
                Query.AppendFormat(Text(282981), new object[Number(9260)]);
                Query.AppendFormat(Text(283026), new object[Number(9264)]);
                Query.AppendFormat(Text(283113), new object[Number(9268)]);
                Query.AppendFormat(Text(283148), new object[Number(9272)]);
                Query.AppendFormat(Text(283330), new object[Number(9276)]);
                Query.AppendFormat(Text(283431), new object[Number(9280)]);
                Query.AppendFormat(Text(283983), new object[Number(9284)]);
                Query.AppendFormat(Text(33889), new object[Number(9288)]);
                Query.AppendFormat(Text(282310), new object[Number(9292)]);
                Query.AppendFormat(Text(282444), new object[Number(9296)]);
                Query.AppendFormat(Text(93262), new object[Number(9300)]);
                Query.AppendFormat(Text(34046), new object[Number(9304)]);
                Query.AppendFormat(Text(71579), new object[Number(9308)]);
                Query.AppendFormat(Text(284145), new object[Number(9312)]);
                Query.AppendFormat(Text(284230), new object[Number(9316)]);
                Query.AppendFormat(Text(284335), new object[Number(9320)]);
                Query.AppendFormat(Text(284428), new object[Number(9324)]);
                Query.AppendFormat(Text(284630), new object[Number(9328)]);
                Query.AppendFormat(Text(284860), new object[Number(9332)]);
                Query.AppendFormat(Text(285006), new object[Number(9336)]);
                Query.AppendFormat(Text(285109), new object[Number(9340)]);
                Query.AppendFormat(Text(285214), new object[Number(9344)]);
                Query.AppendFormat(Text(285428), _FromTransactionDate);
                Query.AppendFormat(Text(285612), new object[Number(9348)]);
                Query.AppendFormat(Text(285725), new object[Number(9352)]);
                Query.AppendFormat(Text(285881), new object[Number(9356)]);
                Query.AppendFormat(Text(285984), _FinancialYear);
                Query.AppendFormat(Text(286194), new object[Number(9360)]);
                // StringLibrary.IsEqual compares the setting read from the database with its
                // default; a match adds Text(286227).
                if (StringLibrary.IsEqual(SettingValue, Text(3532)))
                {
                    Query.AppendFormat(Text(286227), new object[Number(9364)]);
                }
                Query.AppendFormat(Text(286375), new object[Number(9368)]);
                // Text(286380) is appended only when the SELVOTEC format is off.
                if (!_SELVOTECFormat)
                {
                    Query.AppendFormat(Text(286380), new object[Number(9372)]);
                }
                ErrorText = string.Empty;
                // The balance result replaces the shared table and is renamed only on success,
                // since a failure returns first with _ClientBalanceError set.
                _BalanceColumnInformaiton = ExecuteQuery(Query.ToString(), ref ErrorText);
                if (string.Compare(ErrorText.Substring(Number(9376), Number(9380)), "", Number(9384) != 0) != 0)
                {
                    _ClientBalanceError = string.Format(Text(215486), ErrorText, Environment.NewLine);
                    return;
                }
                _BalanceColumnInformaiton.TableName = "Client Wise Balance";
                Query.Clear();
                Query = null;
                ErrorText = string.Empty;
            }
            catch (Exception ex)
            {
                // Exceptions go into _ClientBalanceError, which ends the polling loop in
                // ClientWiseTransaction.
                _ClientBalanceError = BuildErrorMessage(ex, Number(9388), "sydaRio", "RALDAVAN.Class.Reports.ClientWiseTransaction.ClientWiseBalance");
            }
        }

        /// <summary>
        /// Runs on the ISIN-caption thread. It queries captions for _FirmNumber and stores the
        /// result in _ISINCaption under the name Text(134452). Query failures and exceptions are
        /// formatted into the local ErrorText only, so ClientWiseTransaction still returns whatever
        /// table ExecuteQuery produced.
        /// </summary>
        private void GetISINCaption()
        {
            string ErrorText = string.Empty;
            string CommandText = string.Empty;
            try
            {
                CommandText = "";
                CommandText = CommandText + Text(150520);
                CommandText = CommandText + Text(43976) + _FirmNumber.ToString();
                CommandText = CommandText + Text(286415);
                _ISINCaption = ExecuteQuery(CommandText, ref ErrorText);
                // On a failure the table assigned above is kept, but the return skips the
                // renaming; ClientWiseTransaction then names it Text(134452) itself.
                if (string.Compare(ErrorText.Substring(Number(9392), Number(9396)), "", Number(9400) != 0) != 0)
                {
                    ErrorText = string.Format(Text(150618), ErrorText, Environment.NewLine);
                    return;
                }
                _ISINCaption.TableName = Text(134452);
                CommandText = string.Empty;
                ErrorText = string.Empty;
            }
            catch (Exception ex)
            {
                ErrorText = BuildErrorMessage(ex, Number(9404), "sydaRio",
                    "RALDAVAN.Class.Reports.ClientWiseTransaction.GetISINCaption");
            }
        }
    }
}
