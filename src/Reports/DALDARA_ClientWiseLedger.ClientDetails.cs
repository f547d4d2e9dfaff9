/*
 * Builds Oracle SQL text for a client-wise ledger report and runs it through the inherited
 * ExecuteQuery. ClientDetails stores the supplied credentials on the base connection and asks
 * MethodCheck whether it may run. It then adds one filter for each non-empty argument to a select
 * over RPT_DALDARA_CLNTLED and returns the rows, or an empty table. UpdateDatabase reads
 * RP_LDCLIENTLEDGER for the current firmNumber into the shared ledgerTable field and reports
 * problems through lastError instead of a return value. Every user-supplied text passes through
 * EscapeSqlText before it is placed between quotes.
 */
using System;
using System.Data;

using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{

    public sealed partial class DALDARA_ClientWiseLedger : DALDARA_Connection
    {
        #region 'Public Class Functions

        /// <summary>
        /// Returns ledger rows for one financial year and date range, narrowed by the optional
        /// branch, family, group, name and UDS filters; on any failure it returns an empty table
        /// with ErrorMessage set.
        /// </summary>
        public DataTable ClientDetails(string UserName, string Password,
                                        string DataString, DateTime FromTransactionDate,
                                        DateTime ToTransactionDate, string BranchCode,
                                        string FromFamilyCode, string ToFamilyCode,
                                        string GroupCode, int FirmNumber, string FinancialYear,
                                        string FiredFrom, bool IsPrintSysAccounts, ref string ErrorMessage,
                                        string ClientNameLike = "", string UDSClientId="")
        {
            // The credentials are stored first, so they are in place before MethodCheck and
            // ExecuteQuery run.
            try
            {
                //'gets UserName of App
                OraUserName = UserName;
                //'gets Password of App
                OraPassword = Password;
                //'gets Connection string 
                OraDataString = DataString;

                DataTable dtReportData = new DataTable();

                // When MethodCheck refuses, no SQL is built or run and the caller gets an empty
                // table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage))
                {
                    return (new DataTable());
                }

                string strSQLClientDetails = string.Empty;
                // While this flag is false, the filter below drops rows whose IS_GL_ACCOUNT is
                // 'Y'; null counts as 'N' and is kept.
                HideOpeningBalance = IsPrintSysAccounts;
                strSQLClientDetails = "";
                strSQLClientDetails += "SELECT  RPTN_ID, RPT_RNAME, RPT_NAME, FIRM_DISPNAME, ";
                strSQLClientDetails += "        SORT_ORD, MAIN_HEAD, RPT_MAST_HEAD, RPT_SUB_HEAD, MAX_LVL, ";
                strSQLClientDetails += "        RPT_SUB_AMT, SHOW_ON_SCR, SHOW_TOT_ON_SCR, ";
                // The firm number is written into the select list as a constant, so every returned
                // row carries the same FIRM_NUMBER value.
                strSQLClientDetails += "        " + FirmNumber;
                strSQLClientDetails += " AS FIRM_NUMBER, IS_NOT_AGENT_ACT, HEAD_FLAG, FONT_SIZE, FONT_STYLE, ";
                strSQLClientDetails += "        GL_ACCNT_ID, GL_ACCNT_CD, ACCNT_NAME, CLIENT_ID, CLIENT_CD, CLIENT_NAME, ";
                // Credit openings become negative, so a row with OPEN_BAL 500 and OPEN_CRDR 'CR'
                // gives OPEN_CRDR_BAL -500, and any other flag leaves 500.
                strSQLClientDetails += "        OPEN_BAL_TRANS_YEAR, OPEN_BAL_TRANS_DATE, OPEN_BAL, CASE OPEN_CRDR WHEN 'CR' THEN -1 * OPEN_BAL ELSE OPEN_BAL END AS OPEN_CRDR_BAL, ";
                strSQLClientDetails += "        REC_NO, TRANS_NO, SLIP_NO, INS_NO, COL_NO, TO_CHAR(TRANS_DT, 'DD/MM/YYYY') AS TRANS_DATE, ";
                strSQLClientDetails += "        DT_STAMP, DT_CREATION, NARRATION, DATA_ENTRY_BY, DBTO_AMT, CRBY_AMT, CLOSE_BAL, CLOSE_CRDR, ";
                strSQLClientDetails += "        DISP_DBTO_AMT, DISP_CRBY_AMT, DISP_CLOSE_BAL, DISP_CLOSE_BAL_CRDR, TAG_CLOSE, BRANCH_CD, CLIENT_REG, ";
                strSQLClientDetails += "        BOOK_CLOSETYPE, IS_GL_ACCOUNT ";
                strSQLClientDetails += " FROM   RPT_DALDARA_CLNTLED ";
                strSQLClientDetails += string.Format(" WHERE  FINANCIAL_YEAR = '{0}' ", EscapeSqlText(FinancialYear));

                if (!string.IsNullOrWhiteSpace(CombinedText))
                {
                    // A comma list such as A,B becomes IN ('A','B'); quotes are doubled before the
                    // commas are replaced, so the added quotes stay unescaped.
                    strSQLClientDetails += string.Format(" AND BRANCH_CD IN ('{0}') ", EscapeSqlText(CombinedText).Replace(",", "','"));
                }

                if (!HideOpeningBalance)
                {
                    strSQLClientDetails += " AND NVL(IS_GL_ACCOUNT, 'N') = 'N' ";
                }

                // Rows with no TRANS_DT are dated by DT_STAMP for both range checks.
                strSQLClientDetails += string.Format(" AND NVL(TRANS_DT, DT_STAMP) >= TO_DATE('{0:yyyyMMdd}', 'YYYYMMDD') ", (object)FromTransactionDate);
                // The upper bound is midnight after ToTransactionDate and is exclusive, so every
                // time on the To day is included.
                strSQLClientDetails += string.Format(" AND NVL(TRANS_DT, DT_STAMP) < TO_DATE('{0:yyyyMMdd}', 'YYYYMMDD') + 1 ", (object)ToTransactionDate);

                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strSQLClientDetails += string.Format(" AND BRANCH_CD = '{0}' ", EscapeSqlText(BranchCode));
                }

                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    // The family bounds are inclusive string comparisons, and either one may be
                    // given alone.
                    strSQLClientDetails += string.Format(" AND CL_FM_CODE >= '{0}' ", EscapeSqlText(FromFamilyCode));
                }

                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    strSQLClientDetails += string.Format(" AND CL_FM_CODE <= '{0}' ", EscapeSqlText(ToFamilyCode));
                }

                if (!string.IsNullOrEmpty(GroupCode))
                {
                    strSQLClientDetails += string.Format(" AND CL_GR_CODE = '{0}' ", EscapeSqlText(GroupCode));
                }

                if (!string.IsNullOrEmpty(ClientNameLike))
                {
                    // The name is matched as a substring anywhere in CLIENT_NAME.
                    strSQLClientDetails += string.Format(" AND CLIENT_NAME LIKE '%{0}%' ", EscapeSqlText(ClientNameLike));
                }

                if (!string.IsNullOrEmpty(UDSClientId))
                {
                    strSQLClientDetails += string.Format(" AND UDS_CLIENTID = '{0}' ", EscapeSqlText(UDSClientId));
                }

                // NVL makes null account and client ids sort together as 0 instead of in the
                // database default null position.
                strSQLClientDetails += " ORDER BY SORT_ORD, RPTN_ID, NVL(GL_ACCNT_ID,0), NVL(CLIENT_ID,0), NVL(TRANS_DT,DT_STAMP) ";

                dtReportData = ExecuteQuery(strSQLClientDetails, ref ErrorMessage);
                // ExecuteQuery reports success by an error message that starts with "Success";
                // any other start means the query failed and an empty table is returned
                // instead of partial data. An empty message would make Substring throw, which the
                // catch below turns into an error result.
                if (string.Compare(ErrorMessage.Substring(0, 7), "Success", true) != 0)
                {
                    return (new DataTable());
                }

                return dtReportData;
            }
            catch (Exception ex)
            {
                // Any exception, including the Substring call on a too-short message, ends here
                // with an empty table.
                ErrorMessage = BuildErrorMessage(ex, 0, "ClientWiseLedger.FillBroMaster() ", "");

                return (new DataTable());
            }
        }

        /// <summary>
        /// Loads this firm's ledger rows into ledgerTable, filtered by client id or client code,
        /// and stores any error in lastError instead of throwing.
        /// </summary>
        private void UpdateDatabase(string ClientId)
        {
            string strErrorMessage = string.Empty;
            string strSQLStr = string.Empty;
            try
            {
                // In export mode the id argument is discarded so the ClientCode field selects the
                // client; otherwise the shared ClientCode field is cleared, which later readers of
                // that field will see.
                if (IsExport)
                {
                    ClientId = string.Empty;
                }
                else
                {
                    ClientCode = string.Empty;
                }

                strSQLStr = "";

                strSQLStr += "SELECT  RPT_ID, RPT_RNAME, ";
                strSQLStr += "        GL_ACCNT_ID, GL_ACCNT_CD, ACCNT_NAME, ";
                strSQLStr += "        CLIENT_ID, CLIENT_CD, CLIENT_NAME, FIRM_DISPNAME, ";
                strSQLStr += "        OPEN_BAL_TRANS_YEAR, OPEN_BAL_TRANS_DATE, OPEN_BAL, OPEN_CRDR_BAL, ";
                strSQLStr += "        HDR_EFY, HDR_MDFY_DNT, HDR_EXDT, HDR_FETCHDATE, HDR_HEADER, HDR_HDR, HDR_FTER, ";
                strSQLStr += "        HDR_DBTO, HDR_CRBY, HDR_RNGDT, HDR_TOTALAMT, HDR_BFBAL, HDR_CLBAL, HDR_CLIAMB, ";
                strSQLStr += "        REC_NO, TRANS_NO, SLIP_NO, INS_NO, COL_NO, ";
                strSQLStr += "        TRANS_DT, NARRATION, ";
                strSQLStr += "        DBTO_AMT, CRBY_AMT, CLOSE_BAL, CLOSE_CRDR, ";
                strSQLStr += "        DISP_DBTO_AMT, DISP_CRBY_AMT, DISP_CLOSE_BAL, DISP_CLOSE_BAL_CRDR ";
                strSQLStr += "  FROM  RP_LDCLIENTLEDGER ";
                strSQLStr += " WHERE  RPT_ID IS NOT NULL ";
                strSQLStr += "   AND  FIRM_NUMBER = " + firmNumber;

                // The id takes precedence over the code; when both are empty, every row for the
                // firm is read.
                if (!string.IsNullOrEmpty(ClientId))
                {
                    strSQLStr += string.Format(" AND CLIENT_ID = '{0}' ", EscapeSqlText(ClientId));
                }
                else if (!string.IsNullOrEmpty(ClientCode))
                {
                    strSQLStr += string.Format(" AND CLIENT_CD = '{0}' ", EscapeSqlText(ClientCode));
                }

                strSQLStr += " ORDER BY RPT_ID, NVL(GL_ACCNT_ID,0), NVL(CLIENT_ID,0), REC_NO ";

                ledgerTable = ExecuteQuery(strSQLStr, ref strErrorMessage);
                // Here success is a message starting with "0"; on anything else ledgerTable keeps
                // whatever ExecuteQuery returned, and only lastError signals the failure.
                if (string.Compare(strErrorMessage.Substring(0, 1), "0", true) != 0)
                {
                    lastError = string.Format("Error has occurred while executing the query. Fetching of data has not been completed. Error :{1}{0}", strErrorMessage, Environment.NewLine);
                    return;
                }

                // The table name is set only after a successful query.
                ledgerTable.TableName = "ClientWiseLedger";
            }
            catch (Exception ex)
            {
                lastError = BuildErrorMessage(ex, 0, "ClientWiseLedger.FillBroMaster() ", "");

            }
        }

        /// <summary>
        /// Doubling single quotes keeps a value such as O'Neil inside its literal as O''Neil; null
        /// stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }

}
