using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml.XPath;
using Oracle.ManagedDataAccess.Client;
namespace sydaRio.Class.Reports.MIS
{
    public sealed class DALDARA_ExportZentechFiles : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Only these two values produce SQL; any other value cast to this enum reaches the else
        /// branch and gets an error message.
        /// </summary>
        public enum ZentechExportType
        {
            Annexure_I,
            Annexure_II
        }

        public DataTable ExportZentechFiles(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, ZentechExportType ExportType, string FiredFrom, ref string ExportZentechFiles_ErrorMessage)
        {
            DataTable dtb = new DataTable();
            try
            {
                // Seting Propertise
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                // Check Authantication
                if (!MethodCheck(FiredFrom, FirmNumber, ref ExportZentechFiles_ErrorMessage))
                {
                    // A failed check leaves the error message as MethodCheck set it and
                    // returns before any SQL is built.
                    return new DataTable();
                }
                StringBuilder Sql = new StringBuilder();
                // For Export Type Is Annexure I
                if (ExportType == ZentechExportType.Annexure_I)
                {
                    Sql.Append(" SELECT '12240600'|| ");
                    // Dates are put into the SQL through C# string conversion, so their text
                    // follows the current culture's format, and DateTime.Now.Date still prints a
                    // midnight time part.
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    // rpad(' ',187,' ') pads a single space out to 187 spaces, so a line's width
                    // is these pad counts plus the lengths of the embedded values, which change
                    // with culture and with the number of digits in FirmNumber.
                    Sql.Append(" '" + FromDate + "'||rpad(' ',187,' ')|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',205,' ') AS HEDAER ");
                    Sql.Append(" FROM DUAL ");
                    // Oracle takes column names from the first branch, so the result has one
                    // column named HEDAER, and the later AS DATA aliases do not add columns.
                    Sql.Append(" UNION ALL ");
                    Sql.Append(" select '02'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" 'Annexure I  Capital Statement '||rpad(' ',24,' ')|| ");
                    Sql.Append(" '" + FromDate + "'|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',213,' ') AS DATA FROM DUAL ");
                }
                // For Export Type Is Annexure II
                else if (ExportType == ZentechExportType.Annexure_II)
                {
                    Sql.Append(" SELECT '12240600'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" '" + FromDate + "'||rpad(' ',187,' ')|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',205,' ') AS HEDAER ");
                    Sql.Append(" FROM DUAL ");
                    Sql.Append(" UNION ALL ");
                    // Annexure II reuses the same first line, then adds one line starting '20' and
                    // two starting '03', for debit and credit.
                    Sql.Append(" select '20'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" 'Annexure II  Debit/Credit Statement'||rpad(' ',20,' ')|| ");
                    Sql.Append(" '" + FromDate + "'|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',213,' ') AS DATA FROM DUAL ");
                    Sql.Append(" union all ");
                    Sql.Append(" select '03'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    // The pads even out the labels: "Annexure II  Debit" is 18 characters plus 2,
                    // and "Annexure II  Credit" is 19 plus 1, so both reach 20.
                    Sql.Append(" 'Annexure II  Debit'||rpad(' ',2,' ')|| ");
                    Sql.Append(" '" + FromDate + "'|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',226,' ') AS DATA FROM DUAL ");
                    Sql.Append(" union all ");
                    Sql.Append(" select '03'|| ");
                    Sql.Append(" '" + FirmNumber + "'|| ");
                    Sql.Append(" '" + DateTime.Now.Date + "'|| ");
                    Sql.Append(" 'Annexure II  Credit'||rpad(' ',1,' ')|| ");
                    Sql.Append(" '" + FromDate + "'|| ");
                    Sql.Append(" '" + ToDate + "'||rpad(' ',226,' ') AS DATA FROM DUAL ");
                }
                else
                {
                    ExportZentechFiles_ErrorMessage = "Please Select Correct Export Type";
                    return new DataTable();
                }
                // Caling Method
                dtb = ExecuteQuery(Sql.ToString(), ref ExportZentechFiles_ErrorMessage);
                // Check Error
                if (!ExportZentechFiles_ErrorMessage.StartsWith("Success"))
                {
                    return new DataTable();
                }
                dtb.TableName = "ExportZentechFiles";
                // On success the message is cleared, so callers test for an empty string, not for
                // "Success".
                ExportZentechFiles_ErrorMessage = string.Empty;
                return dtb;
            }
            catch (Exception err)
            {
                // The returned dtb is the empty table made at the start unless ExecuteQuery had
                // already replaced it.
                ExportZentechFiles_ErrorMessage = BuildErrorMessage(err, 0, "Class_Reports_MIS_ExportZentechFiles", "ExportZentechFiles");
                return dtb;
            }
        }
    }
}
