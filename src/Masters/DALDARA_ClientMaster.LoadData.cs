/*
 * Builds and runs three client queries, each filling its own result table and status field
 * (primary, secondary, tertiary). Each loader puts its SQL text together from stored text pieces,
 * appends filter clauses only for the search values that are set, and adds a date block when
 * either date bound is present. After ExecuteQuery returns, the loader checks the start of the
 * status against a stored success marker. On a match it names the table; otherwise it adds context
 * to the status and leaves the table unnamed. Exceptions never escape a loader; they become that
 * loader's status text.
 */
using System;
using System.Linq;
using System.Text;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        #region ----- PRIAVTE METHOD -----

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills PrimaryTable and PrimaryStatus; callers should read both together, since a failed
        /// run still assigns whatever ExecuteQuery returned.
        /// </summary>
        private void LoadPrimaryData()
        {
            try
            {
                var strBld = new StringBuilder();

                // The fixed head of the query comes first; ClientId2 is appended as is, without
                // quoting or escaping.
                strBld.Append(EmbeddedStringReader.ReadString(640344));
                strBld.Append(EmbeddedStringReader.ReadString(640459));
                strBld.Append(EmbeddedStringReader.ReadString(640544));
                strBld.Append(EmbeddedStringReader.ReadString(640710) + ClientId2);
                strBld.Append(EmbeddedStringReader.ReadString(640765));
                strBld.Append(EmbeddedStringReader.ReadString(640836));
                strBld.Append(EmbeddedStringReader.ReadString(640919));

                // Each text filter is added only when its value is neither null nor empty, so an
                // empty search field widens the result instead of matching blanks; user text
                // always goes through EscapeSqlLiteral.
                if (!string.IsNullOrEmpty(ClientName))
                    strBld.Append(EmbeddedStringReader.ReadString(636682) + EscapeSqlLiteral(ClientName) + EmbeddedStringReader.ReadString(286375));
                if (!string.IsNullOrEmpty(City2))
                    strBld.Append(EmbeddedStringReader.ReadString(636853) + EscapeSqlLiteral(City2) + EmbeddedStringReader.ReadString(8258));
                if (!string.IsNullOrEmpty(ClientPhone))
                    strBld.Append(EmbeddedStringReader.ReadString(636902) + EscapeSqlLiteral(ClientPhone) + EmbeddedStringReader.ReadString(8258));

                // The date block is opened and closed as one unit, and each bound inside it is
                // optional, so it works with only a start, only an end, or both.
                if (CreatedOn.HasValue || EndDate.HasValue)
                {
                    strBld.Append(EmbeddedStringReader.ReadString(637724));
                    strBld.Append(EmbeddedStringReader.ReadString(638686) + ClientId2);
                    if (CreatedOn.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317633) + CreatedOn);
                    if (EndDate.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317732) + EndDate);
                    strBld.Append(EmbeddedStringReader.ReadString(176898));
                }

                // ExecuteQuery reports its outcome through the ref status, so the check below must
                // read the status only after this call.
                PrimaryTable = ExecuteQuery(strBld.ToString(), ref PrimaryStatus);

                // Only a span at the start of the status is compared with the success marker, and
                // the span's bounds come from stored integers. The third argument turns on
                // case-insensitive comparison when its stored integer is nonzero. If the status is
                // shorter than that span, Substring throws and the catch below handles it.
                if (string.Compare(PrimaryStatus.Substring(EmbeddedBlobReader.ReadInt(20432), EmbeddedBlobReader.ReadInt(20436)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20440) != 0) != 0)
                {
                    // On failure, the original status is kept inside the formatted message
                    // together with SingletonHolder96.Current(), and the method returns before
                    // naming the table.
                    PrimaryStatus = string.Format(EmbeddedStringReader.ReadString(641002), PrimaryStatus, SingletonHolder96.Current());
                    return;
                }
                // Primary success resets the status to the marker itself, while the other two
                // loaders clear theirs to empty.
                PrimaryStatus = EmbeddedStringReader.ReadString(1692);
                PrimaryTable.TableName = EmbeddedStringReader.ReadString(635609);
            }
            catch (Exception ex)
            {
                // Any exception, including one from building the text, ends as a status message;
                // PrimaryTable keeps whatever value it had before the failing step.
                PrimaryStatus = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20444), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(635609));
            }
        }

        /// <summary>
        /// Same flow as LoadPrimaryData against SecondaryTable and SecondaryStatus, with a
        /// different head and one extra filter.
        /// </summary>
        private void LoadSecondaryData()
        {
            try
            {
                var strBld = new StringBuilder();

                strBld.Append(EmbeddedStringReader.ReadString(438833));
                strBld.Append(EmbeddedStringReader.ReadString(641047));
                strBld.Append(EmbeddedStringReader.ReadString(60708) + ClientId2);

                if (!string.IsNullOrEmpty(ClientName))
                    strBld.Append(EmbeddedStringReader.ReadString(636682) + EscapeSqlLiteral(ClientName) + EmbeddedStringReader.ReadString(286375));
                if (!string.IsNullOrEmpty(City2))
                    strBld.Append(EmbeddedStringReader.ReadString(636853) + EscapeSqlLiteral(City2) + EmbeddedStringReader.ReadString(8258));
                if (!string.IsNullOrEmpty(ClientPhone))
                    strBld.Append(EmbeddedStringReader.ReadString(636902) + EscapeSqlLiteral(ClientPhone) + EmbeddedStringReader.ReadString(8258));
                // The extra clause is controlled by ClientCode alone, but it places FullName,
                // ClientCode and Phone2 into the text, each escaped.
                if (!string.IsNullOrEmpty(ClientCode))
                    strBld.Append(EmbeddedStringReader.ReadString(632848) + EscapeSqlLiteral(FullName) + EmbeddedStringReader.ReadString(1980) + EscapeSqlLiteral(ClientCode) + EmbeddedStringReader.ReadString(632859) + EscapeSqlLiteral(Phone2) + EmbeddedStringReader.ReadString(29552));

                if (CreatedOn.HasValue || EndDate.HasValue)
                {
                    strBld.Append(EmbeddedStringReader.ReadString(637724));
                    strBld.Append(EmbeddedStringReader.ReadString(638686) + ClientId2);
                    if (CreatedOn.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317633) + CreatedOn);
                    if (EndDate.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317732) + EndDate);
                    strBld.Append(EmbeddedStringReader.ReadString(176898));
                }

                SecondaryTable = ExecuteQuery(strBld.ToString(), ref SecondaryStatus);

                if (string.Compare(SecondaryStatus.Substring(EmbeddedBlobReader.ReadInt(20480), EmbeddedBlobReader.ReadInt(20484)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20488) != 0) != 0)
                {
                    SecondaryStatus = string.Format(EmbeddedStringReader.ReadString(641122), SecondaryStatus, SingletonHolder96.Current());
                    return;
                }
                // Success leaves SecondaryStatus empty rather than holding the marker, so callers
                // must not test for the marker here.
                SecondaryStatus = string.Empty;
                SecondaryTable.TableName = EmbeddedStringReader.ReadString(635642);
            }
            catch (Exception ex)
            {
                SecondaryStatus = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20492), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(635642));
            }
        }

        /// <summary>
        /// Same flow again for TertiaryTable and TertiaryStatus; the only difference is a further
        /// condition on the code clause.
        /// </summary>
        private void LoadTertiaryData()
        {
            try
            {
                var strBld = new StringBuilder();

                strBld.Append(EmbeddedStringReader.ReadString(641167));
                strBld.Append(EmbeddedStringReader.ReadString(641256));
                strBld.Append(EmbeddedStringReader.ReadString(60708) + ClientId2);

                if (!string.IsNullOrEmpty(ClientName))
                    strBld.Append(EmbeddedStringReader.ReadString(636682) + EscapeSqlLiteral(ClientName) + EmbeddedStringReader.ReadString(286375));
                if (!string.IsNullOrEmpty(City2))
                    strBld.Append(EmbeddedStringReader.ReadString(636853) + EscapeSqlLiteral(City2) + EmbeddedStringReader.ReadString(8258));
                if (!string.IsNullOrEmpty(ClientPhone))
                    strBld.Append(EmbeddedStringReader.ReadString(636902) + EscapeSqlLiteral(ClientPhone) + EmbeddedStringReader.ReadString(8258));
                if (!string.IsNullOrEmpty(ClientCode))
                {
                    // The code clause is added only when ClientCode is set and FullName also ends
                    // with a stored suffix; otherwise the query runs without it.
                    if (Convert.ToString(FullName).EndsWith(EmbeddedStringReader.ReadString(641307)))
                        strBld.Append(EmbeddedStringReader.ReadString(632848) + EscapeSqlLiteral(FullName) + EmbeddedStringReader.ReadString(1980) + EscapeSqlLiteral(ClientCode) + EmbeddedStringReader.ReadString(632859) + EscapeSqlLiteral(Phone2) + EmbeddedStringReader.ReadString(29552));
                }

                if (CreatedOn.HasValue || EndDate.HasValue)
                {
                    strBld.Append(EmbeddedStringReader.ReadString(637724));
                    strBld.Append(EmbeddedStringReader.ReadString(638686) + ClientId2);
                    if (CreatedOn.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317633) + CreatedOn);
                    if (EndDate.HasValue)
                        strBld.Append(EmbeddedStringReader.ReadString(317732) + EndDate);
                    strBld.Append(EmbeddedStringReader.ReadString(176898));
                }

                TertiaryTable = ExecuteQuery(strBld.ToString(), ref TertiaryStatus);

                if (string.Compare(TertiaryStatus.Substring(EmbeddedBlobReader.ReadInt(20528), EmbeddedBlobReader.ReadInt(20532)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20536) != 0) != 0)
                {
                    TertiaryStatus = string.Format(EmbeddedStringReader.ReadString(641330), TertiaryStatus, SingletonHolder96.Current());
                    return;
                }
                // As with the secondary loader, success is signalled by an empty status.
                TertiaryStatus = string.Empty;
                TertiaryTable.TableName = EmbeddedStringReader.ReadString(635675);
            }
            catch (Exception ex)
            {
                // Failures share the same context text as the other loaders, but pass this
                // loader's own table name and stored integer.
                TertiaryStatus = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20540), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(635675));
            }
        }

        #endregion
    }
}
