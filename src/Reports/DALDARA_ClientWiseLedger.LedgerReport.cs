/*
 * Builds one long query text for a client ledger from stored text fragments and the object's
 * report settings, runs it through ExecuteQuery, and leaves the result in LedgerTable or a message
 * in ErrorMessage. GenerateLedgerReport reads state set on the object before the call: IsExport,
 * ClientCode, FromDate, ToDate, ClientName, CombinedText, HideOpeningBalance, GroupId and
 * firmNumber. It writes back ClientCode, LedgerTable and ErrorMessage. The text has three filtered
 * sections, each with its own firm and client filters, followed by one of two closing fragments
 * chosen by GroupId. Nothing is returned, so callers must read LedgerTable and ErrorMessage
 * afterwards.
 */
using Support;
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using System;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseLedger : DALDARA_Connection
    {
        /// <summary>
        /// The code argument is an optional client filter that is used only outside export mode.
        /// Success and failure are reported through LedgerTable and ErrorMessage, not through a
        /// return value or an exception.
        /// </summary>
        private void GenerateLedgerReport(string code)
        {
            string query = string.Empty;
            // Starts non-null because it is passed by ref to ExecuteQuery and then cut with
            // Substring.
            string errorText = string.Empty;
            
            try
            {
                // Only one client filter source survives this step. In export mode the code
                // argument is dropped and ClientCode is used; otherwise ClientCode is dropped and
                // the code argument is used.
                if (IsExport)
                {
                    // Clearing the parameter changes only this local copy; the caller's value is
                    // untouched.
                    code = string.Empty;
                }
                else
                {
                    // This clears the field on the object itself, so after a non-export run
                    // ClientCode stays empty for every later call until something sets it again.
                    ClientCode = string.Empty;
                }

                query = string.Empty;

                // The first fourteen fragments are fixed text with nothing inserted; their order
                // here is their order in the final text.
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(256468)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(256672)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(256860)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257044)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257236)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257400)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257562)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257720)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257896)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(257945)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253251)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253320)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253500)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253601)
                );
                // FromDate is substituted as format argument {0} using whatever its ToString
                // produces, so the stored fragment must carry a {0} placeholder.
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(253616),
                        FromDate
                    )
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253798)
                );
                // Fragment 165194 is used again at the same relative spot further down, and 166553
                // and 254123 are likewise each used twice, giving two parallel runs of text.
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(165194)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(253911)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254030)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(166553)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254123)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254140)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(165194)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254171)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254290)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(166553)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254123)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254383)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254416)
                );
                // These three fragments and the firm-number tail that follows are repeated
                // unchanged in the second section.
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254541)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254642)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254717)
                );
                // The firm number is joined with plain + instead of Append, using the default
                // ToString text of firmNumber.
                query = query + EmbeddedStringReader.ReadString(254792) + firmNumber.ToString();
                // The flag is inverted: the extra fragment is added only when the opening balance
                // is not hidden.
                if (!HideOpeningBalance)
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        EmbeddedStringReader.ReadString(252024)
                    );
                }
                // A null or empty CombinedText adds no filter. Otherwise, every occurrence of one
                // stored string in it is replaced by another before it is formatted into fragment
                // 72369.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(72369),
                            CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))
                        )
                    );
                }
                // ClientName is always inserted, even when it is empty or null, because
                // string.Format accepts a null argument as empty text.
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(254835),
                        ClientName
                    )
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(254896),
                        FromDate
                    )
                );
                // The passed code takes priority over ClientCode. Because of the mode switch
                // above, only one can be non-empty at this point. For example, with IsExport false
                // and code "A1" fragment 255015 is used; with IsExport true and ClientCode "A1"
                // fragment 255074 is used; if both are empty, no client filter is added.
                if (!string.IsNullOrEmpty(code))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(255015),
                            code
                        )
                    );
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(255074),
                            ClientCode
                        )
                    );
                }
                // The second section starts here and reuses the firm, opening-balance, name and
                // filter logic of the first.
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(255137)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(47160)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(255246)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(255369)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(255515)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(255626)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254541)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254642)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(254717)
                );
                query = query + EmbeddedStringReader.ReadString(254792) + firmNumber.ToString();
                if (!HideOpeningBalance)
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        EmbeddedStringReader.ReadString(252024)
                    );
                }
                // In this section ClientName is added before the CombinedText filter, which is the
                // reverse of the first section's order.
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(254835),
                        ClientName
                    )
                );
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(72369),
                            CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))
                        )
                    );
                }
                // This section is bounded by both FromDate and ToDate, while the first uses only
                // FromDate.
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(255774),
                        FromDate
                    )
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    string.Format(
                        EmbeddedStringReader.ReadString(255895),
                        ToDate
                    )
                );
                // This uses the same priority rule and format fragments as the first section's
                // client filter.
                if (!string.IsNullOrEmpty(code))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(255015),
                            code
                        )
                    );
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(255074),
                            ClientCode
                        )
                    );
                }
                // The third section starts here, and its fixed fragments run without any inserted
                // values until the firm number.
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(258095)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(258124)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229089)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229255)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229421)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229587)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229753)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(229913)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(252779)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(230261)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(258195)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(252978)
                );
                // The firm number is joined with a different leading fragment (11341) than in the
                // first two sections, again by plain concatenation.
                query = query + EmbeddedStringReader.ReadString(11341) + firmNumber.ToString();
                // This client filter keeps the same priority rule but uses different format
                // fragments (143995 and 253013) than the earlier sections.
                if (!string.IsNullOrEmpty(code))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(143995),
                            code
                        )
                    );
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        string.Format(
                            EmbeddedStringReader.ReadString(253013),
                            ClientCode
                        )
                    );
                }
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(258385)
                );
                query = SharedInstanceHolder90.Append(
                    query,
                    EmbeddedStringReader.ReadString(258406)
                );
                // A GroupId of exactly zero selects one closing fragment, and any other value,
                // including a negative one, selects the other.
                if (GroupId == 0L)
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        EmbeddedStringReader.ReadString(256016)
                    );
                }
                else
                {
                    query = SharedInstanceHolder90.Append(
                        query,
                        EmbeddedStringReader.ReadString(256059)
                    );
                }
                // LedgerTable is assigned before the error check, so on failure it still holds
                // whatever ExecuteQuery returned. errorText comes back through the ref argument.
                LedgerTable = ExecuteQuery(
                    query,
                    ref errorText
                );
                // A fixed window of errorText, whose start and length are read from stored
                // integers, is compared with a stored string. The third argument is
                // string.Compare's ignoreCase flag, taken from a stored integer. Any mismatch is
                // treated as failure. If errorText is shorter than the window, Substring throws
                // ArgumentOutOfRangeException, and the catch below records that in ErrorMessage.
                if (string.Compare(
                        errorText.Substring(EmbeddedBlobReader.ReadInt(8076), EmbeddedBlobReader.ReadInt(8080)),
                        EmbeddedStringReader.ReadString(1692),
                        EmbeddedBlobReader.ReadInt(8084) != 0) != 0)
                {
                    // The message combines the returned errorText with the value of
                    // SingletonHolder96.Current() as the second format argument.
                    ErrorMessage =
                        string.Format(
                            EmbeddedStringReader.ReadString(96938),
                            errorText,
                            SingletonHolder96.Current()
                        );
                    // Returning here skips the table naming, so on failure LedgerTable keeps
                    // whatever name ExecuteQuery gave it.
                    return;
                }
                
                // The table is named only when the error check has matched.
                LedgerTable.TableName = EmbeddedStringReader.ReadString(198150);
            }
            catch (Exception exception1)
            {
                // Every exception is caught here, including those from fragment lookups,
                // ExecuteQuery and Substring. It is turned into ErrorMessage and not rethrown, so
                // a caller sees the failure only through ErrorMessage. If the exception happens
                // before ExecuteQuery runs, LedgerTable keeps its value from earlier.
                ErrorMessage = BuildErrorMessage(
                    exception1,
                    EmbeddedBlobReader.ReadInt(8088),
                    EmbeddedStringReader.ReadString(250737),
                    EmbeddedStringReader.ReadString(258507)
                );
            }
        }
    }
}
