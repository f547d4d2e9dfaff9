/*
 * Builds and runs an ageing query for one firm and returns the rows as a DataTable, reporting
 * status through a ref message string. The method copies its inputs into a DebtorsQuery object,
 * sets the inherited Ora credentials from it and checks firm access before any query runs. When a
 * holding date is given, QueryState.FillTable runs on a background task while the main SQL text is
 * concatenated from embedded fragments: twelve bucket blocks, two sets of twelve date cut-offs, a
 * financial-year filter, optional filters and a DrCr-dependent tail. After the main query runs,
 * two decimal columns are added and filled from the background table, joined row by row.
 * EscapeSqlText doubles single quotes in the values placed into the SQL text.
 */
using System;
using System.Linq;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Threading.Tasks;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis : sydaRio.Class.Utility.DALDARA_Connection
    {
        /// <summary>
        /// Returns the main query's table on success. If the access check or a query fails, it sets
        /// the message and returns a new empty table. If an exception is thrown, it returns
        /// whatever table was assigned up to that point, with the message from BuildErrorMessage.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysis
        (
        string UserName,
        string Password,
        string DataString,
        int FirmNumber,
        DateTime AgeingDate,
        int AgeingNumber1,
        int AgeingNumber2,
        int AgeingNumber3,
        int AgeingNumber4,
        int AgeingNumber5,
        int AgeingNumber6,
        int AgeingNumber7,
        int AgeingNumber8,
        int AgeingNumber9,
        int AgeingNumber10,
        int AgeingNumber11,
        int AgeingNumber12,
        string DrCr,
        string FinancialYear,
        string BranchCode,
        string FromBranchCode,
        string ToBranchCode,
        string UDSBranchCode,
        decimal Amount,
        string FiredFrom,
        bool IsPreviousYear,
        DateTime? HoldingDate,
        DateTime? MarketRateDate,
        ref string DebitorsCreditorsAgeingAnalysis_ErrorMessage
        )
        {
            // The property names differ from the parameters they receive: CompanyCode holds
            // UserName, BranchCode holds Password and UserName holds DataString. These three are
            // read back as the Ora credentials inside the try block.
            DebtorsQuery QueryState = new DebtorsQuery();
            QueryState.CompanyCode = UserName;
            QueryState.BranchCode = Password;
            QueryState.UserName = DataString;
            QueryState.Period = FirmNumber;
            // FromDate holds HoldingDate. Its HasValue starts the background fill and later
            // decides whether the two extra columns are filled. ToDate holds MarketRateDate, and
            // CurrencyCode holds BranchCode.
            QueryState.FromDate = HoldingDate;
            QueryState.ToDate = MarketRateDate;
            QueryState.CurrencyCode = BranchCode;
            QueryState.Reference = FiredFrom;

            // Declared outside the try block so the catch can return it.
            DataTable DebitorsCreditorsAgeingAnalysis_Result = new DataTable();
            try
            {
                // Authorize and ExecuteQuery both receive or use this instance, so the credentials
                // must be set before either call.
                this.OraUserName = QueryState.CompanyCode;
                this.OraPassword = QueryState.BranchCode;
                this.OraDataString = QueryState.UserName;

                // Authorize receives FiredFrom and FirmNumber. If it returns false, the method
                // returns an empty table and leaves the message as Authorize wrote it.
                if (!FirmAccessChecker.Authorize(this, QueryState.Reference, QueryState.Period, ref DebitorsCreditorsAgeingAnalysis_ErrorMessage))
                {return new DataTable();}

                string Qry001 = string.Empty;
                string Qry001_ErrorMessage = string.Empty;
                string Return_PreviousYear_RemittanceDate = string.Empty;
                // The array length and the slot that is filled both come from embedded integers.
                // Only that one slot is assigned here.
                Task[] DALDARA_TaskFactory = new Task[EmbeddedBlobReader.ReadInt(10640)];
                // Table and Message are reset before the task starts. The main thread reads Table
                // again only after Task.WaitAll, so the two threads never touch QueryState at the
                // same time.
                QueryState.Table = new DataTable();
                QueryState.Message = string.Empty;
                if (QueryState.FromDate.HasValue)
                {
                    // FillTable runs at the same time as the main query and works only on
                    // QueryState.
                    DALDARA_TaskFactory[EmbeddedBlobReader.ReadInt(10644)] = Task.Factory.StartNew(new Action(QueryState.FillTable));
                }
                if(IsPreviousYear)
                {
                    // This optional first query receives the period and the escaped financial
                    // year. Its single value decides the financial-year filter appended further
                    // down.
                    Qry001 = string.Format(EmbeddedStringReader.ReadString(396415), QueryState.Period, EscapeSqlText(FinancialYear));
                    DebitorsCreditorsAgeingAnalysis_Result = ExecuteQuery(Qry001, ref Qry001_ErrorMessage);
                    // A query counts as successful only when a span of its message equals the
                    // embedded success text. The case sensitivity of the comparison comes from an
                    // embedded flag, where nonzero means ignore case. A message shorter than the
                    // span makes Substring throw, and the catch then handles it.
                    if (string.Compare(Qry001_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10648), EmbeddedBlobReader.ReadInt(10652)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10656) != 0) != 0)
                    {
                        DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(396773), Qry001_ErrorMessage, SingletonHolder96.Current());
                        return new DataTable();
                    }
                    // Reads one column from one row, with the row index taken from an embedded
                    // value, and trims it. An empty result table makes Rows[] throw, which goes to
                    // the catch.
                    Return_PreviousYear_RemittanceDate = DebitorsCreditorsAgeingAnalysis_Result.Rows[EmbeddedBlobReader.ReadInt(10660)].Field<string>(EmbeddedStringReader.ReadString(396848)).Trim();
                    // The first table is disposed and replaced, so neither the main result nor the
                    // catch ever returns it.
                    DebitorsCreditorsAgeingAnalysis_Result.Dispose();
                    DebitorsCreditorsAgeingAnalysis_Result = new DataTable();
                }

                // These seven arrays are parallel: entry i of each one belongs to bucket i. The
                // loops bound on one array's Length and index the others with the same index, so
                // all of them must keep twelve entries.
                int[] AgeingNumbers = { AgeingNumber1, AgeingNumber2, AgeingNumber3, AgeingNumber4, AgeingNumber5, AgeingNumber6, AgeingNumber7, AgeingNumber8, AgeingNumber9, AgeingNumber10, AgeingNumber11, AgeingNumber12 };
                int[] BucketOpenText = { 397348, 397723, 398098, 398473, 398848, 399223, 399598, 399973, 400348, 400723, 401110, 401497 };
                int[] BucketRangeText = { 397484, 397859, 398234, 398609, 398984, 399359, 399734, 400109, 400484, 400863, 401250, 401637 };
                int[] BucketSumText = { 397585, 397960, 398335, 398710, 399085, 399460, 399835, 400210, 400585, 400968, 401355, 401742 };
                int[] BucketAliasText = { 397650, 398025, 398400, 398775, 399150, 399525, 399900, 400275, 400650, 401035, 401422, 401809 };
                int[] AgeingFromText = { 402911, 403002, 403093, 403184, 403275, 403366, 403457, 403548, 403639, 403730, 403823, 403916 };
                int[] AgeingAboveText = { 404242, 404331, 404420, 404509, 404598, 404687, 404776, 404865, 404954, 405043, 405134, 405225 };

                Qry001 = string.Empty;
                Qry001 += EmbeddedStringReader.ReadString(396877);
                Qry001 += EmbeddedStringReader.ReadString(396922);
                Qry001 += EmbeddedStringReader.ReadString(397027);
                Qry001 += string.Format(EmbeddedStringReader.ReadString(60708), QueryState.Period);
                Qry001 += EmbeddedStringReader.ReadString(397088);
                Qry001 += EmbeddedStringReader.ReadString(397157);
                Qry001 += EmbeddedStringReader.ReadString(397212);

                // Each bucket appends two pieces: its open and range fragments, then its sum and
                // alias fragments.
                for (int index = 0; index < BucketOpenText.Length; ++index)
                {
                    Qry001 += EmbeddedStringReader.ReadString(158900) + EmbeddedStringReader.ReadString(BucketOpenText[index]) + EmbeddedStringReader.ReadString(BucketRangeText[index]);
                    Qry001 += EmbeddedStringReader.ReadString(159121) + EmbeddedStringReader.ReadString(BucketSumText[index]) + EmbeddedStringReader.ReadString(BucketAliasText[index]);
                }

                Qry001 += EmbeddedStringReader.ReadString(401884);
                Qry001 += EmbeddedStringReader.ReadString(402054);
                Qry001 += EmbeddedStringReader.ReadString(402346);
                Qry001 += EmbeddedStringReader.ReadString(289017);
                // The first cut-off date is AgeingDate moved by an embedded day offset, inserted
                // through the shared date template.
                Qry001 += string.Format(EmbeddedStringReader.ReadString(402502), AgeingDate.AddDays(EmbeddedBlobReader.ReadDouble(10664)));
                Qry001 += EmbeddedStringReader.ReadString(402638) + EmbeddedStringReader.ReadString(267568) + EmbeddedStringReader.ReadString(402761) + EmbeddedStringReader.ReadString(402824);

                for (int index = 0; index < AgeingNumbers.Length; ++index)
                {
                    Qry001 += EmbeddedStringReader.ReadString(289017);
                    // For bucket i, the days added are (AgeingNumbers[i] - a) * b. Here a and b
                    // are integers read from 10672 + 8i and 10676 + 8i. For example, index 2 reads
                    // 10688 and 10692.
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(402502), AgeingDate.AddDays((AgeingNumbers[index] - EmbeddedBlobReader.ReadInt(10672 + 8 * index)) * EmbeddedBlobReader.ReadInt(10676 + 8 * index)));
                    Qry001 += EmbeddedStringReader.ReadString(402638) + EmbeddedStringReader.ReadString(267568) + EmbeddedStringReader.ReadString(402761) + EmbeddedStringReader.ReadString(AgeingFromText[index]);
                }

                for (int index = 0; index < AgeingNumbers.Length; ++index)
                {
                    Qry001 += EmbeddedStringReader.ReadString(289017);
                    // This second set of cut-offs multiplies AgeingNumbers[i] by an integer read
                    // from 10768 + 4i. Index 11 reads 10812, just before the double at 10816 that
                    // is used below.
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(404009), AgeingDate.AddDays(AgeingNumbers[index] * EmbeddedBlobReader.ReadInt(10768 + 4 * index)));
                    Qry001 += EmbeddedStringReader.ReadString(404145) + EmbeddedStringReader.ReadString(267568) + EmbeddedStringReader.ReadString(402761) + EmbeddedStringReader.ReadString(AgeingAboveText[index]);
                }

                Qry001 += EmbeddedStringReader.ReadString(405316);
                Qry001 += EmbeddedStringReader.ReadString(405452);
                Qry001 += EmbeddedStringReader.ReadString(405577);
                Qry001 += EmbeddedStringReader.ReadString(405893);
                Qry001 += EmbeddedStringReader.ReadString(406109);
                Qry001 += EmbeddedStringReader.ReadString(406206);
                Qry001 += EmbeddedStringReader.ReadString(406301);
                Qry001 += EmbeddedStringReader.ReadString(406396);
                Qry001 += EmbeddedStringReader.ReadString(406491);
                // The period is appended through ToString, not through a format template.
                Qry001 += EmbeddedStringReader.ReadString(152590) + QueryState.Period.ToString();
                Qry001 += EmbeddedStringReader.ReadString(406592);
                Qry001 += string.Format(EmbeddedStringReader.ReadString(406665), AgeingDate.AddDays(EmbeddedBlobReader.ReadDouble(10816)));

                // There are three branches. The first two append the same fragment. The
                // remittance-date fragment is used only when IsPreviousYear is true and the first
                // query returned non-empty text.
                if (!IsPreviousYear)
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(105556), EscapeSqlText(FinancialYear));
                }
                else if (string.IsNullOrEmpty(Return_PreviousYear_RemittanceDate))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(105556), EscapeSqlText(FinancialYear));
                }
                else
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(406764), Return_PreviousYear_RemittanceDate, EscapeSqlText(FinancialYear));
                }

                // CombinedText and the filters below, apart from CurrencyCode, UDSBranchCode and
                // the From and To branch codes, are instance members, not parameters. CombinedText
                // goes in after one embedded substring is replaced with another.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910)));
                }
                // Each optional filter is appended only when its value is non-empty. Null and ""
                // both skip it, and the filters are added in this fixed order.
                if (!string.IsNullOrEmpty(QueryState.CurrencyCode))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(389463), EscapeSqlText(QueryState.CurrencyCode));
                }
                if (!string.IsNullOrEmpty(UDSBranchCode))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(406946), EscapeSqlText(UDSBranchCode));
                }
                if (!string.IsNullOrEmpty(FromBranchCode))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407009), EscapeSqlText(FromBranchCode));
                }
                if (!string.IsNullOrEmpty(ToBranchCode))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407072), EscapeSqlText(ToBranchCode));
                }
                if (!string.IsNullOrEmpty(ReportTitle))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407135), EscapeSqlText(ReportTitle));
                }
                if (!string.IsNullOrEmpty(CustomerCode))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407198), EscapeSqlText(CustomerCode));
                }
                if (!string.IsNullOrEmpty(CustomerName))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407261), EscapeSqlText(CustomerName));
                }
                if (!string.IsNullOrEmpty(AccountCode))
                {
                    // Only AccountCode and AccountName are trimmed before escaping.
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407324), EscapeSqlText(AccountCode.Trim()));
                }
                if (!string.IsNullOrEmpty(AccountName))
                {
                    Qry001 += string.Format(EmbeddedStringReader.ReadString(407498), EscapeSqlText(AccountName.Trim()));
                }
                Qry001 += EmbeddedStringReader.ReadString(407672);
                Qry001 += EmbeddedStringReader.ReadString(407779);

                // DrCr must equal one of two embedded texts exactly (ordinal). Any other value
                // appends no tail, and the query goes straight to its closing fragment.
                if (DrCr == EmbeddedStringReader.ReadString(3560))
                {
                    // The IDs match BucketSumText entry for entry.
                    int[] DebitSumText = { 397585, 397960, 398335, 398710, 399085, 399460, 399835, 400210, 400585, 400968, 401355, 401742 };
                    Qry001 += EmbeddedStringReader.ReadString(407848);
                    for (int index = 0; index < BucketOpenText.Length; ++index)
                    {
                        Qry001 += EmbeddedStringReader.ReadString(158900) + EmbeddedStringReader.ReadString(BucketOpenText[index]) + EmbeddedStringReader.ReadString(BucketRangeText[index]);
                        // The last bucket takes a different trailing fragment (407964 instead of
                        // 407915), which ends the list.
                        Qry001 += EmbeddedStringReader.ReadString(159121) + EmbeddedStringReader.ReadString(DebitSumText[index]) + EmbeddedStringReader.ReadString(index < BucketOpenText.Length - 1 ? 407915 : 407964);
                    }
                }
                else if (DrCr == EmbeddedStringReader.ReadString(408007))
                {
                    // These arrays match the shared bucket arrays except at indices 6 to 8, where
                    // other fragments are used.
                    int[] CreditOpenText = { 397348, 397723, 398098, 398473, 398848, 399223, 408126, 408422, 408718, 400723, 401110, 401497 };
                    int[] CreditRangeText = { 397484, 397859, 398234, 398609, 398984, 399359, 408260, 408556, 408852, 400863, 401250, 401637 };
                    int[] CreditSumText = { 397585, 397960, 398335, 398710, 399085, 399460, 408359, 408655, 408951, 400968, 401355, 401742 };
                    Qry001 += EmbeddedStringReader.ReadString(408010);
                    for (int index = 0; index < CreditOpenText.Length; ++index)
                    {
                        Qry001 += EmbeddedStringReader.ReadString(158900) + EmbeddedStringReader.ReadString(CreditOpenText[index]) + EmbeddedStringReader.ReadString(CreditRangeText[index]);
                        Qry001 += EmbeddedStringReader.ReadString(159121) + EmbeddedStringReader.ReadString(CreditSumText[index]) + EmbeddedStringReader.ReadString(index < CreditOpenText.Length - 1 ? 408077 : 409014);
                    }
                }
                Qry001 += EmbeddedStringReader.ReadString(35646);

                DebitorsCreditorsAgeingAnalysis_Result = ExecuteQuery(Qry001, ref Qry001_ErrorMessage);
                if (string.Compare(Qry001_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10824), EmbeddedBlobReader.ReadInt(10828)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10832) != 0) != 0)
                {
                    DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(396773), Qry001_ErrorMessage, SingletonHolder96.Current());
                    return new DataTable();
                }
                // On success, the message is set to the same embedded text that the success check
                // compares against.
                DebitorsCreditorsAgeingAnalysis_Result.TableName = EmbeddedStringReader.ReadString(409057);
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = EmbeddedStringReader.ReadString(1692);

                // The two columns are added after the query, so they stay DBNull in every row
                // unless the fill below finds a match.
                DebitorsCreditorsAgeingAnalysis_Result.Columns.Add(EmbeddedStringReader.ReadString(409120), typeof(decimal));
                DebitorsCreditorsAgeingAnalysis_Result.Columns.Add(EmbeddedStringReader.ReadString(409137), typeof(decimal));

                if (QueryState.FromDate.HasValue)
                {
                    // An exception inside FillTable comes back here as an AggregateException and
                    // goes to the catch.
                    Task.WaitAll(DALDARA_TaskFactory);
                    if (QueryState.Table != null)
                    {
                        // The join runs only when the background table has more columns than an
                        // embedded threshold.
                        if (QueryState.Table.Columns.Count > EmbeddedBlobReader.ReadInt(10836))
                        {
                            foreach (DataRow row in DebitorsCreditorsAgeingAnalysis_Result.Rows)
                            {
                                // The filter text is formatted from each result row's key column.
                                // When several rows match, only the row at an embedded index
                                // supplies both values.
                                DataRow[] rowsByFilter = QueryState.Table.Select(string.Format(EmbeddedStringReader.ReadString(134482), row.Field<string>(EmbeddedStringReader.ReadString(409164))));
                                if (rowsByFilter.Length != 0)
                                {
                                    row[EmbeddedStringReader.ReadString(409120)] = Convert.ToDecimal(rowsByFilter[EmbeddedBlobReader.ReadInt(10840)][EmbeddedStringReader.ReadString(409185)]);
                                    row[EmbeddedStringReader.ReadString(409137)] = Convert.ToDecimal(rowsByFilter[EmbeddedBlobReader.ReadInt(10844)][EmbeddedStringReader.ReadString(409202)]);
                                }
                            }
                        }
                    }
                }
                return DebitorsCreditorsAgeingAnalysis_Result;
            }
            catch (System.Exception HandleException)
            {
                // The returned table may be empty, or it may be the main result with its extra
                // columns only partly filled, depending on where the exception occurred.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = BuildErrorMessage(HandleException, EmbeddedBlobReader.ReadInt(10848), EmbeddedStringReader.ReadString(409211), EmbeddedStringReader.ReadString(409057));
                return DebitorsCreditorsAgeingAnalysis_Result;
            }
        }

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien. Null stays null, and
        /// string.Format then inserts empty text.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
