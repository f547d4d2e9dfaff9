/*
 * Builds a two-sided balance sheet table for one firm, putting the given period next to a previous
 * period derived from it. The public method stores the connection settings, firm, period and
 * financial year in fields, and works out the previous year and dates. It then checks firm access
 * and starts four tasks: two fetch schedule rows (current and previous) and two fetch a single
 * result row (current and previous). Each task writes only its own table field and its own error
 * string. After all four finish, the method checks the joined error text, then merges the four
 * tables into one output table.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Every query runs through ExecuteQuery on the inherited connection, which gets its
    /// credentials in BalanceSheet before any task starts. The fields below carry one call's inputs
    /// and results between BalanceSheet and the four fetch methods.
    /// </summary>
    public sealed class DALDARA_BalanceSheet : DALDARA_Connection
    {
        //Member Variable Declaration
        private int _FirmNumber = 0;

        /// <summary>
        /// The current period bounds passed in by the caller. The current schedule and result
        /// queries read them.
        /// </summary>
        private DateTime _FromBSDate = default(DateTime);
        private DateTime _ToBSDate = default(DateTime);
        /// <summary>
        /// Derived in BalanceSheet by shifting the current bounds with embedded day offsets. The
        /// previous-period queries read them.
        /// </summary>
        private DateTime _PrevFromBSDate = default(DateTime);
        private DateTime _PrevToBSDate = default(DateTime);
        /// <summary>
        /// The previous year text is built from the current one in BalanceSheet and then escaped
        /// like the current year when it goes into a query.
        /// </summary>
        private string _FinancialYear = string.Empty;
        private string _PrevFinancialYear = string.Empty;

        /// <summary>
        /// Each of these four tables is replaced by one fetch method's query result. The merge
        /// reads them only after Task.WaitAll, so no two threads ever touch the same table at once.
        /// </summary>
        private DataTable dtCurrentSchedule = new DataTable();
        private DataTable dtPreviousSchedule = new DataTable();
        private DataTable dtCurrentResult = new DataTable();
        private DataTable dtPreviousResult = new DataTable();

        /// <summary>
        /// Each fetch method writes only its own string, so the four tasks never write to a shared
        /// variable. BalanceSheet joins them in a fixed order after the wait.
        /// </summary>
        private string strErrorMessage = string.Empty;
        private string strPrevErrorMessage = string.Empty;
        private string strResultErrorMessage = string.Empty;
        private string strPrevResultErrorMessage = string.Empty;

        //INPUT UserName, Password, DataString, Firm Number, Balance Sheet From and To Date
        //OUTPUT BalanceSheet ErrorMessage
        //Return Table BalanceSheet
        public DataTable BalanceSheet(string UserName, string Password, string DataString, int FirmNumber, DateTime FromBSDate, DateTime ToBSDate, string FinancialYear, string FiredFrom, ref string BalanceSheet_ErrorMessage)
        {
            // The output table. On an error path it is returned with whatever columns and rows it
            // has at that point, which is empty if the failure happens before the columns are
            // added.
            DataTable dtBS = new DataTable();
            DataRow[] foundRows;
            bool blnFound;

            try
            {
                // The connection settings must be set before the tasks start, because all four
                // fetch methods query through the same inherited connection.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                _FirmNumber = FirmNumber;
                _FromBSDate = FromBSDate;
                _ToBSDate = ToBSDate;
                _FinancialYear = FinancialYear;

                //PREVIOUS FINANCIAL YEAR AND PERIOD
                int intPrevYear = Convert.ToInt32(FinancialYear.Split(new char[] { (char)EmbeddedBlobReader.ReadInt(4356) })[EmbeddedBlobReader.ReadInt(4360)]) - EmbeddedBlobReader.ReadInt(4364);
                _PrevFinancialYear = intPrevYear.ToString();
                // The previous year label is the shifted number, then an embedded separator, then
                // another part of the current year string. The label is used both as a query
                // filter and as a suffix on the previous-amount column names.
                _PrevFinancialYear = _PrevFinancialYear + EmbeddedStringReader.ReadString(70504) + FinancialYear.Split(new char[] { (char)EmbeddedBlobReader.ReadInt(4376) })[EmbeddedBlobReader.ReadInt(4380)];
                // Both previous bounds are the current bounds moved by embedded day counts.
                // AddDays throws if the result falls outside the DateTime range, and the catch
                // block handles it.
                _PrevFromBSDate = FromBSDate.AddDays(EmbeddedBlobReader.ReadDouble(4384));
                _PrevToBSDate = ToBSDate.AddDays(EmbeddedBlobReader.ReadDouble(4392));

                // Access is checked only after every field is set and before any query runs. On
                // refusal, an empty table goes back and the ref message is left as Authorize set
                // it.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref BalanceSheet_ErrorMessage))
                {
                    return new DataTable();
                }

                // The four fetches do not depend on each other, so they run at the same time. Each
                // one reads the shared input fields but writes only its own table and its own
                // error field.
                Task[] ltTask = new Task[4];
                ltTask[0] = Task.Factory.StartNew(_1GetCurrentSchedule);
                ltTask[1] = Task.Factory.StartNew(_2GetPreviousSchedule);
                ltTask[2] = Task.Factory.StartNew(_3GetCurrentResult);
                ltTask[3] = Task.Factory.StartNew(_4GetPreviousResult);

                // The merge below reads all four tables, so it must wait until every task has
                // finished. The fetch methods catch their own exceptions, so the wait does not
                // normally throw.
                Task.WaitAll(ltTask);

                // The four error strings are joined in a fixed order: current schedule, previous
                // schedule, current result, previous result. The result is empty only if every
                // fetch left its string empty.
                BalanceSheet_ErrorMessage = strErrorMessage;
                BalanceSheet_ErrorMessage = BalanceSheet_ErrorMessage + strPrevErrorMessage;
                BalanceSheet_ErrorMessage = BalanceSheet_ErrorMessage + strResultErrorMessage;
                BalanceSheet_ErrorMessage = BalanceSheet_ErrorMessage + strPrevResultErrorMessage;

                // If any fetch failed, nothing is merged. The joined text gets an embedded prefix,
                // and the still-empty table is returned.
                if (!string.IsNullOrEmpty(BalanceSheet_ErrorMessage))
                {
                    BalanceSheet_ErrorMessage = EmbeddedStringReader.ReadString(9923) + BalanceSheet_ErrorMessage;
                    return dtBS;
                }

                // These names are used for the output columns and also to read columns from the
                // fetched tables. The fetched tables must therefore carry columns with these exact
                // names.
                string colLeftHead = EmbeddedStringReader.ReadString(70516);
                string colLeftGroup = EmbeddedStringReader.ReadString(70547);
                string colLeftAmount = EmbeddedStringReader.ReadString(70578);
                string colRightHead = EmbeddedStringReader.ReadString(70616);
                string colRightGroup = EmbeddedStringReader.ReadString(70637);
                string colRightAmount = EmbeddedStringReader.ReadString(70658);
                string colResultAmount = EmbeddedStringReader.ReadString(70761);
                string colResultHead = EmbeddedStringReader.ReadString(70772);
                string colResultGroup = EmbeddedStringReader.ReadString(70785);

                //GENERATING COLUMNS IN ACCOUNT SCHEDULE TABLE
                DataColumn cs_PrevLeftAmount = dtBS.Columns.Add(EmbeddedStringReader.ReadString(70507) + _PrevFinancialYear);
                DataColumn cs_LeftHead = dtBS.Columns.Add(colLeftHead);
                DataColumn cs_LeftGroup = dtBS.Columns.Add(colLeftGroup);
                DataColumn cs_LeftAmount = dtBS.Columns.Add(colLeftAmount);

                DataColumn cs_PrevRightAmount = dtBS.Columns.Add(EmbeddedStringReader.ReadString(70607) + _PrevFinancialYear);
                DataColumn cs_RightHead = dtBS.Columns.Add(colRightHead);
                DataColumn cs_RightGroup = dtBS.Columns.Add(colRightGroup);
                DataColumn cs_RightAmount = dtBS.Columns.Add(colRightAmount);

                // The key is the pair of left head and right head. Adding a row whose pair already
                // exists throws a constraint exception, which ends up in the catch block.
                dtBS.PrimaryKey = new DataColumn[] { dtBS.Columns[colLeftHead], dtBS.Columns[colRightHead] };

                blnFound = false;

                //CURRENT YEAR SCHEDULE
                if (dtCurrentSchedule.Rows.Count > 0)
                {
                    // The first fetched row decides how the two sides are paired. If it has a left
                    // head, left-side rows become new output rows and right-only rows are packed
                    // into free right slots. If it has only a right head, the roles are swapped.
                    // If it has neither, no current schedule row is copied at all.
                    if (!string.IsNullOrEmpty(dtCurrentSchedule.Rows[0].Field<string>(colLeftHead)))
                    {
                        foreach (DataRow srcRow in dtCurrentSchedule.Rows)
                        {
                            // A row with no left head carries only a right-side entry. It is
                            // placed next to an existing left entry where one is free, so the two
                            // columns fill side by side instead of taking one row each.
                            if (string.IsNullOrEmpty(srcRow.Field<string>(colLeftHead)))
                            {
                                blnFound = false;
                                // The scan takes the first output row whose right head is empty,
                                // in insertion order. Example: rows (A, empty), (B, empty),
                                // (empty, X) give A|X and B|empty. The third row fills the right
                                // slot of the first row.
                                foreach (DataRow dstRow in dtBS.Rows)
                                {
                                    if (string.IsNullOrEmpty(dstRow.Field<string>(colRightHead)))
                                    {
                                        dstRow[colRightHead] = srcRow.Field<string>(colRightHead);
                                        dstRow[colRightGroup] = srcRow.Field<string>(colRightGroup);
                                        dstRow[colRightAmount] = srcRow.Field<decimal>(colRightAmount);
                                        blnFound = true;
                                        break;
                                    }
                                }
                                // No free right slot was found, so the right-only entry gets its
                                // own row. Its left head stays empty, and the previous-amount
                                // columns get embedded values.
                                if (!blnFound)
                                {
                                    // Only the left amount goes through ToAmount. The right amount
                                    // is stored as the raw decimal.
                                    dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4460), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), EmbeddedBlobReader.ReadInt(4480), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), srcRow.Field<decimal>(colRightAmount));
                                }
                            }
                            else
                            {
                                // A row with a left head is always added as a new output row,
                                // carrying whatever right-side values it has.
                                dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4504), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), EmbeddedBlobReader.ReadInt(4524), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), srcRow.Field<decimal>(colRightAmount));
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(dtCurrentSchedule.Rows[0].Field<string>(colRightHead)))
                    {
                        foreach (DataRow srcRow in dtCurrentSchedule.Rows)
                        {
                            // This is the mirror of the branch above for schedules that start with
                            // a right-side entry. Here left-only rows are the ones packed into
                            // free slots.
                            if (string.IsNullOrEmpty(srcRow.Field<string>(colRightHead)))
                            {
                                blnFound = false;
                                foreach (DataRow dstRow in dtBS.Rows)
                                {
                                    // Takes the first output row with an empty left head and
                                    // writes the left entry into it. The left amount is converted
                                    // with ToAmount before it is stored.
                                    if (string.IsNullOrEmpty(dstRow.Field<string>(colLeftHead)))
                                    {
                                        dstRow[colLeftHead] = srcRow.Field<string>(colLeftHead);
                                        dstRow[colLeftGroup] = srcRow.Field<string>(colLeftGroup);
                                        dstRow[colLeftAmount] = SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount));
                                        blnFound = true;
                                        break;
                                    }
                                }
                                // Every existing row already has a left entry, so a new row is
                                // appended with this row's values on both sides.
                                if (!blnFound)
                                {
                                    dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4560), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), EmbeddedBlobReader.ReadInt(4580), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), srcRow.Field<decimal>(colRightAmount));
                                }
                            }
                            else
                            {
                                // A row with a right head always becomes a new output row here,
                                // just as left-headed rows do in the branch above.
                                dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4604), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), EmbeddedBlobReader.ReadInt(4624), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), srcRow.Field<decimal>(colRightAmount));
                            }
                        }
                    }
                }

                //PREVIOUS YEAR SCHEDULE
                foreach (DataRow srcRow in dtPreviousSchedule.Rows)
                {
                    // Previous-year amounts are matched to existing output rows by head name
                    // rather than by position, so a head found in both periods shows its two
                    // amounts on one row.
                    if (!string.IsNullOrEmpty(srcRow.Field<string>(colLeftHead)))
                    {
                        // The filter comes from an embedded format plus the head. The head is
                        // escaped because DataTable.Select takes single-quoted literals, and a
                        // quote inside the name would break the expression. Only the first
                        // matching row is updated.
                        foundRows = dtBS.Select(string.Format(EmbeddedStringReader.ReadString(70677), EscapeSqlLiteral(srcRow.Field<string>(colLeftHead))));
                        if (foundRows.Length != 0)
                        {
                            // The column that gets the amount is chosen by an embedded index into
                            // the fixed column order.
                            foundRows[0][EmbeddedBlobReader.ReadInt(4644)] = SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount));
                        }
                        else
                        {
                            // A head that exists only in the previous period gets a new row. Its
                            // previous amounts go in the first and fifth columns, and the
                            // current-amount columns get embedded values. The row also carries the
                            // previous right-side entry from the same fetched row.
                            dtBS.Rows.Add(SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), EmbeddedBlobReader.ReadInt(4668), srcRow.Field<decimal>(colRightAmount), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), EmbeddedBlobReader.ReadInt(4688));
                        }
                    }
                    // Checked separately from the left side, so one fetched row can update a left
                    // match and a right match. It may also hit the row just added by the left
                    // branch.
                    if (!string.IsNullOrEmpty(srcRow.Field<string>(colRightHead)))
                    {
                        // Same lookup as the left side, but with a different embedded format and
                        // the escaped right head.
                        foundRows = dtBS.Select(string.Format(EmbeddedStringReader.ReadString(70724), EscapeSqlLiteral(srcRow.Field<string>(colRightHead))));
                        if (foundRows.Length != 0)
                        {
                            foundRows[0][EmbeddedBlobReader.ReadInt(4696)] = srcRow.Field<decimal>(colRightAmount);
                        }
                        else
                        {
                            // Same row shape as the left-side add above. Both previous amounts sit
                            // in their previous columns and both heads keep their groups.
                            dtBS.Rows.Add(SingletonHolder1202.ToAmount(srcRow.Field<decimal>(colLeftAmount)), srcRow.Field<string>(colLeftHead), srcRow.Field<string>(colLeftGroup), EmbeddedBlobReader.ReadInt(4720), srcRow.Field<decimal>(colRightAmount), srcRow.Field<string>(colRightHead), srcRow.Field<string>(colRightGroup), EmbeddedBlobReader.ReadInt(4740));
                        }
                    }
                }

                //CURRENT YEAR RESULT
                if (dtCurrentResult.Rows.Count > 0)
                {
                    // Only the first row of the result table is used. Any further rows are
                    // ignored.
                    DataRow drResult = dtCurrentResult.Rows[0];
                    // The check of the result amount against zero picks the side. When it passes,
                    // the result goes on the left; otherwise it goes on the right. The other side
                    // of that row gets empty heads.
                    if (StaticHolder138.Check(drResult.Field<decimal>(colResultAmount), decimal.Zero))
                    {
                        // The right head is an empty string, so this row's key is (result head,
                        // empty). If an existing row already has that pair, the add throws and the
                        // catch handles it.
                        dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4760), drResult.Field<string>(colResultHead), drResult.Field<string>(colResultGroup), SingletonHolder1202.ToAmount(drResult.Field<decimal>(colResultAmount)), EmbeddedBlobReader.ReadInt(4792), string.Empty, string.Empty, EmbeddedBlobReader.ReadInt(4808));
                    }
                    else
                    {
                        // The left head and group are empty strings. The result amount is
                        // converted with ToAmount and stored in the last column.
                        dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4820), string.Empty, string.Empty, EmbeddedBlobReader.ReadInt(4836), EmbeddedBlobReader.ReadInt(4844), drResult.Field<string>(colResultHead), drResult.Field<string>(colResultGroup), SingletonHolder1202.ToAmount(drResult.Field<decimal>(colResultAmount)));
                    }
                }

                //PREVIOUS YEAR RESULT
                if (dtPreviousResult.Rows.Count > 0)
                {
                    // As with the current result, only the first row of the previous result table
                    // is read.
                    DataRow drPrevResult = dtPreviousResult.Rows[0];
                    // The same zero check decides which side the previous result belongs to. The
                    // lookup then searches only that side's head for the current row to attach to.
                    if (StaticHolder138.Check(drPrevResult.Field<decimal>(colResultAmount), decimal.Zero))
                    {
                        // Looks up the row by the previous result head, using an embedded filter
                        // format.
                        foundRows = dtBS.Select(string.Format(EmbeddedStringReader.ReadString(70798), drPrevResult.Field<string>(colResultHead)));
                        if (foundRows.Length != 0)
                        {
                            // A match means the current result already has a row with this head.
                            // The previous amount is written into it at an embedded column index.
                            foundRows[0][EmbeddedBlobReader.ReadInt(4888)] = SingletonHolder1202.ToAmount(drPrevResult.Field<decimal>(colResultAmount));
                        }
                        else
                        {
                            // No current row has this head, so a new left-side row is added. The
                            // previous amount goes in the first column and the right side is left
                            // empty.
                            dtBS.Rows.Add(SingletonHolder1202.ToAmount(drPrevResult.Field<decimal>(colResultAmount)), drPrevResult.Field<string>(colResultHead), drPrevResult.Field<string>(colResultGroup), EmbeddedBlobReader.ReadInt(4928), EmbeddedBlobReader.ReadInt(4936), string.Empty, string.Empty, EmbeddedBlobReader.ReadInt(4952));
                        }
                    }
                    else
                    {
                        // The right-side counterpart uses its own embedded filter format for the
                        // lookup.
                        foundRows = dtBS.Select(string.Format(EmbeddedStringReader.ReadString(70847), drPrevResult.Field<string>(colResultHead)));
                        if (foundRows.Length != 0)
                        {
                            foundRows[0][EmbeddedBlobReader.ReadInt(4964)] = SingletonHolder1202.ToAmount(drPrevResult.Field<decimal>(colResultAmount));
                        }
                        else
                        {
                            // The new row has empty left heads. The previous result amount goes in
                            // the fifth column and the result head and group go on the right.
                            dtBS.Rows.Add(EmbeddedBlobReader.ReadInt(4980), string.Empty, string.Empty, EmbeddedBlobReader.ReadInt(4996), SingletonHolder1202.ToAmount(drPrevResult.Field<decimal>(colResultAmount)), drPrevResult.Field<string>(colResultHead), drPrevResult.Field<string>(colResultGroup), EmbeddedBlobReader.ReadInt(5028));
                        }
                    }
                }

                // The table is named with the same embedded string that the catch block passes to
                // BuildErrorMessage.
                dtBS.TableName = EmbeddedStringReader.ReadString(70886);
                // On success the ref message is set to an embedded marker. The fetch methods
                // compare the start of ExecuteQuery's message against this same string to decide
                // success.
                BalanceSheet_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return dtBS;
            }
            catch (Exception s)
            {
                // Any exception in setup, column building or merging lands here, including key
                // violations and failed year parsing. The message is built from the exception plus
                // embedded context values, and the table is returned as it stands.
                BalanceSheet_ErrorMessage = BuildErrorMessage(s, EmbeddedBlobReader.ReadInt(5032), EmbeddedStringReader.ReadString(70911), EmbeddedStringReader.ReadString(70886));
                return dtBS;
            }
        }

        /// <summary>
        /// Fetches the current period's schedule rows into dtCurrentSchedule. On failure it records
        /// text in strErrorMessage and leaves the table's name unset.
        /// </summary>
        private void _1GetCurrentSchedule()
        {
            string strQuery = string.Empty;
            string strQueryError = string.Empty;
            try
            {
                // The query is built from embedded fragments in a fixed order.
                // _2GetPreviousSchedule uses the same fragments and differs only in the year and
                // dates it inserts. The two must be changed together, or the periods will no
                // longer line up when rows are matched by head.
                strQuery = strQuery + EmbeddedStringReader.ReadString(58959);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71177);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71226);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71261);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71326);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71407);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71472);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71579);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71610);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71177);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71226);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71807);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71326);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71862);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71472);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71579);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71917);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71968);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35171);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72130);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72211);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72294);
                // The firm number goes in as plain digits, so no escaping is needed.
                strQuery = strQuery + EmbeddedStringReader.ReadString(35400) + _FirmNumber.ToString();
                // An extra clause is added only when the inherited CombinedText is not empty. Its
                // text goes through an embedded replacement before it is inserted into the
                // embedded format.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                }
                // The financial year is escaped so that quotes in it cannot end the SQL string
                // literal.
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(44074), EscapeSqlLiteral(_FinancialYear));
                // The dates are formatted by the placeholders in the embedded formats. Whatever
                // the database compares must therefore match what those formats produce.
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72482), _FromBSDate);
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(68106), _ToBSDate);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72565);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72695);

                // ExecuteQuery reports its outcome through the ref string instead of throwing, so
                // that string is checked before the result is trusted.
                dtCurrentSchedule = ExecuteQuery(strQuery, ref strQueryError);
                // A fixed-length prefix of the query message is compared with the success marker,
                // and an embedded flag sets whether case is ignored. If the message is shorter
                // than that prefix, Substring throws and the catch block records the error.
                if (string.Compare(strQueryError.Substring(EmbeddedBlobReader.ReadInt(5036), EmbeddedBlobReader.ReadInt(5040)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5044) != 0) != 0)
                {
                    // The error text combines ExecuteQuery's message with the value from
                    // SingletonHolder96.Current(), using an embedded format.
                    strErrorMessage = string.Format(EmbeddedStringReader.ReadString(72740), strQueryError, SingletonHolder96.Current());
                    return;
                }
                // The table is named only after a successful query.
                dtCurrentSchedule.TableName = EmbeddedStringReader.ReadString(72799);
            }
            catch (Exception ex)
            {
                // An exception writes to this task's own error field, never to the others. This
                // keeps the four concurrent tasks from clashing on one string.
                strErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5048), EmbeddedStringReader.ReadString(70911), EmbeddedStringReader.ReadString(72799));
            }
        }

        /// <summary>
        /// Same query and checks as _1GetCurrentSchedule, but for the previous year and dates.
        /// Results go to dtPreviousSchedule and errors to strPrevErrorMessage.
        /// </summary>
        private void _2GetPreviousSchedule()
        {
            string strQuery = string.Empty;
            string strQueryError = string.Empty;
            try
            {
                strQuery = strQuery + EmbeddedStringReader.ReadString(58959);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71177);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71226);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71261);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71326);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71407);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71043);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71472);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71579);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71610);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71177);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71226);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71807);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71326);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71862);
                strQuery = strQuery + EmbeddedStringReader.ReadString(33889);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71673);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71472);
                strQuery = strQuery + EmbeddedStringReader.ReadString(34046);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71579);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71917);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71968);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35171);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72130);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72211);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72294);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35400) + _FirmNumber.ToString();
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                }
                // The previous year label is derived from the caller's input, so it is escaped the
                // same way as the current year.
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(44074), EscapeSqlLiteral(_PrevFinancialYear));
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72482), _PrevFromBSDate);
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(68106), _PrevToBSDate);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72565);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72695);

                dtPreviousSchedule = ExecuteQuery(strQuery, ref strQueryError);
                if (string.Compare(strQueryError.Substring(EmbeddedBlobReader.ReadInt(5052), EmbeddedBlobReader.ReadInt(5056)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5060) != 0) != 0)
                {
                    strPrevErrorMessage = string.Format(EmbeddedStringReader.ReadString(72846), strQueryError, SingletonHolder96.Current());
                    return;
                }
                dtPreviousSchedule.TableName = EmbeddedStringReader.ReadString(72907);
            }
            catch (Exception ex)
            {
                strPrevErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5064), EmbeddedStringReader.ReadString(70911), EmbeddedStringReader.ReadString(72907));
            }
        }

        /// <summary>
        /// Fetches the current period's result into dtCurrentResult. BalanceSheet reads only its
        /// first row. Errors go to strResultErrorMessage.
        /// </summary>
        private void _3GetCurrentResult()
        {
            string strQuery = string.Empty;
            string strQueryError = string.Empty;
            try
            {
                // Shares the firm, filter, year and date fragments with the schedule queries, but
                // has its own leading and middle fragments.
                strQuery = strQuery + EmbeddedStringReader.ReadString(72956);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71968);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35171);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72130);
                strQuery = strQuery + EmbeddedStringReader.ReadString(73180);
                strQuery = strQuery + EmbeddedStringReader.ReadString(73267);
                // The same firm filter as the schedule queries, so all four fetches cover the same
                // firm.
                strQuery = strQuery + EmbeddedStringReader.ReadString(35400) + _FirmNumber.ToString();
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                }
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(44074), EscapeSqlLiteral(_FinancialYear));
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72482), _FromBSDate);
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(68106), _ToBSDate);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72695);

                // The same ref-message success check is used as for the schedules. The table is
                // named only when that check passes.
                dtCurrentResult = ExecuteQuery(strQuery, ref strQueryError);
                if (string.Compare(strQueryError.Substring(EmbeddedBlobReader.ReadInt(5068), EmbeddedBlobReader.ReadInt(5072)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5076) != 0) != 0)
                {
                    strResultErrorMessage = string.Format(EmbeddedStringReader.ReadString(73340), strQueryError, SingletonHolder96.Current());
                    return;
                }
                dtCurrentResult.TableName = EmbeddedStringReader.ReadString(73379);
            }
            catch (Exception ex)
            {
                strResultErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5080), EmbeddedStringReader.ReadString(70911), EmbeddedStringReader.ReadString(73379));
            }
        }

        /// <summary>
        /// The previous-period twin of _3GetCurrentResult. It keeps the same fragments but inserts
        /// the previous year and dates, and writes to dtPreviousResult and
        /// strPrevResultErrorMessage.
        /// </summary>
        private void _4GetPreviousResult()
        {
            string strQuery = string.Empty;
            string strQueryError = string.Empty;
            try
            {
                strQuery = strQuery + EmbeddedStringReader.ReadString(72956);
                strQuery = strQuery + EmbeddedStringReader.ReadString(71968);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35171);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72130);
                strQuery = strQuery + EmbeddedStringReader.ReadString(73180);
                strQuery = strQuery + EmbeddedStringReader.ReadString(73267);
                strQuery = strQuery + EmbeddedStringReader.ReadString(35400) + _FirmNumber.ToString();
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
                }
                // The previous year label is escaped here as well. It shares its date fragments
                // with the current result query, so the two must stay in step.
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(44074), EscapeSqlLiteral(_PrevFinancialYear));
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(72482), _PrevFromBSDate);
                strQuery = strQuery + string.Format(EmbeddedStringReader.ReadString(68106), _PrevToBSDate);
                strQuery = strQuery + EmbeddedStringReader.ReadString(72695);

                dtPreviousResult = ExecuteQuery(strQuery, ref strQueryError);
                if (string.Compare(strQueryError.Substring(EmbeddedBlobReader.ReadInt(5084), EmbeddedBlobReader.ReadInt(5088)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5092) != 0) != 0)
                {
                    strPrevResultErrorMessage = string.Format(EmbeddedStringReader.ReadString(73406), strQueryError, SingletonHolder96.Current());
                    return;
                }
                dtPreviousResult.TableName = EmbeddedStringReader.ReadString(73447);
            }
            catch (Exception ex)
            {
                strPrevResultErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5096), EmbeddedStringReader.ReadString(70911), EmbeddedStringReader.ReadString(73447));
            }
        }

        /// <summary>
        /// Doubles every single quote so that the value can sit inside a single-quoted literal,
        /// both in a SQL query and in a DataTable.Select filter. Example: O'Neil becomes O''Neil.
        /// Null is passed through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
