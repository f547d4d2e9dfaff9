/*
 * Builds one query text from stored fragments, puts the record count and an escaped client code
 * into it, runs it through ExecuteQuery, and keeps the result in invoiceTable under a fixed table
 * name. The status text that ExecuteQuery writes back through its ref argument decides success.
 * When that status does not match, the status goes into errorMessage and the method returns early.
 * Any exception is caught, logged if logging is on, and turned into errorMessage together with a
 * line number taken from the stack trace. The method never throws, so callers learn of failure
 * only through errorMessage.
 */
using System;
using System.Linq;
using System.Diagnostics;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        /// <summary>
        /// Reads the fields loggingEnabled, clientCode and recordCount, and writes invoiceTable and
        /// errorMessage. It takes no arguments and returns nothing.
        /// </summary>
        private void GenerateReport()
        {
            // MStr receives the status text from ExecuteQuery. MMStr collects the query text.
            string MStr = string.Empty;
            string MMStr = string.Empty;
            try
            {
                // The start marker is written only when logging is on. It records the current
                // identity name, the client code and a timestamp.
                if (loggingEnabled == true)
                {
                    Support.InstanceHolder1112.Log(Support.SingletonHolder1312.Format(Support.EmbeddedStringReader.ReadString(215639), Support.InstanceHolder077.GetName(Support.InstanceHolder002.Current()), clientCode, Support.InstanceHolder080.Now()), string.Format(Support.EmbeddedStringReader.ReadString(215736), Support.SingletonHolder109.Now()));
                }
                // Doubles each apostrophe so the client code can sit inside a quoted literal in
                // the query text. For example, O'Neil becomes O''Neil. A null client code stays
                // null, and string.Format then inserts it as empty text.
                string safeClientCode = clientCode == null ? null : clientCode.Replace("'", "''");
                MMStr = "";
                // Each fragment is appended in a fixed order. Reordering these lines changes the
                // text that is sent to ExecuteQuery.
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(215809));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(215882));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216038));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216091));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216259));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216346));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216421));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216464));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216537));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216580));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216651));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216696));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216767));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216812));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216885));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(216928));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217001));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217044));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217123));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217166));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217245));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217290));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217371));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217470));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217555));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217622));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217717));
                // Here recordCount is joined with plain concatenation, not with Append. Its
                // decimal text follows the fragment directly, so a count of 25 adds the characters
                // 25 at this point.
                MMStr = MMStr + Support.EmbeddedStringReader.ReadString(217816) + recordCount.ToString();
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217883));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(217982));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218099));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218237));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218292));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218488));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218678));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(218828));
                // This is the second place where recordCount goes into the text, after a different
                // fragment. It must stay in step with the first and the third uses.
                MMStr = MMStr + Support.EmbeddedStringReader.ReadString(89774) + recordCount.ToString();
                // The escaped client code fills the placeholder of this template.
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, string.Format(Support.EmbeddedStringReader.ReadString(218933), safeClientCode));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219026));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219254));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219357));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219460));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219573));
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, Support.EmbeddedStringReader.ReadString(219755));
                // This is the third use of recordCount. It is again joined directly after its
                // fragment.
                MMStr = MMStr + Support.EmbeddedStringReader.ReadString(58284) + recordCount.ToString();
                // The last template also takes the escaped client code. After this line, nothing
                // more is added before the query runs.
                MMStr = Support.SharedInstanceHolder90.Append(MMStr, string.Format(Support.EmbeddedStringReader.ReadString(219814), safeClientCode));
                // ExecuteQuery returns the table and fills MStr by reference. Both are used below:
                // the status is checked first, and the table is named only afterwards.
                invoiceTable = ExecuteQuery(MMStr, ref MStr);
                // Takes a fixed slice of the status text and compares it with a stored marker. A
                // stored flag sets whether the comparison ignores case. Any nonzero result counts
                // as failure. If MStr is shorter than the slice, Substring throws, and the catch
                // block records the error instead.
                if (string.Compare(MStr.Substring(Support.EmbeddedBlobReader.ReadInt(7300), Support.EmbeddedBlobReader.ReadInt(7304)), Support.EmbeddedStringReader.ReadString(1692), Support.EmbeddedBlobReader.ReadInt(7308) != 0) != 0)
                {
                    // On failure, errorMessage holds the full status text followed by a separator.
                    // The table is left unnamed.
                    errorMessage = string.Format(Support.EmbeddedStringReader.ReadString(219875), MStr, Support.SingletonHolder96.Current());
                    return;
                }
                // Naming the table happens only after the status check has passed.
                invoiceTable.TableName = Support.EmbeddedStringReader.ReadString(198175);
                if (loggingEnabled == true)
                {
                    // The end marker uses the same prefix as the start marker, so the two entries
                    // can be matched in the log.
                    Support.ErrorLogger.Log(Support.SingletonHolder1312.Format(Support.EmbeddedStringReader.ReadString(215639), Support.InstanceHolder077.GetName(Support.InstanceHolder002.Current()), clientCode, Support.InstanceHolder080.Now()), string.Format(Support.EmbeddedStringReader.ReadString(219922), Support.SingletonHolder109.Now()));
                }
            }
            catch (Exception ex)
            {
                if (loggingEnabled == true)
                {
                    // The failure entry is written only when logging is on. It is written before
                    // errorMessage is built, so it appears even if building the message fails
                    // later.
                    Support.ErrorLogger.Log(Support.SingletonHolder1312.Format(Support.EmbeddedStringReader.ReadString(215639), Support.InstanceHolder077.GetName(Support.InstanceHolder002.Current()), clientCode, Support.InstanceHolder080.Now()), string.Format(Support.EmbeddedStringReader.ReadString(219993), Support.SingletonHolder109.Now()));
                }
                // Replaces any earlier errorMessage. It starts from the exception and stored
                // context values.
                errorMessage = BuildErrorMessage(ex, Support.EmbeddedBlobReader.ReadInt(7312), Support.EmbeddedStringReader.ReadString(198580), Support.EmbeddedStringReader.ReadString(220066));
                // Creates a stack trace from the exception. A stored value is tested against zero
                // to decide the flag passed in.
                StackTrace MST = Support.SingletonHolder057.Create(ex, Support.EmbeddedBlobReader.ReadInt(7316) != 0);
                errorMessage = Support.SharedInstanceHolder90.Append(errorMessage, Support.SingletonHolder96.Current());
                // The frame index is the frame count minus a stored offset, so a trace with 5
                // frames and an offset of 1 reads frame 4. That frame's line number is appended to
                // the message.
                int INT = Support.SharedInstanceHolder07.GetLineNumber(Support.ProtectedInstanceHolder062.GetFrame(MST, Support.SingletonHolder61.GetFrameCount(MST) - Support.EmbeddedBlobReader.ReadInt(7320)));
                errorMessage = Support.SharedInstanceHolder90.Append(errorMessage, INT.ToString());
                // Ends the message with the same separator used after the context text.
                errorMessage = Support.SharedInstanceHolder90.Append(errorMessage, Support.SingletonHolder96.Current());
            }
        }
    }
}
