/*
 * Builds and runs a ledger register query for one firm and returns its rows as a DataTable. The
 * caller's credentials go onto the inherited connection properties, and
 * FirmAccessChecker.Authorize must approve FiredFrom for FirmNumber before any SQL is built. The
 * SQL is a fixed block of embedded fragments followed by the firm, the CombinedText clause, the
 * financial year and the date range. Up to seven optional filters come next, each added only when
 * its input is set, and two closing fragments end the text. ExecuteQuery then runs it, and its
 * status string decides whether SUCCESS or an error text goes into the ref message.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Relies on DALDARA_Connection for the Ora credential properties, CombinedText, ExecuteQuery
    /// and BuildErrorMessage; it keeps no state of its own.
    /// </summary>
    public sealed class DALDARA_LedgerRegister : DALDARA_Connection
    {
        public DALDARA_LedgerRegister()
        {
        }
        /// <summary>
        /// The firm, the financial year and the two dates are always applied. Empty strings and a
        /// VoucherType of 0 leave their clauses out, so passing nothing but those four returns the
        /// whole date range for the firm.
        /// </summary>
        public DataTable LedgerRegister(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string FromAccountCode, string ToAccountCode, string FromAccountName, string ToAccountName, string UDSAccountCode, string BranchCode, int VoucherType, string FinancialYear, string FiredFrom, ref string LedgerRegister_ErrorMessage)
        {
            DataTable lclResult = new DataTable();
            try
            {
                // These must be set before Authorize and ExecuteQuery, both of which work on this
                // instance.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // On refusal, an empty table is returned and the message holds what Authorize
                // wrote.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref LedgerRegister_ErrorMessage))
                {
                    return new DataTable();
                }

                string DALDARASql = string.Empty;
                string DALDARA_SP_Error = string.Empty;

                // Each Append call extends the running text with one fragment and its result
                // replaces the text, so these fragments appear in exactly this order.
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538374));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538528));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(33889));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538680));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538755));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538818));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538893));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538962));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539037));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539106));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539181));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539244));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539319));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539372));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539447));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539516));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539591));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539664));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539739));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539816));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539891));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(539956));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540033));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540088));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540165));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540216));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540293));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540352));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(150038));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(35171));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(72130));
            // FirmNumber is concatenated as integer digits, so it needs no escaping.
            DALDARASql = DALDARASql + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();

            // This clause is skipped when CombinedText is null or empty; otherwise one embedded
            // substring in it is replaced by another before formatting.
            if (!string.IsNullOrEmpty(CombinedText))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453))));
            }

            // This clause is unconditional. A null FinancialYear passes through EscapeSqlText as
            // null, and string.Format renders a null argument as empty text, so the clause is
            // still added with nothing in it.
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(53399), EscapeSqlText(FinancialYear)));
                // Both dates are formatted with the current culture, following the format items in
                // the embedded fragments.
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(540405), FromDate));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(540514), ToDate));
            // Zero means no voucher filter. Any other value, negatives included, is appended as
            // digits: VoucherType 5 adds the fragment followed by 5.
            if (VoucherType != 0)
            {
                DALDARASql = DALDARASql + EmbeddedStringReader.Get(540623) + VoucherType.ToString();
            }

            // Every text filter below is added only when non-empty, and its quotes are doubled
            // first.
            if (!string.IsNullOrEmpty(BranchCode))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(389463), EscapeSqlText(BranchCode)));
            }

            if (!string.IsNullOrEmpty(UDSAccountCode))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(286991), EscapeSqlText(UDSAccountCode)));
            }

            // The from and to bounds are separate clauses, so a caller may give one bound without
            // the other, for codes and names alike.
            if (!string.IsNullOrEmpty(FromAccountCode))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(287056), EscapeSqlText(FromAccountCode)));
            }

            if (!string.IsNullOrEmpty(ToAccountCode))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(287121), EscapeSqlText(ToAccountCode)));
            }

            if (!string.IsNullOrEmpty(FromAccountName))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(540670), EscapeSqlText(FromAccountName)));
            }

            if (!string.IsNullOrEmpty(ToAccountName))
            {
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(540735), EscapeSqlText(ToAccountName)));
            }
            // These closing fragments must stay after all optional clauses; a filter appended
            // after them would change the SQL.
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(540800));
            DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(541012));
                lclResult = ExecuteQuery(DALDARASql, ref DALDARA_SP_Error);


            // Only the leading part of the status string is checked against SUCCESS, ignoring case
            // when the blob value is non-zero. A status shorter than that range makes Substring
            // throw, which the catch turns into an error message.
            if (string.Compare(DALDARA_SP_Error.Substring(EmbeddedBlobReader.ReadInt(19056), EmbeddedBlobReader.ReadInt(19060)), "SUCCESS", EmbeddedBlobReader.ReadInt(19064) != 0) != 0)
            {
                LedgerRegister_ErrorMessage = string.Format("Error in LedgerRegister Reports Section", DALDARA_SP_Error, SingletonHolder96.Current());
                return new DataTable();
            }

            // TableName and SUCCESS are set only here, after the status check has passed.
            lclResult.TableName = "LedgerRegister";
            LedgerRegister_ErrorMessage = "SUCCESS";

            return lclResult;
             }
            catch (Exception ex)
            {
                // Any exception, including one raised after the query ran, ends here; lclResult is
                // returned unchanged, so it may contain rows even though the message reports an
                // error.
                LedgerRegister_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19068), "Error in LedgerRegister DLL", "LedgerRegister");
                return lclResult;
            }

        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal, so Men's becomes Men''s.
        /// A null value is returned as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


    }
}
