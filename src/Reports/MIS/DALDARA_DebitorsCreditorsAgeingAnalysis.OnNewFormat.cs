/*
 * Builds the debtor/creditor ageing table for one firm. It copies its arguments into an
 * AgeingDetailQuery, sets this object's connection credentials and checks firm access. It then
 * starts three background tasks that fill the query's result, detail and summary tables; where a
 * table is not needed, a message handler runs in that slot instead. While the tasks run, it can
 * fetch a financial-year begin date. After all three tasks finish, it merges the detail and
 * summary rows into one table and copies DEBIT and CREDIT values from the result table.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using sydaRio.Class.Utility;
using Support;


namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis : DALDARA_Connection
    {
        /// <summary>
        /// Returns the merged ageing table. When access is refused or any step reports an error, it
        /// returns an empty DataTable and passes the message back through the ref parameter.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysisOnNewFormat(string UserName, string Password, string DataString, int FirmNumber,
        DateTime AgeingDate,
        int AgeingNumber1, int AgeingNumber2, int AgeingNumber3, int AgeingNumber4, int AgeingNumber5, int AgeingNumber6,
        int AgeingNumber7, int AgeingNumber8, int AgeingNumber9, int AgeingNumber10, int AgeingNumber11, int AgeingNumber12,
        string DrCr, string FinancialYear, string BranchCode, string FromBranchCode, string ToBranchCode, string UDSBranchCode,
        Decimal Amount, string FiredFrom, Boolean IsPreviousYear, Nullable<DateTime> HoldingDate, Nullable<DateTime> MarketRateDate,
        ref string DebitorsCreditorsAgeingAnalysis_ErrorMessage)
        {
            AgeingDetailQuery query = new AgeingDetailQuery();
            // Arguments are not mapped by name: UserName goes to CompanyCode, Password to
            // BranchCode and DataString to UserName. Those three properties are later used as the
            // connection credentials.
            query.CompanyCode = UserName;
            query.BranchCode = Password;
            query.UserName = DataString;
            query.Period = FirmNumber;
            query.FromDate = HoldingDate;
            query.ToDate = MarketRateDate;
            query.CurrencyCode = BranchCode;
            query.Reference = FiredFrom;
            // Gives the query a reference to this report object.
            query.Report = this;
            query.AsOfDate = AgeingDate;
            query.AgeLimit1 = AgeingNumber1;
            query.AgeLimit2 = AgeingNumber2;
            query.AgeLimit3 = AgeingNumber3;
            query.AgeLimit4 = AgeingNumber4;
            query.AgeLimit5 = AgeingNumber5;
            query.AgeLimit6 = AgeingNumber6;
            query.AgeLimit7 = AgeingNumber7;
            query.AgeLimit8 = AgeingNumber8;
            query.AgeLimit9 = AgeingNumber9;
            query.AgeLimit10 = AgeingNumber10;
            query.AgeLimit11 = AgeingNumber11;
            query.AgeLimit12 = AgeingNumber12;
            query.AccountFrom = DrCr;
            query.AccountTo = FinancialYear;
            query.CustomerGroup = FromBranchCode;
            query.SalesPerson = ToBranchCode;
            query.Region = UDSBranchCode;
            query.CreditLimit = Amount;

            // If an exception is thrown before the final table is built, this empty table is what
            // the catch block returns.
            DataTable dtDebitorsCreditorsAgeingAnalysis = new DataTable();

            try
            {
                StringBuilder sbSql = new StringBuilder();
                string sReturnValue = string.Empty;
                query.ReportTitle = string.Empty;

                this.OraUserName = query.CompanyCode;
                this.OraPassword = query.BranchCode;
                this.OraDataString = query.UserName;

                // Reference carries FiredFrom and Period carries FirmNumber. On refusal,
                // Authorize's own message is left in the ref parameter.
                if (!FirmAccessChecker.Authorize(this, query.Reference, query.Period, ref DebitorsCreditorsAgeingAnalysis_ErrorMessage))
                {
                    return new DataTable();
                }

                // Every slot is filled before WaitAll, because WaitAll throws on a null task.
                Task[] taskOnCalculations = new Task[3];

                query.ResultTable = new DataTable();
                query.Message = string.Empty;

                // The result table is only filled when a holding date was given; the DEBIT/CREDIT
                // step later uses the same test.
                if (query.FromDate.HasValue)
                {
                    taskOnCalculations[0] = Task.Factory.StartNew(new Action(query.FillResultTable));
                }
                else
                {
                    taskOnCalculations[0] = Task.Factory.StartNew(new Action(MessageHandlers.Instance.ShowInfoMessage));
                }

                // This lookup runs on the calling thread while task 0 may already be working.
                if (IsPreviousYear)
                {
                    // Single quotes in AccountTo are doubled so the value stays inside the SQL
                    // literal, so O'Neil becomes O''Neil. Period is an int and needs no quoting.
                    sbSql.AppendFormat("SELECT (SELECT NVL(BEGINDATE,'') FROM MASTER2 WHERE FIRMNUMBER = {0} AND ATYPE = '5' AND ALTERKEY = '{1}') BEGINDATE FROM DUAL", query.Period, (query.AccountTo ?? string.Empty).Replace("'", "''"));
                    dtDebitorsCreditorsAgeingAnalysis = ExecuteQuery(sbSql.ToString(), ref sReturnValue);
                    // A slice of the status string must match the expected stored value; the third
                    // argument chooses case-insensitive comparison. Any mismatch is treated as a
                    // failed fetch.
                    if (string.Compare(sReturnValue.Substring(EmbeddedBlobReader.ReadInt(11044), EmbeddedBlobReader.ReadInt(11048)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(11052) != 0) != 0)
                    {
                        DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Format("Financial Year Begin Date not fetched {0}. Aborting DebitorsCreditorsAgeingAnalysis.", sReturnValue, SingletonHolder96.Current());
                        return new DataTable();
                    }
                    query.ReportTitle = Convert.ToString(dtDebitorsCreditorsAgeingAnalysis.Rows[0].Field<string>("BEGINDATE"));
                    // Disposes and recreates the table, and clears the status and builder, so the
                    // final report starts from an empty schema.
                    dtDebitorsCreditorsAgeingAnalysis.Dispose();
                    dtDebitorsCreditorsAgeingAnalysis = new DataTable();
                    sReturnValue = string.Empty;
                    sbSql.Clear();
                }

                query.DetailTable = new DataTable();
                query.DetailMessage = string.Empty;
                taskOnCalculations[1] = Task.Factory.StartNew(new Action(query.FillDetailTable));

                query.SummaryTable = new DataTable();
                query.SummaryMessage = string.Empty;

                // If AccountFrom is null or too short for this slice, the exception is handled by
                // the catch block below.
                if (query.AccountFrom.Substring(EmbeddedBlobReader.ReadInt(11064), EmbeddedBlobReader.ReadInt(11068)) == EmbeddedStringReader.ReadString(63556))
                {
                    taskOnCalculations[2] = Task.Factory.StartNew(new Action(query.FillSummaryTable));
                }
                else
                {
                    taskOnCalculations[2] = Task.Factory.StartNew(new Action(MessageHandlers.Instance.ShowWarningMessage));
                }

                // If any task threw, WaitAll raises an AggregateException, which the catch block
                // turns into the error message.
                Task.WaitAll(taskOnCalculations);

                // Clears any earlier text so that only messages from the detail and summary fills
                // decide whether to abort.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Empty;
                if (!string.IsNullOrEmpty(query.DetailMessage))
                {
                    DebitorsCreditorsAgeingAnalysis_ErrorMessage += query.DetailMessage;
                }
                if (!string.IsNullOrEmpty(query.SummaryMessage))
                {
                    DebitorsCreditorsAgeingAnalysis_ErrorMessage += query.SummaryMessage;
                }
                if (!string.IsNullOrEmpty(DebitorsCreditorsAgeingAnalysis_ErrorMessage))
                {
                    return new DataTable();
                }

                dtDebitorsCreditorsAgeingAnalysis.TableName = EmbeddedStringReader.ReadString(409057);
                // On success, the message is set to the same stored value that the begin-date
                // check expects.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = EmbeddedStringReader.ReadString(1692);

                // These columns are added before merging, so every row has DEBIT and CREDIT, left
                // as DBNull until matched below.
                dtDebitorsCreditorsAgeingAnalysis.Columns.Add("DEBIT", typeof(decimal));
                dtDebitorsCreditorsAgeingAnalysis.Columns.Add("CREDIT", typeof(decimal));

                dtDebitorsCreditorsAgeingAnalysis.Merge(query.DetailTable);

                // The key is set after the detail merge, so summary rows with an existing key
                // update that row instead of being appended. Duplicate keys in the detail rows
                // make this assignment throw.
                dtDebitorsCreditorsAgeingAnalysis.PrimaryKey = new DataColumn[] { dtDebitorsCreditorsAgeingAnalysis.Columns[EmbeddedStringReader.ReadString(410080)] };

                if (query.SummaryTable.Rows.Count > 0)
                {
                    dtDebitorsCreditorsAgeingAnalysis.Merge(query.SummaryTable);
                }

                if (query.FromDate.HasValue && query.ResultTable != null)
                {
                    // Select on a table with no columns would fail to evaluate the filter, so a
                    // result table that was never filled is skipped.
                    if (query.ResultTable.Columns.Count > 0)
                    {
                        foreach (DataRow drSledger in dtDebitorsCreditorsAgeingAnalysis.Rows)
                        {
                            DataRow[] drr = query.ResultTable.Select(string.Format(EmbeddedStringReader.ReadString(134482), drSledger.Field<string>("SLEDGERCODE")));

                            // Only the first matching result row is used; rows with no match keep
                            // DBNull in DEBIT and CREDIT.
                            if (drr.Length != 0)
                            {
                                drSledger["DEBIT"] = drr[0][EmbeddedStringReader.ReadString(409185)].ToDecimalZ();
                                drSledger["CREDIT"] = drr[0][EmbeddedStringReader.ReadString(409202)].ToDecimalZ();
                            }
                        }
                    }
                }
                return dtDebitorsCreditorsAgeingAnalysis;
            }
            catch (Exception ex)
            {
                // Returns whatever table exists at the point of failure, which may be empty or
                // partly built.
                DebitorsCreditorsAgeingAnalysis_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(11104), "DebitorsCreditorsAgeingAnalysis", "Common_DataTables.cs");
                return dtDebitorsCreditorsAgeingAnalysis;
            }
        }
    }
}
