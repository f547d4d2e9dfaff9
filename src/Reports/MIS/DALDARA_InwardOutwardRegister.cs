/*
 * Runs one register query for a firm and returns its rows as a DataTable. The caller's Oracle
 * credentials are set on the inherited connection properties, and FirmAccessChecker decides
 * whether FiredFrom may read FirmNumber. A SQL text is then assembled from embedded fragments, the
 * date range and optional filters, and passed to ExecuteQuery. Failures are reported through the
 * ref message, not thrown: success writes SUCCESS, and each failure path returns either an empty
 * table or whatever ExecuteQuery had already produced.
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
    /// OraUserName, ExecuteQuery and BuildErrorMessage come from DALDARA_Connection; this class
    /// adds only the report method and the quote helper.
    /// </summary>
    public sealed class DALDARA_InwardOutwardRegister : DALDARA_Connection
    {
        public DALDARA_InwardOutwardRegister()
        {
        }
        /// <summary>
        /// The ref message is the only reliable failure signal, because a query that matches
        /// nothing also yields an empty table.
        /// </summary>
        public DataTable InwardOutwardRegister(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, int DocumentCode, int DispatchCode, string InOrOut, string FiredFrom, ref string InwardOutwardRegister_ErrorMessage)
        {
            DataTable lclResult = new DataTable();
            try
            {
                // The credentials are set first, so they are in place both when this instance is
                // handed to FirmAccessChecker.Authorize and when ExecuteQuery runs.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // When access is refused, no SQL is built and the message is whatever Authorize
                // wrote.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref InwardOutwardRegister_ErrorMessage))
                {
                    return new DataTable();
                }

                string DALDARASql = string.Empty;
                string DALDARA_SP_Error = string.Empty;

                // Each step passes the text so far and one fragment to
                // SharedInstanceHolder90.Append and keeps the result, so the order of these steps
                // is the order of the final SQL.
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(536794));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(536924));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537029));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(33889));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537148));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537231));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(34046));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537268));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537307));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537360));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537578));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(537663));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(52836));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(54626));
                // FirmNumber is an int, so its text is digits only and is appended without
                // quoting.
                DALDARASql = DALDARASql + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();

                if (!string.IsNullOrEmpty(CombinedText))
                {
                    DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(498287))));
                }

                // string.Format renders each DateTime with the current culture, following the
                // format items in the embedded fragment.
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(537748), FromDate));
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(537839), ToDate));

                // A code below the threshold read from the blob adds no clause, which leaves that
                // filter off.
                if (DocumentCode >= EmbeddedBlobReader.ReadInt(19032))
                {
                    DALDARASql = DALDARASql + EmbeddedStringReader.Get(537930) + DocumentCode.ToString();
                }

                if (DispatchCode >= EmbeddedBlobReader.ReadInt(19036))
                {
                    DALDARASql = DALDARASql + EmbeddedStringReader.Get(537983) + DispatchCode.ToString();
                }

                // InOrOut is the only free text in this query, so its quotes are doubled before
                // formatting.
                if (!string.IsNullOrEmpty(InOrOut))
                {
                    DALDARASql = SharedInstanceHolder90.Append(DALDARASql, string.Format(EmbeddedStringReader.Get(538036), EscapeSqlText(InOrOut)));
                }
                DALDARASql = SharedInstanceHolder90.Append(DALDARASql, EmbeddedStringReader.Get(538095));

                lclResult = ExecuteQuery(DALDARASql, ref DALDARA_SP_Error);
                // The leading part of the status is compared with SUCCESS, ignoring case when the
                // blob value is non-zero. A status shorter than the substring range makes
                // Substring throw, and the catch below handles it.
                if (string.Compare(DALDARA_SP_Error.Substring(EmbeddedBlobReader.ReadInt(19040), EmbeddedBlobReader.ReadInt(19044)), "SUCCESS", EmbeddedBlobReader.ReadInt(19048) != 0) != 0)
                {
                    InwardOutwardRegister_ErrorMessage = string.Format("Error in LedgerRegister Reports Section", DALDARA_SP_Error, SingletonHolder96.Current());
                    return new DataTable();
                }

                // The table is named and SUCCESS is written only on this path.
                lclResult.TableName = "InwardOutwardRegister";
                InwardOutwardRegister_ErrorMessage = "SUCCESS";

                return lclResult;

            }
            catch (Exception ex)
            {
                // lclResult is returned as is, so it may still hold rows if the exception came
                // after ExecuteQuery.
                InwardOutwardRegister_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19052), "Error in LedgerRegister DLL", "InwardOutwardRegister");
                return lclResult;
            }
        }

        /// <summary>
        /// Doubles each single quote so the text fits inside a quoted SQL literal: Men's becomes
        /// Men''s. A null value stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
