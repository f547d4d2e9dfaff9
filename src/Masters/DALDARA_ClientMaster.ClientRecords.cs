/*
 * Builds two query strings from fixed text fragments and the filter values held in fields of
 * DALDARA_ClientMaster, runs each through ExecuteQuery, and keeps the resulting table and a status
 * message. LoadClientRecords fills ClientTable and PrimaryMessage, and LoadClientSummary fills
 * SecondaryTable2 and SecondaryMessage, so neither method overwrites the other's output and they
 * can run in either order. Both read ClientId2, ClientName, City2, ClientPhone, ClientCode,
 * FullName, Phone2, CreatedOn and EndDate, so these must be set before either call. Text values
 * pass through EscapeSqlValue before going into the query, and each method catches any exception
 * and stores BuildErrorMessage's result in its message field.
 */
namespace sydaRio.Class.Masters
{
    using System;
    using System.Linq;
    using System.Text;
    using sydaRio.Class.Utility;
    using Support;

    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted literal, for example
        /// O'Neil becomes O''Neil; null comes back as null and an empty string comes back empty.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Fragments go in a fixed order: the base fragments with ClientId2, then one clause per
        /// non-empty text filter, then the date block. Reordering these steps changes the query
        /// text.
        /// </summary>
        private void LoadClientRecords()
        {
            try
            {
                StringBuilder query = StaticHolder10.Create();
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(637541));
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(637612));
                ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(637671), ClientId2));
                // Each text filter is skipped when its field is null or empty, so an unset filter
                // adds nothing to the query.
                if (!string.IsNullOrEmpty(ClientName))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(636682) + EscapeSqlValue(ClientName) + EmbeddedStringReader.ReadString(286375));
                }
                if (!string.IsNullOrEmpty(City2))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(636853) + EscapeSqlValue(City2) + EmbeddedStringReader.ReadString(8258));
                }
                if (!string.IsNullOrEmpty(ClientPhone))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(636902) + EscapeSqlValue(ClientPhone) + EmbeddedStringReader.ReadString(8258));
                }
                if (!string.IsNullOrEmpty(ClientCode))
                {
                    StringBuilder target = query;
                    // The array size and every slot index come from EmbeddedBlobReader. The slots
                    // hold fixed fragments and the escaped FullName, ClientCode and Phone2, so
                    // FullName and Phone2 reach the query only when ClientCode is non-empty.
                    string[] parts = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(20240));
                    parts[EmbeddedBlobReader.ReadInt(20244)] = EmbeddedStringReader.ReadString(632848);
                    parts[EmbeddedBlobReader.ReadInt(20248)] = EscapeSqlValue(FullName);
                    parts[EmbeddedBlobReader.ReadInt(20252)] = EmbeddedStringReader.ReadString(1980);
                    parts[EmbeddedBlobReader.ReadInt(20256)] = EscapeSqlValue(ClientCode);
                    parts[EmbeddedBlobReader.ReadInt(20260)] = EmbeddedStringReader.ReadString(632859);
                    parts[EmbeddedBlobReader.ReadInt(20264)] = EscapeSqlValue(Phone2);
                    parts[EmbeddedBlobReader.ReadInt(20268)] = EmbeddedStringReader.ReadString(29552);
                    ProtectedInstanceHolder102.Append(target, InstanceHolder029.Concat(parts));
                }
                // The date block is added when at least one of CreatedOn and EndDate passes
                // StaticHolder139.HasValue, and it repeats the ClientId2 fragment. Each bound is
                // then added on its own: with only CreatedOn set, the query gets the opening
                // fragment, the ClientId2 fragment, the CreatedOn clause and the closing fragment.
                if (StaticHolder139.HasValue(ref CreatedOn) || StaticHolder139.HasValue(ref EndDate))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(637724));
                    ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(637671), ClientId2));
                    if (StaticHolder139.HasValue(ref CreatedOn))
                    {
                        ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(317633), CreatedOn));
                    }
                    if (StaticHolder139.HasValue(ref EndDate))
                    {
                        ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(317732), EndDate));
                    }
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(176898));
                }
                // ExecuteQuery returns the table and writes its status into PrimaryMessage through
                // ref, and the next step inspects that status.
                ClientTable = ExecuteQuery(query.ToString(), ref PrimaryMessage);
                // Compares a slice of the returned message with the same fragment that the else
                // branch stores; the slice bounds and the ignore-case flag come from stored
                // integers. On a mismatch, the message is wrapped together with
                // SingletonHolder96.Current().
                if (string.Compare(PrimaryMessage.Substring(EmbeddedBlobReader.ReadInt(20272), EmbeddedBlobReader.ReadInt(20276)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20280) != 0) != 0)
                {
                    PrimaryMessage = string.Format(EmbeddedStringReader.ReadString(637860), PrimaryMessage, SingletonHolder96.Current());
                }
                else
                {
                    // On a match, the message is replaced by exactly that fragment, dropping
                    // whatever else ExecuteQuery returned.
                    PrimaryMessage = EmbeddedStringReader.ReadString(1692);
                }
                ClientTable.TableName = EmbeddedStringReader.ReadString(635516);
            }
            catch (Exception ex)
            {
                // Catches any exception in the block, including one from Substring when the
                // message is null or shorter than the requested slice. ClientTable then keeps its
                // earlier value or the one just assigned, and PrimaryMessage gets
                // BuildErrorMessage's text.
                PrimaryMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20284), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(637897));
            }
        }

        /// <summary>
        /// Follows the same steps as LoadClientRecords but with its own fragments and one trailing
        /// fragment after all filters. It writes SecondaryTable2 and SecondaryMessage and leaves
        /// ClientTable and PrimaryMessage untouched.
        /// </summary>
        private void LoadClientSummary()
        {
            try
            {
                StringBuilder query = StaticHolder10.Create();
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(637922));
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638047));
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638211));
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(35171));
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638302));
                // ClientId2 is placed through a different format fragment than in
                // LoadClientRecords, and the date block below uses yet another one.
                ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(69574), ClientId2));
                if (!string.IsNullOrEmpty(ClientName))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638387) + EscapeSqlValue(ClientName) + EmbeddedStringReader.ReadString(286375));
                }
                if (!string.IsNullOrEmpty(City2))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638440) + EscapeSqlValue(City2) + EmbeddedStringReader.ReadString(8258));
                }
                if (!string.IsNullOrEmpty(ClientPhone))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638493) + EscapeSqlValue(ClientPhone) + EmbeddedStringReader.ReadString(8258));
                }
                // The ClientCode branch is built the same way as in LoadClientRecords, with its
                // own stored array size and slot indexes.
                if (!string.IsNullOrEmpty(ClientCode))
                {
                    StringBuilder target = query;
                    string[] parts = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(20288));
                    parts[EmbeddedBlobReader.ReadInt(20292)] = EmbeddedStringReader.ReadString(632848);
                    parts[EmbeddedBlobReader.ReadInt(20296)] = EscapeSqlValue(FullName);
                    parts[EmbeddedBlobReader.ReadInt(20300)] = EmbeddedStringReader.ReadString(1980);
                    parts[EmbeddedBlobReader.ReadInt(20304)] = EscapeSqlValue(ClientCode);
                    parts[EmbeddedBlobReader.ReadInt(20308)] = EmbeddedStringReader.ReadString(632859);
                    parts[EmbeddedBlobReader.ReadInt(20312)] = EscapeSqlValue(Phone2);
                    parts[EmbeddedBlobReader.ReadInt(20316)] = EmbeddedStringReader.ReadString(29552);
                    ProtectedInstanceHolder102.Append(target, InstanceHolder029.Concat(parts));
                }
                if (StaticHolder139.HasValue(ref CreatedOn) || StaticHolder139.HasValue(ref EndDate))
                {
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638546));
                    ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(638686), ClientId2));
                    if (StaticHolder139.HasValue(ref CreatedOn))
                    {
                        ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(317633), CreatedOn));
                    }
                    if (StaticHolder139.HasValue(ref EndDate))
                    {
                        ProtectedInstanceHolder102.Append(query, string.Format(EmbeddedStringReader.ReadString(317732), EndDate));
                    }
                    ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(176898));
                }
                // Appended after every optional filter and the date block, so it ends the query
                // text whichever filters were added.
                ProtectedInstanceHolder102.Append(query, EmbeddedStringReader.ReadString(638741));
                SecondaryTable2 = ExecuteQuery(query.ToString(), ref SecondaryMessage);
                // Runs the same status check as the record load, but on SecondaryMessage with its
                // own stored slice bounds and case flag.
                if (string.Compare(SecondaryMessage.Substring(EmbeddedBlobReader.ReadInt(20320), EmbeddedBlobReader.ReadInt(20324)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20328) != 0) != 0)
                {
                    SecondaryMessage = string.Format(EmbeddedStringReader.ReadString(638840), SecondaryMessage, SingletonHolder96.Current());
                }
                else
                {
                    SecondaryMessage = EmbeddedStringReader.ReadString(1692);
                }
                SecondaryTable2.TableName = EmbeddedStringReader.ReadString(635553);
            }
            catch (Exception ex)
            {
                // A failure here changes only SecondaryMessage, so the results of
                // LoadClientRecords stay as they were.
                SecondaryMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20332), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(638873));
            }
        }
    }
}
