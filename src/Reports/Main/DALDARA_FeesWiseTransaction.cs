/*
 * Builds and runs a fees-wise transaction query on TMP_FEESWISETRANSACTIONS for one firm and date
 * range, optionally limited to a set of fee codes. As with the valuation query, login details go
 * onto the inherited connection and MethodCheck must pass first. The SQL is then built in a
 * StringBuilder and run through ExecuteQuery, whose status comes back in the by-reference message.
 */
using System;
using System.Text;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.Main
{
    public class DALDARA_FeesWiseTransaction : DALDARA_Connection
    {
        public DALDARA_FeesWiseTransaction()
        {
        }

        /// <summary>
        /// Returns null when MethodCheck fails. If the status does not start with "Success", dt
        /// comes back as ExecuteQuery produced it and the message keeps the source text. After an
        /// exception it is null unless the query had already run.
        /// </summary>
        public DataTable GetTransaction(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, int[] FeesCodes, string FiredFrom, ref string FeesWiseTransaction_ErrorMessage)
        {
            DataTable dt = null;

            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                if (!MethodCheck(FiredFrom, FirmNumber, ref FeesWiseTransaction_ErrorMessage))
                    return dt;

                StringBuilder sStrSQL = new StringBuilder();

                sStrSQL.Append("SELECT ");
                sStrSQL.Append("ACCOUNTCODE"); //1
                sStrSQL.Append(", TRANSDP"); //2
                // A client with no name shows its account code with "-SELVOTEC" appended, for example
                // "1234-SELVOTEC".
                sStrSQL.Append(", NVL(DPCLIENTNAME,ACCOUNTCODE||'-SELVOTEC') DPCLIENTNAME"); //3
                sStrSQL.Append(", TRANSTYPE"); //4
                sStrSQL.Append(", TRANSSLIPNO"); //5
                sStrSQL.Append(", TRANSDATE"); //6                
                sStrSQL.Append(", ISIN"); //7
                sStrSQL.Append(", SECURITYNAME"); //8
                sStrSQL.Append(", TOT_QUANTITY"); //9
                sStrSQL.Append(", TOT_STAMP_VALUE"); //10                                                

                sStrSQL.Append(" FROM TMP_FEESWISETRANSACTIONS");

                sStrSQL.Append(" WHERE FIRMNO=" + FirmNumber); //11
                sStrSQL.Append(String.Format(" AND TRANSDATE >='{0}' AND TRANSDATE<='{1}'", FromDate, ToDate)); //12

                // A null or empty array adds no filter, while {3, 7} adds AND FCODEORDER IN (3,7).
                // Integers need no quoting.
                if (FeesCodes != null)
                {
                    if ((FeesCodes.Length) > 0)
                    {
                        sStrSQL.Append(" AND FCODEORDER IN (" + string.Join(",", FeesCodes) + ")"); //14
                    }
                }

                // Only rows stored under the current Oracle session user are read.
                sStrSQL.Append(" AND USERNAME=USER"); //14

                dt = ExecuteQuery(sStrSQL.ToString(), ref FeesWiseTransaction_ErrorMessage);

                if (String.Compare(FeesWiseTransaction_ErrorMessage.Substring(0, 7), "Success", true) == 0)
                {
                    dt.TableName = "FeesWiseTransaction";
                    FeesWiseTransaction_ErrorMessage = "Success";
                }
            }
            catch (Exception ex)
            {
                FeesWiseTransaction_ErrorMessage = BuildErrorMessage(ex, 0xB0E0, "FeesWiseTransaction", "FeesWiseTransaction");
            }
            return dt;
        }
    }

}
