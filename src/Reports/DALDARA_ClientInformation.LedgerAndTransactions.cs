/*
 * Loads two parts of a client report through two parallel steps, one for the ledger and one for
 * transactions. Each method runs a header query that returns a status string and a date window,
 * and checks a slice of that status against a marker string. It then passes the window, client and
 * branch codes and record count to a newly created worker object, and keeps one table from the
 * worker's DataSet. The worker is released in a finally block whenever it is not null. Failures
 * are never rethrown; they end up as text in ledgerErrorMessage or reportNotes, so callers must
 * read those fields after each call.
 */
using System;
using System.Data;
using System.Diagnostics;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        /// <summary>
        /// Fills contactTable on success or ledgerErrorMessage on failure; it returns nothing, so
        /// that field is the only sign that something went wrong.
        /// </summary>
        private void FetchClientLedger()
        {
            string chdrnum = String.Empty;
            string headerString = String.Empty;
            DataTable dt = new DataTable();
            try
            {
                // The entry log goes through InstanceHolder1112.WriteEntry, while the exit and
                // failure logs below go through ErrorLogger.Log.
                if (loggingEnabled)
                {
                    InstanceHolder1112.WriteEntry(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(214745), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(214832), SingletonHolder109.GetValue()));
                }
                headerString = "";
                // The query text is an embedded leading fragment, then the record count appended
                // as text, then a formatted clause that carries clientCode2.
                headerString = SharedInstanceHolder90.Append(headerString, EmbeddedStringReader.ReadString(214895));
                headerString = headerString + EmbeddedStringReader.ReadString(131658) + recordCount.ToString();
                // A null clientCode2 becomes empty, and each single quote is doubled so that an
                // apostrophe stays inside the quoted literal instead of closing it; for example
                // AB'C becomes AB''C.
                headerString = SharedInstanceHolder90.Append(headerString, string.Format(EmbeddedStringReader.ReadString(191280), (clientCode2 ?? string.Empty).Replace("'", "''")));
                // Besides the rows, ExecuteQuery writes a status string into chdrnum through the
                // ref parameter, and that status is checked before any row is read.
                dt = ExecuteQuery(headerString, ref chdrnum);
                // The third Compare argument is the ignore-case flag, and any difference counts as
                // failure. A status shorter than the requested slice makes Substring throw, which
                // lands in the catch block below.
                if (string.Compare(chdrnum.Substring(EmbeddedBlobReader.ReadInt(7156), EmbeddedBlobReader.ReadInt(7160)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(7164) != 0) != 0)
                {
                    // The method stops here, before any worker object has been created.
                    ledgerErrorMessage = string.Format(EmbeddedStringReader.ReadString(96938), chdrnum, SingletonHolder96.Current());
                    return;
                }
                // The start and end of the window come from two rows of the header result, each
                // read by a fixed column name and converted to a DateTime. The table is discarded
                // right after, since only these two values are used.
                DateTime StartDate = SharedInstanceHolder86.ToDate(SingletonHolder033.GetField(RowAccessor.GetRow(SingletonHolder029.GetRows(dt), EmbeddedBlobReader.ReadInt(7168)), EmbeddedStringReader.ReadString(31136)));
                DateTime EndDate = SharedInstanceHolder86.ToDate(SingletonHolder033.GetField(RowAccessor.GetRow(SingletonHolder029.GetRows(dt), EmbeddedBlobReader.ReadInt(7172)), EmbeddedStringReader.ReadString(215016)));
                StaticHolder115.Discard(dt);
                // Because of the try/finally below, the worker is released even when the method
                // returns early with an error message.
                DALDARA_ClientWiseLedger c_ClientWiseLedger_Bal = SingletonHolder105.CreateLedger();
                try
                {
                    InstanceHolder020.InvokeStubVirtual(c_ClientWiseLedger_Bal, InstanceHolder093.InvokeStub(this));
                    // Fetch receives three values taken from this instance, the date window, seven
                    // empty strings, the client code in two adjacent slots, the record count, both
                    // client and branch codes, and several flags read from embedded values.
                    DataSet ds_ClientWiseLedger_Bal = LedgerQueryProxy.Fetch(c_ClientWiseLedger_Bal, InstanceHolder053.Get(this), CredentialProvider.Get(this), InstanceHolder0082.Get(this), StartDate, EndDate, EmbeddedBlobReader.ReadInt(7176) != 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, clientCode, clientCode, recordCount, EmbeddedBlobReader.ReadInt(7180), clientCode2, branchCode, EmbeddedBlobReader.ReadInt(7184) != 0, clientCode, EmbeddedBlobReader.ReadInt(7188) != 0, EmbeddedBlobReader.ReadInt(7192) != 0);
                    // Unlike the header step, this check reads the worker's
                    // ClientWiseLedger_ErrorMessage property. When IsMatch holds for its leading
                    // slice and the marker string, the text from a fixed offset onward becomes the
                    // message.
                    if (SingletonHolder049.IsMatch(c_ClientWiseLedger_Bal.ClientWiseLedger_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(7196), EmbeddedBlobReader.ReadInt(7200)), EmbeddedStringReader.ReadString(1692)))
                    {
                        // Returning here skips the closing log entry, but the finally block still
                        // releases the worker.
                        ledgerErrorMessage = StaticHolder094.Remainder(c_ClientWiseLedger_Bal.ClientWiseLedger_ErrorMessage, EmbeddedBlobReader.ReadInt(7204));
                        return;
                    }
                    // On success, this table, looked up by name in the fetched DataSet and passed
                    // through CopyTable, is the method's only output.
                    contactTable = SingletonHolder130.CopyTable(SharedInstanceHolder139.GetItem(StaticHolder123.GetTables(ds_ClientWiseLedger_Bal), EmbeddedStringReader.ReadString(198150)));
                }
                finally
                {
                    if (c_ClientWiseLedger_Bal != null)
                    {
                        SharedInstanceHolder04.Release(c_ClientWiseLedger_Bal);
                    }
                }
                // Only reached on the success path.
                if (loggingEnabled)
                {
                    ErrorLogger.Log(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(214745), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(215033), SingletonHolder109.GetValue()));
                }
            }
            catch (Exception e)
            {
                if (loggingEnabled)
                {
                    ErrorLogger.Log(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(214745), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(215094), SingletonHolder109.GetValue()));
                }
                // The message is built from the exception, a numeric code and two embedded texts.
                // The value of SingletonHolder96.Current() and one stack frame's line number are
                // then appended, giving: message, that value, line number, that value.
                ledgerErrorMessage = BuildErrorMessage(e, EmbeddedBlobReader.ReadInt(7208), EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(215157));
                StackTrace st = SingletonHolder057.Capture(e, EmbeddedBlobReader.ReadInt(7212) != 0);
                ledgerErrorMessage = SharedInstanceHolder90.Append(ledgerErrorMessage, SingletonHolder96.Current());
                // The frame index counts back from the total frame count by an embedded offset;
                // with 5 frames and an offset of 1, index 4, the last frame, is read.
                int lineNumber = SharedInstanceHolder07.LineOf(ProtectedInstanceHolder062.FrameAt(st, SingletonHolder61.CountFrames(st) - EmbeddedBlobReader.ReadInt(7216)));
                ledgerErrorMessage = SharedInstanceHolder90.Append(ledgerErrorMessage, lineNumber.ToString());
                ledgerErrorMessage = SharedInstanceHolder90.Append(ledgerErrorMessage, SingletonHolder96.Current());
            }
        }

        /// <summary>
        /// Follows the same path as FetchClientLedger, but stores its result in addressTable and
        /// any message in reportNotes.
        /// </summary>
        private void FetchClientTransactions()
        {
            string chdrnum = String.Empty;
            string headerString = String.Empty;
            DataTable dt = new DataTable();
            try
            {
                if (loggingEnabled)
                {
                    InstanceHolder1112.WriteEntry(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(215182), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(215279), SingletonHolder109.GetValue()));
                }
                headerString = "";
                headerString = SharedInstanceHolder90.Append(headerString, EmbeddedStringReader.ReadString(215352));
                headerString = headerString + EmbeddedStringReader.ReadString(131658) + recordCount.ToString();
                headerString = SharedInstanceHolder90.Append(headerString, string.Format(EmbeddedStringReader.ReadString(191280), (clientCode2 ?? string.Empty).Replace("'", "''")));
                // The query has the same shape as the ledger header query, with its own leading
                // fragment.
                dt = ExecuteQuery(headerString, ref chdrnum);
                // On a failed status, reportNotes receives the status and the method stops before
                // creating the worker.
                if (string.Compare(chdrnum.Substring(EmbeddedBlobReader.ReadInt(7220), EmbeddedBlobReader.ReadInt(7224)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(7228) != 0) != 0)
                {
                    reportNotes = string.Format(EmbeddedStringReader.ReadString(215486), chdrnum, SingletonHolder96.Current());
                    return;
                }
                DateTime StartDate = SharedInstanceHolder86.ToDate(SingletonHolder033.GetField(RowAccessor.GetRow(SingletonHolder029.GetRows(dt), EmbeddedBlobReader.ReadInt(7232)), EmbeddedStringReader.ReadString(31136)));
                DateTime EndDate = SharedInstanceHolder86.ToDate(SingletonHolder033.GetField(RowAccessor.GetRow(SingletonHolder029.GetRows(dt), EmbeddedBlobReader.ReadInt(7236)), EmbeddedStringReader.ReadString(215016)));
                StaticHolder115.Discard(dt);
                DALDARA_ClientWiseTransaction c_ClientWiseTransaction = SingletonHolder112.CreateTransaction();
                try
                {
                    InstanceHolder020.InvokeStubVirtual(c_ClientWiseTransaction, InstanceHolder093.InvokeStub(this));
                    // chdrnum is passed by ref again after the header check. The next check reads
                    // whatever the worker leaves in it, not a worker error property as the ledger
                    // step does. The last two plain arguments are both
                    // InstanceHolder080.GetValue().
                    DataSet ds_ClientWiseTransaction = ProtectedInstanceHolder096.Fetch(c_ClientWiseTransaction, InstanceHolder053.Get(this), CredentialProvider.Get(this), InstanceHolder0082.Get(this), StartDate, EndDate, EmbeddedBlobReader.ReadInt(7240) != 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, clientCode, clientCode, recordCount, EmbeddedBlobReader.ReadInt(7244), clientCode2, branchCode, EmbeddedBlobReader.ReadInt(7248) != 0, EmbeddedBlobReader.ReadInt(7252) != 0, EmbeddedBlobReader.ReadInt(7256) != 0, EmbeddedBlobReader.ReadInt(7260) != 0, EmbeddedBlobReader.ReadInt(7264) != 0, EmbeddedStringReader.ReadString(133856), string.Empty, EmbeddedBlobReader.ReadInt(7268) != 0, EmbeddedBlobReader.ReadInt(7272) != 0, InstanceHolder080.GetValue(), InstanceHolder080.GetValue(), ref chdrnum);
                    if (SingletonHolder049.IsMatch(chdrnum.Substring(EmbeddedBlobReader.ReadInt(7276), EmbeddedBlobReader.ReadInt(7280)), EmbeddedStringReader.ReadString(1692)))
                    {
                        // The text from a fixed offset onward becomes reportNotes, the finally
                        // block still releases the worker, and the closing log entry is skipped.
                        reportNotes = StaticHolder094.Remainder(chdrnum, EmbeddedBlobReader.ReadInt(7284));
                        return;
                    }
                    // This table is picked by a different name than in the ledger step.
                    addressTable = SingletonHolder130.CopyTable(SharedInstanceHolder139.GetItem(StaticHolder123.GetTables(ds_ClientWiseTransaction), EmbeddedStringReader.ReadString(191096)));
                }
                finally
                {
                    if (c_ClientWiseTransaction != null)
                    {
                        SharedInstanceHolder04.Release(c_ClientWiseTransaction);
                    }
                }
                if (loggingEnabled)
                {
                    ErrorLogger.Log(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(215182), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(215533), SingletonHolder109.GetValue()));
                }
            }
            catch (Exception e)
            {
                if (loggingEnabled)
                {
                    ErrorLogger.Log(SingletonHolder1312.Compose(EmbeddedStringReader.ReadString(215182), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.GetValue()), string.Format(EmbeddedStringReader.ReadString(215094), SingletonHolder109.GetValue()));
                }
                // Mirrors the ledger catch block, with the same failure log text, but writes into
                // reportNotes and passes its own embedded context text.
                reportNotes = BuildErrorMessage(e, EmbeddedBlobReader.ReadInt(7288), EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(215604));
                StackTrace st = SingletonHolder057.Capture(e, EmbeddedBlobReader.ReadInt(7292) != 0);
                reportNotes = SharedInstanceHolder90.Append(reportNotes, SingletonHolder96.Current());
                // Same frame choice as the ledger step, counting back from the total frame count
                // by an embedded offset.
                int lineNumber = SharedInstanceHolder07.LineOf(ProtectedInstanceHolder062.FrameAt(st, SingletonHolder61.CountFrames(st) - EmbeddedBlobReader.ReadInt(7296)));
                reportNotes = SharedInstanceHolder90.Append(reportNotes, lineNumber.ToString());
                reportNotes = SharedInstanceHolder90.Append(reportNotes, SingletonHolder96.Current());
            }
        }
    }
}
