/*
 * Reads and writes the branch records of one firm. BranchMaster builds a filtered, optionally
 * paged select on dp_branchmaster, and AddEditDelete sends one save request to the FP_BranchMaster
 * routine. Both methods first copy the caller's user name, password and connection string onto the
 * inherited connection fields and store the firm number, then run their command through the base
 * class helpers. The outcome text of the last call is left in BranchMaster_ErrorMessage, so each
 * call overwrites the message of the one before.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_BranchMaster : sydaRio.Class.Utility.DALDARA_Connection
    {
        private Int32 intFirmNumber;
        /// <summary>
        /// After a successful read this holds the status text from ExecuteQuery, which starts with
        /// "Success"; otherwise it holds the error or "No record found." text.
        /// </summary>
        public string BranchMaster_ErrorMessage = string.Empty;
        /// <summary>
        /// Allow-list for ConditionFiled. The matched entry, not the caller's text, is written into
        /// the SQL, so a condition column is always one of these spellings, including UDS_Firm_Id
        /// and tempid, which are not in the select list.
        /// </summary>
        private static readonly string[] strConditionColumns = new string[]
        {
            "PK_BRRANCH", "BranchCode", "BranchName", "BranchAddress1", "BranchAddress2", "BranchAddress3",
            "BranchCity", "BranchState", "BranchCountry", "BranchZip", "BranchPhone", "BranchFax", "BranchEmail",
            "ROCode", "Activatedate", "Deactivatedate", "Remarks", "Branchstatus", "Contactperson", "Designation",
            "Persontrainedin", "UDS_Firm_Id", "tempid"
        };
        public DALDARA_BranchMaster()
        {
        }

        /// <summary>
        /// Returns null when MethodCheck rejects the call, an empty table on any error or when no
        /// rows match, and otherwise the rows in a table named "BranchMaster". Details are left in
        /// BranchMaster_ErrorMessage.
        /// </summary>
        public DataTable BranchMaster(string UserName, string Password, string DataString, Int32 FirmNumber, Int32 CurrentRowNo,
       string ConditionFiled, string ConditionString, string ConditionValue, string FiredFrom, string UDSBranchId = "", string FromBranchName = "", string ToBranchName = "",
       string FromBranchCode = "", string ToBranchCode = "")
        {
            try
            {
                String strSQLString = string.Empty;
                StringBuilder strSQL = new System.Text.StringBuilder();

                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                intFirmNumber = FirmNumber;

                if (!MethodCheck(FiredFrom, FirmNumber, ref BranchMaster_ErrorMessage))
                {
                    return null;
                }

                // The window function count(*) over () puts the total number of matching rows on
                // every row as RecordCount, so a caller can size its paging from any single row.
                strSQL = strSQL.Append("select PK_BRRANCH , BranchCode , BranchName , " +
                                      "  BranchAddress1 , BranchAddress2 , BranchAddress3 ," +
                                      "  BranchCity , BranchState , BranchCountry , BranchZip ," +
                                      "  BranchPhone , BranchFax , BranchEmail , ROCode , " +
                                      " Activatedate , Deactivatedate , Remarks , Branchstatus ," +
                                      " Contactperson , Designation , Persontrainedin , count(*) over () as RecordCount " +
                                      " from dp_branchmaster where UDS_Firm_Id='" + intFirmNumber + "' ");

                // CombinedText is never set by this method, so this filter depends on whatever
                // value it already holds.
                if (!string.IsNullOrWhiteSpace(CombinedText))
                {
                    strSQL = strSQL.Append(" and PK_BRRANCH = '" + CombinedText.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(UDSBranchId))
                {
                    strSQL = strSQL.Append(" and PK_BRRANCH='" + UDSBranchId.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(FromBranchName))
                {
                    // The From/To bounds are inclusive string comparisons, and either one can be
                    // given alone. Quotes are doubled, so O'Neil is sent as 'O''Neil'.
                    strSQL = strSQL.Append(" and BranchName>='" + FromBranchName.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(ToBranchName))
                {
                    strSQL = strSQL.Append(" and BranchName<='" + ToBranchName.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(FromBranchCode))
                {
                    strSQL = strSQL.Append(" and BranchCode>='" + FromBranchCode.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(ToBranchCode))
                {
                    strSQL = strSQL.Append(" and BranchCode<='" + ToBranchCode.Replace("'", "''") + "'");
                }
                // Paging applies only past the first 20 rows: with CurrentRowNo 40, only rows
                // whose tempid is 41 or more are returned, and 20 or less adds no filter.
                if (CurrentRowNo > 20)
                {
                    strSQL = strSQL.Append(" and tempid>" + CurrentRowNo + "");
                }
                if (!string.IsNullOrEmpty(ConditionString))
                {
                    // Matching is case-insensitive after trimming, and a null field is treated as
                    // empty, so it matches no column and gets the invalid-field result.
                    string strConditionColumn = strConditionColumns.FirstOrDefault(c => string.Equals(c, (ConditionFiled ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
                    if (strConditionColumn == null)
                    {
                        BranchMaster_ErrorMessage = string.Format("Invalid condition field.{0}", Environment.NewLine);
                        return new DataTable();
                    }
                    // With BranchName and "A%" this appends " and BranchName like 'A%'".
                    strSQL.Append(string.Format("{0} {1} {2} '{3}'", " and ", strConditionColumn, "like", ConditionString.Replace("'", "''")));
                    // ConditionValue adds a second pattern on the same column, and a row must
                    // match both.
                    if (!string.IsNullOrEmpty(ConditionValue))
                    {
                        strSQL.Append(string.Format(" {0} {1} {2} '{3}'", "and", strConditionColumn, "like", ConditionValue.Replace("'", "''")));
                    }

                }
                DataTable objDT = ExecuteQuery(strSQL.ToString(), ref strSQLString);

                try
                {
                    // The first seven characters of the status are compared, ignoring case, with
                    // "Success". A status shorter than seven characters makes Substring throw, and
                    // the outer catch handles that.
                    if (string.Compare(strSQLString.Substring(0, 7), "Success", true) != 0)
                    {
                        BranchMaster_ErrorMessage = string.Format("{0}{1}", strSQLString, Environment.NewLine);
                        return new DataTable();
                    }

                    if (objDT.Rows.Count < 1)
                    {
                        BranchMaster_ErrorMessage = string.Format("No record found.{0}", Environment.NewLine);
                        return new DataTable();
                    }
                    else
                    {
                        BranchMaster_ErrorMessage = strSQLString;
                        objDT.TableName = "BranchMaster";
                        return objDT;
                    }
                }
                finally
                {
                    if (objDT != null) { objDT.Dispose(); }
                }
            }
            catch (Exception generatedExceptionName)
            {
                // Any exception while building or running the query ends here, and the caller gets
                // an empty table rather than null.
                BranchMaster_ErrorMessage = BuildErrorMessage(generatedExceptionName, (int)CodeConvention.ExceptionAction.RerurnNull, "DALDARA_BranchMaster", "BranchMaster");
                return new DataTable();
            }
        }

        public string AddEditDelete(string UserName, string Password, string DataString, Int32 FirmNumber, string EntryMode, string BranchCode, string BranchName, string BranchAddress1, string BranchAddress2,
string BranchAddress3, string BranchCity, string BranchState, string BranchCountry, string BranchZip, string BranchPhone, string BranchFax, string BranchEmail, string ROCode, DateTime? Activatedate,
DateTime? Deactivatedate, string Remarks, string Branchstatus, string Contactperson, string Designation, string Persontrainedin)
        {
            try
            {
                String strSQLString = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                intFirmNumber = FirmNumber;


                ArrayList objArl = new ArrayList();


                Int32 int_Return;
                // The list starts with an empty return-message entry, followed by one unnamed
                // entry holding the mode code.
                int_Return = objArl.Add("@p_ReturnMessage=");
                // Only "1", "2" and "3" are accepted, and each maps to its own code string.
                switch (EntryMode)
                {
                    case "1":
                        int_Return = objArl.Add("14");
                        break;
                    case "2":
                        int_Return = objArl.Add("F5");
                        break;
                    case "3":
                        int_Return = objArl.Add("28");
                        break;
                    // An unknown mode returns before any database call.
                    default:
                        BranchMaster_ErrorMessage = "Unknown save request";
                        return BranchMaster_ErrorMessage;

                }


                int_Return = objArl.Add("@p_firmno=" + Convert.ToString(intFirmNumber));

                // Field values are appended exactly as given after the '=', and a null string
                // becomes an empty value.
                int_Return = objArl.Add("@p_BranchCode=" + BranchCode + "");

                int_Return = objArl.Add("@p_BranchName=" + BranchName + "");

                int_Return = objArl.Add("@p_BranchAddress1=" + BranchAddress1 + "");


                int_Return = objArl.Add("@p_BranchAddress2=" + BranchAddress2 + "");

                int_Return = objArl.Add("@p_BranchAddress3=" + BranchAddress3 + "");

                int_Return = objArl.Add("@p_BranchCity=" + BranchCity + "");


                int_Return = objArl.Add("@p_BranchState=" + BranchState + "");

                int_Return = objArl.Add("@p_BranchCountry=" + BranchCountry + "");

                int_Return = objArl.Add("@p_BranchZip=" + BranchZip + "");


                int_Return = objArl.Add("@p_BranchPhone=" + BranchPhone + "");

                int_Return = objArl.Add("@p_BranchFax=" + BranchFax + "");

                int_Return = objArl.Add("@p_BranchEmail=" + BranchEmail + "");


                int_Return = objArl.Add("@p_ROCode=" + ROCode + "");


                // A missing date is sent as an empty value. A present date is written month first,
                // so March 5 becomes "03/05/" followed by the four-digit year.
                String TmpActivatedate = (!Activatedate.HasValue ? string.Empty : Convert.ToDateTime(Activatedate).ToString("MM/dd/yyyy"));
                int_Return = objArl.Add("@p_Activatedate=" + TmpActivatedate + "");


                String TmpDeactivatedate = (!Deactivatedate.HasValue ? string.Empty : Convert.ToDateTime(Deactivatedate).ToString("MM/dd/yyyy"));
                int_Return = objArl.Add("@p_Deactivatedate=" + TmpDeactivatedate + "");


                int_Return = objArl.Add("@p_Remarks=" + Remarks + "");


                int_Return = objArl.Add("@p_Branchstatus=" + Branchstatus + "");


                int_Return = objArl.Add("@p_Contactperson=" + Contactperson + "");


                int_Return = objArl.Add("@p_Designation=" + Designation + "");


                int_Return = objArl.Add("@p_Persontrainedin=" + Persontrainedin + "");
                // Nothing in the list is sent as a typed parameter; the status of the call comes
                // back only through strSQLString.
                ExecuteParameterizedQuery("FP_BranchMaster", objArl, ref strSQLString);
                BranchMaster_ErrorMessage = strSQLString;
            }
            catch (Exception generatedExceptionName)
            {
                // On an exception, the built error text replaces the message and is what the
                // method returns.
                BranchMaster_ErrorMessage = BuildErrorMessage(generatedExceptionName, (int)CodeConvention.ExceptionAction.RerurnNull, "DALDARA_BranchMaster", "AddEditDelete");
            }

            return BranchMaster_ErrorMessage;
        }
    }
}
