/*
 * Computes a one-row networth summary for one firm as on a given date. An opening query yields a
 * date, then four independent queries run in parallel, and one decimal from each result is packed
 * into a new table. The public method stores the connection details, firm number and dates in
 * fields. The four private query methods read those fields and each writes back its own table and
 * error field, so every field they read must be set before the tasks start. Failures are reported
 * through the ref error-message parameter rather than thrown.
 */
#region Using Directives
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
#endregion

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// The fields below hold per-call state shared between the public method and its worker tasks.
    /// Overlapping calls on one instance would therefore overwrite each other's dates, tables and
    /// messages.
    /// </summary>
    public sealed class DALDARA_NetworthCalculator : DALDARA_Connection
    {
        #region Private Variable
        /// <summary>
        /// Firm Number
        /// </summary>
        private int FirmNumber;
        /// <summary>
        /// Date as on which Networth is calculated
        /// </summary>
        private DateTime ActualFinYear;
        /// <summary>
        /// Date read from the first row of the opening query
        /// </summary>
        private DateTime FinYearEnd;
        /// <summary>
        /// Holds Text Associated to Security Sufficiency Error
        /// </summary>
        private string ErrorMessage_SecuritySufficiency = string.Empty;
        /// <summary>
        /// Holds Data Associated to Security Sufficiency
        /// </summary>
        private DataTable SecuritySufficiency = new DataTable();
        /// <summary>
        /// Holds Text Associated to Collateral Rejection Error
        /// </summary>
        private string ErrorMessage_CollateralRejection = string.Empty;
        /// <summary>
        /// Holds Data Associated to Collateral Rejection
        /// </summary>
        private DataTable CollateralRejection = new DataTable();
        /// <summary>
        /// Holds Text Associated to Approved Requests Error
        /// </summary>
        private string ErrorMessage_ApprovedRequests = string.Empty;
        /// <summary>
        /// Holds Data Associated to Approved Requests
        /// </summary>
        private DataTable ApprovedRequests = new DataTable();
        /// <summary>
        /// Holds Text Associated to Term Details Error
        /// </summary>
        private string ErrorMessage_TermDetails = string.Empty;
        /// <summary>
        /// Holds Data Associated to Term Details
        /// </summary>
        private DataTable TermDetails = new DataTable();
        #endregion

        #region Public Methods
        /// <summary>
        /// Calculates the Networth of the Issuer as on given Date
        /// </summary>
        /// <param name="UserName">SQL Username</param>
        /// <param name="Password">SQL Password</param>
        /// <param name="DataString">SQL String</param>
        /// <param name="FirmNumber">Current Firm Number</param>
        /// <param name="AsonDate">Date for which Networth is to be calculated</param>
        /// <param name="NetworthofCompany">Networth Defined By the Issuer</param>
        /// <param name="AllowedNetworthMultiples">Multiple of Networth of the Company</param>
        /// <param name="NetworthCalculator_ErrorMessage">Error Messages after Networth Calculator is Executed</param>
        /// <returns>Datatable Containg Networth Calculator Result</returns>
        public DataTable NetworthCalculator(
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            DateTime AsonDate,
            decimal NetworthofCompany,
            decimal AllowedNetworthMultiples,
            string FiredFrom,
            ref string NetworthCalculator_ErrorMessage
        )
        {
            // Created before the try so the catch block can return it. It first holds the opening
            // query's result and is later replaced by the summary table.
            DataTable _NetworthCalculator_ResultTable = new DataTable();
            try
            {
                // These assignments come before any query so that the authorization check, which
                // receives this instance, and ExecuteQuery see this call's credentials. FirmNumber
                // and ActualFinYear are copied to fields because the worker methods take no
                // parameters and read them from there.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;
                ActualFinYear = AsonDate;

                // On refusal the error text is whatever FirmAccessChecker.Authorize wrote through
                // the ref parameter, and an empty table is returned.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref NetworthCalculator_ErrorMessage))
                    return new DataTable();
                // A zero networth stops the call before any query, with its own embedded message
                // and the still-empty result table.
                if (InstanceHolder019.IsEqual(NetworthofCompany, decimal.Zero))
                {
                    NetworthCalculator_ErrorMessage = EmbeddedStringReader.ReadString(557202);
                    return _NetworthCalculator_ResultTable;
                }
                // A zero multiple is rejected the same way, with a different embedded message.
                if (InstanceHolder019.IsEqual(AllowedNetworthMultiples, decimal.Zero))
                {
                    NetworthCalculator_ErrorMessage = EmbeddedStringReader.ReadString(557253);
                    return _NetworthCalculator_ResultTable;
                }
                string Sql_Text = string.Empty;
                string SError = string.Empty;

                // The opening query is assembled from four embedded fragments, and the last two
                // are formatted with dates.
                Sql_Text = "";
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(557346));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(557473));
                // ActualFinYear is passed by reference to InstanceHolder0382.Adjust together with
                // an embedded integer, so the field may change here. The changed value is what the
                // next fragment and all four worker queries format.
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(557522), InstanceHolder0382.Adjust(ref ActualFinYear, EmbeddedBlobReader.ReadInt(19196))));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(557611), ActualFinYear));
                // Query problems are read from SError, which is filled by reference, not from the
                // returned table.
                _NetworthCalculator_ResultTable = ExecuteQuery(Sql_Text, ref SError);
                // Success is recognised by comparing a fixed-length prefix of SError with the
                // embedded string this method later returns as its success message. The comparison
                // ignores case when the last embedded integer is non-zero. If SError is shorter
                // than the prefix, Substring throws ArgumentOutOfRangeException, and the catch
                // below turns that into the error message.
                if (string.Compare(SError.Substring(EmbeddedBlobReader.ReadInt(19200), EmbeddedBlobReader.ReadInt(19204)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19208) != 0) != 0)
                {
                    NetworthCalculator_ErrorMessage = SError;
                    return _NetworthCalculator_ResultTable;
                }
                // The opening query must yield a non-null value in the chosen row and named
                // column. Otherwise the call stops with an embedded message and returns the
                // opening result.
                if (SingletonHolder015.IsNull(RowAccessor.GetRow(SingletonHolder029.Rows(_NetworthCalculator_ResultTable), EmbeddedBlobReader.ReadInt(19212)), EmbeddedStringReader.ReadString(557696)))
                {
                    NetworthCalculator_ErrorMessage = EmbeddedStringReader.ReadString(557717);
                    return _NetworthCalculator_ResultTable;
                }
                // FinYearEnd is read from that same column before the tasks start, because every
                // worker query formats it as its second date bound.
                FinYearEnd = DataRowExtensions.Field<DateTime>(RowAccessor.GetRow(SingletonHolder029.Rows(_NetworthCalculator_ResultTable), EmbeddedBlobReader.ReadInt(19216)), EmbeddedStringReader.ReadString(557696));
                // The four error fields are cleared before the tasks run because each worker
                // writes its field only on failure. Without this, text left from an earlier call
                // on this instance would be reported again.
                ErrorMessage_SecuritySufficiency = string.Empty;
                ErrorMessage_CollateralRejection = string.Empty;
                ErrorMessage_ApprovedRequests = string.Empty;
                ErrorMessage_TermDetails = string.Empty;
                // The array size and the four slot indices come from embedded integers. Each slot
                // holds one worker started through TaskStarter.Start on the factory from
                // InstanceHolder1162.
                Task[] _NetworthCalculator_Tasks = TaskArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(19220));
                _NetworthCalculator_Tasks[EmbeddedBlobReader.ReadInt(19224)] = TaskStarter.Start(InstanceHolder1162.Factory(), new Action(NetworthCalculator_SecuritySufficiency));
                _NetworthCalculator_Tasks[EmbeddedBlobReader.ReadInt(19228)] = TaskStarter.Start(InstanceHolder1162.Factory(), new Action(NetworthCalculator_CollateralRejection));
                _NetworthCalculator_Tasks[EmbeddedBlobReader.ReadInt(19232)] = TaskStarter.Start(InstanceHolder1162.Factory(), new Action(NetworthCalculator_ApprovedRequests));
                _NetworthCalculator_Tasks[EmbeddedBlobReader.ReadInt(19236)] = TaskStarter.Start(InstanceHolder1162.Factory(), new Action(NetworthCalculator_TermDetails));
                // All tasks must finish before any worker field is read. Each worker catches
                // exceptions inside its own try, so a failing query surfaces here as text in its
                // error field.
                SingletonHolder087.WaitAll(_NetworthCalculator_Tasks);
                // The messages are joined in a fixed order: security sufficiency, collateral
                // rejection, approved requests, term details. For example, if only collateral
                // rejection and term details failed, the combined text holds those two in that
                // order, whichever task finished first.
                NetworthCalculator_ErrorMessage = ErrorMessage_SecuritySufficiency;
                NetworthCalculator_ErrorMessage = SharedInstanceHolder90.Append(NetworthCalculator_ErrorMessage, ErrorMessage_CollateralRejection);
                NetworthCalculator_ErrorMessage = SharedInstanceHolder90.Append(NetworthCalculator_ErrorMessage, ErrorMessage_ApprovedRequests);
                NetworthCalculator_ErrorMessage = SharedInstanceHolder90.Append(NetworthCalculator_ErrorMessage, ErrorMessage_TermDetails);
                // Any non-empty combined text gets an embedded prefix and ends the call. The table
                // returned then is still the opening query's result, not a summary.
                if (!string.IsNullOrEmpty(NetworthCalculator_ErrorMessage))
                {
                    NetworthCalculator_ErrorMessage = SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(9923), NetworthCalculator_ErrorMessage);
                    return _NetworthCalculator_ResultTable;
                }
                // The opening table is passed to StaticHolder115.Release before the variable is
                // replaced with a new, empty summary table.
                StaticHolder115.Release(_NetworthCalculator_ResultTable);
                _NetworthCalculator_ResultTable = new DataTable();
                // The order of these AddColumn calls fixes the column positions in the new table,
                // and every column is typed decimal.
                DataColumn FinYearColumn = InstanceHolder086.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(557768), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()));
                DataColumn NetworthColumn = InstanceHolder086.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(557807), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()));
                DataColumn MultipleColumn = InstanceHolder086.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(557848), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()));
                DataColumn AllowedAmountColumn = InstanceHolder086.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(557881), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()));
                // The last three columns go through SharedInstanceHolder102.AddColumn with an
                // extra string argument. For two of them that string is an embedded template
                // formatted with NetworthofCompany, so the company figure enters the result only
                // through these columns, never through the row values.
                DataColumn NetworthofCompanyColumn = SharedInstanceHolder102.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(557910), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()), string.Format(EmbeddedStringReader.ReadString(557933), NetworthofCompany));
                DataColumn AvailableAmountColumn = SharedInstanceHolder102.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(558058), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()), EmbeddedStringReader.ReadString(558089));
                DataColumn UsedAmountColumn = SharedInstanceHolder102.AddColumn(ColumnsAccessor.Columns(_NetworthCalculator_ResultTable), EmbeddedStringReader.ReadString(558219), InstanceHolder103.FromHandle(DecimalTypeHandle.GetTypeHandle()), string.Format(EmbeddedStringReader.ReadString(558266), NetworthofCompany));
                DataRowCollection _NetworthCalculator_ResultDataRows = SingletonHolder029.Rows(_NetworthCalculator_ResultTable);
                // One value is taken from each worker table, read as decimal from a chosen row and
                // named column. A DBNull value there makes Field<decimal> throw
                // InvalidCastException, which the catch turns into the error message.
                object[] _NetworthCalculator_ResultObjects = ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(19240));
                _NetworthCalculator_ResultObjects[EmbeddedBlobReader.ReadInt(19244)] = DataRowExtensions.Field<decimal>(RowAccessor.GetRow(SingletonHolder029.Rows(SecuritySufficiency), EmbeddedBlobReader.ReadInt(19248)), EmbeddedStringReader.ReadString(558393));
                _NetworthCalculator_ResultObjects[EmbeddedBlobReader.ReadInt(19252)] = DataRowExtensions.Field<decimal>(RowAccessor.GetRow(SingletonHolder029.Rows(CollateralRejection), EmbeddedBlobReader.ReadInt(19256)), EmbeddedStringReader.ReadString(558432));
                _NetworthCalculator_ResultObjects[EmbeddedBlobReader.ReadInt(19260)] = DataRowExtensions.Field<decimal>(RowAccessor.GetRow(SingletonHolder029.Rows(ApprovedRequests), EmbeddedBlobReader.ReadInt(19264)), EmbeddedStringReader.ReadString(558473));
                _NetworthCalculator_ResultObjects[EmbeddedBlobReader.ReadInt(19268)] = DataRowExtensions.Field<decimal>(RowAccessor.GetRow(SingletonHolder029.Rows(TermDetails), EmbeddedBlobReader.ReadInt(19272)), EmbeddedStringReader.ReadString(558506));
                // A single row holding the four worker values is added. The table gets an embedded
                // name that is also passed to BuildErrorMessage in the catch block.
                DataRow _NetworthCalculator_ResultNewRow = InstanceHolder039.Add(_NetworthCalculator_ResultDataRows, _NetworthCalculator_ResultObjects);
                _NetworthCalculator_ResultTable.TableName = EmbeddedStringReader.ReadString(558535);
                // On success the caller receives the same embedded string that the query checks
                // treat as success.
                NetworthCalculator_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                // The four worker tables are released only after their values have been copied
                // into the summary row.
                StaticHolder115.Release(SecuritySufficiency);
                StaticHolder115.Release(CollateralRejection);
                StaticHolder115.Release(ApprovedRequests);
                StaticHolder115.Release(TermDetails);
                return _NetworthCalculator_ResultTable;
            }
            catch (Exception ex)
            {
                // Any exception above, including cast and Substring failures, is turned into text
                // by BuildErrorMessage with this method's embedded identifiers. Whatever the
                // result variable holds at that moment is returned: either the opening table or
                // the partly built summary.
                NetworthCalculator_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19276), EmbeddedStringReader.ReadString(558572), EmbeddedStringReader.ReadString(558535));
                return _NetworthCalculator_ResultTable;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Calculates Security Sufficiency
        /// </summary>
        private void NetworthCalculator_SecuritySufficiency()
        {
            // Runs on a worker task. It reads FirmNumber, ActualFinYear and FinYearEnd, which the
            // public method sets before starting the task, and writes only SecuritySufficiency and
            // ErrorMessage_SecuritySufficiency.
            string Sql_Text = string.Empty;
            string SError = string.Empty;
            try
            {
                // Several of these fragments are shared with the collateral rejection and approved
                // requests queries, so editing a shared fragment changes those queries too.
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(558714));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(558880));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(101181));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(79946));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559042));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559111));
                // The firm number is added by plain concatenation rather than through Append, and
                // it follows the embedded fragment with nothing between them.
                Sql_Text = Sql_Text + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
                // All four worker queries use the same two formatted fragments for their date
                // bounds. The first takes ActualFinYear as possibly changed by Adjust, and the
                // second takes FinYearEnd from the opening query.
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559180), ActualFinYear));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559265), FinYearEnd));
                // The result replaces the field's table, and the public method later reads one
                // decimal from it.
                SecuritySufficiency = ExecuteQuery(Sql_Text, ref SError);
                // This is the same prefix check against the success string as in the public
                // method. On failure the message combines SError with SingletonHolder96.Current(),
                // and the table name below is set either way.
                if (string.Compare(SError.Substring(EmbeddedBlobReader.ReadInt(19280), EmbeddedBlobReader.ReadInt(19284)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19288) != 0) != 0)
                {
                    ErrorMessage_SecuritySufficiency = string.Format(EmbeddedStringReader.ReadString(559356), SError, SingletonHolder96.Current());
                }
                SecuritySufficiency.TableName = EmbeddedStringReader.ReadString(559397);
            }
            catch (Exception ex)
            {
                // Exceptions stay inside this method, so the task itself completes. The message
                // uses an identifier shared with the public method's catch and a name specific to
                // this worker.
                ErrorMessage_SecuritySufficiency = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19292), EmbeddedStringReader.ReadString(558572), EmbeddedStringReader.ReadString(559426));
            }
        }

        /// <summary>
        /// Calculates Collateral Rejection
        /// </summary>
        private void NetworthCalculator_CollateralRejection()
        {
            // Same shape as the security sufficiency worker, with different leading fragments and
            // one extra fragment. It writes only CollateralRejection and
            // ErrorMessage_CollateralRejection.
            string Sql_Text = string.Empty;
            string SError = string.Empty;
            try
            {
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559461));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559629));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(101181));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(79946));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(111449));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559042));
                // As in the other workers, the firm number follows the embedded fragment directly,
                // and the two date bounds come next.
                Sql_Text = Sql_Text + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559180), ActualFinYear));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559265), FinYearEnd));
                CollateralRejection = ExecuteQuery(Sql_Text, ref SError);
                // On a failed prefix check only this worker's error field is set, and the shared
                // fields of the other tasks are left alone.
                if (string.Compare(SError.Substring(EmbeddedBlobReader.ReadInt(19296), EmbeddedBlobReader.ReadInt(19300)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19304) != 0) != 0)
                {
                    ErrorMessage_CollateralRejection = string.Format(EmbeddedStringReader.ReadString(559793), SError, SingletonHolder96.Current());
                }
                CollateralRejection.TableName = EmbeddedStringReader.ReadString(559836);
            }
            catch (Exception ex)
            {
                // Any exception is converted to text here, so it never reaches the waiting caller
                // as a faulted task.
                ErrorMessage_CollateralRejection = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19308), EmbeddedStringReader.ReadString(558572), EmbeddedStringReader.ReadString(559867));
            }
        }

        /// <summary>
        /// Calculates Approved Requests
        /// </summary>
        private void NetworthCalculator_ApprovedRequests()
        {
            // Writes only ApprovedRequests and ErrorMessage_ApprovedRequests. Its leading
            // fragments match the security sufficiency query except for the one before the firm
            // number.
            string Sql_Text = string.Empty;
            string SError = string.Empty;
            try
            {
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559904));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(558880));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(101181));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(79946));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(559042));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560064));
                Sql_Text = Sql_Text + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559180), ActualFinYear));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559265), FinYearEnd));
                // These eight fragments follow the two date bounds, so they extend the query
                // beyond the filter shared with the other workers.
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(87304));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560135));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(506204));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560212));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560305));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560390));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560483));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560576));
                // The public method reads one decimal from this result after all tasks have
                // finished.
                ApprovedRequests = ExecuteQuery(Sql_Text, ref SError);
                // Same success-prefix check as the other workers. The table name is still set even
                // when an error message is recorded.
                if (string.Compare(SError.Substring(EmbeddedBlobReader.ReadInt(19312), EmbeddedBlobReader.ReadInt(19316)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19320) != 0) != 0)
                {
                    ErrorMessage_ApprovedRequests = string.Format(EmbeddedStringReader.ReadString(560663), SError, SingletonHolder96.Current());
                }
                ApprovedRequests.TableName = EmbeddedStringReader.ReadString(560698);
            }
            catch (Exception ex)
            {
                // Exceptions are kept inside this method and reported through its own error field.
                ErrorMessage_ApprovedRequests = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19324), EmbeddedStringReader.ReadString(558572), EmbeddedStringReader.ReadString(560721));
            }
        }

        /// <summary>
        /// Calculates Term Detaails
        /// </summary>
        private void NetworthCalculator_TermDetails()
        {
            // Shortest of the four queries: three leading fragments not used by the other workers,
            // then the same firm-number and date-bound fragments. It writes only TermDetails and
            // ErrorMessage_TermDetails.
            string Sql_Text = string.Empty;
            string SError = string.Empty;
            try
            {
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560750));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(560906));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, EmbeddedStringReader.ReadString(109575));
                Sql_Text = Sql_Text + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559180), ActualFinYear));
                Sql_Text = SharedInstanceHolder90.Append(Sql_Text, string.Format(EmbeddedStringReader.ReadString(559265), FinYearEnd));
                TermDetails = ExecuteQuery(Sql_Text, ref SError);
                // Same success-prefix check as the other workers. On failure the message combines
                // SError with SingletonHolder96.Current().
                if (string.Compare(SError.Substring(EmbeddedBlobReader.ReadInt(19328), EmbeddedBlobReader.ReadInt(19332)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19336) != 0) != 0)
                {
                    ErrorMessage_TermDetails = string.Format(EmbeddedStringReader.ReadString(561021), SError, SingletonHolder96.Current());
                }
                TermDetails.TableName = EmbeddedStringReader.ReadString(561052);
            }
            catch (Exception ex)
            {
                // Exceptions end here, so this task completes, and the failure reaches the caller
                // only as text in ErrorMessage_TermDetails.
                ErrorMessage_TermDetails = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19340), EmbeddedStringReader.ReadString(558572), EmbeddedStringReader.ReadString(561071));
            }
        }
        #endregion
    }
}
