/*
 * Builds SQL text for a depository participant performance report and its drill-down lists, runs
 * it through the inherited ExecuteQuery, and returns the rows as a DataTable. Both public methods
 * follow the same sequence: put the caller's login on the base connection, ask MethodCheck whether
 * the call is allowed for this firm and calling module, concatenate a query with optional filters,
 * execute it, then add a Dp_Id column. Failures are reported through the ref message string rather
 * than thrown, and a DataTable is returned on every path. When the inherited CombinedText is set,
 * it is appended as an extra condition to every query built here.
 */
using System;
using System.Data;
using System.Text;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Holds no state of its own: credentials, MethodCheck, ExecuteQuery, BuildErrorMessage and
    /// CombinedText all come from DALDARA_Connection, so the login must be assigned before any
    /// query runs.
    /// </summary>
    public sealed class DALDARA_DPPerformance : DALDARA_Connection
    {
        ///  <summary>
        ///  To view Demat/Remat etc data for reports Summary
        ///  </summary>
        public System.Data.DataTable DPPerformance(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, String BranchCode, String FromFamilyCode, String ToFamilyCode, String FromFamilyName, String ToFamilyName, String UDSFamilyCode, string FiredFrom, ref string DPPerformance_ErrorMessage)
        {
            // Created before the try so that every early return and the catch block can hand back
            // a table, even if no query ran.
            System.Data.DataTable dt = new DataTable();
            try
            {
                //-----------SET APPLICATION CONTEXT FOR LOGIN ----- 
                base.OraUserName = UserName;
                // The credentials go onto the base before MethodCheck and ExecuteQuery are called,
                // so both of those calls work under this caller's login.
                base.OraPassword = Password;
                base.OraDataString = DataString;

                //check whether the record can be fired from Perticular Module using Firmnumber
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref DPPerformance_ErrorMessage))
                    return dt;

                //Build Sql statemnet

                String sqlToExecute = String.Empty;
                // Receives ExecuteQuery's status text, which is later tested for a "Success"
                // prefix.
                String errorMessage = String.Empty;

                // The query returns one row per CATEGORY and TRX_Code pair. DEMAT counts the
                // matching rows, and DESC_REMAT is a scalar subquery that looks up the code's
                // description. Because it is a scalar subquery, it must find at most one row per
                // code, or the query fails.
                sqlToExecute = sqlToExecute + " SELECT V_DESC.CATEGORY,";
                sqlToExecute = sqlToExecute + "        count(v_desc.TRX_Code) DEMAT,";
                sqlToExecute = sqlToExecute + " (select e.order_reason_desc from cdsl_reasons_Of_tran e where e.order_reason_code=v_desc.TRX_Code)DESC_REMAT";
                sqlToExecute = sqlToExecute + "    FROM v_desc ";
                // FirmNumber is an int, so it is concatenated as a bare number with no quoting.
                sqlToExecute = sqlToExecute + " WHERE FIRM_NO = " + FirmNumber;
                //--------------------------------------
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // CombinedText is an inherited member. Its text is added as one more AND
                    // condition, without any change, ahead of the caller-specific filters.
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND ", CombinedText);
                }
                ///-- Branch
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    // Each optional filter is added only when its argument is non-empty, so an
                    // omitted value widens the report instead of matching blanks. Values pass
                    // through ObjectSQLString.GetString and are embedded in the SQL text rather
                    // than bound as parameters.
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND BRANCH_CD = ", ObjectSQLString.GetString(BranchCode));
                }
                ///--   UDS Family Code
                if (!string.IsNullOrEmpty(UDSFamilyCode))
                {
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND UDS_FAMILY_CODE = ", ObjectSQLString.GetString(UDSFamilyCode));
                }
                ///--   From Family Code
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    // The From and To family codes form an inclusive range, and either end can be
                    // given alone. For example, From "F100" with no To keeps every FAMILY_CD at or
                    // above "F100".
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND FAMILY_CD >= ", ObjectSQLString.GetString(FromFamilyCode));
                }
                ///--   To Family Code
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND FAMILY_CD <= ", ObjectSQLString.GetString(ToFamilyCode));
                }
                ///--   From Family Name
                if (!string.IsNullOrEmpty(FromFamilyName))
                {
                    // Only the caller's name bounds are uppercased; PRIMARY_FAMILY_NAME itself is
                    // compared as stored. For example, "mehta" becomes the bound 'MEHTA'.
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND PRIMARY_FAMILY_NAME >= ", ObjectSQLString.GetString(FromFamilyName.ToUpper()));
                }
                ///--   To Family Name
                if (!string.IsNullOrEmpty(ToFamilyName))
                {
                    sqlToExecute = sqlToExecute + Assistant.Append(" AND PRIMARY_FAMILY_NAME <= ", ObjectSQLString.GetString(ToFamilyName.ToUpper()));
                }
                // These two conditions are fixed and always applied, whatever the caller passes.
                sqlToExecute = sqlToExecute + " AND DP_CATEGORY = 'REMAT'";
                sqlToExecute = sqlToExecute + " AND TRX_CODE IN (10,28)";
                //Set Date Where Condition
                sqlToExecute = sqlToExecute + " AND ((DEMAT_REMAT_DT >= "+ObjectSQLString.GetString(FromDate);
                sqlToExecute = sqlToExecute + " AND DEMAT_REMAT_DT <= "+ObjectSQLString.GetString(ToDate);
                sqlToExecute = sqlToExecute + " AND DELETED = 'N')";
                // The OR joins two inclusive date windows. Rows with DELETED = 'N' are matched on
                // DEMAT_REMAT_DT, and rows with DELETED = 'D' are matched on CONF_DATE. The double
                // parenthesis opened before DEMAT_REMAT_DT and closed after 'D' keeps the OR
                // inside the WHERE, so the firm and other filters still apply to both sides. For
                // example, a 'D' row whose DEMAT_REMAT_DT is outside the range but whose CONF_DATE
                // is inside it is still counted.
                sqlToExecute = sqlToExecute + "OR (CONF_DATE >= " + ObjectSQLString.GetString(FromDate);
                sqlToExecute = sqlToExecute + " AND CONF_DATE <= "+ObjectSQLString.GetString(ToDate);
                sqlToExecute = sqlToExecute + " AND DELETED = 'D'))";
                // The grouping includes TRX_Code, which allows the description subquery to
                // reference it, so each code appears as its own row within a category.
                sqlToExecute = sqlToExecute + " GROUP BY V_DESC.CATEGORY, v_desc.TRX_Code";
                // Rows are sorted by category and then by ascending count within each category.
                sqlToExecute = sqlToExecute + " ORDER BY V_DESC.CATEGORY ,count(trx_code)";     

                dt = ExecuteQuery(sqlToExecute, ref errorMessage);

                // Success is judged only by the "Success" prefix of the status. On failure,
                // whatever table ExecuteQuery returned is handed back alongside the constructed
                // message.
                if (!errorMessage.StartsWith("Success"))
                {
                    DPPerformance_ErrorMessage = Assistant.ConstructErrorMsg("DALDARA_DPPerformance", errorMessage, Assistant.GetLineNumber());
                    return dt;
                }

                // The Dp_Id column is added only on the success path, so callers see it only when
                // the query ran without error.
                Assistant.AddColumnToDataTable(dt, "Dp_Id");
                // Overwriting the message here discards any text MethodCheck may have written on
                // this call.
                DPPerformance_ErrorMessage = DALDARA_DONOTCOPY.EmptyString;
                return dt;

            }
            catch (Exception ex)
            {
                // The existing message is passed into BuildErrorMessage. The returned dt is either
                // the empty starting table or the query result, depending on where the exception
                // occurred.
                DPPerformance_ErrorMessage = BuildErrorMessage(ex,Utility.Assistant.GetLineNumber(),DALDARA_DONOTCOPY.EmptyString,DPPerformance_ErrorMessage);
                return dt;
            }
        }

        /// <summary>
        /// Chooses which detail list DPPerformanceZoom returns. Accounts_Opened and Accounts_Closed
        /// query client records directly. Each of the other twelve values maps to exactly one
        /// ledger transaction code.
        /// </summary>
        public enum DPPerformanceZoomType
        {
            Accounts_Opened,
            Accounts_Closed,
            Off_Market_Intra_DP,
            Off_Market_Inter_Dp,
            Client_On_Market_Intra_DP,
            Client_On_Market_Inter_DP,
            On_Market,
            Inter_Settlement,
            Inter_Depository,
            Inter_Depository_within_Firm,
            Pool_to_Pool,
            Demat,
            Remat,
            Pledge
        }

        ///  <summary>
        /// ZOOM ON HEADER IN MIS DPPerformance
        ///  </summary>
        public System.Data.DataTable DPPerformanceZoom(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, DPPerformanceZoomType ZoomType, string FiredFrom, ref string DPPerformance_ErrorMessage)
        {
            // As in DPPerformance, the table is created outside the try so that every return path,
            // including the default case, has a table to return.
            System.Data.DataTable dt = new DataTable();
            try
            {
                //-----------SET APPLICATION CONTEXT FOR LOGIN ----- 
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;

                //check whether the record can be fired from Perticular Module using Firmnumber
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref DPPerformance_ErrorMessage))
                    return dt;


                //Build Sql statemnet

                String sqlToExecute = String.Empty;
                String errorMessage = String.Empty;
                // This code stays empty for the two account cases. For every ledger case, the
                // switch fills it, and a non-empty value later selects the ledger query.
                String sqlTempRequest = String.Empty;

                // Each enum value either builds a complete client query or only sets a transaction
                // code. The code-only cases are all turned into one shared ledger query after the
                // switch.
                switch (ZoomType)
                {
                    // Filters on DATE_OF_OPENING within the inclusive range but also returns
                    // DATE_OF_CLOSING. The Accounts_Closed case returns Date_of_Closing_Deletion
                    // instead, so the two result tables differ in that column name.
                    case DPPerformanceZoomType.Accounts_Opened:

                        sqlToExecute = sqlToExecute + " SELECT FAMILY_CD,";
                        sqlToExecute = sqlToExecute + " PRIMARY_FAMILY_SALUTATION,"; 
	                    sqlToExecute = sqlToExecute + " PRIMARY_FAMILY_NAME,";
	                    sqlToExecute = sqlToExecute + " PRIMARY_HOLDER,";
	                    sqlToExecute = sqlToExecute + " DATE_OF_OPENING,";
                        sqlToExecute = sqlToExecute + " DATE_OF_CLOSING,";
                        sqlToExecute = sqlToExecute + " BRANCH_CD,";
                        sqlToExecute = sqlToExecute + " UDS_FAMILY_CODE ";
                        sqlToExecute = sqlToExecute + "FROM V_CLIENTINFO WHERE FIRM_NO = "+ FirmNumber;
                        sqlToExecute = sqlToExecute + " AND DATE_OF_OPENING >="+ObjectSQLString.GetString(FromDate);
                        sqlToExecute = sqlToExecute + " AND DATE_OF_OPENING <="+ObjectSQLString.GetString(ToDate);
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            // Every BRANCH_CD substring in CombinedText is prefixed with the view
                            // name, so the condition names the column explicitly for this query.
                            sqlToExecute = sqlToExecute + Assistant.Append(" AND ", CombinedText.Replace("BRANCH_CD", "V_CLIENTINFO.BRANCH_CD"));
                        }
                        break;

                    case DPPerformanceZoomType.Accounts_Closed:
                        sqlToExecute = sqlToExecute + " SELECT FAMILY_CD,";
                        sqlToExecute = sqlToExecute + " PRIMARY_FAMILY_SALUTATION,";
                        sqlToExecute = sqlToExecute + " PRIMARY_FAMILY_NAME,";
                        sqlToExecute = sqlToExecute + " PRIMARY_HOLDER,";
                        sqlToExecute = sqlToExecute + " DATE_OF_OPENING,";
                        sqlToExecute = sqlToExecute + " Date_of_Closing_Deletion,";
                        sqlToExecute = sqlToExecute + " BRANCH_CD,";
                        sqlToExecute = sqlToExecute + " UDS_FAMILY_CODE ";
                        sqlToExecute = sqlToExecute + "FROM V_CLIENTINFO WHERE FIRM_NO = "+ FirmNumber;
                        // Closed accounts are selected by Date_of_Closing_Deletion rather than by
                        // opening date, using the same inclusive range.
                        sqlToExecute = sqlToExecute + " AND Date_of_Closing_Deletion >="+ObjectSQLString.GetString(FromDate);
                        sqlToExecute = sqlToExecute + " AND Date_of_Closing_Deletion <="+ObjectSQLString.GetString(ToDate);
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            sqlToExecute = sqlToExecute + Assistant.Append(" AND ", CombinedText.Replace("BRANCH_CD", "V_CLIENTINFO.BRANCH_CD"));
                        }
                        break;

                    case DPPerformanceZoomType.Off_Market_Intra_DP:
                        // From here to the end of the switch, each case only records the
                        // transaction code that the shared ledger query filters on.
                        sqlTempRequest = "TR01";
                        break;

                    case DPPerformanceZoomType.Off_Market_Inter_Dp:
                        sqlTempRequest = "TR02";
                        break;

                    case DPPerformanceZoomType.Client_On_Market_Intra_DP:
                        sqlTempRequest = "TR16";
                        break;

                    case DPPerformanceZoomType.Client_On_Market_Inter_DP:
                        sqlTempRequest = "TR17";
                        break;

                    case DPPerformanceZoomType.On_Market:
                        sqlTempRequest = "TR19";
                        break;

                    case DPPerformanceZoomType.Inter_Settlement:
                        sqlTempRequest = "TR03";
                        break;

                    case DPPerformanceZoomType.Inter_Depository:
                        sqlTempRequest = "TR04";
                        break;

                    case DPPerformanceZoomType.Inter_Depository_within_Firm:
                        sqlTempRequest = "TR05";
                        break;

                    case DPPerformanceZoomType.Pool_to_Pool:
                        sqlTempRequest = "TR10";
                        break;

                    case DPPerformanceZoomType.Demat:
                        sqlTempRequest = "TR06";
                        break;

                    case DPPerformanceZoomType.Remat:
                        sqlTempRequest = "TR12";
                        break;

                    case DPPerformanceZoomType.Pledge:
                        sqlTempRequest = "TR14";
                        break;

                    default:
                        // This case is reached only by a value outside the declared members, for
                        // example (DPPerformanceZoomType)99. It returns before any query runs and
                        // leaves the message set.
                        DPPerformance_ErrorMessage = "Invalid Request Code";
                        return dt;
                }

                // A non-empty code means a ledger case was chosen. Both account cases skip this
                // block because their query is already built.
                if (!string.IsNullOrEmpty(sqlTempRequest))
                {
                    sqlToExecute = String.Empty;
                    sqlToExecute = sqlToExecute + " SELECT  V_LEDGER.OTH_ACNT_FAMILY_CODE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_FAMILY_SALUTATION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_FAMILY_NAME,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_HOLDER,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_PRIMARY_HOLDER,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_CODE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_SALUTATION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_NAME,";
                    sqlToExecute = sqlToExecute + " V_LEDGER.TRX_NO,";
                    sqlToExecute = sqlToExecute + " V_LEDGER.AUTHORISED_DT,";
                    sqlToExecute = sqlToExecute + " V_LEDGER.ISIN,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.DEM_REMAT_TYPE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ORG_QTY,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ORG_TRX_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.COUNTER_DP_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.POSITION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.DEL_TRX_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.BRANCH_CD,";
                    sqlToExecute = sqlToExecute + " V_LEDGER.UDS_FAMILY_CODE";
                    sqlToExecute = sqlToExecute + " FROM V_LEDGER";
                    sqlToExecute = sqlToExecute + " WHERE V_LEDGER.FIRM_NO = " + FirmNumber;
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.TRX_CODE = " + ObjectSQLString.GetString(sqlTempRequest);
                    // This first branch takes ledger rows with DELETED_IND = 'N' and filters them
                    // by AUTHORISED_DT.
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.DELETED_IND = 'N'";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.DELETED_IND_UPTO_DATE = '9999.12.31'";
                    sqlToExecute = sqlToExecute + " AND 0 = 0";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.AUTHORISED_DT >= " + ObjectSQLString.GetString(FromDate);
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.AUTHORISED_DT <= " + ObjectSQLString.GetString(ToDate);
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        // CombinedText is added to this first branch here and added again to the
                        // second branch below, because each WHERE applies only to its own SELECT.
                        sqlToExecute = sqlToExecute + Assistant.Append(" AND ", CombinedText.Replace("BRANCH_CD", "V_LEDGER.BRANCH_CD"));
                    }
                    // UNION ALL requires both SELECTs to list the same number of columns in the
                    // same order. Both list the same nineteen V_LEDGER columns, so a column added
                    // to one list must also be added to the other.
                    sqlToExecute = sqlToExecute + " UNION ALL";
                    sqlToExecute = sqlToExecute + " SELECT  V_LEDGER.OTH_ACNT_FAMILY_CODE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_FAMILY_SALUTATION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_FAMILY_NAME,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.OTH_ACNT_HOLDER,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_PRIMARY_HOLDER,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_CODE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_SALUTATION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ACNT_FAMILY_NAME,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.TRX_NO,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.AUTHORISED_DT,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ISIN,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.DEM_REMAT_TYPE,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ORG_QTY,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.ORG_TRX_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.COUNTER_DP_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.POSITION,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.DEL_TRX_ID,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.BRANCH_CD,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER.UDS_FAMILY_CODE";
                    // This second branch joins V_LEDGER to V_LEDGER_DTLS on TRX_ID. It keeps only
                    // DELETED_IND = 'D' rows whose detail has no REVERSE_DATE and filters them by
                    // CONF_DATE rather than AUTHORISED_DT.
                    sqlToExecute = sqlToExecute + " FROM V_LEDGER_DTLS,";
                    sqlToExecute = sqlToExecute + "     V_LEDGER";
                    sqlToExecute = sqlToExecute + " WHERE V_LEDGER.FIRM_NO = "+FirmNumber;
                    // The same transaction code is applied to both branches, so a single zoom
                    // value never mixes codes.
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.TRX_CODE = " + ObjectSQLString.GetString(sqlTempRequest);
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.DELETED_IND = 'D'";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.DELETED_IND_UPTO_DATE = '9999.12.31'";
                    sqlToExecute = sqlToExecute + " AND 0 = 0";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.TRX_ID = V_LEDGER_DTLS.TRX_ID";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER_DTLS.REVERSE_DATE IS NULL";
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.CONF_DATE >= "+ObjectSQLString.GetString(FromDate);
                    sqlToExecute = sqlToExecute + " AND V_LEDGER.CONF_DATE <= "+ObjectSQLString.GetString(ToDate);
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        // Here the prefix matters most, because two views are listed in FROM and
                        // an unqualified column name could match either one.
                        sqlToExecute = sqlToExecute + Assistant.Append(" AND ", CombinedText.Replace("BRANCH_CD", "V_LEDGER.BRANCH_CD"));
                    }
                }

                // Whichever query the switch produced is executed here, either a client query or
                // the two-branch ledger union.
                dt = ExecuteQuery(sqlToExecute, ref errorMessage);

                // As in DPPerformance, a status without the "Success" prefix is wrapped by
                // ConstructErrorMsg and returned together with ExecuteQuery's table.
                if (!errorMessage.StartsWith("Success"))
                {
                    DPPerformance_ErrorMessage = Assistant.ConstructErrorMsg("DALDARA_DPPerformance", errorMessage, Assistant.GetLineNumber());
                    return dt;
                }

                // Dp_Id is added to both kinds of zoom result, whether the rows came from the
                // client or ledger query.
                Assistant.AddColumnToDataTable(dt, "Dp_Id");
                DPPerformance_ErrorMessage = DALDARA_DONOTCOPY.EmptyString;
                return dt;

            }
            catch (Exception ex)
            {
                // Same handling as in DPPerformance: the prior message is passed to
                // BuildErrorMessage and dt is returned as it stands.
                DPPerformance_ErrorMessage = BuildErrorMessage(ex, Utility.Assistant.GetLineNumber(), DALDARA_DONOTCOPY.EmptyString, DPPerformance_ErrorMessage);
                return dt;
            }
        }
    }
}
