/*
 * Builds and runs two SQL statements in sequence to produce a group-wise trial balance table,
 * using the inherited credentials and ExecuteQuery. The first query is keyed by firm number and
 * financial year and yields a date read from one of its rows. The second, longer statement embeds
 * that date along with the requested date range, firm, year, and optional text and branch filters.
 * Errors from either query or from any thrown exception are returned through the ref message
 * rather than thrown.
 */
using System;
using System.Linq;
using sydaRio.Class.Utility;
using System.Data;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Report class that runs the group-wise trial balance queries through the connection members
    /// it inherits from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_GroupwiseTrialBalance : DALDARA_Connection
    {

        public DALDARA_GroupwiseTrialBalance()
        {
        }


        /// <summary>
        /// Runs authorization, then the first query, then the second. Each step can end the call
        /// early with a partial or empty table and a filled-in GroupwiseTrialBalance_ErrorMessage.
        /// On success that message is set to the same string that each query's error check compares
        /// against.
        /// </summary>
        public DataTable GroupwiseTrialBalance(string UserName, string Password, string DataString, int FirmNumber, DateTime FromTBDate, DateTime ToTBDate, string FinancialYear, string BranchCode, string FiredFrom, ref string GroupwiseTrialBalance_ErrorMessage)
        {

            // Created up front so every path, including the catch block, returns a non-null table.
            DataTable GroupwiseTrialBalanceTbl = new DataTable();
            string Sql = string.Empty;
            string ErrorMessage = string.Empty;

            try
            {
                // The credentials are stored on the inherited members first, so the instance
                // passed to Authorize and used by ExecuteQuery carries them.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref GroupwiseTrialBalance_ErrorMessage))
                {
                    // A denied caller gets a new empty table instead of the local table, and no
                    // query is run.
                    return new DataTable();
                }

                // The first statement is concatenated from fixed fragments. Their order matters
                // because each piece is appended directly to the previous text.
                Sql = Sql + EmbeddedStringReader.ReadString(287607);

                Sql = Sql + EmbeddedStringReader.ReadString(66082);

                // FirmNumber is an int, so it is appended as plain digits rather than passed
                // through string.Format.
                Sql = Sql + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();

                // FinancialYear is inserted through the format item of the read template, without
                // any quoting beyond what that template holds.
                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(44074), FinancialYear);

                GroupwiseTrialBalanceTbl = this.ExecuteQuery(Sql, ref ErrorMessage);

                // Takes a substring of the returned message at an offset and length read from the
                // blob and compares it with a fixed string. The case-sensitivity flag also comes
                // from the blob. A nonzero result is treated as failure. A message shorter than
                // the requested span makes Substring throw, which lands in the catch block.
                if (string.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(9424), EmbeddedBlobReader.ReadInt(9428)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(9432) != 0) != 0)
                {

                    // The failure text wraps the query's own message between a fixed prefix and
                    // the value from SingletonHolder96.Current().
                    GroupwiseTrialBalance_ErrorMessage = string.Concat(EmbeddedStringReader.ReadString(287644), ErrorMessage, SingletonHolder96.Current());

                    return GroupwiseTrialBalanceTbl;
                }

                // Reads a DateTime from a row of the first result, at an index taken from the
                // blob. If the table has too few rows the indexer throws. If the field is DBNull,
                // Field<DateTime> throws. Both cases go to the catch block.
                DateTime FirmStartDate = GroupwiseTrialBalanceTbl.Rows[EmbeddedBlobReader.ReadInt(9436)].Field<DateTime>(EmbeddedStringReader.ReadString(31136));

                // Cleared so the second statement does not carry the first statement's text.
                Sql = string.Empty;

                // The same three fragments repeat after each of several differing pieces below.
                // Any edit must keep that pattern aligned or the statement text changes shape.
                Sql = Sql + EmbeddedStringReader.ReadString(287699);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(287778);

                Sql = Sql + EmbeddedStringReader.ReadString(287845);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(287886);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(287945);

                Sql = Sql + EmbeddedStringReader.ReadString(288012);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(288063);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(288124);

                Sql = Sql + EmbeddedStringReader.ReadString(288193);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(288236);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(288295);

                Sql = Sql + EmbeddedStringReader.ReadString(288364);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(288417);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(288478);

                Sql = Sql + EmbeddedStringReader.ReadString(288569);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(288634);

                Sql = Sql + EmbeddedStringReader.ReadString(33889);

                Sql = Sql + EmbeddedStringReader.ReadString(288693);

                Sql = Sql + EmbeddedStringReader.ReadString(288784);

                Sql = Sql + EmbeddedStringReader.ReadString(34046);

                Sql = Sql + EmbeddedStringReader.ReadString(71579);

                Sql = Sql + EmbeddedStringReader.ReadString(288855);

                Sql = Sql + EmbeddedStringReader.ReadString(288914);

                Sql = Sql + EmbeddedStringReader.ReadString(289017);

                // The date is formatted through the template's format item, so its text form
                // depends on that item and on the current thread culture.
                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(289070), (object)FromTBDate);

                Sql = Sql + EmbeddedStringReader.ReadString(289250);

                Sql = Sql + EmbeddedStringReader.ReadString(267568);

                Sql = Sql + EmbeddedStringReader.ReadString(289386);

                Sql = Sql + EmbeddedStringReader.ReadString(289443);

                Sql = Sql + EmbeddedStringReader.ReadString(289017);

                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(289518), (object)FromTBDate);

                Sql = Sql + EmbeddedStringReader.ReadString(289250);

                Sql = Sql + EmbeddedStringReader.ReadString(267568);

                Sql = Sql + EmbeddedStringReader.ReadString(289386);

                Sql = Sql + EmbeddedStringReader.ReadString(289704);

                Sql = Sql + EmbeddedStringReader.ReadString(289779);

                Sql = Sql + EmbeddedStringReader.ReadString(152323);

                Sql = Sql + EmbeddedStringReader.ReadString(152418);

                Sql = Sql + EmbeddedStringReader.ReadString(289959);

                // FirmNumber is appended as plain digits here as in the first query.
                Sql = Sql + EmbeddedStringReader.ReadString(152590) + FirmNumber.ToString();

                // This filter is appended only when the inherited CombinedText is not empty. The
                // text has one substring replaced before it is built into the clause.
                if (!string.IsNullOrEmpty(CombinedText))
                {

                    Sql = Sql + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910)));
                }

                // The year is inserted again, followed by the date taken from the first query and
                // then the requested end date.
                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(290064), FinancialYear);

                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(290149), (object)FirmStartDate);

                Sql = Sql + string.Format(EmbeddedStringReader.ReadString(290250), (object)ToTBDate);

                // With a null or empty BranchCode this clause is left out entirely.
                if (!string.IsNullOrEmpty(BranchCode))
                {

                    Sql = Sql + string.Format(EmbeddedStringReader.ReadString(227911), BranchCode);
                }

                Sql = Sql + EmbeddedStringReader.ReadString(290351);

                Sql = Sql + EmbeddedStringReader.ReadString(290462);

                Sql = Sql + EmbeddedStringReader.ReadString(290533);

                // The second result replaces the first in the local table, so later returns carry
                // only this result.
                GroupwiseTrialBalanceTbl = this.ExecuteQuery(Sql, ref ErrorMessage);

                // Uses the same substring comparison as the first check, but with its own
                // blob-read offset, length and case flag.
                if (string.Compare(ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(9440), EmbeddedBlobReader.ReadInt(9444)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(9448) != 0) != 0)
                {

                    GroupwiseTrialBalance_ErrorMessage = string.Concat(EmbeddedStringReader.ReadString(287644), ErrorMessage, SingletonHolder96.Current());

                    return GroupwiseTrialBalanceTbl;
                }

                // The table name is set only when both queries succeed. Error returns keep
                // whatever name the query produced.
                GroupwiseTrialBalanceTbl.TableName = EmbeddedStringReader.ReadString(290560);

                GroupwiseTrialBalance_ErrorMessage = EmbeddedStringReader.ReadString(1692);

                return GroupwiseTrialBalanceTbl;

            }
            catch (System.Exception ex)
            {
                // Returns whatever the local table holds when the exception occurred. That is an
                // empty table if the failure came before the first query, or the first query's
                // result if it came during the date read or while building the second query. The
                // same name read for the table name is passed here.
                GroupwiseTrialBalance_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(9452), EmbeddedStringReader.ReadString(290603), EmbeddedStringReader.ReadString(290560));
                return GroupwiseTrialBalanceTbl;
            }

        }

    }


}
