/*
 * Builds SQL text for client-wise holding, transaction and ledger-balance reports and runs it
 * through the inherited ExecuteQuery, returning DataTables or a DataSet. The four public methods
 * copy their arguments into instance fields, call MethodCheck, then build a client condition from
 * the filter parameters. They pass that condition to private builders, which read the fields,
 * assemble the rest of each query from EmbeddedStringReader pieces, and write their result table
 * and error text back into shared fields. ClientWiseHolding can run three builders on separate
 * threads and polls their error fields, while the other methods call one builder directly. Success
 * is reported as "0000".
 */
using System;
using System.Data;
using System.Threading;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseHolding : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Result status of ClientWiseHolding. It is "0000" on success. After a builder failure it
        /// is SetConnection + ". " + the joined builder errors, and after an exception it is the
        /// BuildErrorMessage text. When MethodCheck fails, it holds whatever MethodCheck wrote
        /// through its ref argument, and the method returns null instead of a DataSet.
        /// </summary>
        public string ClientWiseHolding_ErrorMessage = string.Empty;
        /// <summary>
        /// Copied from the FirmNumber argument by the entry points. The builders append it to SQL
        /// text as a bare number with no quotes.
        /// </summary>
        private int intFirmNumber;
        /// <summary>
        /// Long sort selector. The builders compare it against integers read from
        /// EmbeddedBlobReader to pick the ORDER BY text. ClientDetails does not use this field and
        /// takes its own int parameter instead.
        /// </summary>
        private Int64 intSortOrder;
        /// <summary>
        /// Holding date read by every private builder. Some builders pass it to string.Format
        /// templates, and GetTransaction, GetHoldingStatement and GetNoHoldingNoTransaction also
        /// render it explicitly as "dd/MMM/yyyy" text.
        /// </summary>
        private DateTime dtHoldingDate;
        /// <summary>
        /// Closing date. It enters SQL only when blnIsClosingDate is true, in GetTransaction and
        /// GetHoldingStatement.
        /// </summary>
        private DateTime dtClosingDate;
        /// <summary>
        /// The transaction-date range is set only by the two "No Transaction" entry points.
        /// GetNoHoldingNoTransaction reads both dates.
        /// ClientWiseHolding_Statement_with_No_Transaction puts them into its own client condition
        /// before calling GetHoldingStatement.
        /// </summary>
        private DateTime dtFromTransactionDate;
        private DateTime dtToTransactionDate;
        /// <summary>
        /// Chooses the closing-date variant in GetTransaction and adds closing-date pieces in
        /// GetHoldingStatement. GetAllActiveHolding and GetLedgerBalance ignore it.
        /// </summary>
        private bool blnIsClosingDate;
        /// <summary>
        /// Read by GetAllActiveHolding, GetTransaction and GetHoldingStatement to switch query
        /// shape. ClientWiseHolding copies it from its NoHolding argument.
        /// ClientWiseHolding_Statement_with_No_Transaction forces it to true.
        /// ClientWiseNoHolding_NoTransaction leaves it as it stands.
        /// </summary>
        private bool blnNoHolding;
        /// <summary>
        /// Decides whether GetHoldingStatement and GetNoHoldingNoTransaction add the ledger-balance
        /// pieces or the single alternative piece. In ClientWiseHolding the matching argument also
        /// decides whether the ledger-balance thread is started.
        /// </summary>
        private bool blnIsLedgerBalance;
        private string strReportOption = string.Empty;
        /// <summary>
        /// Financial-year text. It is passed through EscapeSql before being placed inside quoted
        /// SQL: in the CLIENT_MODE LIKE pattern and in the ledger-balance templates.
        /// </summary>
        private string strFinancialYear = string.Empty;
        /// <summary>
        /// Holding result. GetAllActiveHolding replaces it on success. When that builder is not
        /// started, the table already in the field is what ClientWiseHolding copies into its
        /// result, starting as this empty, unnamed table.
        /// </summary>
        private DataTable dtMain = new DataTable();
        /// <summary>
        /// Transaction result, overwritten by whichever of GetTransaction, GetHoldingStatement or
        /// GetNoHoldingNoTransaction ran last. The two "No Transaction" entry points return this
        /// field itself, whereas ClientWiseHolding adds a copy of it to the DataSet.
        /// </summary>
        private DataTable dtTransaction = new DataTable();
        /// <summary>
        /// Ledger-balance result, written only by GetLedgerBalance. When that builder is not
        /// started, the table already held here is still copied into ClientWiseHolding's DataSet as
        /// the third table.
        /// </summary>
        private DataTable dtLedgerBalance = new DataTable();
        /// <summary>
        /// Failure text from GetAllActiveHolding. The polling loop in ClientWiseHolding stops as
        /// soon as it becomes non-empty. ClientWiseHolding does not reset it before starting the
        /// threads.
        /// </summary>
        private string strError = string.Empty;
        /// <summary>
        /// Failure text shared by GetTransaction, GetHoldingStatement and
        /// GetNoHoldingNoTransaction. Whichever ran last and failed wrote it, and the entry points
        /// only read it.
        /// </summary>
        private string strError1 = string.Empty;
        /// <summary>
        /// Failure text from GetLedgerBalance. ClientWiseHolding appends it last when joining the
        /// three error fields.
        /// </summary>
        private string strError2 = string.Empty;
        /// <summary>
        /// Set from elsewhere in the assembly. When non-empty and sTemp is false, ClientWiseHolding
        /// discards the condition it built, uses this text in its place, and does not start the
        /// holding thread.
        /// </summary>
        internal string clientFilter = string.Empty;

        public DALDARA_ClientWiseHolding()
        {
        }

        /// <summary>
        /// Doubles every apostrophe so a value stays inside a single-quoted SQL literal: "A'B"
        /// becomes "A''B". A null input returns null, which string concatenation then inserts as
        /// nothing. The numeric firm number and the DateTime values in this class are not passed
        /// through it.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region "ClientWiseHolding - Outer Collection"
        /// <summary>
        /// Builds one of three condition shapes, chosen by IsBounce first and then by EntireClient.
        /// With sTemp false it runs up to three builders on threads and returns a DataSet of three
        /// tables. With sTemp true it runs GetHoldingStatement on the calling thread and returns
        /// one table. It returns null if MethodCheck fails and an empty DataSet on any error, so
        /// callers read ClientWiseHolding_ErrorMessage for "0000".
        /// </summary>
        public DataSet ClientWiseHolding(
            string UserName,
            string Password,
            string DataString,
            DateTime HoldingDate,
            DateTime ClosingDate,
            bool IsClosingDate,
            bool EntireClient,
            string BranchCode,
            string FromFamilyCode,
            string ToFamilyCode,
            string GroupCode,
            string UDSClientId,
            string FromClientName,
            string ToClientName,
            string FromClientCode,
            string ToClientCode,
            int FirmNumber,
            long SortOrder,
            string FinancialYear,
            string FiredFrom,
            bool IsLedgerBalance,
            bool NoHolding,
            string ReportOption,
            bool sTemp,
            bool IsIncludeClosedAccount,
            bool IsBounce,
            DateTime BounceDateFrom,
            DateTime BounceDateTo
            )
        {
            // Receives copies of the result tables at the end, not the fields themselves.
            DataSet dsClientWiseHolding = new DataSet();

            string strClientCondition = string.Empty;
            try
            {
                // Every value the builders read is stored in fields before any builder runs,
                // because the worker threads receive nothing but the condition string and see
                // everything else through these fields.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                intFirmNumber = FirmNumber;
                intSortOrder = SortOrder;
                dtHoldingDate = HoldingDate;
                dtClosingDate = ClosingDate;
                blnIsClosingDate = IsClosingDate;
                strFinancialYear = FinancialYear;
                blnNoHolding = NoHolding;
                strReportOption = ReportOption;
                blnIsLedgerBalance = IsLedgerBalance;

                #region "Firm Setup"
                // A false result ends the call with null rather than an empty DataSet, with
                // MethodCheck's message left in ClientWiseHolding_ErrorMessage, so callers must
                // handle both null and empty results.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientWiseHolding_ErrorMessage))
                {
                    return null;
                }
                #endregion

                strClientCondition = string.Empty;

                // IsBounce wins over EntireClient: when it is true, EntireClient is never looked
                // at. This shape qualifies its columns with the bkoTable and lstTable aliases,
                // while the other two use bare column names.
                if (IsBounce)
                {
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE bkoTable.HEAD_TYPE = 'C' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226194);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226301);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(132552);
                    // The firm number goes in unquoted, so it is compared as a number.
                    strClientCondition = strClientCondition + " AND lstTable.FIRM_NUMBER = " + intFirmNumber;

                    // Including closed accounts only appends a space. Excluding them compares
                    // UPPER(CLOSED_IND), so both 'C' and 'c' are filtered out.
                    if ((IsIncludeClosedAccount))
                    {
                        strClientCondition = strClientCondition + " ";
                    }
                    else
                    {
                        strClientCondition = strClientCondition + " AND (UPPER(lstTable.CLOSED_IND) <> 'C') ";
                    }

                    // Financial-year substring match on CLIENT_MODE. UPPER applies to the column
                    // only, and strFinancialYear is inserted as given after escaping.
                    strClientCondition = strClientCondition + " AND (UPPER(lstTable.CLIENT_MODE) LIKE '%" + EscapeSql(strFinancialYear) + "%') ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226374);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226435);

                    // CombinedText comes from the base class. When it is non-empty, one embedded
                    // text inside it is replaced by another and the result is formatted into a
                    // clause template, the same way as in the other shapes.
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }

                    // The bounce dates are concatenated using DateTime's default ToString, which
                    // follows the current culture, and strMyDateFormat is the to_date mask. The
                    // two must describe the same layout for the database to parse the text. Both
                    // bounds are inclusive and carry their time part.
                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE >= to_date('" + BounceDateFrom + "' , '" + strMyDateFormat + "') ";
                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE <= to_date('" + BounceDateTo + "' , '" + strMyDateFormat + "') ";

                    // Each optional filter is added only when its argument is non-empty, so null
                    // and "" both skip it. The range bounds use >= and <= on text, so "10" sorts
                    // before "9" and falls inside a range from "1" to "5".
                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(GroupCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(UDSClientId)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientName)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CLIENT_NAME1 >= '" + EscapeSql(FromClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientName)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CLIENT_NAME1 <= '" + EscapeSql(ToClientName) + "'";
                    }

                    // In this class the client-code bounds are compared against the CITY_CODE
                    // column.
                    if ((!string.IsNullOrEmpty(FromClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CITY_CODE >= '" + EscapeSql(FromClientCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CITY_CODE <= '" + EscapeSql(ToClientCode) + "'";
                    }
                }
                else if ((EntireClient == false))
                {
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE ACCOUNT_TYPE = '1' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226517);
                    // The firm number is compared with LOGIN_NAME as an unquoted number. This line
                    // uses the FirmNumber argument, which equals intFirmNumber at this point.
                    strClientCondition = strClientCondition + " AND LOGIN_NAME = " + FirmNumber + " ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133380);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133309);
                    if ((IsIncludeClosedAccount))
                    {
                        strClientCondition = strClientCondition + " ";
                    }
                    else
                    {
                        strClientCondition = strClientCondition + " AND (UPPER(CLOSED_IND) <> 'C') ";
                    }
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }
                    // string.Compare with false is case-sensitive, so only exactly "BO" skips the
                    // holding-count and beneficiary rules. A null FiredFrom compares as unequal,
                    // so the rules apply.
                    if (string.Compare(FiredFrom, "BO", false) != 0)
                    {
                        // For options D, H and B the beneficiary exclusion is never added. Only D
                        // adds HOLDING_COUNT > 0, so H and B add nothing here.
                        if (string.Compare(ReportOption, "D", false) == 0 || string.Compare(ReportOption, "H", false) == 0 || string.Compare(ReportOption, "B", false) == 0)
                        {

                            if (string.Compare(ReportOption, "D", false) == 0)
                            {
                                strClientCondition = strClientCondition + " AND HOLDING_COUNT > 0";
                            }
                        }
                        else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                        {
                            if (string.IsNullOrEmpty(FromClientName) && string.IsNullOrEmpty(FromClientCode))
                            {
                                strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                            }
                        }
                        else
                        {
                            strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                        }

                    }
                    // Branch filter is an exact match on BRANCH_CD.
                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(GroupCode)))
                    {
                        strClientCondition = strClientCondition + " AND GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(UDSClientId)))
                    {
                        strClientCondition = strClientCondition + " AND ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "'";
                    }

                    // Client names are compared as text on CLIENT_NAME1, with both ends inclusive.
                    if ((!string.IsNullOrEmpty(FromClientName)))
                    {
                        strClientCondition = strClientCondition + " AND CLIENT_NAME1 >= '" + EscapeSql(FromClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientName)))
                    {
                        strClientCondition = strClientCondition + " AND CLIENT_NAME1 <= '" + EscapeSql(ToClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND CITY_CODE >= '" + EscapeSql(FromClientCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND CITY_CODE <= '" + EscapeSql(ToClientCode) + "'";
                    }
                }
                else
                {
                    // Entire-client shape. Unlike the previous branch, FiredFrom is not checked,
                    // so the holding-count and beneficiary rules apply even for "BO". Only branch,
                    // family and group filter rows here: UDSClientId and the name and code bounds
                    // are not applied, though they still steer the beneficiary rule below.
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE ACCOUNT_TYPE = '1' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226517);
                    strClientCondition = strClientCondition + " AND LOGIN_NAME = " + FirmNumber + " ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133380);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133309);
                    if ((IsIncludeClosedAccount))
                    {
                        strClientCondition = strClientCondition + " ";
                    }
                    else
                    {
                        strClientCondition = strClientCondition + " AND (UPPER(CLOSED_IND) <> 'C') ";
                    }
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }
                    if (string.Compare(ReportOption, "D", false) == 0 || string.Compare(ReportOption, "H", false) == 0 || string.Compare(ReportOption, "B", false) == 0)
                    {

                        if (string.Compare(ReportOption, "D", false) == 0)
                        {
                            strClientCondition = strClientCondition + " AND HOLDING_COUNT > 0";
                        }
                    }
                    else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                    {
                        if (string.IsNullOrEmpty(FromClientName) && string.IsNullOrEmpty(FromClientCode))
                        {
                            strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                        }
                    }
                    else
                    {
                        strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                    }
                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(GroupCode)))
                    {
                        strClientCondition = strClientCondition + " AND GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                    }
                }

                // Parallel path. The holding, transaction and ledger-balance builders each get
                // their own thread and share this instance's fields.
                if (sTemp == false)
                {
                    // A non-empty clientFilter replaces the entire built condition, including the
                    // firm and closed-account clauses built above.
                    if (!string.IsNullOrEmpty(clientFilter))
                    {
                        strClientCondition = clientFilter;
                    }

                    ThreadStart objThickStart;
                    ThreadStart objThickStartMKT;
                    ThreadStart objBalDetailThread;
                    Thread objHolding;
                    Thread objTransaction;
                    Thread objLedgerBalance;

                    // The lambdas capture the local strClientCondition. It is final before the
                    // threads start and is only cleared after they have been aborted, so every
                    // thread reads the same text.
                    objThickStart = () => GetAllActiveHolding(strClientCondition);
                    objThickStartMKT = () => GetTransaction(strClientCondition);
                    objBalDetailThread = () => GetLedgerBalance(strClientCondition);

                    objHolding = new Thread(objThickStart);
                    objTransaction = new Thread(objThickStartMKT);
                    objLedgerBalance = new Thread(objBalDetailThread);

                    objHolding.Name = "Holding";
                    objTransaction.Name = "Transaction";
                    objLedgerBalance.Name = "TransBalance";

                    // With clientFilter set, the holding thread stays Unstarted. The loop treats
                    // that as done, and dtMain keeps its previous contents.
                    if (string.IsNullOrEmpty(clientFilter))
                    {
                        objHolding.Start();
                    }

                    objTransaction.Start();

                    // Without IsLedgerBalance the ledger thread stays Unstarted. Its table is
                    // still added as the third DataSet table under the name set below.
                    if (IsLedgerBalance)
                    {
                        objLedgerBalance.Start();
                    }

                    // Polls every 500 ms until each thread is Stopped or Unstarted. Example: with
                    // no ledger balance and no clientFilter, the loop ends once the holding and
                    // transaction threads both stop. Any other state, such as sleeping or waiting,
                    // counts as not finished.
                    while (!((objHolding.ThreadState == ThreadState.Stopped || objHolding.ThreadState == ThreadState.Unstarted)
                        && (objTransaction.ThreadState == ThreadState.Stopped || objTransaction.ThreadState == ThreadState.Unstarted)
                        && (objLedgerBalance.ThreadState == ThreadState.Stopped || objLedgerBalance.ThreadState == ThreadState.Unstarted)))
                    {
                        // Any non-empty error field breaks out at once without waiting for the
                        // other threads. Which field is checked first does not matter, because all
                        // three are joined afterwards.
                        if ((!string.IsNullOrEmpty(strError)))
                        {
                            break;
                        }
                        else if ((!string.IsNullOrEmpty(strError1)))
                        {
                            break;
                        }
                        else if ((!string.IsNullOrEmpty(strError2)))
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(500);
                        }
                    }
                    // After an early break some threads may still be running, and Abort ends them.
                    // The references are then dropped.
                    objHolding.Abort();
                    objTransaction.Abort();
                    objLedgerBalance.Abort();
                    objThickStartMKT = null;
                    objBalDetailThread = null;
                    objHolding = null;
                    objTransaction = null;
                    objLedgerBalance = null;

                    // The three error texts are joined with no separator. Example: if only
                    // GetLedgerBalance failed, the message is strError2 alone.
                    ClientWiseHolding_ErrorMessage = strError;
                    ClientWiseHolding_ErrorMessage = ClientWiseHolding_ErrorMessage + strError1;
                    ClientWiseHolding_ErrorMessage = ClientWiseHolding_ErrorMessage + strError2;

                    // Any builder failure discards all results and returns an empty DataSet, with
                    // the error prefixed by SetConnection.
                    if ((!string.IsNullOrEmpty(ClientWiseHolding_ErrorMessage)))
                    {
                        ClientWiseHolding_ErrorMessage = SetConnection + ". " + ClientWiseHolding_ErrorMessage;
                        return new DataSet();
                    }

                    // The builders name their tables on success. These checks only change a table
                    // whose builder was not started, such as dtMain when clientFilter was set, so
                    // that all three DataSet tables carry their expected names.
                    if (string.IsNullOrEmpty(dtMain.TableName))
                    {
                        dtMain.TableName = "T_CLIENT_CODE";
                    }
                    if (string.IsNullOrEmpty(dtTransaction.TableName))
                    {
                        dtTransaction.TableName = "T_TRANSACTION";
                    }
                    if (string.IsNullOrEmpty(dtLedgerBalance.TableName))
                    {
                        dtLedgerBalance.TableName = "T_CLIENT_TRANSACTION";
                    }

                    // A DataTable can belong to only one DataSet at a time. Copies leave the field
                    // tables free for the next call and give the caller its own rows.
                    dsClientWiseHolding.Tables.Add(dtMain.Copy());
                    dsClientWiseHolding.Tables.Add(dtTransaction.Copy());
                    dsClientWiseHolding.Tables.Add(dtLedgerBalance.Copy());
                }
                else
                {
                    // Synchronous path on the calling thread. Only strError1 is checked, and only
                    // the transaction table is returned.
                    GetHoldingStatement(strClientCondition);

                    ClientWiseHolding_ErrorMessage = strError1;

                    if ((!string.IsNullOrEmpty(ClientWiseHolding_ErrorMessage)))
                    {
                        ClientWiseHolding_ErrorMessage = SetConnection + ". " + ClientWiseHolding_ErrorMessage;
                        return new DataSet();
                    }

                    if (string.IsNullOrEmpty(dtTransaction.TableName))
                    {
                        dtTransaction.TableName = "T_TRANSACTION";
                    }
                    dsClientWiseHolding.Tables.Add(dtTransaction.Copy());
                }

                // "0000" marks success for callers. The local condition is cleared after use.
                ClientWiseHolding_ErrorMessage = "0000";
                strClientCondition = string.Empty;
                return dsClientWiseHolding;
            }
            catch (Exception ex)
            {
                // Catches exceptions raised in this method itself. The builders catch their own
                // exceptions and report through the error fields instead.
                ClientWiseHolding_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7672), ClassName, "ClientWiseHolding - Outer Collection");
                return new DataSet();
            }
        }
        #endregion

        #region "ClientDetails - Outer Collection"
        /// <summary>
        /// Builds a complete client query rather than just a WHERE condition, from embedded pieces
        /// plus the firm number and HoldingDate. It adds optional filters and an ORDER BY chosen by
        /// SortOrder. It uses local variables for its table and query, not the report fields, and
        /// reports through the caller's ErrorMessage. It returns null when MethodCheck fails and an
        /// empty table on failure.
        /// </summary>
        public DataTable ClientDetails(string UserName, string Password, string DataString, DateTime HoldingDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber, int SortOrder, string FiredFrom, ref string ErrorMessage, string ClientNameLike = "", string UDSClientId = "")
        {
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                DataTable dtClientCode = new DataTable();

                string strClientCondition = string.Empty;

                #region "Firm Setup"
                if (!MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage))
                {
                    return null;
                }
                #endregion

                strClientCondition = "";

                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226961);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227008);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227069);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227100);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227161);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227236);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227267);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227332);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227236);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227407);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227504);
                // The firm number is appended unquoted, directly after the embedded piece.
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227601) + FirmNumber;
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227648);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(227719);
                // How HoldingDate is rendered is decided by the format item in the embedded
                // template.
                strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(227790), HoldingDate);
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // This call substitutes a different replacement text than the other builders,
                    // so the same CombinedText yields different clause text here.
                    strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910)));
                }
                if ((!string.IsNullOrEmpty(BranchCode)))
                {
                    strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                }

                if ((!string.IsNullOrEmpty(FromFamilyCode)))
                {
                    strClientCondition = strClientCondition + " AND FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                }

                if ((!string.IsNullOrEmpty(ToFamilyCode)))
                {
                    strClientCondition = strClientCondition + " AND FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                }

                if ((!string.IsNullOrEmpty(GroupCode)))
                {
                    strClientCondition = strClientCondition + " AND GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                }

                // Substring match: the column has spaces removed and is lowercased, and the input
                // is lowercased and wrapped in %. Example: CLIENT_NAME1 "Alpha Beta" becomes
                // "alphabeta", and input "HaBe" becomes "habe", which matches.
                if ((!string.IsNullOrEmpty(ClientNameLike)))
                {
                    strClientCondition = strClientCondition + " and lower(replace(CLIENT_NAME1,' ','')) like '%'|| lower(replace('" + EscapeSql(ClientNameLike) + "','Â',''))||'%' ";
                }

                // Alternate id is an exact match.
                if ((!string.IsNullOrEmpty(UDSClientId)))
                {
                    strClientCondition = strClientCondition + " and ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "' ";
                }

                // Only 0, 1 and 2 add an ORDER BY. Any other value leaves row order to the
                // database. Value 2 sorts by branch and family only, so the order of clients
                // within one family is not fixed.
                if (SortOrder == 0)
                {
                    strClientCondition = strClientCondition + " ORDER BY CLIENT_CODE";
                }
                else if (SortOrder == 1)
                {
                    strClientCondition = strClientCondition + " ORDER BY BRANCH_CD,FAMILY_CD,CLIENT_CODE";
                }
                else if (SortOrder == 2)
                {
                    strClientCondition = strClientCondition + " ORDER BY BRANCH_CD,FAMILY_CD ";
                }

                // ExecuteQuery writes its status into the caller's ErrorMessage. A status shorter
                // than four characters makes Substring throw, which lands in the catch and
                // replaces ErrorMessage.
                dtClientCode = ExecuteQuery(strClientCondition, ref ErrorMessage);

                if (string.Compare(ErrorMessage.Substring(0, 4), "0000", false) != 0)
                {
                    return new DataTable();
                }
                else
                {
                    // The table is named only on success. The failure path returns a new, unnamed
                    // table.
                    dtClientCode.TableName = "T_CLIENT_CODE";
                }

                strClientCondition = string.Empty;

                return dtClientCode;
            }
            catch (Exception ex)
            {
                ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7696), ClassName, "ClientDetails - Outer Collection");
                return new DataTable();
            }
        }
        #endregion

        #region "No Holding No Transaction - Outer Collection"
        /// <summary>
        /// Builds a condition in the bounce or non-bounce shape, with ClientStatus as an optional
        /// exact filter on CLOSED_IND. It then runs GetNoHoldingNoTransaction on the calling thread
        /// and returns the dtTransaction field. It returns null when MethodCheck fails and an empty
        /// table on failure, with the status in ErrorMessage.
        /// </summary>
        public DataTable ClientWiseNoHolding_NoTransaction(
            string UserName,
            string Password,
            string DataString,
            DateTime FromTransactionDate,
            DateTime ToTransactionDate,
            DateTime HoldingDate,
            DateTime ClosingDate,
            bool IsClosingDate,
            string BranchCode,
            string FromFamilyCode,
            string ToFamilyCode,
            string GroupCode,
            string UDSClientId,
            string FromClientName,
            string ToClientName,
            string FromClientCode,
            string ToClientCode,
            int FirmNumber,
            long SortOrder,
            string FinancialYear,
            string FiredFrom,
            bool IsLedgerBalance,
            string ReportOption,
            bool IsBounce,
            DateTime BounceDateFrom,
            DateTime BounceDateTo,
            string ClientStatus,
            ref string ErrorMessage
            )
        {
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // Stores the arguments the builder reads. blnNoHolding is left as it stands,
                // because GetNoHoldingNoTransaction does not read it.
                intFirmNumber = FirmNumber;
                intSortOrder = SortOrder;
                dtFromTransactionDate = FromTransactionDate;
                dtToTransactionDate = ToTransactionDate;
                dtHoldingDate = HoldingDate;
                dtClosingDate = ClosingDate;
                blnIsClosingDate = IsClosingDate;
                strFinancialYear = FinancialYear;
                strReportOption = ReportOption;
                blnIsLedgerBalance = IsLedgerBalance;

                #region "Firm Setup"
                if (!MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage))
                {
                    return null;
                }
                #endregion

                string strClientCondition = string.Empty;

                // This bounce shape uses different embedded pieces than ClientWiseHolding's at two
                // points and has no closed-account switch. Closed filtering comes only from
                // ClientStatus.
                if (IsBounce)
                {
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE bkoTable.HEAD_TYPE = 'C' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(153894);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226301);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(132552);
                    strClientCondition = strClientCondition + " AND lstTable.FIRM_NUMBER = " + intFirmNumber;
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(228375);
                    strClientCondition = strClientCondition + " AND (UPPER(lstTable.CLIENT_MODE) LIKE '%" + EscapeSql(strFinancialYear) + "%') ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226374);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226435);

                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }

                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE >= to_date('" + BounceDateFrom + "' , '" + strMyDateFormat + "') ";
                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE <= to_date('" + BounceDateTo + "' , '" + strMyDateFormat + "') ";

                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(GroupCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(UDSClientId)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientName)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CLIENT_NAME1 >= '" + EscapeSql(FromClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientName)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CLIENT_NAME1 <= '" + EscapeSql(ToClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CITY_CODE >= '" + EscapeSql(FromClientCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CITY_CODE <= '" + EscapeSql(ToClientCode) + "'";
                    }

                    // ClientStatus is escaped and compared for equality with lstTable.CLOSED_IND.
                    // When it is empty, no status filter is added.
                    if ((!string.IsNullOrEmpty(ClientStatus)))
                    {
                        strClientCondition = strClientCondition + " AND lstTable.CLOSED_IND = '" + EscapeSql(ClientStatus) + "'";
                    }
                }
                else
                {

                    // Non-bounce shape, as in ClientWiseHolding with EntireClient false, except
                    // that the closed-account clause is reduced to a space.
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE ACCOUNT_TYPE = '1' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226517);
                    strClientCondition = strClientCondition + " AND LOGIN_NAME = " + FirmNumber + " ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133380);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133309);
                    strClientCondition = strClientCondition + " ";

                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                    }

                    // As in ClientWiseHolding: exactly "BO" skips these rules, D adds
                    // HOLDING_COUNT > 0, and the equal-bounds test decides the BENEFICIARY_STATUS
                    // exclusion.
                    if (string.Compare(FiredFrom, "BO", false) != 0)
                    {
                        if (string.Compare(ReportOption, "D", false) == 0 || string.Compare(ReportOption, "H", false) == 0 || string.Compare(ReportOption, "B", false) == 0)
                        {

                            if (string.Compare(ReportOption, "D", false) == 0)
                            {
                                strClientCondition = strClientCondition + " AND HOLDING_COUNT > 0";
                            }
                        }
                        else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                        {
                            if (string.IsNullOrEmpty(FromClientName) && string.IsNullOrEmpty(FromClientCode))
                            {
                                strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                            }
                        }
                        else
                        {
                            strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                        }

                    }
                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(BranchCode)))
                    {
                        strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToFamilyCode)))
                    {
                        strClientCondition = strClientCondition + " AND FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(GroupCode)))
                    {
                        strClientCondition = strClientCondition + " AND GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(UDSClientId)))
                    {
                        strClientCondition = strClientCondition + " AND ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientName)))
                    {
                        strClientCondition = strClientCondition + " AND CLIENT_NAME1 >= '" + EscapeSql(FromClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientName)))
                    {
                        strClientCondition = strClientCondition + " AND CLIENT_NAME1 <= '" + EscapeSql(ToClientName) + "'";
                    }

                    if ((!string.IsNullOrEmpty(FromClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND CITY_CODE >= '" + EscapeSql(FromClientCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ToClientCode)))
                    {
                        strClientCondition = strClientCondition + " AND CITY_CODE <= '" + EscapeSql(ToClientCode) + "'";
                    }

                    if ((!string.IsNullOrEmpty(ClientStatus)))
                    {
                        strClientCondition = strClientCondition + " AND CLOSED_IND = '" + EscapeSql(ClientStatus) + "'";
                    }
                }

                // Runs on the calling thread. The result lands in dtTransaction and any failure in
                // strError1.
                GetNoHoldingNoTransaction(strClientCondition);

                ErrorMessage = strError1;

                if ((!string.IsNullOrEmpty(ErrorMessage)))
                {
                    ErrorMessage = SetConnection + ". " + ErrorMessage;
                    return new DataTable();
                }

                if (string.IsNullOrEmpty(dtTransaction.TableName))
                {
                    dtTransaction.TableName = "T_TRANSACTION";
                }

                ErrorMessage = "0000";
                strClientCondition = string.Empty;
                // Returns the field itself rather than a copy, unlike ClientWiseHolding, and sets
                // ErrorMessage to "0000" first.
                return dtTransaction;
            }
            catch (Exception ex)
            {
                ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7720), ClassName, "ClientWiseNoHolding_NoTransaction - Outer Collection");
                return new DataTable();
            }
        }
        #endregion

        #region "Client Wise Holding Statement with No Transaction  - Outer Collection"
        /// <summary>
        /// Forces blnNoHolding to true, builds a condition, appends firm and transaction-date
        /// pieces that apply in both shapes, adds optional filters, and runs GetHoldingStatement on
        /// the calling thread. It returns the dtTransaction field on success, null when MethodCheck
        /// fails, and an empty table on error.
        /// </summary>
        public DataTable ClientWiseHolding_Statement_with_No_Transaction(
            string UserName,
            string Password,
            string DataString,
            DateTime FromTransactionDate,
            DateTime ToTransactionDate,
            DateTime HoldingDate,
            DateTime ClosingDate,
            bool IsClosingDate,
            string BranchCode,
            string FromFamilyCode,
            string ToFamilyCode,
            string GroupCode,
            string UDSClientId,
            string FromClientName,
            string ToClientName,
            string FromClientCode,
            string ToClientCode,
            int FirmNumber,
            long SortOrder,
            string FinancialYear,
            string FiredFrom,
            bool IsLedgerBalance,
            string ReportOption,
            bool IsBounce,
            DateTime BounceDateFrom,
            DateTime BounceDateTo,
            string ClientStatus,
            ref string ErrorMessage
            )
        {
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                intFirmNumber = FirmNumber;
                intSortOrder = SortOrder;
                dtFromTransactionDate = FromTransactionDate;
                dtToTransactionDate = ToTransactionDate;
                dtHoldingDate = HoldingDate;
                dtClosingDate = ClosingDate;
                blnIsClosingDate = IsClosingDate;
                strFinancialYear = FinancialYear;
                strReportOption = ReportOption;
                blnIsLedgerBalance = IsLedgerBalance;
                // Forcing true makes GetHoldingStatement drop its holding-date pieces and append
                // its extra block. The field stays true for later calls on this instance until
                // ClientWiseHolding copies its NoHolding argument over it.
                blnNoHolding = true;

                #region "Firm Setup"
                if (!MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage))
                {
                    return null;
                }
                #endregion

                string strClientCondition = string.Empty;

                // This bounce shape contains only fixed clauses and the bounce date range. The
                // optional filters are appended after both branches.
                if (IsBounce)
                {
                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE bkoTable.HEAD_TYPE = 'C' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(153894);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226301);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(132552);
                    strClientCondition = strClientCondition + " AND lstTable.FIRM_NUMBER = " + intFirmNumber;
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(228375);
                    strClientCondition = strClientCondition + " AND (UPPER(lstTable.CLIENT_MODE) LIKE '%" + EscapeSql(strFinancialYear) + "%') ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226374);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226435);
                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE >= to_date('" + BounceDateFrom + "' , '" + strMyDateFormat + "') ";
                    strClientCondition = strClientCondition + " AND bkoTable.CREATED_DATE <= to_date('" + BounceDateTo + "' , '" + strMyDateFormat + "') ";
                }
                else
                {

                    strClientCondition = "";
                    strClientCondition = strClientCondition + " WHERE ACCOUNT_TYPE = '1' ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(226517);
                    strClientCondition = strClientCondition + " AND LOGIN_NAME = " + FirmNumber + " ";
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133380);
                    strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(133309);
                    strClientCondition = strClientCondition + " ";
                    // Exactly "BO" skips this. There is no single-client exception here: any
                    // ReportOption other than D, H or B adds the BENEFICIARY_STATUS exclusion.
                    if (string.Compare(FiredFrom, "BO", false) != 0)
                    {
                        if (string.Compare(ReportOption, "D", false) == 0 || string.Compare(ReportOption, "H", false) == 0 || string.Compare(ReportOption, "B", false) == 0)
                        {

                            if (string.Compare(ReportOption, "D", false) == 0)
                            {
                                strClientCondition = strClientCondition + " AND HOLDING_COUNT > 0";
                            }
                        }
                        else
                        {
                            strClientCondition = strClientCondition + " AND BENEFICIARY_STATUS != 'C'";
                        }

                    }
                }

                // Appended after either branch, so the firm number and the transaction-date range
                // restrict both shapes.
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(228584);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(228641);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(228706);
                strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(228773), FirmNumber);
                // How each transaction date is rendered is decided by its template's format item.
                strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(228832), dtFromTransactionDate);
                strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(228913), dtToTransactionDate);
                strClientCondition = strClientCondition + EmbeddedStringReader.ReadString(113174);

                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strClientCondition = strClientCondition + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                }

                // These filters follow the common pieces and apply to both shapes, each only when
                // its argument is non-empty.
                if ((!string.IsNullOrEmpty(BranchCode)))
                {
                    strClientCondition = strClientCondition + " AND BRANCH_CD = '" + EscapeSql(BranchCode) + "'";
                }

                if ((!string.IsNullOrEmpty(FromFamilyCode)))
                {
                    strClientCondition = strClientCondition + " AND FAMILY_CD >= '" + EscapeSql(FromFamilyCode) + "'";
                }

                if ((!string.IsNullOrEmpty(ToFamilyCode)))
                {
                    strClientCondition = strClientCondition + " AND FAMILY_CD <= '" + EscapeSql(ToFamilyCode) + "'";
                }

                if ((!string.IsNullOrEmpty(GroupCode)))
                {
                    strClientCondition = strClientCondition + " AND GROUP_CODE = '" + EscapeSql(GroupCode) + "'";
                }

                if ((!string.IsNullOrEmpty(UDSClientId)))
                {
                    strClientCondition = strClientCondition + " AND ALTERNATE_CODE = '" + EscapeSql(UDSClientId) + "'";
                }

                if ((!string.IsNullOrEmpty(FromClientName)))
                {
                    strClientCondition = strClientCondition + " AND CLIENT_NAME1 >= '" + EscapeSql(FromClientName) + "'";
                }

                if ((!string.IsNullOrEmpty(ToClientName)))
                {
                    strClientCondition = strClientCondition + " AND CLIENT_NAME1 <= '" + EscapeSql(ToClientName) + "'";
                }

                if ((!string.IsNullOrEmpty(FromClientCode)))
                {
                    strClientCondition = strClientCondition + " AND CITY_CODE >= '" + EscapeSql(FromClientCode) + "'";
                }

                if ((!string.IsNullOrEmpty(ToClientCode)))
                {
                    strClientCondition = strClientCondition + " AND CITY_CODE <= '" + EscapeSql(ToClientCode) + "'";
                }

                if ((!string.IsNullOrEmpty(ClientStatus)))
                {
                    strClientCondition = strClientCondition + " AND CLOSED_IND = '" + EscapeSql(ClientStatus) + "'";
                }

                // Runs GetHoldingStatement on this thread. Its status comes back through
                // strError1.
                GetHoldingStatement(strClientCondition);

                ErrorMessage = strError1;

                if ((!string.IsNullOrEmpty(ErrorMessage)))
                {
                    ErrorMessage = SetConnection + ". " + ErrorMessage;
                    return new DataTable();
                }

                if (string.IsNullOrEmpty(dtTransaction.TableName))
                {
                    dtTransaction.TableName = "T_TRANSACTION";
                }

                ErrorMessage = "0000";
                strClientCondition = string.Empty;
                return dtTransaction;
            }
            catch (Exception ex)
            {
                ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7748), ClassName, "ClientWiseHolding_Statement_with_No_Transaction - Outer Collection");
                return new DataTable();
            }
        }
        #endregion

        #region "ClientWiseHolding - Collection"
        /// <summary>
        /// Runs on the "Holding" thread. It builds one of two query variants depending on
        /// blnNoHolding, appends the client condition and a sort suffix, and stores the result in
        /// dtMain. Any failure is written to strError instead of being thrown, so the thread always
        /// ends normally.
        /// </summary>
        private void GetAllActiveHolding(string strClientCondition)
        {
            string strSQLQuery = string.Empty;
            try
            {

                string strFinalQuery = string.Empty;
                // Only the holding variant adds the holding-date template. The no-holding variant
                // ends with a different firm piece.
                if (!blnNoHolding)
                {
                    strFinalQuery = "";
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(158693);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229089);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229255);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229421);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229587);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229753);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229913);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230089);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230261);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230421);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230613);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230891);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230976);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(133380);
                    // The firm number is appended unquoted, and dtHoldingDate is rendered by the
                    // template's format item.
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(231051) + intFirmNumber;
                    strFinalQuery = strFinalQuery + string.Format(EmbeddedStringReader.ReadString(231094), dtHoldingDate);
                }
                else
                {
                    strFinalQuery = "";
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(158693);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229089);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229255);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229421);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229587);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229753);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(229913);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230089);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230261);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230421);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(230613);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(231175);
                    strFinalQuery = strFinalQuery + EmbeddedStringReader.ReadString(231214) + intFirmNumber;
                }

                // The condition is wrapped by a template only when non-empty. An empty condition
                // adds nothing.
                if (!string.IsNullOrEmpty(strClientCondition))
                {
                    strFinalQuery = strFinalQuery + string.Format(EmbeddedStringReader.ReadString(149695), strClientCondition);
                }

                // Eleven comparisons against integers read from the blob, where the first match
                // wins and anything unmatched gets the final default text. If two blob values were
                // equal, the earlier branch would win.
                strFinalQuery = strFinalQuery + (intSortOrder == EmbeddedBlobReader.ReadInt(7752) ? EmbeddedStringReader.ReadString(232310)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7756) ? EmbeddedStringReader.ReadString(232231)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7760) ? EmbeddedStringReader.ReadString(232154)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7764) ? EmbeddedStringReader.ReadString(232081)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7768) ? EmbeddedStringReader.ReadString(231984)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7772) ? EmbeddedStringReader.ReadString(231881)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7776) ? EmbeddedStringReader.ReadString(231780)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7780) ? EmbeddedStringReader.ReadString(231683)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7784) ? EmbeddedStringReader.ReadString(231562)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7788) ? EmbeddedStringReader.ReadString(231435)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7792) ? EmbeddedStringReader.ReadString(231310)
                    : EmbeddedStringReader.ReadString(231261));

                // ExecuteQuery reports through the local strSQLQuery. Any status not starting with
                // "0000" becomes strError, which the polling loop notices on its next check.
                dtMain = ExecuteQuery(strFinalQuery, ref strSQLQuery);
                if (string.Compare(strSQLQuery.Substring(0, 4), "0000", false) != 0)
                {
                    strError = string.Format(EmbeddedStringReader.ReadString(199055), strSQLQuery, Utility.Constants.strRNTError);
                    return;
                }
                // Named so the table can be found by name in ClientWiseHolding's DataSet.
                dtMain.TableName = "T_CLIENT_CODE";

                strFinalQuery = string.Empty;
                strSQLQuery = string.Empty;
            }
            catch (Exception ex)
            {
                // Catching here keeps the exception on this thread. The polling loop sees strError
                // and the thread reaches Stopped.
                strError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7808), ClassName, EmbeddedStringReader.ReadString(134227));
            }
        }
        #endregion

        #region "Transaction - Collection"
        /// <summary>
        /// Runs on the "Transaction" thread. blnIsClosingDate picks between two query variants, and
        /// the closing variant adds a closing-date bound. The client condition is appended, plus an
        /// extra block when blnNoHolding is set, and the result goes to dtTransaction. Failures go
        /// to strError1.
        /// </summary>
        private void GetTransaction(string strClientCondition)
        {
            string strSQLQuery = string.Empty;
            string strSpecificQuery = string.Empty;
            try
            {
                strSpecificQuery = "";

                if ((blnIsClosingDate))
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(232383);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(232496);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233008);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233093);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233202);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233305);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233573);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233881);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233948);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234021);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234106);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234195);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234264);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234339);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234390) + intFirmNumber;
                    // Dates are rendered as two-digit day, abbreviated month name and four-digit
                    // year. MMM takes the abbreviation from the current culture.
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234429), dtClosingDate.ToString("dd/MMM/yyyy"));
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234544), dtHoldingDate.ToString("dd/MMM/yyyy"));
                }
                else
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(232383);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(232496);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233008);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234641);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234732);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234998);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233881);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(233948);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234021);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234106);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234264);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234339);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(234390) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234544), dtHoldingDate.ToString("dd/MMM/yyyy"));
                }

                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(149695), strClientCondition);
                }

                // Extra no-holding block: the firm number is repeated twice, the holding date is
                // bounded, and the client condition is applied again through a second template so
                // this part is restricted too.
                if (blnNoHolding)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(47160);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235254);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235377);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235531);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235685);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235734);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235785);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234544), dtHoldingDate.ToString("dd/MMM/yyyy"));
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235894);
                    if ((!string.IsNullOrEmpty(strClientCondition)))
                    {
                        strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(143995), strClientCondition);
                    }
                }

                // The status goes into the local strSQLQuery. A status not starting with "0000"
                // becomes strError1.
                dtTransaction = ExecuteQuery(strSpecificQuery, ref strSQLQuery);

                if (string.Compare(strSQLQuery.Substring(0, 4), "0000", false) != 0)
                {
                    strError1 = string.Format(EmbeddedStringReader.ReadString(214176), strSQLQuery, Utility.Constants.strRNTError);
                    return;
                }
                dtTransaction.TableName = "T_TRANSACTION";

                strSpecificQuery = string.Empty;
                strSQLQuery = string.Empty;
            }
            catch (Exception ex)
            {
                strError1 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7824), ClassName, EmbeddedStringReader.ReadString(214718));
            }
        }

        /// <summary>
        /// Runs on the "TransBalance" thread only when IsLedgerBalance is true. It combines the
        /// firm number, holding date, escaped financial year, optional client condition and closing
        /// pieces, and stores the result in dtLedgerBalance. Failures go to strError2.
        /// </summary>
        private void GetLedgerBalance(string strClientCondition)
        {
            string strSQLQuery = string.Empty;
            try
            {

                string strSpecificQuery = "";

                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235899);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236039);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(236090), dtHoldingDate);
                // The financial year is escaped because the template places it inside a quoted
                // literal.
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(191280), EscapeSql(strFinancialYear));
                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(192635), strClientCondition);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236207);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236254);

                dtLedgerBalance = ExecuteQuery(strSpecificQuery, ref strSQLQuery);

                // A status not starting with "0000" becomes strError2, which ClientWiseHolding
                // appends last to its message.
                if (string.Compare(strSQLQuery.Substring(0, 4), "0000", false) != 0)
                {
                    strError2 = string.Format(EmbeddedStringReader.ReadString(96938), strSQLQuery, Utility.Constants.strRNTError);
                    return;
                }
                dtLedgerBalance.TableName = "T_CLIENT_TRANSACTION";

                strSpecificQuery = string.Empty;
                strSQLQuery = string.Empty;

            }
            catch (Exception ex)
            {
                strError2 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7840), ClassName, EmbeddedStringReader.ReadString(215157));
            }
        }

        /// <summary>
        /// Builds the statement query used by ClientWiseHolding when sTemp is true and by
        /// ClientWiseHolding_Statement_with_No_Transaction. blnNoHolding removes the holding-date
        /// pieces and adds an extra block. blnIsClosingDate swaps one piece and adds closing-date
        /// pieces. blnIsLedgerBalance chooses the ledger part. The result goes to dtTransaction and
        /// failures to strError1.
        /// </summary>
        private void GetHoldingStatement(string strClientCondition)
        {
            string strSQLQuery = string.Empty;
            string strSpecificQuery = string.Empty;
            try
            {
                strSpecificQuery = "";
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236359);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236649);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236953);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237269);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237493);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237721);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237959);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238239);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238306);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238397);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238593);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238789);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238985);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239181);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239371);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239577);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239745);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239933);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240129);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240501);
                // Two separate blnNoHolding checks surround the firm piece, so the firm number is
                // appended in both cases and only the pieces around it change.
                if (!blnNoHolding)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240562);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240635) + intFirmNumber;
                if (!blnNoHolding)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240702);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240803);
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(240904), dtHoldingDate);
                }
                // The first of up to three places where the client condition is inserted, each
                // through its own template.
                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(91694), strClientCondition);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240987);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(241040);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(241248);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(241890);
                // The closing-date case takes two pieces in place of one. The later checks at 1268
                // and 1278 must stay consistent with this choice.
                if (blnIsClosingDate)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242090);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242232);
                }
                else
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242410);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242483);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242747);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(242941);
                if (blnIsClosingDate)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243197);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243268);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243422);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243610);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243800);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(243994);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(244182);
                if (blnIsClosingDate)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(244346);
                    // dtClosingDate is used only here, rendered by the template's format item.
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(244522), dtClosingDate);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(244656) + intFirmNumber;
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(244727), dtHoldingDate);
                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(244806), strClientCondition);
                }
                // The same extra block as in GetTransaction, except for one swapped piece, again
                // restricted by the client condition.
                if (blnNoHolding)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(47160);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235254);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(244903);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235685);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235734);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235785);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234544), dtHoldingDate.ToString("dd/MMM/yyyy"));
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235894);
                    if ((!string.IsNullOrEmpty(strClientCondition)))
                    {
                        strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(143995), strClientCondition);
                    }
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245207);
                // Ledger part: firm number, holding date and escaped financial year. Without
                // ledger balance, a single alternative piece takes its place.
                if (blnIsLedgerBalance)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245258);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245416);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245489) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(245552), dtHoldingDate);
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(245631), EscapeSql(strFinancialYear));
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245692);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245759);
                }
                else
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245897);
                }
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(246024);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(246119);
                // Twelve comparisons against blob integers, where the first match wins and
                // anything unmatched gets the default text. GetNoHoldingNoTransaction reuses most
                // of these ordering texts but reads its own comparison values.
                strSpecificQuery = strSpecificQuery + (intSortOrder == EmbeddedBlobReader.ReadInt(7844) ? EmbeddedStringReader.ReadString(247808)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7848) ? EmbeddedStringReader.ReadString(247705)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7852) ? EmbeddedStringReader.ReadString(247604)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7856) ? EmbeddedStringReader.ReadString(247507)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7860) ? EmbeddedStringReader.ReadString(247371)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7864) ? EmbeddedStringReader.ReadString(247229)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7868) ? EmbeddedStringReader.ReadString(247089)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7872) ? EmbeddedStringReader.ReadString(246953)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7876) ? EmbeddedStringReader.ReadString(246779)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7880) ? EmbeddedStringReader.ReadString(246599)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7884) ? EmbeddedStringReader.ReadString(246421)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7888) ? EmbeddedStringReader.ReadString(246287)
                    : EmbeddedStringReader.ReadString(246228));

                // Reuses the transaction field and strError1, so the table name and error handling
                // match GetTransaction.
                dtTransaction = ExecuteQuery(strSpecificQuery, ref strSQLQuery);

                if (string.Compare(strSQLQuery.Substring(0, 4), "0000", false) != 0)
                {
                    strError1 = string.Format(EmbeddedStringReader.ReadString(214176), strSQLQuery, Utility.Constants.strRNTError);
                    return;
                }
                dtTransaction.TableName = "T_TRANSACTION";

                strSpecificQuery = string.Empty;
                strSQLQuery = string.Empty;

            }
            catch (Exception ex)
            {
                strError1 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7904), ClassName, EmbeddedStringReader.ReadString(247905));
            }
        }
        #endregion

        #region "Common Function"
        /// <summary>
        /// Called only by ClientWiseNoHolding_NoTransaction, on the calling thread. It shares many
        /// pieces with GetHoldingStatement, swaps several, adds transaction-date range blocks and
        /// ignores blnNoHolding and blnIsClosingDate. It stores the result in dtTransaction, and
        /// failures go to strError1.
        /// </summary>
        private void GetNoHoldingNoTransaction(string strClientCondition)
        {
            string strSQLQuery = string.Empty;
            string strSpecificQuery = string.Empty;

            try
            {

                strSpecificQuery = "";
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236359);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236649);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(236953);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237269);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(237493);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(247924);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(248352);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238397);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238593);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238789);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(238985);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239181);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239371);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(248435);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239745);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(239933);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240129);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(248599);
                // The firm number is appended unquoted after the shared ledger-style firm piece.
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245489) + intFirmNumber;

                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(96329), strClientCondition);
                }

                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(240987);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(248656);
                // Both transaction dates go into one template call. Its format items decide their
                // order and rendering.
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(248781), dtFromTransactionDate, dtToTransactionDate);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235685);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235734);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235785);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(234544), dtHoldingDate.ToString("dd/MMM/yyyy"));
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235894);
                // A second block, bounded by the from and to transaction dates through separate
                // templates, with the firm number appended unquoted.
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235734);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(249053);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(11341) + intFirmNumber;
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(249166), dtFromTransactionDate);
                strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(249233), dtToTransactionDate);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(235894);

                // The client condition is applied again through the second template, so this block
                // is restricted to the same clients.
                if ((!string.IsNullOrEmpty(strClientCondition)))
                {
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(143995), strClientCondition);
                }

                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245207);

                // The ledger part is chosen here the same way as in GetHoldingStatement.
                if (blnIsLedgerBalance)
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245258);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245416);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245489) + intFirmNumber;
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(245552), dtHoldingDate);
                    strSpecificQuery = strSpecificQuery + string.Format(EmbeddedStringReader.ReadString(245631), EscapeSql(strFinancialYear));
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245692);
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245759);
                }
                else
                {
                    strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(245897);
                }

                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(246024);
                strSpecificQuery = strSpecificQuery + EmbeddedStringReader.ReadString(246119);
                // Eleven comparisons read from their own blob positions, where the first match
                // wins and anything unmatched gets the shared default ordering text.
                strSpecificQuery = strSpecificQuery + (intSortOrder == EmbeddedBlobReader.ReadInt(7908) ? EmbeddedStringReader.ReadString(247808)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7912) ? EmbeddedStringReader.ReadString(247705)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7916) ? EmbeddedStringReader.ReadString(247604)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7920) ? EmbeddedStringReader.ReadString(247507)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7924) ? EmbeddedStringReader.ReadString(247371)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7928) ? EmbeddedStringReader.ReadString(247229)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7932) ? EmbeddedStringReader.ReadString(247089)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7936) ? EmbeddedStringReader.ReadString(246953)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7940) ? EmbeddedStringReader.ReadString(246779)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7944) ? EmbeddedStringReader.ReadString(246599)
                    : intSortOrder == EmbeddedBlobReader.ReadInt(7948) ? EmbeddedStringReader.ReadString(246421)
                    : EmbeddedStringReader.ReadString(246228));

                dtTransaction = ExecuteQuery(strSpecificQuery, ref strSQLQuery);

                // A status not starting with "0000" becomes strError1, which
                // ClientWiseNoHolding_NoTransaction copies into ErrorMessage.
                if (string.Compare(strSQLQuery.Substring(0, 4), "0000", false) != 0)
                {
                    strError1 = string.Format(EmbeddedStringReader.ReadString(214176), strSQLQuery, Utility.Constants.strRNTError);
                    return;
                }
                dtTransaction.TableName = "T_TRANSACTION";

                strSpecificQuery = string.Empty;
                strSQLQuery = string.Empty;
            }
            catch (Exception ex)
            {
                // The exception is turned into strError1, so the caller reports it through
                // ErrorMessage rather than seeing it thrown.
                strError1 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7964), ClassName, EmbeddedStringReader.ReadString(249300));
            }
        }
        #endregion
    }
}
