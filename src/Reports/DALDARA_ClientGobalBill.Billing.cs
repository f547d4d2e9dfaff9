/*
 * Builds two SQL statements from numbered text fragments plus the record count, the optional
 * entity id and the period bounds held in fields, runs each through ExecuteQuery and stores the
 * result tables on the instance. LoadBillingSummary fills customerTable and LoadBillingDetails
 * fills BillTable; neither returns a value, so callers read those fields afterwards. recordCount,
 * periodStart and periodEnd must be set before either call because both read them while composing
 * the text. A failure, whether reported through the error string or thrown, leaves a message in
 * reportTitle for the summary or in LoadErrorMessage for the details, and TableName is then not
 * set.
 */
namespace sydaRio.Class.Reports
{
    using System;
    using sydaRio.Class.Utility;
    using Support;

    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        // Methods
        private void LoadBillingSummary(string sEntityId)
        {
            // ExecuteQuery reports problems through this by ref; it starts empty so it is non-null
            // when passed.
            string objMsErr = string.Empty;
            try
            {
                string msSQL = "";
                // Each Append result replaces msSQL, so fragments land in call order and
                // reordering these lines reorders the statement text.
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(183313));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(183445));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(183973));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(33889));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184094));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(145080));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(34046));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(145153));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184191));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184250));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184363));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184452));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184664));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184733));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184816));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184917));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(185022));
                // Plain concatenation here: the record count's text follows fragment 185131
                // directly, with no separator added by this code.
                msSQL = msSQL + EmbeddedStringReader.Get(185131) + this.recordCount.ToString();
                // The entity fragment is added only for a non-null, non-empty id; with null or an
                // empty string it is left out entirely.
                if (!string.IsNullOrEmpty(sEntityId))
                {
                    msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(143995), sEntityId));
                }
                // Start and end are each formatted into two fragments, in start, end, start, end
                // order; string.Format with no provider renders them under the current culture.
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185184), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185285), this.periodEnd));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185386), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185495), this.periodEnd));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(160085));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(185604));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(185679));
                // The returned table is stored before the error check, so customerTable holds
                // whatever ExecuteQuery gave back even when the check then fails.
                this.customerTable = ExecuteQuery(msSQL, ref objMsErr);
                // Success means the slice of objMsErr at the looked-up start and length equals
                // fragment 1692; the bool argument makes the comparison case-insensitive when its
                // lookup is nonzero. Any mismatch takes the error path, and if objMsErr is too
                // short for that slice, Substring throws and the catch block records the error
                // instead.
                if (string.Compare(objMsErr.Substring(EmbeddedBlobReader.Lookup(6536), EmbeddedBlobReader.Lookup(6540)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(6544) != 0) != 0)
                {
                    // The message combines objMsErr with SingletonHolder96.Current(), and
                    // returning here skips naming the table.
                    this.reportTitle = string.Format(EmbeddedStringReader.Get(185730), objMsErr, SingletonHolder96.Current());
                    return;
                }
                // Only reached when the check passes.
                this.customerTable.TableName = EmbeddedStringReader.Get(154695);
            }
            catch (Exception exception)
            {
                // Any exception, including one from Substring above, is turned into text by
                // BuildErrorMessage and stored in reportTitle rather than rethrown, so callers see
                // failure only through that field.
                this.reportTitle = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(6548), EmbeddedStringReader.Get(154941), EmbeddedStringReader.Get(185797));
            }
        }

        /// <summary>
        /// Queries into BillTable with the same check-and-record pattern, but its statement is
        /// longer: after the shared head it repeats the record count, period bounds and entity
        /// filter in further sections, and errors go to LoadErrorMessage.
        /// </summary>
        private void LoadBillingDetails(string sEntityId)
        {
            string objMsErr = string.Empty;
            try
            {
                string msSQL = "";
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(185858));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(183445));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186000));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(33889));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184094));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(145080));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(34046));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(145153));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186198));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186382));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186586));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184452));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184664));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184733));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184816));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(184917));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(185022));
                // The head up to here matches the summary query except for fragments 185858,
                // 186000, 186198, 186382 and 186586; below, the period fragments come before the
                // entity filter rather than after it.
                msSQL = msSQL + EmbeddedStringReader.Get(185131) + this.recordCount.ToString();
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185184), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185285), this.periodEnd));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185386), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185495), this.periodEnd));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186661));
                if (!string.IsNullOrEmpty(sEntityId))
                {
                    msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(143995), sEntityId));
                }
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(141253));
                // Only periodStart goes into fragment 186730; periodEnd is not used in this
                // section.
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(186730), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(186988));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(187516));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(187668));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(187844));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(187935));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188016));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188238));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188287));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(109575));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188445));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188546));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188651));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(188756));
                // recordCount is appended three times from here on, each by direct concatenation
                // after a different fragment (188855, 185131, 189244), so a change to how the
                // count is used must touch every spot.
                msSQL = msSQL + EmbeddedStringReader.Get(188855) + this.recordCount.ToString();
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(188946), this.periodStart));
                msSQL = msSQL + EmbeddedStringReader.Get(185131) + this.recordCount.ToString();
                // The entity id is inserted up to three times; each insertion sits under the same
                // null-or-empty test, so either all appear or none do.
                if (!string.IsNullOrEmpty(sEntityId))
                {
                    msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(143995), sEntityId));
                }
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189045));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189100));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189153));
                msSQL = msSQL + EmbeddedStringReader.Get(189244) + this.recordCount.ToString();
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189317));
                if (!string.IsNullOrEmpty(sEntityId))
                {
                    // This insertion uses fragment 189426 rather than 143995.
                    msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(189426), sEntityId));
                }
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189483));
                // The last section closes its period range with fragment 189580 for periodEnd
                // instead of 185285 used earlier.
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(185184), this.periodStart));
                msSQL = SharedInstanceHolder90.Append(msSQL, string.Format(EmbeddedStringReader.Get(189580), this.periodEnd));
                msSQL = SharedInstanceHolder90.Append(msSQL, EmbeddedStringReader.Get(189683));
                // Stored before the check, as in the summary method, so BillTable may hold a
                // result even on the error path.
                this.BillTable = ExecuteQuery(msSQL, ref objMsErr);
                // Same test as the summary, using its own lookup ids for the start, length and
                // case flag.
                if (string.Compare(objMsErr.Substring(EmbeddedBlobReader.Lookup(6552), EmbeddedBlobReader.Lookup(6556)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(6560) != 0) != 0)
                {
                    this.LoadErrorMessage = string.Format(EmbeddedStringReader.Get(189907), objMsErr, SingletonHolder96.Current());
                    return;
                }
                this.BillTable.TableName = EmbeddedStringReader.Get(154750);
            }
            catch (Exception exception)
            {
                // Exceptions are recorded in LoadErrorMessage; reportTitle is not touched by this
                // method.
                this.LoadErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(6564), EmbeddedStringReader.Get(154941), EmbeddedStringReader.Get(189966));
            }
        }
    }
}
