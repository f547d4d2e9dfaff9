/*
 * Builds a client billing report as a DataSet by running database queries on parallel worker
 * threads. The one public method copies its arguments into inherited fields, escapes single quotes
 * in the text filters and checks access through MethodCheck. It then reads a period start and end
 * from a first query. Next it assembles the main query text in scope.Argument from embedded string
 * fragments chosen by the bounce, unbilled and entire-client flags, and starts up to eleven
 * threads whose entry points are BillActionScope methods. A polling loop waits until every thread
 * reports done or any shared error field turns non-blank; the threads are then aborted and either
 * the joined error text or copies of ten shared tables are returned.
 */
using System;
using sydaRio.Class.Utility;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Threading;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        /// <summary>
        /// On success this returns a DataSet of ten tables. It returns null when MethodCheck fails
        /// and an empty DataSet on every other failure, and ClientGobalBill_ErrorMessage carries
        /// the outcome text in each case. Several parameters reach the queries only through the
        /// inherited fields they are copied into, so follow the field, not the parameter name, when
        /// changing what a parameter does.
        /// </summary>
        public DataSet ClientGobalBill(string UserName, string Password, string DataString, int FirmNumber, DateTime FromBillDate, DateTime ToBillDate,
            string FinancialYear, Boolean EntireClient, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId,
            string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, Boolean AccountingInformation, Boolean TransactionStatementCharged,
            Boolean TransactionStatementAll, Boolean SELVOTECFormatTransactionStatement, Boolean FinancialStatement, Boolean HoldingStatement, Boolean BillSummary,
            string ReportOption, string FiredFrom, Boolean PRIDERAFormat, Boolean InculeZeroBillAmount, Boolean IsBounce, DateTime BounceDateFrom,
            DateTime BounceDateTo, Boolean UnBilledClient, Boolean ShowFinancialfromBegin, Boolean IsGSTBill, Boolean IsIncludeClosedAccount, ref string ClientGobalBill_ErrorMessage)
        {
            // Owner points the scope back at this instance. Argument is reused: it first holds the
            // period lookup text and later the main report text, which is in place when the thread
            // delegates are created below.
            BillActionScope scope = new BillActionScope();
            scope.Owner = this;
            scope.Argument = string.Empty;
            // strTrans stays empty unless UnBilledClient is set, and each later branch appends it
            // only when non-blank, so billed runs never get this extra clause.
            string strTrans = string.Empty;
            // dssss1 is returned unfilled on each early failure and gets tables only in the final
            // success step.
            DataSet dssss1 = new DataSet();
            try
            {
                // Arguments are copied into inherited fields under different names: FiredFrom into
                // ClientNumber, FirmNumber into recordCount, ReportOption into branchCode,
                // FinancialYear into ClientId, and so on. The query builders below read
                // recordCount, ClientId, startDate, endDate and includeDetails rather than the
                // parameters, so these assignments must come before any text is built.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                ClientNumber = FiredFrom;
                recordCount = FirmNumber;
                branchCode = ReportOption;
                ClientId = FinancialYear;
                startDate = FromBillDate;
                endDate = ToBillDate;
                includeTax = PRIDERAFormat;
                includeDetails = InculeZeroBillAmount;
                IsDetailed = IsBounce;
                StartDate = BounceDateFrom;
                EndDate = BounceDateTo;
                IncludeSummary = ShowFinancialfromBegin;
                IncludeInactive = IsIncludeClosedAccount;

                // Escaping runs before any query text is built, so every filter below and the
                // From/To equality tests further down all work on the escaped forms. For example,
                // a FromClientName of AB'C becomes AB''C, and a null argument stays null.
                FromClientCode = EscapeSqlLiteral(FromClientCode);
                ToClientCode = EscapeSqlLiteral(ToClientCode);
                FromClientName = EscapeSqlLiteral(FromClientName);
                ToClientName = EscapeSqlLiteral(ToClientName);
                FromFamilyCode = EscapeSqlLiteral(FromFamilyCode);
                ToFamilyCode = EscapeSqlLiteral(ToFamilyCode);
                BranchCode = EscapeSqlLiteral(BranchCode);
                GroupCode = EscapeSqlLiteral(GroupCode);

                // ExecuteQuery fills tmpAppFilePath through its ref argument, and that text then
                // decides whether the period lookup succeeded.
                string tmpAppFilePath = string.Empty;
                DataTable Dt_ClientCodes = new DataTable();

                #region GlbDMATDetails


                // A failed MethodCheck leaves its message in ClientGobalBill_ErrorMessage and
                // returns null, not an empty DataSet, so callers must handle both a null result
                // and an empty one.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientGobalBill_ErrorMessage))
                {
                    return null;
                }


                #endregion

                // The period lookup text is built from fixed fragments, the firm number held in
                // recordCount, an optional CombinedText clause, and startDate and endDate
                // formatted into their templates.
                scope.Argument = "";
                scope.Argument = scope.Argument + EmbeddedStringReader.Get(131484);
                scope.Argument = scope.Argument + EmbeddedStringReader.Get(131583);
                scope.Argument = scope.Argument + EmbeddedStringReader.Get(62988);
                scope.Argument = scope.Argument + EmbeddedStringReader.Get(131658) + recordCount.ToString();
                // CombinedText is an inherited member that this method never sets. When it is
                // blank the clause is left out. When present, one embedded search text in it is
                // replaced before formatting, and each branch in this method uses its own
                // replacement string for the same search text.
                if (!string.IsNullOrWhiteSpace(CombinedText))
                {
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(95731)));
                }
                // The date text depends on the format inside the embedded template and on the
                // current culture, since string.Format is called without a provider.
                scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(131701), startDate);
                scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(131774), endDate);

                // ExecuteQuery returns the rows and writes its status text into tmpAppFilePath.
                Dt_ClientCodes = ExecuteQuery(scope.Argument, ref tmpAppFilePath);

                // Success is judged by comparing a slice of tmpAppFilePath with the same embedded
                // value the method stores as its success message at the end; the slice start,
                // length and case flag all come from EmbeddedBlobReader. Any other status is
                // reported together with SingletonHolder96.Current(). If the slice runs past the
                // end of the status text, Substring throws and the catch block builds the message
                // instead.
                if (string.Compare(tmpAppFilePath.Substring(EmbeddedBlobReader.ReadInt(6132), EmbeddedBlobReader.ReadInt(6136)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.ReadInt(6140) != 0) != 0)
                {
                    ClientGobalBill_ErrorMessage = string.Format(EmbeddedStringReader.Get(131847), tmpAppFilePath, SingletonHolder96.Current());
                    return dssss1;
                }

                // The lookup must return more rows than a blob-supplied threshold, otherwise the
                // third message is used. The row read for the period start must also hold a value
                // in the start column; each failure has its own message and returns the empty set.
                if (Dt_ClientCodes.Rows.Count > EmbeddedBlobReader.ReadInt(6144))
                {
                    if (Dt_ClientCodes.Rows[EmbeddedBlobReader.ReadInt(6148)].IsNull(EmbeddedStringReader.Get(63574)))
                    {
                        ClientGobalBill_ErrorMessage = string.Format(EmbeddedStringReader.Get(131890), SingletonHolder96.Current());
                        return dssss1;
                    }
                    // Only the start column is null-checked before these direct DateTime casts, so
                    // a DBNull end value raises InvalidCastException and ends in the catch block.
                    periodStart = (DateTime)Dt_ClientCodes.Rows[EmbeddedBlobReader.ReadInt(6152)][EmbeddedStringReader.Get(63574)];
                    periodEnd = (DateTime)Dt_ClientCodes.Rows[EmbeddedBlobReader.ReadInt(6156)][EmbeddedStringReader.Get(63593)];
                }
                else
                {
                    ClientGobalBill_ErrorMessage = string.Format(EmbeddedStringReader.Get(131931), SingletonHolder96.Current());
                    return dssss1;
                }

                // Only periodStart and periodEnd are carried forward from the lookup rows.
                Dt_ClientCodes.Clear();

                // Argument is emptied here, and the if/else chain below always ends in a final
                // else, so exactly one of the four branches rebuilds it.
                scope.Argument = string.Empty;

                // For unbilled runs, strTrans collects four query pieces that are later dropped
                // into the main query through the same template as the UDS client filter. Each
                // piece repeats the firm number from recordCount, adds an optional CombinedText
                // clause with its own replacement string, adds date bounds, and adds the optional
                // client code and UDS filters.
                if (UnBilledClient)
                {
                    strTrans = strTrans + EmbeddedStringReader.Get(151358);
                    strTrans = strTrans + EmbeddedStringReader.Get(151417);
                    strTrans = strTrans + EmbeddedStringReader.Get(151476);
                    strTrans = strTrans + EmbeddedStringReader.Get(88280) + recordCount.ToString();
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(151551)));
                    }
                    // The first piece is bounded only by periodEnd from the lookup; the second,
                    // below, uses both periodStart and periodEnd.
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(151616), periodEnd);
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96682), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96735), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96329), UDSClientId);
                    }
                    strTrans = strTrans + EmbeddedStringReader.Get(151701);
                    strTrans = strTrans + EmbeddedStringReader.Get(151734);
                    strTrans = strTrans + EmbeddedStringReader.Get(151793);
                    strTrans = strTrans + EmbeddedStringReader.Get(88280) + recordCount.ToString();
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(151872)));
                    }
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(151941), periodStart);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152022), periodEnd);
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96682), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96735), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96329), UDSClientId);
                    }
                    strTrans = strTrans + EmbeddedStringReader.Get(151701);
                    strTrans = strTrans + EmbeddedStringReader.Get(152103);
                    strTrans = strTrans + EmbeddedStringReader.Get(152198);
                    strTrans = strTrans + EmbeddedStringReader.Get(152323);
                    strTrans = strTrans + EmbeddedStringReader.Get(152418);
                    strTrans = strTrans + EmbeddedStringReader.Get(152517);
                    strTrans = strTrans + EmbeddedStringReader.Get(152590) + recordCount.ToString();
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(83910)));
                    }
                    // The third piece uses ClientId (the FinancialYear argument) and the caller's
                    // own bill dates in startDate and endDate rather than the looked-up period.
                    // Its code and UDS filters also use different templates from the other pieces.
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152657), ClientId);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152726), startDate);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152815), endDate);
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152904), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(152963), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(150330), UDSClientId);
                    }
                    strTrans = strTrans + EmbeddedStringReader.Get(153022);
                    strTrans = strTrans + EmbeddedStringReader.Get(153093);
                    strTrans = strTrans + EmbeddedStringReader.Get(113174);
                    strTrans = strTrans + EmbeddedStringReader.Get(153225);
                    strTrans = strTrans + EmbeddedStringReader.Get(153240);
                    strTrans = strTrans + EmbeddedStringReader.Get(153303);
                    // The fourth piece puts one extra fragment between the firm number and the
                    // CombinedText clause, then applies periodStart and periodEnd through two
                    // separate pairs of templates.
                    strTrans = strTrans + EmbeddedStringReader.Get(153390) + recordCount.ToString();
                    strTrans = strTrans + EmbeddedStringReader.Get(153457);
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(95731)));
                    }
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(153526), periodStart);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(153607), periodEnd);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(153688), periodStart);
                    strTrans = strTrans + string.Format(EmbeddedStringReader.Get(153793), periodEnd);
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96682), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96735), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        strTrans = strTrans + string.Format(EmbeddedStringReader.Get(96329), UDSClientId);
                    }
                    strTrans = strTrans + EmbeddedStringReader.Get(113174);
                }

                // Branch order sets the priority: bounce wins over unbilled, unbilled wins over a
                // selected-client run, and the entire-client text is used only when none of those
                // apply. When IsBounce and UnBilledClient are both set, strTrans has still been
                // built above and is appended to the bounce query.
                if (IsBounce)
                {
                    scope.Argument = "";
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132275);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(153894);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132477);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132552);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132623) + recordCount.ToString();
                    // The bounce text formats in ClientId and is bounded by the BounceDateFrom and
                    // BounceDateTo parameters directly, not by the looked-up period.
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(132666), ClientId);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132727);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(132786);

                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                    }
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(132827), BounceDateFrom);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(132924), BounceDateTo);

                    // Each optional filter is appended only when its escaped value is non-blank,
                    // so a blank end leaves that side of the range open. For example,
                    // FromClientCode A100 with a blank ToClientCode adds only the lower bound.
                    if (!string.IsNullOrWhiteSpace(BranchCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91525), BranchCode);
                    }
                    if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91580), FromFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91637), ToFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(GroupCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133963), GroupCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), UDSClientId);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134016), FromClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134073), ToClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91889), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91946), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(strTrans))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), strTrans);
                    }

                }
                else if (UnBilledClient)
                {

                    // The unbilled text shares its opening fragment and firm number clause with
                    // the client queries, but it swaps the second fragment and has fewer fixed
                    // fragments. It also has no bill date bounds and no includeDetails fragment;
                    // only the closed-account choice, CombinedText, the option test and the client
                    // filters narrow it.
                    scope.Argument = "";
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133021);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(154003);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133256), FirmNumber);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133309);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133380);
                    // IsIncludeClosedAccount picks one of two fragments, so exactly one
                    // account-status fragment is always present in this text.
                    if (IsIncludeClosedAccount)
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(133593);
                    }
                    else
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(154118);
                    }

                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                    }
                    // The report-option and client-range fragments are considered only when
                    // FiredFrom differs from one embedded value, with the case flag read from the
                    // blob. Of the three listed ReportOption values, only the first adds a
                    // fragment. For any other option, the range fragment is added when the names
                    // or codes differ between From and To, or when both name and code are blank.
                    // Example: codes A1 to A1 with blank names add nothing, while codes A1 to B9
                    // add the fragment.
                    if (string.Compare(FiredFrom, EmbeddedStringReader.Get(1498), EmbeddedBlobReader.ReadInt(6160) != 0) != 0)
                    {
                        if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6164) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133849), EmbeddedBlobReader.ReadInt(6168) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133856), EmbeddedBlobReader.ReadInt(6172) != 0) == 0)
                        {
                            if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6176) != 0) == 0)
                            {
                                scope.Argument = scope.Argument + EmbeddedStringReader.Get(133869);
                            }
                        }
                        else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                        {
                            if (string.IsNullOrWhiteSpace(FromClientName) && string.IsNullOrWhiteSpace(FromClientCode))
                            {
                                scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                            }
                        }
                        else
                        {
                            scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(BranchCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91525), BranchCode);
                    }
                    if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91580), FromFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91637), ToFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(GroupCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133963), GroupCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), UDSClientId);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134016), FromClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134073), ToClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91889), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91946), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(strTrans))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), strTrans);
                    }
                }
                else if (EntireClient == false)
                {
                    // The selected-client text adds two more fixed fragments than the unbilled one
                    // and bounds the bills by startDate and endDate. When includeDetails, copied
                    // from InculeZeroBillAmount, is false, it adds one more fragment.
                    scope.Argument = "";
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133021);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133084);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133256), FirmNumber);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133309);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133380);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133451);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133522);
                    if (IsIncludeClosedAccount)
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(133593);
                    }
                    else
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(154118);
                    }
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                    }
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133676), startDate);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133755), endDate);
                    if (!includeDetails)
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(154225);
                    }
                    // This is the same FiredFrom, ReportOption and range test as in the unbilled
                    // branch, but each comparison uses its own blob-supplied case flag.
                    if (string.Compare(FiredFrom, EmbeddedStringReader.Get(1498), EmbeddedBlobReader.ReadInt(6180) != 0) != 0)
                    {
                        if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6184) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133849), EmbeddedBlobReader.ReadInt(6188) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133856), EmbeddedBlobReader.ReadInt(6192) != 0) == 0)
                        {
                            if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6196) != 0) == 0)
                            {
                                scope.Argument = scope.Argument + EmbeddedStringReader.Get(133869);
                            }
                        }
                        else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                        {
                            if (string.IsNullOrWhiteSpace(FromClientName) && string.IsNullOrWhiteSpace(FromClientCode))
                            {
                                scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                            }
                        }
                        else
                        {
                            scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(BranchCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91525), BranchCode);
                    }
                    if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91580), FromFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91637), ToFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(GroupCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133963), GroupCode);
                    }
                    if (!string.IsNullOrWhiteSpace(UDSClientId))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), UDSClientId);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134016), FromClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientName))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(134073), ToClientName);
                    }
                    if (!string.IsNullOrWhiteSpace(FromClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91889), FromClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToClientCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91946), ToClientCode);
                    }
                    if (!string.IsNullOrWhiteSpace(strTrans))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), strTrans);
                    }
                }
                else
                {

                    // The entire-client text emits two fixed fragments in the opposite order from
                    // the selected-client text. It runs the report-option and range test whatever
                    // FiredFrom holds. It appends only the branch, family and group filters, so
                    // name and code values here affect only the range fragment and are not applied
                    // as filters.
                    scope.Argument = "";
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133021);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133084);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133256), FirmNumber);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133380);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133309);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133451);
                    scope.Argument = scope.Argument + EmbeddedStringReader.Get(133522);
                    if (IsIncludeClosedAccount)
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(133593);
                    }
                    else
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(154118);
                    }
                    if (!string.IsNullOrWhiteSpace(CombinedText))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                    }

                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133676), startDate);
                    scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133755), endDate);
                    if (!includeDetails)
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(154225);
                    }
                    if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6200) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133849), EmbeddedBlobReader.ReadInt(6204) != 0) == 0 || string.Compare(ReportOption, EmbeddedStringReader.Get(133856), EmbeddedBlobReader.ReadInt(6208) != 0) == 0)
                    {
                        if (string.Compare(ReportOption, EmbeddedStringReader.Get(133834), EmbeddedBlobReader.ReadInt(6212) != 0) == 0)
                        {
                            scope.Argument = scope.Argument + EmbeddedStringReader.Get(133869);
                        }
                    }
                    else if (FromClientName == ToClientName && FromClientCode == ToClientCode)
                    {
                        if (string.IsNullOrWhiteSpace(FromClientName) && string.IsNullOrWhiteSpace(FromClientCode))
                        {
                            scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                        }
                    }
                    else
                    {
                        scope.Argument = scope.Argument + EmbeddedStringReader.Get(133916);
                    }

                    if (!string.IsNullOrWhiteSpace(BranchCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91525), BranchCode);
                    }
                    if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91580), FromFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91637), ToFamilyCode);
                    }
                    if (!string.IsNullOrWhiteSpace(GroupCode))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(133963), GroupCode);
                    }
                    if (!string.IsNullOrWhiteSpace(strTrans))
                    {
                        scope.Argument = scope.Argument + string.Format(EmbeddedStringReader.Get(91694), strTrans);
                    }
                }

                // With the SELVOTEC format flag set, the caller's TransactionStatementAll is
                // replaced by a boolean read from EmbeddedBlobReader, and that value decides below
                // whether t4 and t5 start.
                if (SELVOTECFormatTransactionStatement)
                {
                    TransactionStatementAll = EmbeddedBlobReader.ReadInt(6216) != 0;
                }

                ThreadStart Thread1 = null;
                ThreadStart Thread2 = null;
                ThreadStart Thread3 = null;
                ThreadStart Thread4 = null;
                ThreadStart Thread5 = null;
                ThreadStart Thread6 = null;
                ThreadStart Thread7 = null;
                ThreadStart Thread8 = null;
                ThreadStart Thread9 = null;
                ThreadStart Thread10 = null;


                // Delegate numbers do not follow the Run method order; for example, Thread8 runs
                // RunFifth, _Thread1 runs RunSeventh and Thread6 runs RunNoArgument. Match a
                // thread to its work by the method it points at, not by its number.
                Thread2 = new ThreadStart(scope.RunFirst);
                Thread3 = new ThreadStart(scope.RunSecond);
                Thread4 = new ThreadStart(scope.RunThird);
                Thread5 = new ThreadStart(scope.RunFourth);
                Thread8 = new ThreadStart(scope.RunFifth);
                Thread9 = new ThreadStart(scope.RunSixth);
                ThreadStart _Thread1 = new ThreadStart(scope.RunSeventh);
                Thread10 = new ThreadStart(scope.RunEighth);
                Thread6 = new ThreadStart(scope.RunNoArgument);
                Thread7 = new ThreadStart(scope.RunNinth);

                // IsGSTBill picks which of two entry methods t1 runs. t1 itself starts only for
                // billed runs.
                if (IsGSTBill)
                {
                    Thread1 = new ThreadStart(scope.RunTenth);
                }
                else
                {
                    Thread1 = new ThreadStart(scope.RunEleventh);
                }

                // All eleven Thread objects are created whether or not they will run, because the
                // wait loop and the abort step both touch every one of them.
                Thread t1 = new Thread(Thread1);
                Thread t2 = new Thread(Thread2);
                Thread t3 = new Thread(Thread3);
                Thread t4 = new Thread(Thread4);
                Thread t5 = new Thread(Thread5);
                Thread t7 = new Thread(Thread7);
                Thread t8 = new Thread(Thread8);
                Thread t9 = new Thread(Thread9);
                Thread _t1 = new Thread(_Thread1);
                Thread t10 = new Thread(Thread10);
                Thread t6 = new Thread(Thread6);

                // The names come from embedded strings and only label the threads.
                t1.Name = EmbeddedStringReader.Get(134130);
                t2.Name = EmbeddedStringReader.Get(154302);
                t3.Name = EmbeddedStringReader.Get(154345);
                t4.Name = EmbeddedStringReader.Get(154400);
                t5.Name = EmbeddedStringReader.Get(154447);
                t7.Name = EmbeddedStringReader.Get(154498);
                t8.Name = EmbeddedStringReader.Get(154559);
                t9.Name = EmbeddedStringReader.Get(154596);
                _t1.Name = EmbeddedStringReader.Get(134227);
                t10.Name = EmbeddedStringReader.Get(154629);
                t6.Name = EmbeddedStringReader.Get(134254);

                // _t1 and t6 always start. t1 starts only for billed runs, and t10 needs both
                // BillSummary and a billed run. The others start only when their report flag is
                // set, with t4 and t5 always starting together.
                _t1.Start();
                if (UnBilledClient == false)
                {
                    t1.Start();
                }
                t6.Start();

                if (AccountingInformation)
                {
                    t2.Start();
                }
                if (TransactionStatementCharged)
                {
                    t3.Start();
                }
                if (TransactionStatementAll)
                {
                    t4.Start();
                    t5.Start();
                }

                if (SELVOTECFormatTransactionStatement)
                {
                    t7.Start();
                }

                if (FinancialStatement)
                {
                    t8.Start();
                }

                if (HoldingStatement)
                {
                    t9.Start();
                }

                if (BillSummary && !UnBilledClient)
                {
                    t10.Start();
                }


                // The loop polls instead of joining. Each pass derives a done flag for every
                // thread by comparing its ThreadState with values read from EmbeddedBlobReader,
                // and leaves only when all eleven flags are true. It also leaves as soon as any of
                // the nine shared error fields holds non-blank text, so one reported error ends
                // the wait for every thread.
                while (true)
                {
                    bool t1Done = (int)t1.ThreadState == EmbeddedBlobReader.ReadInt(6220) ? EmbeddedBlobReader.ReadInt(6228) != 0 : (int)t1.ThreadState == EmbeddedBlobReader.ReadInt(6224);
                    bool t2Done = (int)t2.ThreadState == EmbeddedBlobReader.ReadInt(6232) ? EmbeddedBlobReader.ReadInt(6240) != 0 : (int)t2.ThreadState == EmbeddedBlobReader.ReadInt(6236);
                    bool t3Done = (int)t3.ThreadState == EmbeddedBlobReader.ReadInt(6244) ? EmbeddedBlobReader.ReadInt(6252) != 0 : (int)t3.ThreadState == EmbeddedBlobReader.ReadInt(6248);
                    bool t4Done = (int)t4.ThreadState == EmbeddedBlobReader.ReadInt(6256) ? EmbeddedBlobReader.ReadInt(6264) != 0 : (int)t4.ThreadState == EmbeddedBlobReader.ReadInt(6260);
                    bool t5Done = (int)t5.ThreadState == EmbeddedBlobReader.ReadInt(6268) ? EmbeddedBlobReader.ReadInt(6276) != 0 : (int)t5.ThreadState == EmbeddedBlobReader.ReadInt(6272);
                    bool t7Done = (int)t7.ThreadState == EmbeddedBlobReader.ReadInt(6280) ? EmbeddedBlobReader.ReadInt(6288) != 0 : (int)t7.ThreadState == EmbeddedBlobReader.ReadInt(6284);
                    bool t8Done = (int)t8.ThreadState == EmbeddedBlobReader.ReadInt(6292) ? EmbeddedBlobReader.ReadInt(6300) != 0 : (int)t8.ThreadState == EmbeddedBlobReader.ReadInt(6296);
                    bool t9Done = (int)t9.ThreadState == EmbeddedBlobReader.ReadInt(6304) ? EmbeddedBlobReader.ReadInt(6312) != 0 : (int)t9.ThreadState == EmbeddedBlobReader.ReadInt(6308);
                    bool _t1Done = (int)_t1.ThreadState == EmbeddedBlobReader.ReadInt(6316) ? EmbeddedBlobReader.ReadInt(6324) != 0 : (int)_t1.ThreadState == EmbeddedBlobReader.ReadInt(6320);
                    bool t6Done = (int)t6.ThreadState == EmbeddedBlobReader.ReadInt(6328) ? EmbeddedBlobReader.ReadInt(6336) != 0 : (int)t6.ThreadState == EmbeddedBlobReader.ReadInt(6332);
                    bool t10Done = (int)t10.ThreadState == EmbeddedBlobReader.ReadInt(6340) ? EmbeddedBlobReader.ReadInt(6348) != 0 : (int)t10.ThreadState == EmbeddedBlobReader.ReadInt(6344);
                    if (t1Done & t2Done & t3Done & t4Done & t5Done & t7Done & t8Done & t9Done & _t1Done & t6Done & t10Done)
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(detailError))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(billingCycle))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(SummaryErrorMessage))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(holdingError))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(DetailErrorMessage))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(LoadErrorMessage))
                    {
                        break;
                    }
                    if (!string.IsNullOrWhiteSpace(reportTitle))
                    {
                        break;
                    }
                    // The pause between polls is a blob-supplied number of milliseconds, so
                    // shortening it makes the waiting thread check more often.
                    Thread.Sleep(EmbeddedBlobReader.ReadInt(6352));
                }
                // Abort is called on all eleven threads, started or not, however the loop ended,
                // so this step runs after both normal completion and an early error stop.
                t1.Abort();
                t2.Abort();
                t3.Abort();
                t4.Abort();
                t5.Abort();
                t7.Abort();
                t8.Abort();
                t9.Abort();
                _t1.Abort();
                t10.Abort();
                t6.Abort();

                // The nine error fields are joined in a fixed order with no separator. If only
                // holdingError and reportTitle hold text, for example, the result is those two
                // texts back to back. Any caller-supplied message is overwritten by the first
                // assignment.
                ClientGobalBill_ErrorMessage = detailError;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + errorMessage;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + billingCycle;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + status;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + SummaryErrorMessage;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + holdingError;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + DetailErrorMessage;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + LoadErrorMessage;
                ClientGobalBill_ErrorMessage = ClientGobalBill_ErrorMessage + reportTitle;

                // A non-blank joined message gets an embedded prefix, and the still-empty dssss1
                // is returned, so callers never receive partial tables alongside an error.
                if (!string.IsNullOrWhiteSpace(ClientGobalBill_ErrorMessage))
                {
                    ClientGobalBill_ErrorMessage = EmbeddedStringReader.Get(9923) + ClientGobalBill_ErrorMessage;
                    return dssss1;
                }

                // Each shared table still without a name gets a default from the embedded strings.
                // DataSet.Tables.Add rejects a second table with the same name, so these defaults
                // and any names set elsewhere must stay distinct. Note that detailTable and
                // DetailTable, and summaryTable and SummaryTable, are separate fields whose names
                // differ only in case.
                if (string.IsNullOrWhiteSpace(reportTable.TableName))
                {
                    reportTable.TableName = EmbeddedStringReader.Get(134328);
                }
                if (string.IsNullOrWhiteSpace(detailTable.TableName))
                {
                    detailTable.TableName = EmbeddedStringReader.Get(154652);
                }
                if (string.IsNullOrWhiteSpace(customerTable.TableName))
                {
                    customerTable.TableName = EmbeddedStringReader.Get(154695);
                }
                if (string.IsNullOrWhiteSpace(BillTable.TableName))
                {
                    BillTable.TableName = EmbeddedStringReader.Get(154750);
                }
                if (string.IsNullOrWhiteSpace(DetailTable.TableName))
                {
                    DetailTable.TableName = EmbeddedStringReader.Get(154797);
                }
                if (string.IsNullOrWhiteSpace(SummaryTable.TableName))
                {
                    SummaryTable.TableName = EmbeddedStringReader.Get(154848);
                }
                if (string.IsNullOrWhiteSpace(holdingTable.TableName))
                {
                    holdingTable.TableName = EmbeddedStringReader.Get(154885);
                }
                if (string.IsNullOrWhiteSpace(detailTable2.TableName))
                {
                    detailTable2.TableName = EmbeddedStringReader.Get(134425);
                }
                if (string.IsNullOrWhiteSpace(summaryTable.TableName))
                {
                    summaryTable.TableName = EmbeddedStringReader.Get(154918);
                }
                if (string.IsNullOrWhiteSpace(reconTable.TableName))
                {
                    reconTable.TableName = EmbeddedStringReader.Get(134452);
                }

                // Copy makes a new table with the same schema and rows that belongs to no DataSet.
                // Tables.Add needs this when a source table already sits in another set, and it
                // keeps the returned set apart from later changes to the shared fields. The add
                // order fixes table indexes 0 to 9 for callers.
                dssss1.Tables.Add(reportTable.Copy());
                dssss1.Tables.Add(detailTable.Copy());
                dssss1.Tables.Add(customerTable.Copy());
                dssss1.Tables.Add(BillTable.Copy());
                dssss1.Tables.Add(DetailTable.Copy());
                dssss1.Tables.Add(SummaryTable.Copy());
                dssss1.Tables.Add(holdingTable.Copy());
                dssss1.Tables.Add(detailTable2.Copy());
                dssss1.Tables.Add(summaryTable.Copy());
                dssss1.Tables.Add(reconTable.Copy());

                // On success the message holds the same embedded value that the period lookup
                // status is compared against, so callers test for that value rather than for an
                // empty string.
                ClientGobalBill_ErrorMessage = EmbeddedStringReader.Get(1692);
                return dssss1;


            }
            catch (Exception ex)
            {
                // BuildErrorMessage wraps the exception with a blob-read code, which differs
                // between the two cases, and two embedded strings. Any text already in
                // ClientGobalBill_ErrorMessage, including what the caller passed in, is kept after
                // the wrapped text.
                if (!string.IsNullOrWhiteSpace(ClientGobalBill_ErrorMessage))
                {
                    ClientGobalBill_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6356), EmbeddedStringReader.Get(154941), EmbeddedStringReader.Get(155079)) + ClientGobalBill_ErrorMessage;
                }
                else
                {
                    ClientGobalBill_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6360), EmbeddedStringReader.Get(154941), EmbeddedStringReader.Get(155079));
                }

                // A fresh DataSet is returned, so any tables added to dssss1 before the exception
                // are dropped.
                return new DataSet();
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. Null comes
        /// back as null and an empty string stays empty; for example, AB'C becomes AB''C and a lone
        /// quote becomes two.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

   }
}
