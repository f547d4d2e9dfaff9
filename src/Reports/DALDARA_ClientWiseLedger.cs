/*
 * Builds the WHERE text of a ledger query from the caller's filter arguments, then runs the
 * loaders against it and returns copies of their result tables in one DataSet. When sTemp is
 * false, UpdateDatabase, GenerateLedgerReport and, for screen calls, LoadLedgerData run on their
 * own threads. The calling thread polls their states and the shared error fields until they finish
 * or one reports an error. When sTemp is true, only GenerateLedgerReport runs, on the calling
 * thread. The outcome is reported through ClientWiseLedger_ErrorMessage, and every failure path
 * returns an empty DataSet.
 */
using System;
using System.Data;
using System.Threading;
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseLedger : DALDARA_Connection
    {
        /// <summary>
        /// Each call overwrites these fields before any worker starts, so the workers can read the
        /// call's settings, and two overlapping calls on one instance would share them.
        /// </summary>
        private int firmNumber = 0;
        private long GroupId = 0;
        private DateTime FromDate, ToDate;
        private bool IsExport;
        /// <summary>
        /// Holds "Success" after a good run, or error text prefixed with "Error Message :\t", or
        /// whatever MethodCheck wrote when it rejected the call.
        /// </summary>
        public string ClientWiseLedger_ErrorMessage = String.Empty;
        private string ClientName = String.Empty, ClientCode = String.Empty;
        private bool HideOpeningBalance;
        /// <summary>
        /// The two fields differ only in letter case; when left unnamed, ledgerTable gets the name
        /// "View1" and LedgerTable gets "View5".
        /// </summary>
        private DataTable ledgerTable = new DataTable(), LedgerTable = new DataTable();
        private DataTable ExportTable = new DataTable();
        /// <summary>
        /// The wait loop checks these, together with ExportErrorMessage, and stops waiting as soon
        /// as any of them is non-empty.
        /// </summary>
        private string lastError = String.Empty, ErrorMessage = string.Empty;
        private string ExportErrorMessage = string.Empty;

        /// <summary>
        /// Every failure returns a new, empty DataSet, so callers must check
        /// ClientWiseLedger_ErrorMessage rather than rely on an exception.
        /// </summary>
        public DataSet ClientWiseLedger(string UserName, string Password, string DataString,
                                        DateTime FromLedgerDate, DateTime ToLedgerDate, bool EntireClient,
                                        string BranchCode, string FromFamilyCode, string ToFamilyCode,
                                        string GroupCode, string UDSClientId, string FromClientName, string ToClientName,
                                        string FromClientCode, string ToClientCode, int FirmNumber, long SortOrder,
                                        string FinancialYear, string FiredFrom,
                                        bool IsScreen, string ScreenClientcode, bool sTemp,bool IsPrintSysAccounts)
        {
            DataSet dsReturn = new DataSet();
            string sSqlSTR = String.Empty;
            try
            {
                // The connection fields are set before MethodCheck and before any worker starts,
                // so everything after this point works with this call's credentials.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.firmNumber = FirmNumber;
                this.GroupId = SortOrder;
                this.FromDate = FromLedgerDate;
                this.ToDate = ToLedgerDate;
                this.ClientName = FinancialYear;
                this.IsExport = IsScreen;
                this.ClientCode = ScreenClientcode;
                this.HideOpeningBalance = IsPrintSysAccounts;
                // MethodCheck writes its message through the ref argument, so a rejected call
                // returns with that message as it stands, without the "Error Message" prefix.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientWiseLedger_ErrorMessage)) return new DataSet();

                sSqlSTR = String.Empty;
                sSqlSTR = "";
                // A family code or group code selects this branch, which adds the family range and
                // group filters on top of the client filters that both branches share.
                if (!FromFamilyCode.DALDARA_IsEmpty() || !ToFamilyCode.DALDARA_IsEmpty() || !GroupCode.DALDARA_IsEmpty())
                {
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("BTrnView.DrCr, SettNo, SettType, ");
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("ISNULL(Posted, 'N') AS Posted, ");
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("TrnNo, TrnDate, PQtyTrn, HQtyTrn, GQtyTrn ");
                    // FirmNumber is an int, so it is added without quotes; a firm of 3 gives
                    // "BTrnView.FirmNumber = 3 ".
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("FROM TrnView WHERE BTrnView.FirmNumber = " + FirmNumber + " ");

                    // Either bound may be given alone, and both are inclusive; From "A100" with To
                    // "A199" gives "ClientCode >= 'A100' AND ClientCode <= 'A199' ".
                    if (!FromFamilyCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND ClientCode >= '" + SqlQuote(FromFamilyCode) + "' ");

                    if (!ToFamilyCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND ClientCode <= '" + SqlQuote(ToFamilyCode) + "' ");

                    if (!GroupCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND Group1 = '" + SqlQuote(GroupCode) + "' ");

                    if (!UDSClientId.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND UCC_CLIENT_CODE = '" + SqlQuote(UDSClientId) + "' ");

                    if (!FromClientName.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND LongName >= '" + SqlQuote(FromClientName) + "' ");

                    if (!ToClientName.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND LongName <= '" + SqlQuote(ToClientName) + "' ");

                    if (!FromClientCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.ClientCode >= '" + SqlQuote(FromClientCode) + "' ");

                    if (!ToClientCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.ClientCode <= '" + SqlQuote(ToClientCode) + "' ");
                }
                else
                {
                    // This branch applies only the UCC, name and code filters, plus the 'VAN'
                    // exclusion below.
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("BTrnView.DrCr, SettNo, SettType, ");
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("ISNULL(Posted, 'N') AS Posted, TrnNo, TrnDate, PQtyTrn, HQtyTrn, GQtyTrn ");
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString("FROM TrnView WHERE BTrnView.FirmNumber = " + FirmNumber + " ");

                    if (!UDSClientId.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND UCC_CLIENT_CODE = '" + SqlQuote(UDSClientId) + "' ");

                    if (!FromClientName.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND LongName >= '" + SqlQuote(FromClientName) + "' ");

                    if (!ToClientName.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND LongName <= '" + SqlQuote(ToClientName) + "' ");

                    if (!FromClientCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.ClientCode >= '" + SqlQuote(FromClientCode) + "' ");

                    if (!ToClientCode.DALDARA_IsEmpty())
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.ClientCode <= '" + SqlQuote(ToClientCode) + "' ");

                    // The 'VAN' account is left out unless IsPrintSysAccounts is true, and this
                    // happens only in the branch without family or group filters.
                    if (!IsPrintSysAccounts)
                        sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.ClientCode <> 'VAN' ");
                }

                // CombinedText is added only when it is non-empty, after the placeholder separator
                // in it is replaced.
                if (!String.IsNullOrEmpty(CombinedText))
                    sSqlSTR = sSqlSTR.DALDARA_ConcatString(String.Format("FILTER_PLACEHOLDER {0} ",
                                                                     CombinedText.Replace("SEPARATOR_PLACEHOLDER", "REPLACEMENT_PLACEHOLDER")));

                // The branch filter is added after every other filter, in either branch.
                if (!BranchCode.DALDARA_IsEmpty()) sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.Branchcode = '"
                                                                                    + SqlQuote(BranchCode) + "' ");

                if (!BranchCode.DALDARA_IsEmpty()) sSqlSTR = sSqlSTR.DALDARA_ConcatString("AND BTrnView.Branchcode = '"
                                                                                    + SqlQuote(BranchCode) + "' ");

                // sTemp picks the path: false runs the threaded load of up to three tables, true
                // runs only the report load on this thread.
                if (sTemp == false)
                {
                    // Each delegate captures sSqlSTR, which is not changed after this point, so
                    // all three loaders receive the same final text.
                    ThreadStart threadDelegate1 = delegate { UpdateDatabase(sSqlSTR); };
                    ThreadStart threadDelegate2 = delegate { GenerateLedgerReport(sSqlSTR); };
                    ThreadStart threadDelegate3 = delegate { LoadLedgerData(sSqlSTR); };
                    Thread newThread1 = new Thread(threadDelegate1);
                    Thread newThread2 = new Thread(threadDelegate2);
                    Thread newThread3 = new Thread(threadDelegate3);
                    newThread1.Name = "View1";
                    newThread2.Name = "View5";
                    newThread3.Name = "View6";
                    newThread1.Start();
                    newThread2.Start();
                    // When IsScreen is false, newThread3 stays Unstarted, so the wait loop's
                    // conditions for it are false and it does not hold the loop.
                    if (IsScreen) newThread3.Start();

                    
                    // Polls every 100 ms while any thread is Running or in WaitSleepJoin. For
                    // example, if thread 1 finishes and thread 2 is still querying, the loop keeps
                    // sleeping, unless an error field fills first.
                    while ((newThread1.ThreadState == ThreadState.Running || newThread1.ThreadState == ThreadState.WaitSleepJoin) || (newThread2.ThreadState == ThreadState.Running || newThread2.ThreadState == ThreadState.WaitSleepJoin) || (newThread3.ThreadState == ThreadState.Running || newThread3.ThreadState == ThreadState.WaitSleepJoin))
                    {
                        if (lastError != String.Empty) break;
                        if (ErrorMessage != String.Empty) break;
                        if (ExportErrorMessage != String.Empty) break;
                        Thread.Sleep(100);
                    }

                    // After an early break caused by an error, the first two threads may still be
                    // running, and these calls stop them.
                    newThread1.Abort();
                    newThread2.Abort();

                    // The three error texts are joined in a fixed order (lastError, ErrorMessage,
                    // then ExportErrorMessage), so a single message reports every loader that
                    // failed.
                    ClientWiseLedger_ErrorMessage = lastError;
                    ClientWiseLedger_ErrorMessage = ClientWiseLedger_ErrorMessage.DALDARA_StringConcatenation(ErrorMessage);
                    ClientWiseLedger_ErrorMessage = ClientWiseLedger_ErrorMessage.DALDARA_StringConcatenation(ExportErrorMessage);
                    if (ClientWiseLedger_ErrorMessage.DALDARA_IsNotEmpty())
                    {
                        ClientWiseLedger_ErrorMessage = "Error Message :\t" + ClientWiseLedger_ErrorMessage;
                        return new DataSet();
                    }

                    // The default names match the thread names, so callers can find the tables by
                    // "View1", "View5" and "View6" even when a loader leaves a table unnamed.
                    if (ledgerTable.TableName.DALDARA_IsEmpty())
                        ledgerTable.TableName = "View1";
                    if (LedgerTable.TableName.DALDARA_IsEmpty())
                        LedgerTable.TableName = "View5";
                    if (ExportTable.TableName.DALDARA_IsEmpty())
                        ExportTable.TableName = "View6";

                    // A DataTable can belong to only one DataSet, so copies are added, and the
                    // fields stay free for later calls on this instance.
                    dsReturn.Tables.Add(ledgerTable.Copy());
                    dsReturn.Tables.Add(LedgerTable.Copy());
                    dsReturn.Tables.Add(ExportTable.Copy());
                }
                else
                {
                    // Here only the report table is loaded and returned, so the DataSet holds the
                    // single table "View5" unless the loader named it otherwise.
                    GenerateLedgerReport(sSqlSTR);
                    ClientWiseLedger_ErrorMessage = ErrorMessage;

                    if (ClientWiseLedger_ErrorMessage.DALDARA_IsNotEmpty())
                    {
                        ClientWiseLedger_ErrorMessage = "Error Message :\t" + ClientWiseLedger_ErrorMessage;
                        return new DataSet();
                    }

                    if (LedgerTable.TableName.DALDARA_IsEmpty())
                        LedgerTable.TableName = "View5";

                    dsReturn.Tables.Add(LedgerTable.Copy());
                }

                // "Success" replaces any earlier text, so callers can test for this exact value.
                ClientWiseLedger_ErrorMessage = "Success";
                return dsReturn;
            }
            catch (Exception ce)
            {
                // Any exception thrown on this thread, including one from building the query or
                // from the thread calls, ends here with an empty DataSet.
                ClientWiseLedger_ErrorMessage = BuildErrorMessage(ce, 0, "DALDARA_ClientWiseLedger", ".ClientWiseLedger : ");
                return new DataSet();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; O'Neil
        /// becomes O''Neil, and null is returned unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
