/*
 * Builds and runs a transaction valuation query on TMP_TRANSVALUATION for one firm. It returns
 * rows that meet a quantity or value threshold within a date range, plus optional client, group,
 * branch and name filters. Login details are set on the inherited connection and MethodCheck gates
 * the request. The SQL is then assembled as text and run through ExecuteQuery, and its status
 * string decides whether a named DataTable or null comes back beside the by-reference message.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    public sealed class DALDARA_TransactionValuation : DALDARA_Connection
    {
        public DALDARA_TransactionValuation()
        {
        }

        /// <summary>
        /// Returns null when MethodCheck fails or the query status does not start with "Success",
        /// and sets the message to exactly "Success" otherwise. After an exception it returns
        /// whatever dt held, either the empty table created up front or the query result.
        /// </summary>
        public DataTable TransactionValuation(string UserName, string Password, string DataString, int FirmNumber, string QtyOrValuation, string DrCr, decimal GreaterAmount_Qty, DateTime FromDate, DateTime ToDate, string FromClientCode, string ToClientCode, string FromClientName, string ToClientName, string UDSClientCode, string BranchCode, string FiredFrom, ref string TransactionValuation_ErrorMessage)
        {
            DataTable dt = new DataTable();

            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                // Login properties must be set before MethodCheck, since the check and the query
                // both use this connection's credentials.
                if (!MethodCheck(FiredFrom, FirmNumber, ref TransactionValuation_ErrorMessage))
                    return null;

                #region Declaration
                string sStrSQL = string.Empty;
                string ErrorMessageFromSource = string.Empty;
                #endregion

                #region Comma Seprated Fields String
                sStrSQL = sStrSQL + "SELECT ACCOUNTCODE"; //1                           
                sStrSQL = sStrSQL + ", ACTIVITYCODE"; //2      
                sStrSQL = sStrSQL + ", TRANSPARTICULARS"; //4                
                sStrSQL = sStrSQL + ", TRANSSLIPNO"; //5                                       
                sStrSQL = sStrSQL + ", TOT_QNTY_VOL"; //8          
                sStrSQL = sStrSQL + ", TOT_NET_VALUE"; //9  
                sStrSQL = sStrSQL + ", TOT_CHARGE_VALUE"; //10         
                sStrSQL = sStrSQL + ", TOT_STAMP_VALUE"; //11                                                                    
                #endregion

                #region Conditions
                // Any value other than "Q", null included, takes the valuation path: the threshold
                // applies to TOT_NET_VALUE and no ACTIVITYDATE range is added.
                if (QtyOrValuation == "Q")
                {
                    sStrSQL = sStrSQL + " FROM TMP_TRANSVALUATION";
                }
                else
                {
                    sStrSQL = sStrSQL + " FROM TMP_TRANSVALUATION";
                }
                if (QtyOrValuation == "Q")
                {
                    // With "Q" and a threshold of 100 this gives WHERE NVL(TOT_QNTY_VOL,0)>=100.
                    // NVL counts a null quantity as 0.
                    sStrSQL = sStrSQL + " WHERE NVL(TOT_QNTY_VOL,0)>=" + GreaterAmount_Qty;
                }
                else
                {
                    sStrSQL = sStrSQL + " WHERE NVL(TOT_NET_VALUE,0)>=" + GreaterAmount_Qty;
                }
                if (QtyOrValuation == "Q")
                {
                    sStrSQL = sStrSQL + " AND ACTIVITYDATE >='" + FromDate + "'"; //12
                    sStrSQL = sStrSQL + " AND ACTIVITYDATE <='" + ToDate + "'"; //13
                }
                sStrSQL = sStrSQL + " AND FIRMNO=" + FirmNumber; //14
                // EscapeQuotes doubles single quotes so DrCr stays inside its literal.
                sStrSQL = sStrSQL + " AND TRANSDRCR='" + EscapeQuotes(DrCr) + "'"; //15
                sStrSQL = sStrSQL + " AND TRANSDATE >='" + FromDate + "'"; //16
                sStrSQL = sStrSQL + " AND TRANSDATE<='" + ToDate + "'"; //17
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // Splits CombinedText on commas into a quoted list, so "A,B" becomes
                    // CLIENTGROUP IN ('A','B'). Escaping runs before the Replace, so the quotes it
                    // adds are not doubled.
                    sStrSQL = sStrSQL + " AND CLIENTGROUP IN ('" + EscapeQuotes(CombinedText).Replace(",", "','") + "')";
                }
                // Each bound is optional and applied on its own, so a null or empty bound leaves
                // that side of the range open.
                if (!string.IsNullOrEmpty(FromClientCode)) //13
                {
                    sStrSQL = sStrSQL + " AND ACCOUNTCODE >='" + EscapeQuotes(FromClientCode) + "'";
                }
                if (!string.IsNullOrEmpty(ToClientCode)) //14
                {
                    sStrSQL = sStrSQL + " AND ACCOUNTCODE <='" + EscapeQuotes(ToClientCode) + "'";
                }
                if (!string.IsNullOrEmpty(BranchCode)) //15
                {
                    // This also filters CLIENTGROUP, so with CombinedText set too, a row must pass
                    // both.
                    sStrSQL = sStrSQL + " AND CLIENTGROUP ='" + EscapeQuotes(BranchCode) + "'";
                }
                if (!string.IsNullOrEmpty(UDSClientCode)) //15
                {
                    sStrSQL = sStrSQL + " AND UCCCODE ='" + EscapeQuotes(UDSClientCode) + "'";
                }
                if (!string.IsNullOrEmpty(FromClientName)) //16
                {
                    sStrSQL = sStrSQL + " AND DPCLIENTNAME >='" + EscapeQuotes(FromClientName) + "'";
                }
                if (!string.IsNullOrEmpty(ToClientName)) //17
                {
                    sStrSQL = sStrSQL + " AND DPCLIENTNAME <='" + EscapeQuotes(ToClientName) + "'";
                }
                // USER is the Oracle session user, so only rows stored under the logged-in account
                // are read.
                sStrSQL = sStrSQL + " AND USERNAME=USER"; //18
                sStrSQL = sStrSQL + " ORDER BY ACTIVITYCODE,ACCOUNTCODE";
                #endregion

                dt = ExecuteQuery(sStrSQL, ref ErrorMessageFromSource);

                // Compares the first seven characters of the status with "Success", ignoring case.
                if (String.Compare(ErrorMessageFromSource.Substring(0, 7), "Success", true) != 0)
                {
                    TransactionValuation_ErrorMessage = String.Format("{0}\r\nRM Server Exact Time,{1}", ErrorMessageFromSource, DateTime.Now);
                    return null;
                }

                dt.TableName = "TransactionValuation";

                TransactionValuation_ErrorMessage = "Success";
            }
            catch (Exception ex)
            {
                TransactionValuation_ErrorMessage = BuildErrorMessage(ex, 0xB0DD, "TransactionValuation", "TransactionValuation");
            }
            return dt;
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal, so it's becomes it''s. Null passes
        /// through as null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
