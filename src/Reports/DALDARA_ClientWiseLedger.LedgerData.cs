/*
 * Builds and runs two report queries for a client-wise ledger: LoadLedgerData fills LedgerTable
 * and LoadExportData fills ExportTable. Each method assembles its query text piece by piece from
 * embedded string fragments, formats in the class's FromDate, ToDate, ClientName, ClientCode,
 * CombinedText and firmNumber values, and passes the text to ExecuteQuery. If part of the returned
 * error text does not match the expected value, the method stores a formatted message in
 * ErrorMessage or ExportErrorMessage and returns before naming the table; any exception is turned
 * into a message the same way. LoadLedgerData clears ClientCode on the instance when IsExport is
 * false, so a later LoadExportData call in that mode sees an empty ClientCode.
 */
using System;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseLedger : DALDARA_Connection
    {
        /// <summary>
        /// Fills LedgerTable from one query made of two similar blocks. Each block carries firm,
        /// client name, date, text and group-or-client filters, plus a piece that is left out when
        /// HideOpeningBalance is set. The first block is bound to FromDate only, and the second to
        /// both FromDate and ToDate.
        /// </summary>
        private void LoadLedgerData(string szGroupName)
        {
            string szErrorMessage = string.Empty;
            string szQueryString = string.Empty;

            try
            {
                // At most one of the group name and the client code can reach the filters below.
                // Export mode drops the group name. Otherwise ClientCode itself is cleared on the
                // instance, and that change lasts after this call.
                if (IsExport)
                {
                    szGroupName = string.Empty;
                }
                else
                {
                    ClientCode = string.Empty;
                }

                szQueryString = string.Empty;
                // First block: fixed fragments, with FromDate formatted in at one point.
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253115));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253251));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253320));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253500));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253601));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(253616), FromDate));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253798));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(165194));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(253911));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254030));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(166553));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254123));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254140));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(165194));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254171));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254290));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(166553));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254123));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254383));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254416));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254541));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254642));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254717));
                // firmNumber is concatenated directly onto the preceding fragment instead of going
                // through Append.
                szQueryString = szQueryString + EmbeddedStringReader.ReadString(254792) + firmNumber.ToString();
                // The same optional fragment is added in both blocks, so HideOpeningBalance
                // affects both halves of the query.
                if (!HideOpeningBalance)
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(252024));
                }

                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(254835), ClientName));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(254896), FromDate));
                // Before CombinedText is formatted in, every occurrence of one embedded string in
                // it is replaced by another; null or empty text adds no fragment.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
                }

                // A non-empty group name takes precedence over ClientCode, and if both are empty
                // no filter fragment is added. Example: with IsExport true and ClientCode set, the
                // group name was cleared above, so the ClientCode fragment is used.
                if (!string.IsNullOrEmpty(szGroupName))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255015), szGroupName));
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255074), ClientCode));
                }

                // The second block starts here. It repeats the firm, optional, text and client
                // name pieces, but adds them in a different order from the first block.
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(255137));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(47160));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(255246));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(255369));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(255515));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(255626));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254541));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254642));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(254717));
                szQueryString = szQueryString + EmbeddedStringReader.ReadString(254792) + firmNumber.ToString();
                if (!HideOpeningBalance)
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(252024));
                }

                if (!string.IsNullOrEmpty(CombinedText))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
                }

                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(254835), ClientName));
                // Unlike the first block, this one is bounded by both FromDate and ToDate.
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255774), FromDate));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255895), ToDate));
                if (!string.IsNullOrEmpty(szGroupName))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255015), szGroupName));
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(255074), ClientCode));
                }

                // A GroupId of zero selects one closing fragment, and any other value selects the
                // alternative.
                if (GroupId == 0L)
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(256016));
                }
                else
                {
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(256059));
                }

                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(256102));
                // ExecuteQuery reports problems through szErrorMessage rather than by throwing, so
                // the table is assigned before the check.
                LedgerTable = ExecuteQuery(szQueryString, ref szErrorMessage);
                // A slice of the error text, with start and length read from the embedded blob, is
                // compared with an embedded string, and any difference counts as failure. If the
                // text is shorter than that slice, Substring throws and the catch block records
                // the error instead.
                if (string.Compare(szErrorMessage.Substring(EmbeddedBlobReader.ReadInt(8044), EmbeddedBlobReader.ReadInt(8048)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(8052) != 0) != 0)
                {
                    ErrorMessage = string.Format(EmbeddedStringReader.ReadString(96938), szErrorMessage, SingletonHolder96.Current());
                    return;
                }

                // The table is named only on the success path.
                LedgerTable.TableName = EmbeddedStringReader.ReadString(198150);
            }
            catch (Exception ex)
            {
                // Any exception ends up here, and ErrorMessage then holds the built message.
                ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(8056), EmbeddedStringReader.ReadString(250737), EmbeddedStringReader.ReadString(215157));
            }
        }
        /// <summary>
        /// Fills ExportTable from a single query filtered by firmNumber, FromDate, ClientCode and
        /// ClientName, and optionally by CombinedText; no group filter applies. Because it reads
        /// ClientCode, its result changes if a non-export LoadLedgerData call has already cleared
        /// that value.
        /// </summary>
        private void LoadExportData()
        {
            string szErrorMessage = string.Empty;
            string szQueryString = string.Empty;

            try
            {
                szQueryString = string.Empty;
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(256111));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, EmbeddedStringReader.ReadString(236039));
                szQueryString = szQueryString + EmbeddedStringReader.ReadString(11341) + firmNumber.ToString();
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(256247), FromDate));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(256362), ClientCode));
                szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(191280), ClientName));
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // This is the same CombinedText substitution as in the ledger query, but with
                    // a different replacement string.
                    szQueryString = SharedInstanceHolder90.Append(szQueryString, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(127506))));
                }

                // Failures here are written to ExportErrorMessage, which keeps them separate from
                // ledger errors.
                ExportTable = ExecuteQuery(szQueryString, ref szErrorMessage);
                if (string.Compare(szErrorMessage.Substring(EmbeddedBlobReader.ReadInt(8060), EmbeddedBlobReader.ReadInt(8064)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(8068) != 0) != 0)
                {
                    ExportErrorMessage = string.Format(EmbeddedStringReader.ReadString(256415), szErrorMessage, SingletonHolder96.Current());
                    return;
                }

                ExportTable.TableName = EmbeddedStringReader.ReadString(250696);
            }
            catch (Exception ex)
            {
                // Exceptions are handled as in the ledger load, with a different blob code and
                // table name passed to BuildErrorMessage.
                ExportErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(8072), EmbeddedStringReader.ReadString(250737), EmbeddedStringReader.ReadString(250696));
            }
        }
    }
}
