/*
 * Lists positive holdings per branch and ISIN for one firm on a holding date, with security group
 * details and the mapped UDS branch code, optionally valued at a closing date. After storing
 * credentials and passing MethodCheck, the method builds SQL from optional closing-date,
 * CombinedText and branch-range filters. It runs the SQL with ExecuteQuery, which writes straight
 * into the caller's error message, and a slice of that message decides success. A rejected
 * MethodCheck returns null, while every later failure returns an empty table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_BranchWiseHoldingSummary : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_BranchWiseHoldingSummary()
        {
        }

        public DataTable BranchWiseHoldingSummary(string UserName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingDate, bool IsClosingDate, string FromBranchCode, string ToBranchCode, string UDSBranchCode, string FromBranchName, string ToBranchName, int FirmNumber, string FiredFrom, ref string BranchWiseHoldingSummary_ErrorMessage)
        {
            try
            {
                this.OraUserName = string.Copy(UserName);
                this.OraPassword = string.Copy(Password);
                this.OraDataString = string.Copy(DataString);
                // Declared inside the try, so the failure paths build a fresh empty table instead
                // of reusing this one.
                DataTable dtTable = new DataTable();
                string strSQLQuery = string.Empty;
                if (!(MethodCheck(FiredFrom, FirmNumber, ref BranchWiseHoldingSummary_ErrorMessage)))
                {
                    return null;
                }
                strSQLQuery = "";
                // DISTINCT collapses duplicate rows that the four-table join can produce;
                // ISIN_TYPE is the constant 0 on every row.
                strSQLQuery = strSQLQuery + ("SELECT DISTINCT ALTANEX_DPT_BILLING_HOLDING_RPT.BRANCH_CODE,0 ISIN_TYPE,");
                strSQLQuery = strSQLQuery + ("DPM_DISC_MST.GROUP_CODE,DPM_DISC_MST.GROUP_DESCRIPTION,ALTANEX_DPT_BILLING_HOLDING_RPT.ISIN,");
                // The two modes return different column names. Closing mode gives CLOSING_QTY and
                // a CLOSING_RATE from ISIN_RATES at ClosingDate, while the other mode gives empty
                // OPENING_QTY and OPENING_RATE, so code reading the table must handle both shapes.
                if (IsClosingDate)
                {
                    strSQLQuery = strSQLQuery + ("ALTANEX_DPT_BILLING_HOLDING_RPT.QTY CLOSING_QTY,");
                    strSQLQuery = strSQLQuery + string.Format("ISIN_RATES(ALTANEX_DPT_BILLING_HOLDING_RPT.ISIN,'{0:yyyyMMdd}') CLOSING_RATE,", ClosingDate);
                }
                else
                {
                    strSQLQuery = strSQLQuery + ("'' OPENING_QTY,'' OPENING_RATE,");
                }
                strSQLQuery = strSQLQuery + ("DPT_BRANCH_MSTR.BRANCH_NAME,BELROTO_UDS_BRCH.BRANCH_CODE UDS_BRANCH_CODE ");
                strSQLQuery = strSQLQuery + ("FROM ALTANEX_DPT_BILLING_HOLDING_RPT,DPT_BRANCH_MSTR,DPM_DISC_MST,BELROTO_UDS_BRCH ");
                strSQLQuery = string.Concat(strSQLQuery, "WHERE ALTANEX_DPT_BILLING_HOLDING_RPT.FIRM_ID=", FirmNumber.ToString());
                if (IsClosingDate)
                {
                    // Closing mode also drops ISINs whose rate on ClosingDate is not above zero,
                    // so unpriced securities are missing from that view.
                    strSQLQuery = strSQLQuery + string.Format(" AND ISIN_RATES(ALTANEX_DPT_BILLING_HOLDING_RPT.ISIN,'{0:yyyyMMdd}')>0", ClosingDate);
                }
                strSQLQuery = strSQLQuery + string.Format(" AND DATA_DATE='{0:yyyyMMdd}'", HoldingDate);
                strSQLQuery = strSQLQuery + (" AND ALTANEX_DPT_BILLING_HOLDING_RPT.FIRM_ID=DPM_DISC_MST.FIRM_ID ");
                strSQLQuery = strSQLQuery + (" AND DPT_BRANCH_MSTR.FIRM_ID=DPM_DISC_MST.FIRM_ID ");
                strSQLQuery = strSQLQuery + (" AND BELROTO_UDS_BRCH.FIRM_ID=DPM_DISC_MST.FIRM_ID ");
                strSQLQuery = strSQLQuery + ("AND ALTANEX_DPT_BILLING_HOLDING_RPT.ISIN=DPM_DISC_MST.ISIN ");
                strSQLQuery = strSQLQuery + ("AND ALTANEX_DPT_BILLING_HOLDING_RPT.BRANCH_CODE=DPT_BRANCH_MSTR.BRANCH_CODE ");
                // Each holding's branch code needs a matching UDS mapping row; a branch without
                // one contributes no rows.
                strSQLQuery = strSQLQuery + ("AND ALTANEX_DPT_BILLING_HOLDING_RPT.BRANCH_CODE=BELROTO_UDS_BRCH.DP_BRANCH_CODE ");
                strSQLQuery = strSQLQuery + ("AND QTY>0");
                if (!(string.IsNullOrEmpty(this.CombinedText)))
                {
                    // An extra condition is appended only when the inherited CombinedText is
                    // non-empty, built from a stored format after a stored substitution.
                    strSQLQuery = strSQLQuery + string.Format(EmbeddedStringReader.ReadString(72369), this.CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(80186)));
                }
                // Branch code and name ranges are half-open string comparisons: with From B01 and
                // To B05, codes B01 through B04 qualify and B05 does not. An empty bound leaves
                // that side open.
                if (!(string.IsNullOrWhiteSpace(FromBranchCode)))
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_BRANCH_MSTR.BRANCH_CODE>='{0}'", FromBranchCode.Replace("'", "''"));
                }
                if (!(string.IsNullOrWhiteSpace(ToBranchCode)))
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_BRANCH_MSTR.BRANCH_CODE<'{0}'", ToBranchCode.Replace("'", "''"));
                }
                if (!(string.IsNullOrWhiteSpace(UDSBranchCode)))
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND BELROTO_UDS_BRCH.BRANCH_CODE='{0}'", UDSBranchCode.Replace("'", "''"));
                }
                if (!(string.IsNullOrWhiteSpace(FromBranchName)))
                {
                    // Names are trimmed before quoting, while codes are compared exactly as
                    // passed.
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_BRANCH_MSTR.BRANCH_NAME>='{0}'", FromBranchName.Trim().Replace("'", "''"));
                }
                if (!(string.IsNullOrWhiteSpace(ToBranchName)))
                {
                    strSQLQuery = strSQLQuery + string.Format(" AND DPT_BRANCH_MSTR.BRANCH_NAME<'{0}'", ToBranchName.Trim().Replace("'", "''"));
                }
                strSQLQuery = strSQLQuery + (" ORDER BY ALTANEX_DPT_BILLING_HOLDING_RPT.BRANCH_CODE,DPM_DISC_MST.GROUP_CODE,DPM_DISC_MST.GROUP_DESCRIPTION,ALTANEX_DPT_BILLING_HOLDING_RPT.ISIN");
                // The caller's message is handed to ExecuteQuery directly, so whatever text it
                // writes becomes the outcome message; no stored success text is assigned
                // afterwards.
                dtTable = this.ExecuteQuery(strSQLQuery, ref BranchWiseHoldingSummary_ErrorMessage);
                // On a mismatching slice, the message keeps the text ExecuteQuery wrote and an
                // empty table is returned.
                if (string.Compare(BranchWiseHoldingSummary_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5316), EmbeddedBlobReader.ReadInt(5320)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5324) != 0) != 0)
                {
                    return new DataTable();
                }
                dtTable.TableName = EmbeddedStringReader.ReadString(83085);
                return dtTable;
            }
            catch (Exception ex)
            {
                // A thrown exception, including Substring on a message too short for the slice,
                // replaces the message with the built error text.
                BranchWiseHoldingSummary_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5328), EmbeddedStringReader.ReadString(83134), EmbeddedStringReader.ReadString(83085));
                return new DataTable();
            }
        }
    }
}
