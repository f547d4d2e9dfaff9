/*
 * Fills three result tables for one client: clientTable2, accountTable and contactTable2. Each is
 * filled by a private loader with the same shape. A loader logs its start when loggingEnabled is
 * set, builds query text from fragments read through EmbeddedStringReader plus recordCount and
 * clientCode, and runs it with ExecuteQuery. It then checks a slice of the returned message
 * against a fixed string. On a match the table is named and a finish entry is logged; on a
 * mismatch or an exception the loader writes text into its own error field (clientError,
 * accountError or contactError) and returns.
 */
using System;
using System.Diagnostics;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        #region Private Methods

        /// <summary>
        /// Builds the header passed as the first argument to every log write here: the format read
        /// for formatId is filled with a name from InstanceHolder077 for
        /// InstanceHolder002.Current(), then clientCode, then InstanceHolder080.Now(). Each loader
        /// passes one id to its start, finish and failure entries, so those three share a header.
        /// </summary>
        private string LogHeader(int formatId)
        {
            return SingletonHolder1312.Format(EmbeddedStringReader.ReadString(formatId),
                InstanceHolder077.GetName(InstanceHolder002.Current()),
                clientCode,
                InstanceHolder080.Now());
        }

        /// <summary>
        /// Loads clientTable2 for clientCode, with recordCount placed in the query. The method is
        /// void and catches Exception, so callers learn of failure only by reading clientError.
        /// Success is judged from message alone, not from the returned table.
        /// </summary>
        private void LoadClientTable()
        {
            string message = string.Empty;
            string query = string.Empty;
            try
            {
                if (loggingEnabled)
                {
                    InstanceHolder1112.Write(LogHeader(222358),
                        string.Format(EmbeddedStringReader.ReadString(222443), SingletonHolder109.Now()));
                }

                // Starting from an empty string, each Append adds the next fragment in turn. The
                // order of these calls is the order of the query text, so a new fragment must be
                // inserted at its place in this sequence.
                query = "";
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222504));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222591));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222759));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222919));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222986));
                // recordCount is joined with + right after its fragment instead of through Append;
                // clientCode enters at the next step through string.Format.
                query = query + EmbeddedStringReader.ReadString(213376) + recordCount.ToString();
                query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(222054), clientCode));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223039));

                // ExecuteQuery reports status through message. clientTable2 is assigned before the
                // check, so on failure it still holds whatever came back.
                clientTable2 = ExecuteQuery(query, ref message);
                // A slice of message is compared with a fixed string; the slice's start and length
                // are read from EmbeddedBlobReader. The third argument turns on case-insensitive
                // comparison when its blob value is non-zero, and any non-zero result counts as
                // failure. If message is shorter than the slice, Substring throws
                // ArgumentOutOfRangeException, which the catch below handles.
                if (string.Compare(
                        message.Substring(EmbeddedBlobReader.ReadInt(7392), EmbeddedBlobReader.ReadInt(7396)),
                        EmbeddedStringReader.ReadString(1692),
                        EmbeddedBlobReader.ReadInt(7400) != 0) != 0)
                {
                    // The failure text keeps the whole message. The early return skips both the
                    // table name and the finish log entry.
                    clientError = string.Format(EmbeddedStringReader.ReadString(223104), message, SingletonHolder96.Current());
                    return;
                }

                // The name is given only on the success path.
                clientTable2.TableName = EmbeddedStringReader.ReadString(198262);

                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(222358),
                        string.Format(EmbeddedStringReader.ReadString(223139), SingletonHolder109.Now()));
                }
            }
            catch (Exception ex)
            {
                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(222358),
                        string.Format(EmbeddedStringReader.ReadString(223198), SingletonHolder109.Now()));
                }

                // BuildErrorMessage replaces any earlier clientError. A line number taken from the
                // exception's stack trace is then appended between two SingletonHolder96.Current()
                // pieces.
                clientError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7404),
                    EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(223259));
                // Whether the trace is built with the flag set depends on a blob value tested
                // against zero.
                StackTrace trace = SingletonHolder057.Create(ex, EmbeddedBlobReader.ReadInt(7408) != 0);
                clientError = SharedInstanceHolder90.Append(clientError, SingletonHolder96.Current());
                // The frame is picked by counting back from the end of the trace, by an offset
                // read from EmbeddedBlobReader.
                int lineNumber = SharedInstanceHolder07.LineOf(
                    ProtectedInstanceHolder062.GetFrame(trace, SingletonHolder61.Count(trace) - EmbeddedBlobReader.ReadInt(7412)));
                clientError = SharedInstanceHolder90.Append(clientError, lineNumber.ToString());
                clientError = SharedInstanceHolder90.Append(clientError, SingletonHolder96.Current());
            }
        }

        /// <summary>
        /// Follows the same steps as LoadClientTable but writes accountTable and accountError. It
        /// has its own log id, fragments, table name and error texts, and shares the fragment read
        /// for 222759 and the recordCount and clientCode pieces.
        /// </summary>
        private void LoadAccountTable()
        {
            string message = string.Empty;
            string query = string.Empty;
            try
            {
                if (loggingEnabled)
                {
                    InstanceHolder1112.Write(LogHeader(223282),
                        string.Format(EmbeddedStringReader.ReadString(223367), SingletonHolder109.Now()));
                }

                query = "";
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223428));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223515));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222759));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223723));
                // The recordCount piece follows this fragment with the same + concatenation used
                // in LoadClientTable.
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223879));
                query = query + EmbeddedStringReader.ReadString(213376) + recordCount.ToString();
                query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(222054), clientCode));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(223926));

                // As in LoadClientTable, accountTable keeps the returned value even when the
                // message check below fails.
                accountTable = ExecuteQuery(query, ref message);
                // The slice bounds and the case flag come from their own blob offsets, while the
                // string compared against is the same one read in the other loaders.
                if (string.Compare(
                        message.Substring(EmbeddedBlobReader.ReadInt(7416), EmbeddedBlobReader.ReadInt(7420)),
                        EmbeddedStringReader.ReadString(1692),
                        EmbeddedBlobReader.ReadInt(7424) != 0) != 0)
                {
                    accountError = string.Format(EmbeddedStringReader.ReadString(223991), message, SingletonHolder96.Current());
                    return;
                }

                accountTable.TableName = EmbeddedStringReader.ReadString(198285);

                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(223282),
                        string.Format(EmbeddedStringReader.ReadString(224026), SingletonHolder109.Now()));
                }
            }
            catch (Exception ex)
            {
                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(223282),
                        string.Format(EmbeddedStringReader.ReadString(224085), SingletonHolder109.Now()));
                }

                // accountError is rebuilt from scratch here, and the stack-frame line number is
                // appended exactly as in LoadClientTable.
                accountError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7428),
                    EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(224146));
                StackTrace trace = SingletonHolder057.Create(ex, EmbeddedBlobReader.ReadInt(7432) != 0);
                accountError = SharedInstanceHolder90.Append(accountError, SingletonHolder96.Current());
                int lineNumber = SharedInstanceHolder07.LineOf(
                    ProtectedInstanceHolder062.GetFrame(trace, SingletonHolder61.Count(trace) - EmbeddedBlobReader.ReadInt(7436)));
                accountError = SharedInstanceHolder90.Append(accountError, lineNumber.ToString());
                accountError = SharedInstanceHolder90.Append(accountError, SingletonHolder96.Current());
            }
        }

        /// <summary>
        /// Unlike the other two loaders, message and query are local to the try. No fragment
        /// follows the clientCode clause, and the recordCount and clientCode pieces use their own
        /// format strings.
        /// </summary>
        private void LoadContactTable()
        {
            try
            {
                if (loggingEnabled)
                {
                    InstanceHolder1112.Write(LogHeader(224169),
                        string.Format(EmbeddedStringReader.ReadString(224252), SingletonHolder109.Now()));
                }

                string message = string.Empty;
                string query = string.Empty;
                // query begins as string.Empty, so the first Append receives an empty string just
                // as after the explicit reset in the other loaders.
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(224311));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(224457));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(224582));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(224716));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(224936));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(225186));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(225305));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(225447));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(225522));
                query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(225575));
                // recordCount is joined with + here too, and the clientCode clause below is the
                // last piece of the query.
                query = query + EmbeddedStringReader.ReadString(225640) + recordCount.ToString();
                query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(225683), clientCode));

                // contactTable2 is assigned before the message check, so a failed check leaves the
                // returned value in place without a name.
                contactTable2 = ExecuteQuery(query, ref message);
                if (string.Compare(
                        message.Substring(EmbeddedBlobReader.ReadInt(7440), EmbeddedBlobReader.ReadInt(7444)),
                        EmbeddedStringReader.ReadString(1692),
                        EmbeddedBlobReader.ReadInt(7448) != 0) != 0)
                {
                    // Only this path and the catch write contactError; a successful run leaves it
                    // as it was.
                    contactError = string.Format(EmbeddedStringReader.ReadString(225740), message, SingletonHolder96.Current());
                    return;
                }

                contactTable2.TableName = EmbeddedStringReader.ReadString(198471);

                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(224169),
                        string.Format(EmbeddedStringReader.ReadString(225773), SingletonHolder109.Now()));
                }
            }
            catch (Exception ex)
            {
                if (loggingEnabled)
                {
                    ErrorLogger.Write(LogHeader(224169),
                        string.Format(EmbeddedStringReader.ReadString(225830), SingletonHolder109.Now()));
                }

                // The last argument is the same string used as the table name on the success path,
                // where the other loaders pass a separate string.
                contactError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7452),
                    EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(198471));
                StackTrace trace = SingletonHolder057.Create(ex, EmbeddedBlobReader.ReadInt(7456) != 0);
                contactError = SharedInstanceHolder90.Append(contactError, SingletonHolder96.Current());
                // The frame offset is read from its own blob position, as in the other loaders.
                int lineNumber = SharedInstanceHolder07.LineOf(
                    ProtectedInstanceHolder062.GetFrame(trace, SingletonHolder61.Count(trace) - EmbeddedBlobReader.ReadInt(7460)));
                contactError = SharedInstanceHolder90.Append(contactError, lineNumber.ToString());
                contactError = SharedInstanceHolder90.Append(contactError, SingletonHolder96.Current());
            }
        }

        #endregion Private Methods
    }
}
