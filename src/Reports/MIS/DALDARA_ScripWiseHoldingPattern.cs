/*
 * Builds a scrip-wise holding report for one firm as a DataTable by running three SQL queries in
 * order over the inherited connection. A count first confirms the firm has transactions up to the
 * holding date. A sum then gives the total market value of the firm's holdings at the closing-rate
 * date. That total becomes the divisor for each row's Percentage in the final detail query, which
 * also applies the optional filters and sort order. Handled failures return null with a message in
 * the ref string, and success sets that string to "Success".
 */
#pragma warning disable 0162
#pragma warning disable 1030
#pragma warning disable 1633

using System;
using System.Data;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    #region DALDARA_ScripWiseHoldingPattern

    public sealed partial class DALDARA_ScripWiseHoldingPattern : Class.Utility.DALDARA_Connection
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DALDARA_ScripWiseHoldingPattern class.
        /// </summary>
        public DALDARA_ScripWiseHoldingPattern()
        {
        }

        #endregion Constructor

        #region Public Methods

        public DataTable ScripWiseHoldingPattern(string UserName,string Password,string DataString,Int32 FirmNumber,DateTime HoldingDate,DateTime ClosingRateDate,String BranchCode,Int32 SortOrder,Decimal Quantity,Decimal MarketValue,Decimal HoldingPercentage,String HoldingType,String FiredFrom,ref string ScripWiseHoldingPattern_ErrorMessage)
        {
            DataTable dtScripWiseHoldingPattern = new DataTable();
            try
            {
                // The credentials are stored on the base connection properties before MethodCheck
                // and any query run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // When MethodCheck returns false, no query runs and null is returned; the ref
                // message is passed to MethodCheck to fill.
                if(!MethodCheck(FiredFrom,FirmNumber,ref ScripWiseHoldingPattern_ErrorMessage))
                {

                    return null;
                }

                string strSQL = string.Empty;
                string strWhereClause = string.Empty;
                string strErrorMessage = string.Empty;
                // This first query only checks existence: it counts the firm's transactions dated
                // on or before HoldingDate, ignoring type, branch and rate filters.
                strSQL = strSQL + " select count(*) from CDSL_INT_CLNT_INSTR_FIN ciif , TRANSACTION hold ";
                strSQL = strSQL + " where ciif.ciif_entm_ref_num = hold.TRSC_BCLT_ENTM_REF_NUM ";
                strSQL = strSQL + " and ciif.CIIF_FIRM_NUM = " + FirmNumber.ToString();
                // The dd-MM-yyyy format matches the dd-mm-yyyy mask in to_date, so the date
                // reaches Oracle unambiguously, e.g. 5 March 2024 becomes '05-03-2024'.
                strSQL = strSQL + string.Format(" and hold.TRSC_EXEC_DATE <= to_date('{0:dd-MM-yyyy}','dd-mm-yyyy') ", HoldingDate);
                dtScripWiseHoldingPattern = ExecuteQuery(strSQL,ref strErrorMessage);
                // ExecuteQuery reports its outcome through strErrorMessage; anything not starting
                // with "Success", compared case-insensitively, is treated as failure.
                if (string.Compare(strErrorMessage.Substring(0, 7), "Success", true) != 0)
                {
                    ScripWiseHoldingPattern_ErrorMessage = string.Format("Error in {1} : {0}", strErrorMessage, strEventName);
                    return null;
                }
                if (Convert.ToInt64(dtScripWiseHoldingPattern.Rows[0][0]) == 0)
                {
                    ScripWiseHoldingPattern_ErrorMessage = DALDARA_Constants.strErrorMsg_NoRecords;
                    return null;
                }

                strSQL = string.Empty;
                // Total market value is quantity times the lockbox rate on ClosingRateDate. It is
                // narrowed by HoldingType and CombinedText but not by BranchCode or the
                // e_date/end_d window, so the final percentages are shares of this broader total.
                strSQL = strSQL + " select sum(hold.TRSC_QTY * lbox.LBOX_CURR_RATE) as DP_Level ";
                strSQL = strSQL + " from CDSL_INT_CLNT_INSTR_FIN ciif , TRANSACTION hold , CDSL_SEC_ISIN_MSTR isin , LOCKBOX_RATE lbox ";
                strSQL = strSQL + " where hold.TRSC_BCLT_ENTM_REF_NUM = ciif.ciif_entm_ref_num and hold.TRSC_ISIN_CD = isin.isin_isin and lbox.LBOX_ISIN_CD = hold.TRSC_ISIN_CD ";
                strSQL = strSQL + " and ciif.CIIF_FIRM_NUM = " + FirmNumber.ToString();
                if (!string.IsNullOrEmpty(HoldingType))
                {
                    // Doubling single quotes keeps the value inside the SQL string literal.
                    strSQL = strSQL + string.Format(" and ciif.ciif_id_category = '{0}' ", HoldingType.Replace("'", "''"));
                }
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // Each comma becomes ',' so the IN list gets one quoted value per item, e.g.
                    // A,B becomes ('A','B').
                    strSQL = strSQL + string.Format(" and ciif.ciif_branch in ('{0}') ", CombinedText.Replace("'", "''").Replace(",", "','"));
                }
                strSQL = strSQL + string.Format(" and hold.TRSC_EXEC_DATE <= to_date('{0:dd-MM-yyyy}','dd-mm-yyyy') ", HoldingDate);
                strSQL = strSQL + string.Format(" and lbox.LBOX_LOCKBOX_DT = to_date('{0:dd-MM-yyyy}','dd-mm-yyyy') ", ClosingRateDate);
                dtScripWiseHoldingPattern = ExecuteQuery(strSQL,ref strErrorMessage);
                if (string.Compare(strErrorMessage.Substring(0, 7), "Success", true) != 0)
                {
                    ScripWiseHoldingPattern_ErrorMessage = string.Format("Error in {1} : {0}", strErrorMessage, strEventName);
                    return null;
                }
                DataRow dr = dtScripWiseHoldingPattern.Rows[0];
                // The alias DP_Level is read as DP_LEVEL because Oracle upper-cases unquoted
                // aliases.
                decimal Dp_Level = (Decimal)dr.Field<decimal>("DP_LEVEL");
                // A zero total would be the divisor in the Percentage column and the percentage
                // filter, so the report stops here instead.
                if (Equals(Dp_Level,0.0M))
                {
                    ScripWiseHoldingPattern_ErrorMessage = "Total Scripwise Holding is ZERO for entity";
                    return null;
                }

                strSQL = string.Empty;
                strSQL = strSQL + "select ciif.ciif_main_acct_no ,ciif.ciif_dt_of_brith ";
                // Category codes map to display labels, with F and O sharing one label and S and E
                // another; any code not listed yields a null CATEGORY.
                strSQL = strSQL + @",(case when ciif.ciif_id_category = 'I' then 'Demat Individual'
                                             when ciif.ciif_id_category = 'C' then 'Demat Corporate'
                                             when ciif.ciif_id_category = 'F' then 'Demat FII/FOR'
                                             when ciif.ciif_id_category = 'O' then 'Demat FII/FOR'
                                             when ciif.ciif_id_category = 'S' then 'Demat S-Account'
                                             when ciif.ciif_id_category = 'E' then 'Demat S-Account'
                                             when ciif.ciif_id_category = 'N' then 'Demat Non-Individual'
                                             when ciif.ciif_id_category = 'U' then 'Demat UTI'
                                             when ciif.ciif_id_category = 'G' then 'Demat Government Owned'
                                             when ciif.ciif_id_category = 'P' then 'PMS'
                                             when ciif.ciif_id_category = 'T' then 'Demat Trust'
                                             when ciif.ciif_id_category = 'B' then 'Demat Non Resident Individual'
                                             when ciif.ciif_id_category = 'D' then 'Demat Foreign Corporate'
                                             when ciif.ciif_id_category = 'R' then 'Raised By Scrutinizer'
                                             when ciif.ciif_id_category = 'M' then 'Escrow Account'
                                             when ciif.ciif_id_category = 'W' then 'Depository'
                                             when ciif.ciif_id_category = 'L' then 'Lending'
                                             when ciif.ciif_id_category = 'X' then 'Clearing Corporation Account'
                                             when ciif.ciif_id_category = 'Z' then 'Error Account'
                                             when ciif.ciif_id_category = 'A' then 'Normal Demat, DRF, Rights entitlement & suspense demat'
                                             when ciif.ciif_id_category = 'V' then 'UPSTOX'
                            END ) as CATEGORY ";
                // The name parts are joined with || and no separator between them.
                strSQL = strSQL + ",(ciif.ciif_first_name||ciif.ciif_mid_name||ciif.ciif_last_name) as ci_name ,ciif.ciif_panid ";
                strSQL = strSQL + ",snm.SACCT_CONTACT_PERSON ,snm.SACCT_OFFICE_NUM ,snm.SACCT_RES_NUM ,snm.SACCT_MOBILE ";
                strSQL = strSQL + ",hold.TRSC_ISIN_CD ,isin.ISIN_FULL_NAME ,hold.TRSC_QTY ,lbox.LBOX_CURR_RATE ,hold.TRSC_QTY * lbox.LBOX_CURR_RATE as MarketValue ";
                // The total is written with invariant culture so the decimal point is a dot; for
                // example, a holding worth 2500 against a total of 10000 gives 25.
                strSQL = strSQL + string.Format(CultureInfo.InvariantCulture, ",((hold.TRSC_QTY * lbox.LBOX_CURR_RATE)/{0}) * 100 as Percentage ", Dp_Level);
                strSQL = strSQL + ",ciif.ciif_res_city ,snm.SACCT_ADD_LINE1 ,snm.SACCT_ADD_LINE2 ,snm.SACCT_ADD_LINE3 ,snm.SACCT_ADD_LINE4 ";
                strSQL = strSQL + " from CDSL_INT_CLNT_INSTR_FIN ciif ";
                strSQL = strSQL + ",SLICE_ACCOUNT_MSTR snm ";
                strSQL = strSQL + ",TRANSACTION hold ,CDSL_SEC_ISIN_MSTR isin ,LOCKBOX_RATE lbox ";
                strSQL = strSQL + " where ciif.ciif_entm_ref_num = snm.sacct_acct_num and ciif.ciif_entm_ref_num = hold.TRSC_BCLT_ENTM_REF_NUM and hold.TRSC_ISIN_CD = isin.ISIN_ISIN and lbox.LBOX_ISIN_CD = hold.TRSC_ISIN_CD ";
                strSQL = strSQL + " and ciif.CIIF_FIRM_NUM = " + FirmNumber.ToString();
                strSQL = strSQL + string.Format(" and hold.TRSC_EXEC_DATE <= to_date('{0:dd-MM-yyyy}','dd-mm-yyyy') ", HoldingDate);
                strSQL = strSQL + string.Format(" and lbox.LBOX_LOCKBOX_DT = to_date('{0:dd-MM-yyyy}','dd-mm-yyyy') ", ClosingRateDate);
                if (!string.IsNullOrEmpty(HoldingType))
                {
                    strSQL = strSQL + string.Format(" and ciif.ciif_id_category = '{0}' ", HoldingType.Replace("'", "''"));
                }
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strSQL = strSQL + string.Format(" and ciif.ciif_branch in ('{0}') ", CombinedText.Replace("'", "''").Replace(",", "','"));
                }
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strSQL = strSQL + string.Format(" and ciif.ciif_branch = '{0}' ", BranchCode.Replace("'", "''"));
                }
                // Only transactions dated within the account's e_date to end_d range are kept.
                strSQL = strSQL + " and (hold.trsc_exec_date >= ciif.e_date and hold.trsc_exec_date <= ciif.end_d) ";

                // A zero value for Quantity, MarketValue or HoldingPercentage means that filter is
                // not applied, and the extra clause is built only when at least one is non-zero.
                if (!Equals(Quantity,0.0M) || !Equals(MarketValue,0.0M) || !Equals(HoldingPercentage,0.0M))
                {
                    if (!Equals(Quantity,0.0M))
                    {
                        // Each condition starts with " and "; the clause is reshaped after all
                        // three conditions are added.
                        strWhereClause = strWhereClause + string.Format(" and hold.TRSC_QTY > {0} ", Quantity);
                    }
                    if (!Equals(MarketValue,0.0M))
                    {
                        strWhereClause = strWhereClause + string.Format(" and (hold.TRSC_QTY * lbox.LBOX_CURR_RATE) > {0} ", MarketValue);
                    }
                    if (!Equals(HoldingPercentage,0.0M))
                    {
                        // Note the argument order: {0} is HoldingPercentage and {1} is the total,
                        // e.g. 5 gives "/ total) * 100 > 5".
                        strWhereClause = strWhereClause + String.Format(" and ((hold.TRSC_QTY * lbox.LBOX_CURR_RATE) / {1}) * 100 > {0} ", HoldingPercentage, Dp_Level);
                    }
                    // The clause is cut at DALDARA_Position05 and wrapped in " and ( ... )".
                    // Commas are replaced with dots because the decimals above were formatted with
                    // the current culture, which may use a comma separator.
                    strWhereClause = string.Format(" and ({0}) ", strWhereClause.Substring(DALDARA_Constants.DALDARA_Position05).Replace(",", "."));
                }
                strSQL = strSQL + strWhereClause;
                strSQL = strSQL + " order by ";
                // SortOrder 0 and any value outside 0 to 4 both sort by account number, then
                // contact person.
                if (Equals(0,SortOrder))
                {
                    strSQL = strSQL + "ciif.ciif_main_acct_no,snm.sacct_contact_person ";
                }
                else if (Equals(1,SortOrder))
                {
                    strSQL = strSQL + "ciif.ciif_main_acct_no ";
                }
                else if (Equals(2,SortOrder))
                {
                    strSQL = strSQL + "snm.sacct_contact_person ";
                }
                else if (Equals(3,SortOrder))
                {
                    // Sorting uses the Percentage column alias defined in the select list.
                    strSQL = strSQL + "Percentage ";
                }
                else if (Equals(4,SortOrder))
                {
                    strSQL = strSQL + "CATEGORY,ciif.ciif_main_acct_no ";
                }
                else
                {
                    strSQL = strSQL + "ciif.ciif_main_acct_no,snm.sacct_contact_person ";
                }
                dtScripWiseHoldingPattern = ExecuteQuery(strSQL,ref strErrorMessage);
                if (string.Compare(strErrorMessage.Substring(0, 7), "Success", true) != 0)
                {
                    ScripWiseHoldingPattern_ErrorMessage = string.Format("Error in {1} : {0}", strErrorMessage, strEventName);
                    return null;
                }

                // The table name labels the result for consumers that look tables up by name.
                dtScripWiseHoldingPattern.TableName = "ScripWiseHoldingPattern";
                ScripWiseHoldingPattern_ErrorMessage = "Success";
                return dtScripWiseHoldingPattern;
            }
            catch (Exception e)
            {
                // Unlike the checked failures, this path returns the table variable as it stands:
                // the initial empty table or the result of an earlier query.
                ScripWiseHoldingPattern_ErrorMessage = BuildErrorMessage(e,DALDARA_Constants.DALDARA_Number01,DALDARA_Constants.strLine + DALDARA_Constants.DALDARA_Number04,"ScripWiseHoldingPattern");
                return dtScripWiseHoldingPattern;
            }
        }
        #endregion Public methods
    }
    #endregion DALDARA_ScripWiseHoldingPattern
}
