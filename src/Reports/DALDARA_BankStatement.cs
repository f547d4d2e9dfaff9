/*
 * Returns distinct mandate rows for one firm and bank whose withdrawal date lies in a range, as a
 * named DataTable, or null when the call is rejected or the query fails. The method stores the
 * caller's credentials on the instance and lets MethodCheck veto the call. It then builds one SQL
 * string and runs it with ExecuteQuery. The exception text that ExecuteQuery fills decides between
 * success and failure.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Report class over the firm's bank mandate table; connection, credentials and client
    /// validation come from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_BankStatement : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_BankStatement()
        {
        }

        public DataTable BankStatement(string UserName, string Password, string DataString, int FirmNumber, DateTime FromBankDate, DateTime ToBankDate, string BankCode, string FiredFrom, ref string BankStatement_ErrorMessage)
        {
            // Created first so that the catch block returns a table rather than null.
            DataTable dtTable = new DataTable();
            try
            {
                this.OraUserName = string.Copy(UserName);
                this.OraPassword = string.Copy(Password);
                this.OraDataString = string.Copy(DataString);
                if (!(MethodCheck(FiredFrom, FirmNumber, ref BankStatement_ErrorMessage)))
                {
                    return null;
                }
                string strSQLQuery = string.Empty;
                string strException = string.Empty;
                strSQLQuery = "";
                strSQLQuery = strSQLQuery + ("SELECT distinct BANK_CODE,NACH_TRAN_ID TRANSACTION_NO, ");
                strSQLQuery = strSQLQuery + ("BANK_NAME,CLIENT_BANK_ACCOUNT_NO CUSTOMER_BANK_ACCOUNT_NO,INTERNAL_INSTRUMENT_NO,BENEFICIARY_ACCOUNT_NO,SETUP_AMOUNT,OUT_DATE AS WITHDRAWAL_DATE,");
                strSQLQuery = strSQLQuery + ("SLIP_SERIAL_NO,SLIP_TRANDT,ADMIN_CHARGES,SERVICE_TAX,EDUCATION_CESS ");
                strSQLQuery = string.Concat(strSQLQuery, "FROM dpm_ebeacot_ach_mndt WHERE FIRM_ID=", FirmNumber.ToString());
                // A null BankCode becomes an empty literal, which matches only blank codes;
                // doubling single quotes keeps the value inside the literal.
                strSQLQuery = strSQLQuery + string.Format(" AND BANK_CODE='{0}'", (BankCode ?? string.Empty).Replace("'", "''"));
                // Both dates go in as eight-digit yyyyMMdd text, so the inclusive BETWEEN relies
                // on string order, which agrees with date order for this format; rows come back
                // newest first.
                strSQLQuery = strSQLQuery + string.Format("  AND OUT_DATE IS NOT NULL AND OUT_DATE BETWEEN '{0:yyyyMMdd}'", FromBankDate);
                strSQLQuery = strSQLQuery + string.Format("  and  '{0:yyyyMMdd}' ORDER BY OUT_DATE desc ", ToBankDate);
                dtTable = this.ExecuteQuery(strSQLQuery, ref strException);
                // Success means a slice of the exception text equals the stored value that the
                // success path later writes into the message. Any mismatch returns null. Text too
                // short for the slice makes Substring throw into the catch.
                if (string.Compare(strException.Substring(EmbeddedBlobReader.ReadInt(5284), EmbeddedBlobReader.ReadInt(5288)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5292) != 0) != 0)
                {
                    BankStatement_ErrorMessage = string.Concat(EmbeddedStringReader.ReadString(78804), strException, SingletonHolder96.Current());
                    return null;
                }
                dtTable.TableName = EmbeddedStringReader.ReadString(78843);
                BankStatement_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return dtTable;
            }
            catch (Exception ex)
            {
                // Unlike the failure branch above, an exception returns the table instead of null,
                // so callers must check the message as well as the return value.
                BankStatement_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5296), EmbeddedStringReader.ReadString(78870), EmbeddedStringReader.ReadString(78843));
                return dtTable;
            }
        }
    }
}
