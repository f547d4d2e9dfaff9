/*
 * Builds and runs a client-charges report query for one firm over a date range, and returns the
 * resulting DataTable while reporting status through a ref message string. The single method first
 * stores the database credentials on the inherited connection fields and checks firm access. It
 * then runs a preliminary query whose result may supply a held amount. That amount, the firm
 * number, the dates, the obligated-bill flag and the inherited CombinedText decide which fragments
 * go into a second query text, which is executed and named before it is returned. Failures from
 * the second query, and any exception, come back through the message parameter instead of being
 * thrown.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;

#nullable disable
namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Holds no state of its own; it relies on the base connection's credential fields,
    /// CombinedText, ExecuteQuery and BuildErrorMessage.
    /// </summary>
    public sealed class DALDARA_ClientChargesBifurcation : DALDARA_Connection
    {
        public DALDARA_ClientChargesBifurcation()
        {
        }

        /// <summary>
        /// Returns the report table and sets the ref message. On success the message is set to the
        /// same text that the second query's error result is compared against. An access refusal or
        /// query failure gives a new empty table, while the catch path returns whatever table the
        /// local variable holds at that moment.
        /// </summary>
        public DataTable ClientChargesBifurcation(
          string UserName,
          string Password,
          string DataString,
          int FirmNumber,
          DateTime FromDate,
          DateTime ToDate,
          bool IsObligatedBill,
          string FiredFrom,
          ref string ClientChargesBifurcation_ErrorMessage)
        {
            // Initialised up front so the catch block always has a non-null table to return.
            DataTable dataTable = new DataTable();
            string sqlname;
            // Stays zero unless the preliminary lookup below finds a matching value, and zero
            // selects the fixed holding clause later.
            Decimal CurrentHeldAmt = default(Decimal);
            try
            {
                // The credentials are assigned before the access check, which receives this
                // instance, and before either query runs on it.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // On refusal the method returns at once with an empty table, leaving the message
                // as the access check set it.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ClientChargesBifurcation_ErrorMessage))
                    return new DataTable();
                // The held amount is reset again before the lookup that may overwrite it.
                DecimalReset.ResetValue(ref CurrentHeldAmt);
                string queryError = string.Empty;
                // The first query is a fixed fragment with the firm number appended as plain text.
                sqlname = SharedInstanceHolder90.Append(EmbeddedStringReader.Get(377540), FirmNumber.ToString());
                // The error text from this first query is not inspected; the same variable is
                // reused and overwritten by the second query.
                dataTable = this.ExecuteQuery(sqlname, ref queryError);
                // Two separate lookups give the row positions for the check and for the read, so
                // the compared value and the converted value can come from different rows of the
                // first result. Any exception from row access or decimal conversion falls to the
                // catch block.
                if (SingletonHolder049.Compare(
                        ProtectedInstanceHolder092.AsString(
                            SingletonHolder033.GetItem(
                                RowAccessor.GetRow(SingletonHolder029.GetRows(dataTable), EmbeddedBlobReader.Lookup(10512)),
                                EmbeddedStringReader.Get(163683))),
                        EmbeddedStringReader.Get(109041)))
                    CurrentHeldAmt = SharedInstanceHolder08.ToDecimal(
                        ProtectedInstanceHolder092.AsString(
                            SingletonHolder033.GetItem(
                                RowAccessor.GetRow(SingletonHolder029.GetRows(dataTable), EmbeddedBlobReader.Lookup(10516)),
                                EmbeddedStringReader.Get(163683))));
                // The first result is cleared and disposed before the variable is pointed at a
                // fresh table, so the second query starts from a new object.
                StaticHolder015.Clear(dataTable);
                StaticHolder115.Dispose(dataTable);
                dataTable = new DataTable();
                // The second query text is rebuilt from empty by appending fragments in a fixed
                // order. Because the text is simply concatenated, reordering, removing or
                // duplicating a line changes the query. Some fragments here are appended more than
                // once on purpose in this sequence.
                sqlname = string.Empty;
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(377702));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(377850));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(377937));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378145));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378345));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378553));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378600));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378754));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378805));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(378754));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379221));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379276));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379369));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379539));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379626));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(379830));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(380034));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(380260));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(380502));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(380730));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(380982));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(381192));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(381400));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(381606));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(381828));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(382048));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(382266));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(382476));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(382700));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(382920));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383138));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383360));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383576));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383786));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383841));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383956));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384037));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383786));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384138));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383956));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384245));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383786));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384372));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383956));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384502));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383786));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384607));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(383956));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384722));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(384914));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385058));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385183));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385391));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385573));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385672));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385799));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385926));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(385965));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(362241));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(386092));
                // When the holding amount read from the firm's setting is not zero after the
                // lookup, it is bound as a parameter; a zero value takes the fixed clause
                // instead. Moving this branch changes which form of the holding-amount filter the
                // report uses.
                if (!DecimalEqualityCheck.Matches(CurrentHeldAmt, Decimal.Zero))
                    sqlname = SharedInstanceHolder90.Append(sqlname, string.Format(EmbeddedStringReader.Get(386159), CurrentHeldAmt));
                else
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(171156));
                // These fragments follow the holding-amount clause, so they must stay after the
                // branch above.
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(386655));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(101181));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(79946));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(386799));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(386876));
                // The firm number and both dates are inserted as formatted text. No format
                // provider is passed, so any culture-sensitive formatting uses the current culture
                // unless the format strings fix it.
                sqlname = SharedInstanceHolder90.Append(sqlname, string.Format(EmbeddedStringReader.Get(69574), FirmNumber));
                sqlname = SharedInstanceHolder90.Append(sqlname, string.Format(EmbeddedStringReader.Get(268483), FromDate));
                sqlname = SharedInstanceHolder90.Append(sqlname, string.Format(EmbeddedStringReader.Get(268576), ToDate));
                // The flag picks one of two three-fragment groups. Exactly one group is always
                // appended, so both branches must keep producing text that fits between the date
                // clauses and what follows.
                if (IsObligatedBill)
                {
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(386953));
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387014));
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387067));
                }
                else
                {
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387124));
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387185));
                    sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387238));
                }
                // The combined-text filter is added only when that text is not empty, and a
                // character replacement is applied to it before it is bound.
                if (!string.IsNullOrEmpty(this.CombinedText))
                    sqlname = SharedInstanceHolder90.Append(sqlname, string.Format(EmbeddedStringReader.Get(72369), this.CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(80186))));
                // The closing fragments complete the text before it is executed; anything appended
                // after this point would not be part of the query.
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387303));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(387469));
                sqlname = SharedInstanceHolder90.Append(sqlname, EmbeddedStringReader.Get(35646));
                // The error string is returned through the ref argument and is checked next,
                // rather than relying only on an exception.
                dataTable = this.ExecuteQuery(sqlname, ref queryError);
                // A slice of the query's error text is compared with the success text. Its start
                // and length come from lookups, and a looked-up value other than zero turns on
                // case-insensitive comparison. If the error text is shorter than the slice,
                // Substring throws ArgumentOutOfRangeException, which the catch below handles.
                if (string.Compare(
                        queryError.Substring(EmbeddedBlobReader.Lookup(10520), EmbeddedBlobReader.Lookup(10524)),
                        EmbeddedStringReader.Get(1692),
                        EmbeddedBlobReader.Lookup(10528) != 0) != 0)
                {
                    // The message combines the query's error text with the value from
                    // SingletonHolder96.Current(), and an empty table is returned instead of any
                    // partial result.
                    ClientChargesBifurcation_ErrorMessage = string.Format(EmbeddedStringReader.Get(387590), queryError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table is given a fixed name before it is returned; the same string is passed
                // to the error builder in the catch block.
                dataTable.TableName = EmbeddedStringReader.Get(387651);
                // The success text assigned here is the same value the error check above compares
                // against.
                ClientChargesBifurcation_ErrorMessage = EmbeddedStringReader.Get(1692);
                return dataTable;
            }
            catch (Exception ex)
            {
                // The exception, a looked-up value, a fixed string and the table-name string are
                // passed to the inherited error builder. The table returned may be empty or may
                // hold rows from either query, depending on where the exception occurred.
                ClientChargesBifurcation_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(10532), EmbeddedStringReader.Get(387700), EmbeddedStringReader.Get(387651));
                return dataTable;
            }
        }
    }
}
