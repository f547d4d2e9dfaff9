/*
 * Builds one Oracle SELECT as a string for a per-firm holdings report and runs it through the
 * inherited ExecuteQuery, returning the rows as a DataTable. The query joins the firm's holding
 * table to its client master and participant info, filters by client code, client name, ISIN range
 * and date, and sums into a BALANCE column. When a closing date is asked for, rows from the firm's
 * history holding table are added with UNION ALL. Errors never escape: every failure path returns
 * an empty DataTable and reports through the ref error message.
 */
using sydaRio.Class.Utility;
using System;
using System.Data;
using System.Linq;
namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Report data class; its single query method leans on the inherited connection properties and
    /// on the base MethodCheck and ExecuteQuery calls.
    /// </summary>
    public sealed class DALDARA_CategoryWiseHolding : DALDARA_Connection
    {
        public DALDARA_CategoryWiseHolding()
        {
        }
        /// <summary>
        /// Text filters are applied only when their Length is above zero, so a null client code or
        /// name throws and lands in the catch; the ISIN bounds use IsNullOrEmpty and accept null.
        /// Categorys is joined into SQL text, FirmNumber picks the table suffix, and IsClosingDate
        /// switches between HoldingDate and ClosingDate filtering.
        /// </summary>
        public DataTable CategoryWiseHolding(String UserName, String Password, String DataString, DateTime HoldingDate, DateTime ClosingDate, Boolean IsClosingDate, String FromClientCode, String ToClientCode, String UDSClientCode, String FromClientName, String ToClientName, String FromISINCode, String ToISINCode, Int32[] Categorys, Int32 FirmNumber, String FiredFrom, ref String CategoryWiseHolding_ErrorMessage)
        {
            try
            {
                // The caller's connection settings are stored on the inherited properties first,
                // ahead of both base calls below.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                DataTable dtbl_CategoryWiseHolding = new DataTable();
                String CategoryWiseHolding_sql = String.Empty;
                // The integers are joined with commas, e.g. {2,5} becomes "2,5" and is pasted into
                // the SQL text; an empty array gives an empty string.
                String CategoryWiseHolding_Catgeory = String.Join(",", Categorys);
                bool CategoryWiseHolding_ShowNegativeBalance = false;
                bool CategoryWiseHolding_AllCategory = false;
                // When the base check fails, the empty table goes back with whatever message
                // MethodCheck wrote into the ref parameter.
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref CategoryWiseHolding_ErrorMessage))
                {
                    return dtbl_CategoryWiseHolding;
                }
                // A category of 2 in the list sets the negative-balance flag; the flag is not read
                // again in this method.
                CategoryWiseHolding_ShowNegativeBalance = Categorys.Contains(2);
                if (CategoryWiseHolding_ShowNegativeBalance)
                {
                    // AllCategory starts false and is only ever set to false here, so both the
                    // BALANCE wrapper below and its closing parenthesis further down are appended
                    // on every path.
                    if (Categorys.Count() == 1)
                    {
                        CategoryWiseHolding_AllCategory = false;
                    }
                }
                CategoryWiseHolding_sql = "";
                // FirmNumber goes into the SQL as a number argument to the package function,
                // giving the FIRM_NO column.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " SELECT CMBP_ID,TRADING_CODE,CM_SHORT_NAME,HOLDING_DATE,PKG_STATPROJ_TRX.FN_GetProCode(" + FirmNumber + ") AS FIRM_NO,HF_ISIN,HF_ISIN_DESC,";
                if (CategoryWiseHolding_AllCategory == false)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " CLOSING_BAL + " + CategoryWiseHolding_Catgeory + " BALANCE FROM (";
                }
                if (FromClientCode.Length > 0)
                {
                    // Each single quote is doubled before the value is wrapped in quotes, e.g.
                    // AB'C becomes 'AB''C'.
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE >= '" + FromClientCode.Replace("'", "''") + "'";
                }
                if (ToClientCode.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE <= '" + ToClientCode.Replace("'", "''") + "'";
                }
                if (UDSClientCode.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND UCC_CODE = '" + UDSClientCode.Replace("'", "''") + "'";
                }
                if (FromClientName.Length > 0)
                {
                    // Names are upper-cased before comparison, so the range bounds match
                    // upper-case ACCP_CLNT_NAME values.
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME >= '" + FromClientName.ToUpper().Replace("'", "''") + "'";
                }
                if (ToClientName.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME <= '" + ToClientName.ToUpper().Replace("'", "''") + "'";
                }
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + ")";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " WHERE 1=1";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " CLOSING_BAL + " + CategoryWiseHolding_Catgeory + " BALANCE FROM (";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " SELECT CMBP_ID,MSD_ACCT_TYPE,TRADING_CODE,CM_SHORT_NAME,HOLDING_DATE";
                // HOLDING_DATE is a constant column built from HoldingDate; the month-first .NET
                // format matches the MM/DD/YYYY mask given to TO_DATE. Table names carry the firm
                // number as a suffix, so each firm reads its own tables.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " FROM (SELECT CMBP_ID,MSD_ACCT_TYPE,UCC_CODE,ACCP_CLNT_NAME,HF_ISIN,HF_ISIN_DESC,DP_CODE,CM_SHORT_NAME,TO_DATE('" + HoldingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY') HOLDING_DATE FROM CMN_DPHOLDING_" + FirmNumber + " JOIN (SELECT DPM_ID,MSD_ACCT_TYPE,CMBP_ID,DP_CODE,ACCP_CLNT_NAME,MSD_ACCT_CATG,UCC_CODE FROM CMN_DPMASTER_" + FirmNumber + " WHERE 1=1";
                // The same client filters are repeated inside the client master subquery, so only
                // matching clients' holdings survive the inner join.
                if (FromClientCode.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE >= '" + FromClientCode.Replace("'", "''") + "'";
                }
                if (ToClientCode.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE <= '" + ToClientCode.Replace("'", "''") + "'";
                }
                if (UDSClientCode.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND UCC_CODE = '" + UDSClientCode.Replace("'", "''") + "'";
                }
                if (FromClientName.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME >= '" + FromClientName.ToUpper().Replace("'", "''") + "'";
                }
                if (ToClientName.Length > 0)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME <= '" + ToClientName.ToUpper().Replace("'", "''") + "'";
                }
                // Holdings join to the filtered client master on DPM_ID; holdings whose client was
                // filtered out drop away.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + ") M ON CMN_DPHOLDING_" + FirmNumber + ".DPM_ID=M.DPM_ID";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " LEFT JOIN";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " (";
                // Participant info is left-joined, so a holding keeps its row even with no
                // unsealed, visible participant; CM_SHORT_NAME is then null.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " SELECT CMBP_ID AS CM_ID,CM_SHORT_NAME FROM CMN_CMBP_INFO_" + FirmNumber + " WHERE CMBP_SEALED='N' AND VISIBLE='Y'";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " )" + " P ON M.CMBP_ID=P.CM_ID ";
                // These ISIN bounds are appended right after the P ON condition, so they become
                // part of the left join's ON clause rather than the WHERE.
                if (!string.IsNullOrEmpty(FromISINCode))
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND HF_ISIN >= '" + FromISINCode.Replace("'", "''") + "'";
                }
                if (!string.IsNullOrEmpty(ToISINCode))
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND HF_ISIN <= '" + ToISINCode.Replace("'", "''") + "'";
                }
                // WHERE 1=1 lets every following condition begin with AND whatever was appended
                // before.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " WHERE 1=1";
                // With a closing date, a row passes if either its transaction date or its last
                // transaction date is on or before that date; otherwise only the transaction date
                // is checked against HoldingDate.
                if (IsClosingDate)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND (DM_TRAN_DATE <= TO_DATE('" + ClosingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY')";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " OR CMN_DPHOLDING_" + FirmNumber + ".LAST_TRANS_DATE <= TO_DATE('" + ClosingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY'))";
                }
                else
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DM_TRAN_DATE <= TO_DATE('" + HoldingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY')";
                }
                // Account categories are fixed to 23 to 26 here, independent of the Categorys
                // argument.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND CMN_DPHOLDING_" + FirmNumber + ".HF_ACCT_CATG IN (23,24,25,26)";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND (FR_QTY>0 OR FR_QTY_D<>0)";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " GROUP BY CMBP_ID,MSD_ACCT_TYPE,HF_ISIN,HF_ISIN_DESC,UCC_CODE,DP_CODE,ACCP_CLNT_NAME,CM_SHORT_NAME,HOLDING_DATE";
                // The history-table branch mirrors the current-table query but stamps HOLDING_DATE
                // with ClosingDate and filters on DHF_DATE instead of transaction dates.
                if (IsClosingDate)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " UNION ALL";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " SELECT CMBP_ID,MSD_ACCT_TYPE,UCC_CODE,ACCP_CLNT_NAME,HF_ISIN,HF_ISIN_DESC,DP_CODE,CM_SHORT_NAME,TO_DATE('" + ClosingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY') HOLDING_DATE FROM CMN_H_DPHOLDING_" + FirmNumber + " JOIN (SELECT DPM_ID,MSD_ACCT_TYPE,CMBP_ID,DP_CODE,ACCP_CLNT_NAME,MSD_ACCT_CATG,UCC_CODE FROM CMN_DPMASTER_" + FirmNumber + " WHERE 1=1";
                    if (FromClientCode.Length > 0)
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE >= '" + FromClientCode.Replace("'", "''") + "'";
                    }
                    if (ToClientCode.Length > 0)
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DP_CODE <= '" + ToClientCode.Replace("'", "''") + "'";
                    }
                    if (UDSClientCode.Length > 0)
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND UCC_CODE = '" + UDSClientCode.Replace("'", "''") + "'";
                    }
                    if (FromClientName.Length > 0)
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME >= '" + FromClientName.ToUpper().Replace("'", "''") + "'";
                    }
                    if (ToClientName.Length > 0)
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND ACCP_CLNT_NAME <= '" + ToClientName.ToUpper().Replace("'", "''") + "'";
                    }
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " ) M ON CMN_H_DPHOLDING_" + FirmNumber + ".DPM_ID=M.DPM_ID";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " LEFT JOIN";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " (";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " SELECT CMBP_ID AS CM_ID,CM_SHORT_NAME FROM CMN_CMBP_INFO_" + FirmNumber + " WHERE CMBP_SEALED='N' AND VISIBLE='Y'";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " )" + " P ON M.CMBP_ID=P.CM_ID ";
                    if (!string.IsNullOrEmpty(FromISINCode))
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND HF_ISIN >= '" + FromISINCode.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(ToISINCode))
                    {
                        CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND HF_ISIN <= '" + ToISINCode.Replace("'", "''") + "'";
                    }
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " WHERE 1=1";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND DHF_DATE <= TO_DATE('" + ClosingDate.ToString("MM/dd/yyyy") + "','MM/DD/YYYY')";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND CMN_H_DPHOLDING_" + FirmNumber + ".HF_ACCT_CATG IN (23,24,25,26)";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " AND (FR_QTY>0 OR FR_QTY_D<>0)";
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + " GROUP BY CMBP_ID,MSD_ACCT_TYPE,HF_ISIN,HF_ISIN_DESC,UCC_CODE,DP_CODE,ACCP_CLNT_NAME,CM_SHORT_NAME,HOLDING_DATE";
                }
                // Closes the derived table opened for the inner selects and groups their combined
                // rows per participant, account type, trading code, name and date.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " ) GROUP BY CMBP_ID,MSD_ACCT_TYPE,TRADING_CODE,CM_SHORT_NAME,HOLDING_DATE";
                if (CategoryWiseHolding_AllCategory == false)
                {
                    CategoryWiseHolding_sql = CategoryWiseHolding_sql + ")";
                }
                // Only rows whose computed BALANCE is positive are returned, ordered by
                // participant and trading code.
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " WHERE BALANCE>0";
                CategoryWiseHolding_sql = CategoryWiseHolding_sql + " ORDER BY CMBP_ID,TRADING_CODE";
                dtbl_CategoryWiseHolding = ExecuteQuery(CategoryWiseHolding_sql, ref CategoryWiseHolding_ErrorMessage);
                // A null message counts as success; any non-empty message discards the result and
                // returns a fresh empty table.
                if ((CategoryWiseHolding_ErrorMessage ?? "") != string.Empty)
                {
                    return new DataTable();
                }
                // The table name is set only on success, so callers can tell a real result from
                // the unnamed empty tables returned on failure.
                dtbl_CategoryWiseHolding.TableName = "CategoryWiseHoldingReport";
                return dtbl_CategoryWiseHolding;
            }
            catch (Exception ex)
            {
                // Any exception, including a null filter string, is turned into the message text
                // and an empty table.
                CategoryWiseHolding_ErrorMessage = ex.Message.ToString();
                return new DataTable();
            }
        }
    }
}
