/*
 * Returns a table of register rows for one firm and a date range, optionally narrowed by client
 * code and name bounds. Caller credentials are set on the inherited connection members, and a
 * check call can reject the request early. Query text is then built from embedded fragments, with
 * the firm number substituted and the caller's filter values appended. After ExecuteQuery, a slice
 * of the returned status string decides between the named result table and an empty one. Errors go
 * back through the ref message parameter rather than as exceptions.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using Support;
namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_POARegister : DALDARA_Connection
    {
        public DALDARA_POARegister(){}

        #region "POA Register()"
        /// <summary>
        /// Every exit returns a table and sets POARegister_ErrorMessage; on success that message is
        /// the same embedded string the status slice is compared against.
        /// </summary>
        public DataTable POARegister(string UserName, string Password, string DataString, Int32 FirmNumber, DateTime FromDate, DateTime ToDate,
                                     string FromClientCode, string ToClientCode, string FromClientName, string ToClientName,
                                     string UDSClientCode, string FiredFrom, ref string POARegister_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();

            try
            {
                // Stored before MethodCheck and ExecuteQuery run, so both see the caller's
                // credentials.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // The message is passed by ref so the check can fill it; a failed check returns an
                // empty table without querying.
                if (!MethodCheck(FiredFrom, FirmNumber, ref POARegister_ErrorMessage))
                {
                    return new DataTable();
                }

                string strSQL = String.Empty;
                string strXMLStatus = String.Empty;
                strSQL = strSQL + EmbeddedStringReader.Get(577849);
                strSQL = strSQL + EmbeddedStringReader.Get(578021);
                strSQL = strSQL + EmbeddedStringReader.Get(578227);
                strSQL = strSQL + EmbeddedStringReader.Get(578290);
                strSQL = strSQL + EmbeddedStringReader.Get(578426);
                strSQL = strSQL + EmbeddedStringReader.Get(578558);
                strSQL = strSQL + EmbeddedStringReader.Get(578720);
                strSQL = strSQL + EmbeddedStringReader.Get(578878);
                strSQL = strSQL + EmbeddedStringReader.Get(579001);
                strSQL = strSQL + EmbeddedStringReader.Get(579068);
                strSQL = strSQL + EmbeddedStringReader.Get(35171);
                strSQL = strSQL + EmbeddedStringReader.Get(579280);
                strSQL = strSQL + EmbeddedStringReader.Get(129131);
                strSQL = strSQL + EmbeddedStringReader.Get(79946);
                strSQL = strSQL + EmbeddedStringReader.Get(52836);
                strSQL = strSQL + EmbeddedStringReader.Get(54626);
                strSQL = strSQL + EmbeddedStringReader.Get(38153);
                // Only text appended so far gets the firm number; clauses added below are not
                // searched for the placeholder.
                strSQL = strSQL.Replace(EmbeddedStringReader.Get(35400), FirmNumber.ToString());

                // The DateTime is boxed and formatted by the fragment's own format string.
                strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579337), (object)FromDate);
                strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579442), (object)ToDate);

                // Each optional filter is appended only when its value is non-empty, so an empty
                // bound leaves that side of the range open.
                if (!(IsStringEmptyORNull(UDSClientCode)))
                {
                    strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579547), EscapeSqlLiteral(UDSClientCode));
                }

                if (!(IsStringEmptyORNull(FromClientCode)))
                {
                    strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579610), EscapeSqlLiteral(FromClientCode));
                }

                if (!(IsStringEmptyORNull(ToClientCode)))
                {
                    strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579673), EscapeSqlLiteral(ToClientCode));
                }

                if (!(IsStringEmptyORNull(FromClientName)))
                {
                    // Name bounds pass through FilterClientName first and are escaped afterwards,
                    // so quotes in its output are doubled too.
                    strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579736), EscapeSqlLiteral(FilterClientName(FromClientName)));
                }

                if (!(IsStringEmptyORNull(ToClientName)))
                {
                    strSQL = strSQL + String.Format(EmbeddedStringReader.Get(579811), EscapeSqlLiteral(FilterClientName(ToClientName)));
                }

                strSQL = strSQL + EmbeddedStringReader.Get(113174);
                strSQL = strSQL + EmbeddedStringReader.Get(556888);
				objDataTable = ExecuteQuery(strSQL, ref strXMLStatus);
				// The third argument makes the comparison case-insensitive when the looked-up flag
				// is nonzero.
				if (String.Compare(strXMLStatus.Substring(EmbeddedBlobReader.Lookup(19532), EmbeddedBlobReader.Lookup(19536)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(19540) != 0) != 0)
                {
                    POARegister_ErrorMessage = string.Format(EmbeddedStringReader.Get(579886), strXMLStatus, SingletonHolder96.Current());
                    return new DataTable();
				}
				objDataTable.TableName = EmbeddedStringReader.Get(579921);
				POARegister_ErrorMessage = EmbeddedStringReader.Get(1692);
				return objDataTable;
			}
			catch (Exception ex)
			{
                // Returns whatever objDataTable holds here: the initial empty table, or the query
                // result if the failure came after ExecuteQuery.
                POARegister_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(19544), EmbeddedStringReader.Get(579944), EmbeddedStringReader.Get(579921));
				return objDataTable;
			}
		}
        #endregion

        private static string EscapeSqlLiteral(string value)
        {
            // Null comes back unchanged; each single quote is doubled, so O'Neil becomes O''Neil.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
