/*
 * Builds a bank reconciliation report for one firm, bank and as-on date by running seven Oracle
 * queries at once and packing their results into a DataSet. BankReconciliation stores the
 * connection settings and filters in fields, checks the call with MethodCheck, then starts Task1
 * to Task7 in parallel and waits for all of them. Each task assembles SQL text from embedded
 * fragments plus the stored filters, runs it through ExecuteQuery, and writes its table and any
 * error text to fields of its own. After the wait, the task errors are joined; on success four
 * query tables plus a computed totals table are returned.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Derives from DALDARA_Connection, which supplies the Ora connection properties, MethodCheck,
    /// ExecuteQuery and BuildErrorMessage used below.
    /// </summary>
    public sealed class DALDARA_BankReconciliation : DALDARA_Connection
    {
        /// <summary>
        /// Filter values copied from the BankReconciliation arguments before any task starts. The
        /// tasks take no parameters and read these fields instead, so they must be set first.
        /// </summary>
        int _FirmNumber;
        DateTime _AsonDate;
        string _BankCode = string.Empty;
        string _FinancialYear = string.Empty;
        /// <summary>
        /// One result table per task. Each task replaces only its own field, so no two tasks write
        /// the same table field, and the results are read only after Task.WaitAll returns.
        /// </summary>
        DataTable DT_BankReconciliation = new DataTable();
        DataTable DT_BSRecordCount = new DataTable();
        DataTable DT_CurrentYearSummary = new DataTable();
        DataTable DT_InterBranch = new DataTable();
        /// <summary>
        /// The cancelled, previous-year summary and terminate tables feed only the totals row and
        /// are not added to the returned DataSet.
        /// </summary>
        DataTable DT_PreviousYearCancelled = new DataTable();
        DataTable DT_PreviousYearSummary = new DataTable();
        DataTable DT_PreviousYearTerminate = new DataTable();
        /// <summary>
        /// One error text per task, written only by that task; an empty string means that task
        /// reported no failure. BankReconciliation treats any non-empty value as a failure of the
        /// whole report.
        /// </summary>
        String BankReconciliation_ErrorSQLCheque = String.Empty;
        String BankReconciliation_ErrorSQLCurrentYearSummary = String.Empty;
        String BankReconciliation_ErrorSQLInterBranch = String.Empty;
        String BankReconciliation_ErrorSQLPreviousYearSummary = String.Empty;
        String BankReconciliation_ErrorSQLPreviousYeartCancelledSummary = String.Empty;
        String BankReconciliation_ErrorSQLPreviousYearTerminateSummary = String.Empty;
        String BankReconciliation_ErrorSQLBounceCheque = String.Empty;

        /// <summary>
        /// BankReconciliation
        /// </summary>
        public DataSet BankReconciliation(string UserName, string Password, string DataString, int FirmNumber, string BankCode,
        DateTime AsonDate, string FinancialYear, string FiredFrom,
        ref string BankReconciliation_ErrorMessage)
        {
            // The totals table is local because it is computed here from the task results rather
            // than queried.
            DataTable DT_BankReconciliationTotal = new DataTable();
            DataSet DS_BankReconciliation = new DataSet();
            decimal DecimalTotalAmount = default;
            try
            {
                // Connection settings go to the inherited Ora properties and the filters to
                // fields, all before any task starts, because the tasks run on other threads and
                // read this state rather than receiving arguments.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                _FirmNumber = FirmNumber;
                _BankCode = BankCode;
                _AsonDate = AsonDate;
                _FinancialYear = FinancialYear;

                // When the check fails, an empty DataSet is returned at once and no query runs;
                // the message is whatever MethodCheck left in the ref argument.
                if (MethodCheck(FiredFrom, FirmNumber, ref BankReconciliation_ErrorMessage) == false)
                {
                    return new DataSet();
                }

                // The seven queries do not depend on each other, so they run at the same time;
                // TaskList[i] runs Task(i+1).
                Task[] TaskList = new Task[7];
                TaskList[0] = Task.Factory.StartNew(() => Task1());
                TaskList[1] = Task.Factory.StartNew(() => Task2());
                TaskList[2] = Task.Factory.StartNew(() => Task3());
                TaskList[3] = Task.Factory.StartNew(() => Task4());
                TaskList[4] = Task.Factory.StartNew(() => Task5());
                TaskList[5] = Task.Factory.StartNew(() => Task6());
                TaskList[6] = Task.Factory.StartNew(() => Task7());

                // Blocks until every task has finished. Each task body sits inside its own
                // try/catch, so failures normally arrive as text in the error fields rather than
                // as an exception from WaitAll.
                Task.WaitAll(TaskList);


                // Joins the seven error fields in task order, Task1 first. Empty fields add
                // nothing, so if only Task4 failed, the joined message equals Task4's error text
                // alone.
                BankReconciliation_ErrorMessage = BankReconciliation_ErrorSQLCheque;
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLBounceCheque);
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLCurrentYearSummary);
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLInterBranch);
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLPreviousYeartCancelledSummary);
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLPreviousYearSummary);
                BankReconciliation_ErrorMessage = String.Concat(BankReconciliation_ErrorMessage, BankReconciliation_ErrorSQLPreviousYearTerminateSummary);


                // Any task error fails the whole report: a fixed prefix is put before the joined
                // text and the DataSet goes back with no tables, since none have been added yet.
                if (String.IsNullOrEmpty(BankReconciliation_ErrorMessage) == false)
                {
                    BankReconciliation_ErrorMessage = String.Concat(EmbeddedStringReader.ReadString(9923), BankReconciliation_ErrorMessage);
                    return DS_BankReconciliation;
                }


                // Each task already sets these same names on success; they are set again here, and
                // the totals table gets its first name.
                DT_BankReconciliation.TableName = EmbeddedStringReader.ReadString(73476);
                DT_BSRecordCount.TableName = EmbeddedStringReader.ReadString(73513);
                DT_CurrentYearSummary.TableName = EmbeddedStringReader.ReadString(73548);
                DT_InterBranch.TableName = EmbeddedStringReader.ReadString(73585);
                DT_BankReconciliationTotal.TableName = EmbeddedStringReader.ReadString(73622);

                // Two decimal columns: the first holds the cancelled amount alone, the second the
                // closing amount computed below.
                DataColumn DCTotalAmount = DT_BankReconciliationTotal.Columns.Add(EmbeddedStringReader.ReadString(73637), typeof(decimal));
                DataColumn DCTotalClosingAmount = DT_BankReconciliationTotal.Columns.Add(EmbeddedStringReader.ReadString(67282), typeof(decimal));
                DecimalTotalAmount = 0;
                // An empty cancelled result counts as zero; otherwise only the first row's value
                // is used.
                if (DT_PreviousYearCancelled.Rows.Count > 0)
                {
                    DecimalTotalAmount = Convert.ToDecimal(DT_PreviousYearCancelled.Rows[0][EmbeddedStringReader.ReadString(73668)]);
                }

                DataRowCollection Row = DT_BankReconciliationTotal.Rows;
                // The row is added with the cancelled amount and a zero placeholder; the int 0 is
                // stored in the decimal column and replaced two steps later.
                object[] Record = { DecimalTotalAmount, 0 };
                DataRow DR = Row.Add(Record);
                // The closing amount adds the first-row values of the previous-year summary and
                // terminate results to the cancelled amount. Example: cancelled 100, summary 250,
                // terminate 50 give a first column of 100 and a closing amount of 400. If either
                // table has no rows, Rows[0] throws and the catch below builds the message.
                DecimalTotalAmount = DecimalTotalAmount + (Convert.ToDecimal(DT_PreviousYearSummary.Rows[0][EmbeddedStringReader.ReadString(73685)]) + Convert.ToDecimal(DT_PreviousYearTerminate.Rows[0][EmbeddedStringReader.ReadString(73702)]));

                DT_BankReconciliationTotal.Rows[0][EmbeddedStringReader.ReadString(67282)] = DecimalTotalAmount;


                // The order of Add fixes the table indexes callers see: reconciliation 0, record
                // count 1, current-year summary 2, inter-branch 3, totals 4.
                DS_BankReconciliation.Tables.Add(DT_BankReconciliation);
                DS_BankReconciliation.Tables.Add(DT_BSRecordCount);
                DS_BankReconciliation.Tables.Add(DT_CurrentYearSummary);
                DS_BankReconciliation.Tables.Add(DT_InterBranch);
                DS_BankReconciliation.Tables.Add(DT_BankReconciliationTotal);
                // The totals table is renamed after being added to the set; the new name is the
                // same one passed to BuildErrorMessage in the catch below.
                DT_BankReconciliationTotal.TableName = EmbeddedStringReader.ReadString(73725);

                // On success the message is set to the same embedded text that each task compares
                // its ExecuteQuery message against.
                BankReconciliation_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return DS_BankReconciliation;
            }
            catch (Exception Ex)
            {
                // Any exception in this method, including from the totals step, becomes the
                // message, and the DataSet is returned with whatever tables were already added.
                BankReconciliation_ErrorMessage = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5168), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(73725));
                return DS_BankReconciliation;
            }
        }
        /// <summary>
        /// Doubles every single quote, so a value placed inside a quoted SQL literal stays one
        /// literal; for example ab'c becomes ab''c. A null value is returned unchanged.
        /// </summary>
        static string QuoteSafe(string Value)
        {
            return Value == null ? Value : Value.Replace("'", "''");
        }
        /// <summary>
        /// Runs the reconciliation query into DT_BankReconciliation. The SQL text is built by
        /// appending embedded fragments in order, with firm number, as-on date, financial year and
        /// bank code inserted into some of them; fragment order is the SQL order, so these lines
        /// cannot be reordered.
        /// </summary>
        void Task1()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;

            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73906));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73955));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73980));
                // The firm number is appended as the digits from int.ToString, without quotes or
                // escaping.
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74057), _FirmNumber.ToString());
                // The as-on date is inserted through String.Format with the fragment as the format
                // string, so its text form comes from that fragment and the current culture.
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74106), _AsonDate));
                // Text values pass through QuoteSafe before they are inserted into the fragments.
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74215), QuoteSafe(_FinancialYear)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74332), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74399));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73955));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74444));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74057), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74507), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74574));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74722));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74868));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75022));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75154));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75239));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75381), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75430), _AsonDate));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75547));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75628));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75699));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75788));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(69432));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75877), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75940), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76005), _AsonDate));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76096));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76161));

                // ExecuteQuery returns the table and reports its outcome through ErrorMessage.
                DT_BankReconciliation = ExecuteQuery(SQL, ref ErrorMessage);
                // Success is judged by comparing a slice of ErrorMessage, taken at an embedded
                // offset and length, with the same success text BankReconciliation returns; the
                // third argument selects a case-insensitive comparison when its embedded value is
                // non-zero. Any mismatch records this task's error and skips the naming below.
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5172), EmbeddedBlobReader.ReadInt(5176)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5180) != 0) != 0)
                {
                    // The error text is formatted from ExecuteQuery's message and the value of
                    // SingletonHolder96.Current().
                    BankReconciliation_ErrorSQLCheque = string.Format(EmbeddedStringReader.ReadString(76252), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                // Naming happens only after the success check, so a failed query leaves its table
                // unrenamed.
                DT_BankReconciliation.TableName = EmbeddedStringReader.ReadString(73476);
            }
            catch (Exception Ex)
            {
                // An exception is turned into this task's error text instead of escaping the task,
                // so the joined message in BankReconciliation reports it.
                BankReconciliation_ErrorSQLCheque = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5184), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(73476));
            }
        }
        /// <summary>
        /// Runs a query built from the same fragments as Task1 except two; its result goes to
        /// DT_BSRecordCount and its error to the bounce cheque field.
        /// </summary>
        void Task2()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;

            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73906));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73955));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73980));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74057), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74106), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74215), QuoteSafe(_FinancialYear)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74332), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74399));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(73955));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74444));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74057), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(74507), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74574));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74722));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(74868));
                // First of the two fragments that differ from Task1.
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76301));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75154));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75239));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75381), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75430), _AsonDate));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75547));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75628));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75699));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(75788));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(69432));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75877), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(75940), QuoteSafe(_BankCode)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76005), _AsonDate));
                // Second fragment that differs from Task1; everything around it matches Task1
                // fragment for fragment.
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76431));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76161));


                // Same success check and error handling as Task1, with this task's own offsets and
                // error field.
                DT_BSRecordCount = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5188), EmbeddedBlobReader.ReadInt(5192)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5196) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLBounceCheque = string.Format(EmbeddedStringReader.ReadString(76496), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                DT_BSRecordCount.TableName = EmbeddedStringReader.ReadString(73513);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLBounceCheque = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5200), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(73513));
            }
        }
        /// <summary>
        /// Runs the current-year summary query into DT_CurrentYearSummary. It filters on the as-on
        /// date, inserted twice, and the bank code, but not on firm number or financial year.
        /// </summary>
        void Task3()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76543));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76737));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(64388));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76782), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76887), _AsonDate));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76966));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(64443), QuoteSafe(_BankCode)));

                DT_CurrentYearSummary = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5204), EmbeddedBlobReader.ReadInt(5208)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5212) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLCurrentYearSummary = string.Format(EmbeddedStringReader.ReadString(77019), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                DT_CurrentYearSummary.TableName = EmbeddedStringReader.ReadString(73548);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLCurrentYearSummary = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5216), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(73548));
            }
        }
        /// <summary>
        /// Builds a query of the same shape as Task3, differing only in the fragments at the second
        /// line and after the dates, and stores the result in DT_InterBranch.
        /// </summary>
        void Task4()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(76543));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77068));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(64388));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76782), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76887), _AsonDate));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77111));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(64443), QuoteSafe(_BankCode)));


                DT_InterBranch = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5220), EmbeddedBlobReader.ReadInt(5224)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5228) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLInterBranch = string.Format(EmbeddedStringReader.ReadString(77162), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                DT_InterBranch.TableName = EmbeddedStringReader.ReadString(73585);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLInterBranch = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5232), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(73585));
            }
        }
        /// <summary>
        /// Runs the previous-year cancelled query into DT_PreviousYearCancelled; BankReconciliation
        /// uses only its first row, as the cancelled amount in the totals row.
        /// </summary>
        void Task5()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77211));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(66888));
                // Task5, Task6 and Task7 share this firm number fragment, which is not the one
                // Task1 and Task2 use.
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(43976), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(68106), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(44074), QuoteSafe(_FinancialYear)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(66943), QuoteSafe(_BankCode)));

                DT_PreviousYearCancelled = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5236), EmbeddedBlobReader.ReadInt(5240)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5244) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLPreviousYeartCancelledSummary = string.Format(EmbeddedStringReader.ReadString(77349), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                // This name is not one set in BankReconciliation, and this table is not added to
                // the returned DataSet.
                DT_PreviousYearCancelled.TableName = EmbeddedStringReader.ReadString(66424);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLPreviousYeartCancelledSummary = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5248), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(66424));
            }
        }
        /// <summary>
        /// Runs the previous-year summary query into DT_PreviousYearSummary, filtering on firm,
        /// as-on date through two fragments, financial year and bank code. BankReconciliation reads
        /// its first row for the closing amount.
        /// </summary>
        void Task6()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77390));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77433));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77538));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77611));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77662));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77745));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(77790));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(67645));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(43976), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(77845), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(77950), QuoteSafe(_FinancialYear)));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(67848), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(66943), QuoteSafe(_BankCode)));

                DT_PreviousYearSummary = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5252), EmbeddedBlobReader.ReadInt(5256)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5260) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLPreviousYearSummary = string.Format(EmbeddedStringReader.ReadString(78063), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                // Like the cancelled and terminate tables, this one is named here only;
                // BankReconciliation reads it but does not return it.
                DT_PreviousYearSummary.TableName = EmbeddedStringReader.ReadString(78090);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLPreviousYearSummary = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5264), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(78090));
            }
        }
        /// <summary>
        /// Runs the previous-year terminate query into DT_PreviousYearTerminate, reusing date and
        /// bank fragments from Task3 and Task6. It filters on firm, as-on date and bank code but
        /// not financial year, and its first row feeds the closing amount.
        /// </summary>
        void Task7()
        {
            string SQL = string.Empty;
            string ErrorMessage = string.Empty;
            try
            {
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(78105));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(64388));
                SQL = String.Concat(SQL, EmbeddedStringReader.ReadString(43976), _FirmNumber.ToString());
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(77845), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(76887), _AsonDate));
                SQL = String.Concat(SQL, String.Format(EmbeddedStringReader.ReadString(64443), QuoteSafe(_BankCode)));

                DT_PreviousYearTerminate = ExecuteQuery(SQL, ref ErrorMessage);
                if (String.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5268), EmbeddedBlobReader.ReadInt(5272)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5276) != 0) != 0)
                {
                    BankReconciliation_ErrorSQLPreviousYearTerminateSummary = string.Format(EmbeddedStringReader.ReadString(78237), ErrorMessage, SingletonHolder96.Current());
                    return;
                }

                // Named only on success; a failed query leaves the error field set, and
                // BankReconciliation then returns before reading this table.
                DT_PreviousYearTerminate.TableName = EmbeddedStringReader.ReadString(78264);
            }
            catch (Exception Ex)
            {
                BankReconciliation_ErrorSQLPreviousYearTerminateSummary = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(5280), EmbeddedStringReader.ReadString(73762), EmbeddedStringReader.ReadString(78264));
            }
        }
    }

}
