/*
 * Totals settlement fee amounts per client, billing month and fee code for one firm, limited to
 * clients flagged for billing, as a named DataTable. Credentials are stored on the instance, and
 * MethodCheck may veto the call before any SQL is built. Optional filters come from the inherited
 * CombinedText, the date mode and the fee code. ExecuteQuery runs the query and fills an exception
 * text, and a slice of that text decides whether the table or null comes back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_BillSummaryFeesCodeWise : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_BillSummaryFeesCodeWise()
        {
        }

        public DataTable BillSummaryFeesCodeWise(string UserName, string Password, string DataString, int FirmNumber, bool IsBillDate, DateTime BillDate, DateTime FromTranDate, DateTime ToTranDate, string FeesCode, string FiredFrom, ref string BillSummaryFeesCodeWise_ErrorMessage)
        {
            DataTable dtTable = new DataTable();
            try
            {
                this.OraUserName = string.Copy(UserName);
                this.OraPassword = string.Copy(Password);
                this.OraDataString = string.Copy(DataString);
                if (!(MethodCheck(FiredFrom, FirmNumber, ref BillSummaryFeesCodeWise_ErrorMessage)))
                {
                    return null;
                }
                string strSQLQuery = string.Empty;
                string strException = string.Empty;
                strSQLQuery = "";
                // DP_ID drops the last three characters of CLIENT_ID, so an eleven-character id
                // ABCDEFGH123 yields ABCDEFGH, and clients sharing that prefix group and sort
                // together.
                strSQLQuery = strSQLQuery + (" SELECT SUBSTR(DPM_CLIENT_MAST.CLIENT_ID,1,LENGTH(DPM_CLIENT_MAST.CLIENT_ID)-3) DP_ID,");
                strSQLQuery = strSQLQuery + (" DPM_CLIENT_MAST.SHORT_NAME,");
                // ACTN_DATE is filtered as yyyyMMdd text below, so its first six characters are
                // year and month, which makes each row a monthly total.
                strSQLQuery = strSQLQuery + (" DPM_CLIENT_MAST.CLIENT_ID,SUBSTR(ACTN_DATE,1,6) BILL_DT,");
                strSQLQuery = strSQLQuery + (" DPT_FEES_CODE.FEES_ID,DPT_FEES_CODE.FEES_NAME,SUM(DETL_FEES_AMOUNT) FEES_AMOUNT,");
                // The WHERE clause already requires CM_BILL_REQ='Y', so in practice this column
                // follows only the fee code's BILL_REQ flag.
                strSQLQuery = strSQLQuery + ("CASE WHEN DPM_CLIENT_MAST.CM_BILL_REQ='Y' AND DPT_FEES_CODE.BILL_REQ='Y' THEN 'YES' ELSE 'NO' END BILL_REQ,");
                // In Oracle these empty literals are NULL; they only add named columns that carry
                // no data.
                strSQLQuery = strSQLQuery + ("'' BATCH_NO,");
                strSQLQuery = strSQLQuery + ("'' CM_BILL_REQ,'' BILL_STATUS,'' INVOICE_DT,''INV_NO,'' SERVICE_TAX_AMT,'' CESS_AMT ");
                strSQLQuery = strSQLQuery + (" FROM DPT_SETTLEMENT_DETAIL,DPM_CLIENT_MAST,DPT_FEES_CODE,DPT_SETTLEMENT_MASTER");
                strSQLQuery = string.Concat(strSQLQuery, " WHERE DPM_CLIENT_MAST.FIRM_ID=", FirmNumber.ToString());
                // The master table links details to clients: firm, settlement date, internal
                // transaction code and exchange must all match, and the detail firm reaches the
                // client firm only through the master.
                strSQLQuery = strSQLQuery + (" AND DPT_SETTLEMENT_MASTER.FIRM_ID=DPT_SETTLEMENT_DETAIL.FIRM_ID AND DPT_SETTLEMENT_MASTER.FIRM_ID=DPM_CLIENT_MAST.FIRM_ID ");
                strSQLQuery = strSQLQuery + (" AND DPM_CLIENT_MAST.CLIENT_ID=DPT_SETTLEMENT_MASTER.CLIENT_ID");
                strSQLQuery = strSQLQuery + (" AND DPT_SETTLEMENT_DETAIL.SETTLEMENTDATE=DPT_SETTLEMENT_MASTER.SETTLEMENTDATE");
                strSQLQuery = strSQLQuery + (" AND DPT_SETTLEMENT_MASTER.INTERNALTRANSCODE=DPT_SETTLEMENT_DETAIL.INTERNALTRANSCODE");
                strSQLQuery = strSQLQuery + (" AND DPT_SETTLEMENT_DETAIL.EXCHANGE=DPT_SETTLEMENT_MASTER.EXCHANGE");
                strSQLQuery = strSQLQuery + (" AND DPM_CLIENT_MAST.CM_BILL_REQ='Y'");
                strSQLQuery = strSQLQuery + (" AND DPT_SETTLEMENT_DETAIL.FEES_CODE=DPT_FEES_CODE.FEES_CODE");
                // An extra condition is appended only when the inherited CombinedText is
                // non-empty, built from a stored format after a stored substitution inside that
                // text.
                if (!(string.IsNullOrEmpty(this.CombinedText)))
                {
                    strSQLQuery = strSQLQuery + string.Format(EmbeddedStringReader.ReadString(80157), this.CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(80186)));
                }
                // Bill-date mode matches one exact day; otherwise both ends of the range are
                // inclusive.
                if (IsBillDate)
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_SETTLEMENT_MASTER.ACTN_DATE='{0:yyyyMMdd}'", BillDate);
                }
                else
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_SETTLEMENT_MASTER.ACTN_DATE BETWEEN '{0:yyyyMMdd}'", FromTranDate);
                    strSQLQuery = strSQLQuery + string.Format(" AND '{0:yyyyMMdd}'", ToTranDate);
                }
                // A blank or whitespace FeesCode adds no filter, so every fee code is returned.
                if (!(string.IsNullOrWhiteSpace(FeesCode)))
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_FEES_CODE.FEES_ID='{0}'", FeesCode.Replace("'", "''"));
                }
                // The grouping repeats the selected non-aggregate expressions so that SUM yields
                // one amount per prefix, client, month and fee code.
                strSQLQuery = strSQLQuery + (" GROUP BY SUBSTR(DPM_CLIENT_MAST.CLIENT_ID,1,LENGTH(DPM_CLIENT_MAST.CLIENT_ID)-3),DPM_CLIENT_MAST.SHORT_NAME,");
                strSQLQuery = string.Concat(strSQLQuery, ("DPM_CLIENT_MAST.CLIENT_ID,SUBSTR(ACTN_DATE,1,6),DPT_FEES_CODE.FEES_ID,FEES_NAME,CM_BILL_REQ,BILL_REQ "));
                strSQLQuery = string.Concat(strSQLQuery, (" ORDER BY SUBSTR(DPM_CLIENT_MAST.CLIENT_ID,1,LENGTH(DPM_CLIENT_MAST.CLIENT_ID)-3),DPM_CLIENT_MAST.CLIENT_ID,FEES_ID "));
                dtTable = this.ExecuteQuery(strSQLQuery, ref strException);
                // This is the same check as in BankStatement: a mismatching slice returns null
                // with the exception text in the message, and a text too short for the slice
                // throws into the catch, which returns the table instead.
                if (string.Compare(strException.Substring(EmbeddedBlobReader.ReadInt(5300), EmbeddedBlobReader.ReadInt(5304)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5308) != 0) != 0)
                {
                    BillSummaryFeesCodeWise_ErrorMessage = string.Concat(EmbeddedStringReader.ReadString(80571), strException, SingletonHolder96.Current());
                    return null;
                }
                dtTable.TableName = EmbeddedStringReader.ReadString(80630);
                BillSummaryFeesCodeWise_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return dtTable;
            }
            catch (Exception ex)
            {
                BillSummaryFeesCodeWise_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5312), EmbeddedStringReader.ReadString(80677), EmbeddedStringReader.ReadString(80630));
                return dtTable;
            }
        }
    }
}
