/*
 * Builds a client-wise holding report for one firm and holding date by running three Oracle
 * queries in order through the inherited ExecuteQuery. The first confirms that a non-zero quantity
 * balance exists before the holding date. The second reads a client total used as the denominator
 * for holding percentages. The third returns per-client ISIN rows joined to firm and client
 * service records, optionally filtered by quantity, market value and percentage thresholds, then
 * sorted by SortOrder. Every failure is reported through the ref message string, and most of them
 * also return null.
 */
using sydaRio.Class.Utility;
using System;
using System.Data;
using System.Globalization;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Sealed report class; connection credentials, CombinedText, ExecuteQuery, MethodCheck and
    /// BuildErrorMessage come from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_ClientWiseHoldingPattern : DALDARA_Connection
    {
        #region 1 Client Wise Holding Pattern
        public DALDARA_ClientWiseHoldingPattern() : base() { }

        /// <summary>
        /// Returns null on a failed MethodCheck, a query error, a zero balance or a zero client
        /// total. On success it returns the final result table and clears the message. If an
        /// exception is caught, it returns dtReturn as it stood at that moment.
        /// </summary>
        public System.Data.DataTable ClientWiseHoldingPattern(
            string UserName, string Password, string DataString, int FirmNumber,
            System.DateTime HoldingDate, System.DateTime ClosingRateDate,
            string BranchCode,
            int SortOrder, decimal Quantity, decimal MarketValue, decimal HoldingPercentage,
            string HoldingType,
            string FiredFrom,
            ref string ClientWiseHoldingPattern_ErrorMessage)
        {
            // Initialised up front so the catch block still hands back a table if an exception
            // happens before any query has run.
            DataTable dtReturn = new DataTable();
            try {
                //------------------------------------------------------------------------
                //Allocate Passed Parameter towards The Class Properties
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // The credentials must be assigned before this check runs. On failure the caller
                // receives whatever message MethodCheck wrote into the ref parameter.
                if (!this.MethodCheck(FiredFrom,FirmNumber,
                    ref ClientWiseHoldingPattern_ErrorMessage)) {
                    return null;
                }

                //-----------------------------------------------------------------------
                string strSql = string.Empty, LstrSqlFilter = string.Empty;
                // One error holder is reused by all three queries; any non-empty value after a
                // call means that query failed.
                string LstrErrMessage_YN = string.Empty;

                //Extract Information Of Quantity/Economic Balance As On Holding Date
                strSql = strSql + "Select 	  Max(HoldingDate_ED) HoldingDate_ED"+Environment.NewLine;
                strSql = strSql + ",	 Sum(Quantity_NU) Quantity_NU"+Environment.NewLine;
                strSql = strSql + "From     CMM_HLD_HOLDINGS H"+Environment.NewLine;
                strSql = strSql + "Where    Firm_NU = "+FirmNumber.ToString()+Environment.NewLine;
                // Only holdings dated up to one day before HoldingDate are counted. Here the date
                // is embedded with the default DateTime.ToString, not with the invariant
                // dd-MMM-yyyy used by the later queries.
                strSql = strSql + "     And    HoldingDate_ED <= DateAdd (Day, -1, To_Date ('" + HoldingDate + "', 'dd-mon-yyyy HH24:mi:SS'))"+Environment.NewLine;
                dtReturn = this.ExecuteQuery(strSql,
                    ref LstrErrMessage_YN);
                if (string.Compare(LstrErrMessage_YN, string.Empty, true) != 0) {
                    ClientWiseHoldingPattern_ErrorMessage = string.Format("Database Error: "+"<br>Procedure: ClientWiseHoldingPattern"+"<br>Holdings As On Date"+"<br>{0}{1}", LstrErrMessage_YN, Environment.NewLine);
                    return null;
                }
                //Stop If There Is No Balance As On Holding Date
                if (Convert.ToInt64(dtReturn.Rows[0][1]) == 0L) {
                    ClientWiseHoldingPattern_ErrorMessage = "Attempting To Extract Appropriate Balance As On Holding Date";
                    return null;
                }


                //Extract Total Holding As On Date
                strSql = string.Empty;
                strSql = strSql + "Select	 H.ISIN_CD"+Environment.NewLine;
                strSql = strSql + "	,H.DPId_CD"+Environment.NewLine;
                strSql = strSql + "	,H.CltDpId_NO"+Environment.NewLine;
                strSql = strSql + "	,H.BalAsPerCmm"+Environment.NewLine;
                strSql = strSql + "	,H.BalAsperCc"+Environment.NewLine;
                strSql = strSql + "	,H.EpRemat"+Environment.NewLine;
                strSql = strSql + "	,H.EpCommitment"+Environment.NewLine;
                strSql = strSql + "	,H.Firm_Number"+Environment.NewLine;
                strSql = strSql + "From     CMMC_AISD_ASONHLD H"+Environment.NewLine;
                strSql = strSql + "Where    H.Firm_Number = "+FirmNumber.ToString()+Environment.NewLine;
                if (!string.IsNullOrWhiteSpace(HoldingType)) {
                    // Single quotes are doubled so the value stays one SQL string literal.
                    strSql = strSql + "	And	Trim(H.Holding_Type) = '" + HoldingType.Replace("'", "''") + "'"+Environment.NewLine;
                }
                if (!string.IsNullOrWhiteSpace(this.CombinedText)) {
                    // Turns the comma-separated CombinedText into an IN list, for example "B1,B2"
                    // becomes ('B1', 'B2').
                    strSql = strSql + "	And	Trim(H.BranchCode_CD) In ('" + this.CombinedText.Replace("'", "''").Replace(",", "', '") + "')"+Environment.NewLine;
                }
                // Both bounds are the same day, so only rows dated exactly on HoldingDate match.
                // The invariant culture keeps month abbreviations in the English form that
                // DD-MON-YYYY expects.
                strSql = strSql + "	And	H.HoldingDate_ED Between To_Date ('" + HoldingDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY') And To_Date ('" + HoldingDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY')" +Environment.NewLine;
                strSql = strSql + "	And	H.ClosingRateDate_ED = To_Date ('" + ClosingRateDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY')"+Environment.NewLine;
                dtReturn = this.ExecuteQuery(strSql,
                    ref LstrErrMessage_YN);
                if (string.Compare(LstrErrMessage_YN, string.Empty, true) != 0) {
                    ClientWiseHoldingPattern_ErrorMessage = string.Format("Database Error: "+"<br>Procedure: ClientWiseHoldingPattern"+"<br>Holdings As On Date"+"<br>{0}{1}", LstrErrMessage_YN, Environment.NewLine);
                    return null;
                }
                //Get Total Holding From SELVOTEC As On Date
                decimal TotalHolding_Client = dtReturn.Rows[0].Field<decimal>("TOTAL_CLIENT_D");
                if (TotalHolding_Client == (decimal)0) {
                    ClientWiseHoldingPattern_ErrorMessage = "No Data";
                    return null;
                }

                // -------------- Begin Extraction -----------------------
                strSql = string.Empty;
                strSql = strSql + "Select CZ.Firm_Number Firm_Number"+Environment.NewLine;
                // Client_Code combines the depository id and the client's DP id.
                strSql = strSql + "	     ,CZ.DPId_CD + CZ.CltDPId_NO Client_Code"+Environment.NewLine;
                strSql = strSql + "	     ,CZ.Client_Name Client_Name"+Environment.NewLine;
                strSql = strSql + "	     ,H.ISIN_CD"+Environment.NewLine;
                strSql = strSql + "	     ,H.Quantity_NU"+Environment.NewLine;
                strSql = strSql + "	     ,LatestClosingRate_QU"+Environment.NewLine;
                // The total is spliced in as a literal, so 250 held against a total of 1000 gives
                // 25.
                strSql = strSql + "	     ,(H.Quantity_NU * 100 / " + TotalHolding_Client + ") Holding_Percentage"+Environment.NewLine;
                strSql = strSql + "From      CMMD_FIRM F"+Environment.NewLine;
                strSql = strSql + "	     ,CMMC_CLTSRVREC CZ"+Environment.NewLine;
                strSql = strSql + "	     ,CMMC_AISD_ASONHLD H"+Environment.NewLine;
                strSql = strSql + "Where    H.Firm_Number = "+FirmNumber.ToString()+Environment.NewLine;
                strSql = strSql + "	And	H.HoldingDate_ED Between To_Date ('" + HoldingDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY') And To_Date ('" + HoldingDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY')" +Environment.NewLine;
                strSql = strSql + "	And	H.ClosingRateDate_ED = To_Date ('" + ClosingRateDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MON-YYYY')"+Environment.NewLine;
                if (!string.IsNullOrWhiteSpace(this.CombinedText)) {
                    // Same branch list as the previous query, joined without a space, so "B1,B2"
                    // becomes ('B1','B2').
                    strSql = strSql + "	And	Trim(H.BranchCode_CD) In ('" + this.CombinedText.Replace("'", "''").Replace(",", "','") + "')"+Environment.NewLine;
                }
                if (!string.IsNullOrWhiteSpace(BranchCode)) {
                    // This filters on the client record's branch and takes BranchCode as a single
                    // value, unlike CombinedText, which filters on the holding's branch.
                    strSql = strSql + "	And	CZ.BranchCode_CD In ('" + BranchCode.Replace("'", "''") + "')"+Environment.NewLine;
                }
                if (!string.IsNullOrWhiteSpace(HoldingType)) {
                    strSql = strSql + "	And	Trim(H.Holding_Type) = '" + HoldingType.Replace("'", "''") + "'"+Environment.NewLine;
                }
                // These three conditions join the firm, the client service record and the
                // holdings; without them the FROM list would form a cross product.
                strSql = strSql + "   And     F.Firm_Number = CZ.Firm_Number"+Environment.NewLine;
                strSql = strSql + "   And     CZ.DPId_CD = H.DPId_CD"+Environment.NewLine;
                strSql = strSql + "   And     CZ.CltDPId_NO = H.CltDPId_NO"+Environment.NewLine;

                // A zero threshold means that filter is unused. Because the test is on the sum,
                // Quantity 5 with MarketValue -5 adds neither filter.
                if (Quantity + MarketValue + HoldingPercentage != decimal.Zero) {
                    if (Quantity != decimal.Zero) {
                        // Each condition is prefixed with "~" so the join step below needs no
                        // first-item check.
                        LstrSqlFilter = LstrSqlFilter + "~H.Quantity_NU > " + Quantity;
                    }
                    if (MarketValue != decimal.Zero) {
                        LstrSqlFilter = LstrSqlFilter + "~H.Quantity_NU * H.LatestClosingRate_QU > " + MarketValue;
                    }
                    if (HoldingPercentage != decimal.Zero) {
                        // Percentage uses >=, while quantity and market value use a strict >.
                        LstrSqlFilter = LstrSqlFilter + "~H.Quantity_NU * 100 / " + TotalHolding_Client + " >= " + HoldingPercentage;
                    }
                    // Drops the leading "~" and turns the rest into AND. For example, Quantity 100
                    // with HoldingPercentage 5 and a total of 1000 yields "And H.Quantity_NU > 100
                    // And H.Quantity_NU * 100 / 1000 >= 5".
                    LstrSqlFilter = "   And     " + LstrSqlFilter.Substring(1).Replace("~", " And ") + Environment.NewLine;
                }
                strSql = strSql + LstrSqlFilter;
                strSql = strSql + Environment.NewLine;


                //Sorting Criteria
                if (SortOrder == 0) {
                    // SortOrder 0 to 3 sorts by quantity or market value, descending then
                    // ascending; any value outside 0 to 4 falls back to quantity descending.
                    strSql = strSql + "order by H.Quantity_NU Desc ";
                } else if (SortOrder == 1) {
                    strSql = strSql + "order by H.Quantity_NU asc ";
                } else if (SortOrder == 2) {
                    strSql = strSql + "order by (H.Quantity_NU * H.LatestClosingRate_QU) Desc ";
                } else if (SortOrder == 3) {
                    strSql = strSql + "order by (H.Quantity_NU * H.LatestClosingRate_QU) Asc ";
                } else if (SortOrder == 4) {
                    // Quantity times a constant gives the same order as option 0.
                    strSql = strSql + "order by (H.Quantity_NU * 100) Desc ";
                } else {
                    strSql = strSql + "order by H.Quantity_NU Desc ";
                }

                // The detail rows replace the earlier total result in dtReturn.
                dtReturn = this.ExecuteQuery(strSql, ref LstrErrMessage_YN);
                if (string.Compare(LstrErrMessage_YN, string.Empty, true) != 0) {
                    ClientWiseHoldingPattern_ErrorMessage = string.Format("Database Error: " + "<br>Procedure: ClientWiseHoldingPattern" + "<br>Holdings As On Date" + "<br>{0}{1}", LstrErrMessage_YN, Environment.NewLine);
                    return null;
                }
                // Clearing the message lets callers treat an empty string as success.
                dtReturn.TableName = "ClientWiseHoldingPattern";
                ClientWiseHoldingPattern_ErrorMessage = string.Empty;
                return dtReturn;
            } catch (Exception ex) {
                // The caught exception is formatted by the inherited BuildErrorMessage; the
                // returned table may be the initial empty one or an earlier query's result.
                ClientWiseHoldingPattern_ErrorMessage = this.BuildErrorMessage(ex, 0, "Error", "ClientWiseHoldingPattern");
                return dtReturn;
            }
        }
        #endregion
    }
}
