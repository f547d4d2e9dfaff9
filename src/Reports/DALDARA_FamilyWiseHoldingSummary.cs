/*
 * Builds and runs one SQL query that returns a per-account holding summary for a firm, filtered by
 * family code, family name, branch and a comma-separated account list. The single public method
 * copies the caller's credentials onto the inherited connection fields, asks MethodCheck whether
 * it may proceed, then assembles the SQL as text and hands it to ExecuteQuery. Account rows are
 * joined to a subquery that sums holding quantities per beneficiary account and BM_ID up to a
 * holding date, optionally only for one closing date. Every failure path returns an empty
 * DataTable and leaves the reason in the ref error message.
 */
using sydaRio.Class.Utility;
using System;
using System.Data;

namespace sydaRio.Class.Reports {
    /// <summary>
    /// Sealed and without state of its own; everything it needs (credentials, CombinedText,
    /// MethodCheck, ExecuteQuery, BuildErrorMessage) comes from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_FamilyWiseHoldingSummary : DALDARA_Connection {

        public DALDARA_FamilyWiseHoldingSummary() {
        }

        /// <summary>
        /// Returns one row per account, or several when the account has holdings under more than
        /// one BM_ID, each carrying summed quantities; on any failure it returns an empty table
        /// with the reason in FamilyWiseHoldingSummary_ErrorMessage rather than throwing.
        /// </summary>
        public DataTable FamilyWiseHoldingSummary(
            string UserName, string Password, string DataString,
            DateTime HoldingDate, DateTime ClosingDate, bool IsClosingDate,
            string FromFamilyCode, string ToFamilyCode, string UDSFamilyCode,
            string FromFamilyName, string ToFamilyName, string BranchCode, int FirmNumber,
            string FiredFrom, ref string FamilyWiseHoldingSummary_ErrorMessage) {

            try {

                //connection
                OraUserName = UserName;
                // The credentials are written to the inherited fields before MethodCheck or
                // ExecuteQuery is called, so they describe this call's connection and not a
                // previous one.
                OraPassword = Password;
                OraDataString = DataString;

                //datatable
                DataTable ds = new DataTable();

                string strQry = string.Empty;

                // When MethodCheck refuses, no SQL is built or run; the caller gets an empty table
                // and whatever message MethodCheck put in the ref string.
                if (!MethodCheck(FiredFrom, FirmNumber, ref FamilyWiseHoldingSummary_ErrorMessage)) { return new DataTable(); }

                strQry = string.Empty;

                // The outer select reads identity and status columns from the account row and
                // quantity columns from the HOLDING subquery; every HOLDING column is wrapped in
                // COALESCE because an account with no holdings still appears through the LEFT JOIN
                // and would otherwise carry nulls.
                strQry = strQry + Environment.NewLine + "SELECT ACCOUNTS.cdsl_bnfcry_acc_no           AS cdsl_Benf_Acc_No,                                         ";
                strQry = strQry + Environment.NewLine + "				ACCOUNTS.deacc_id                     AS deacc_id,                                                 ";
                strQry = strQry + Environment.NewLine + "				ACCOUNTS.client_account_number        AS accountno,                                                ";
                strQry = strQry + Environment.NewLine + "				ACCOUNTS.customer_number AS partycode,                                                   ";
                // Builds PartyName from up to three holder names, prefixing them with "1)", "2)"
                // and "3)" and joining them with spaces, so the value always ends in a space.
                strQry = strQry + Environment.NewLine + "				(CASE WHEN COALESCE(ACCOUNTS.name_one,'') = '' THEN '' ELSE '1)' || COALESCE(ACCOUNTS.name_one,'') END || ' ' ||                                                   ";
                strQry = strQry + Environment.NewLine + "				CASE WHEN COALESCE(ACCOUNTS.name_two,'') = '' THEN '' ELSE '2)' || COALESCE(ACCOUNTS.name_two,'') END || ' ' ||                                                   ";
                strQry = strQry + Environment.NewLine + "				CASE WHEN COALESCE(ACCOUNTS.name_three,'') = '' THEN '' ELSE '3)' || COALESCE(ACCOUNTS.name_three,'') END || ' ' AS PartyName,                                                   ";
                // Strips leading zeros from the branch code, so a stored '000123' is returned as
                // '123'; the branch filter further down compares against the untrimmed column.
                strQry = strQry + Environment.NewLine + "				LTRIM(BRANCH.CDSL_BRANCH_CODE,'0') AS BranchCode,                                 ";
                strQry = strQry + Environment.NewLine + "				COALESCE(ACCOUNTS.new_account_number,'') AS ActFamilyCode,                        ";
                strQry = strQry + Environment.NewLine + "				ACCOUNTS.cdsl_subcm_c AS ClientId,                                                ";
                strQry = strQry + Environment.NewLine + "				ACCOUNTS.nse_nnf_id AS NNF_Id,                                                    ";
                strQry = strQry + Environment.NewLine + "				accountstatus.refnm4desc AS AccStatus,                                            ";
                // BM_ID comes out of the holding subquery and is renamed InvestorCategory; it is 0
                // for accounts that have no holding rows.
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.bm_id,0) AS InvestorCategory,                                    ";
                strQry = strQry + Environment.NewLine + "				COALESCE(INCOME_TAX_REGISTRATION.INCOME_REGI_NUMBER,'') AS INCOME_REGI_NUMBER,                    ";
                strQry = strQry + Environment.NewLine + "				COALESCE(INCOME_TAX_REGISTRATION.DESIGNATED_BANK,'') AS IT_DESIGNATED_BANK,                       ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.HOLDQTY,0) AS HOLDQTY,                                          ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.FREEQTY,0) AS FREEQTY,                                          ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.FREEZEQTY,0) AS FREEZEQTY,                                      ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.PLEDGEQTY,0) AS PLEDGEQTY,                                      ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.DEMATTQTY,0) AS DEMATTQTY,                                        ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.DEMATUQTY,0) AS DEMATUQTY,                                        ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.DEMATFQTY,0) AS DEMATFQTY,                                        ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.DEMATRQTY,0) AS DEMATRQTY,                                        ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.RMATQTY,0) AS RMATQTY,                                          ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.ARMATQTY,0) AS ARMATQTY,                                        ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.RMAFQTY,0) AS RMAFQTY,                                          ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.RMARQTY,0) AS RMARQTY,                                          ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.MKTBUYQTY,0) AS MKTBUYQTY,                                     ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.MKTSELQTY,0) AS MKTSELQTY,                                     ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.BACQTY,0) AS BACQTY,                                            ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.DELQTY,0) AS DELQTY,                                            ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.BALQTY,0) AS BALQTY,                                            ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.CORPADJTYPEQTY,0) AS CORPADJTYPEQTY,                                    ";
                strQry = strQry + Environment.NewLine + "				COALESCE(HOLDING.CORPADJTYPEQTY1,0) AS CORPADJTYPEQTY1,                                  ";
                // These three values come from the account row itself, not from the summed
                // holdings, so they are not affected by the date filters.
                strQry = strQry + Environment.NewLine + "				COALESCE(ACCOUNTS.closing_bal_val,0) AS CLOSING_BAL_VAL,                                  ";
                strQry = strQry + Environment.NewLine + "				COALESCE(ACCOUNTS.esop_lock_in_balance,0) AS ESOP_LOCK_IN_BALANCE,                                  ";
                strQry = strQry + Environment.NewLine + "               COALESCE(ACCOUNTS.promoter_type_dec,0) AS PROMOTER_TYPE_DEC                                  ";

                strQry = strQry + Environment.NewLine + "FROM POAC.TBLACCOUNTS ACCOUNTS                                                                      ";

                // LEFT JOIN keeps accounts that have no income tax registration, and COALESCE in
                // the select turns their registration fields into empty strings.
                strQry = strQry + Environment.NewLine + "LEFT JOIN POAC.TBLINCOMETAXREGISTRATION INCOME_TAX_REGISTRATION ON ACCOUNTS.DEACC_ID = INCOME_TAX_REGISTRATION.DEACC_ID ";

                // The subquery collapses holding rows into one row per beneficiary account and
                // BM_ID; an account holding under two BM_IDs therefore produces two output rows,
                // each with its own sums.
                strQry = strQry + Environment.NewLine + "LEFT JOIN                                                                                     ";
                strQry = strQry + Environment.NewLine + "(                                                                                             ";
                strQry = strQry + Environment.NewLine + "SELECT                                                                                        ";
                // In closing-date mode PD_DATE is also returned, wrapped in MAX because it is not
                // a GROUP BY column; the equality filter below leaves only one day, so MAX just
                // yields that day.
                if (IsClosingDate) {
                    strQry = strQry + Environment.NewLine + "  BENEFICIARY_ACC_NUMBER AS HOLD_ACC_NUMBER,                                                    ";
                    strQry = strQry + Environment.NewLine + "  MAX(TO_CHAR(PD_DATE, 'YYYYMMDD')) AS PD_DATE,                                                    ";
                } else {
                    strQry = strQry + Environment.NewLine + "  BENEFICIARY_ACC_NUMBER AS HOLD_ACC_NUMBER,                                                    ";
                }
                strQry = strQry + Environment.NewLine + "  BM_ID,                                                                                      ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(HOLDQTY,0)) AS HOLDQTY,                                                        ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(FREEQTY,0)) AS FREEQTY,                                                        ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(FREEZEQTY,0)) AS FREEZEQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(PLEDGEQTY,0)) AS PLEDGEQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(DEMATTQTY,0)) AS DEMATTQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(DEMATUQTY,0)) AS DEMATUQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(DEMATFQTY,0)) AS DEMATFQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(DEMATRQTY,0)) AS DEMATRQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(RMATQTY,0)) AS RMATQTY,                                                        ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(ARMATQTY,0)) AS ARMATQTY,                                                      ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(RMAFQTY,0)) AS RMAFQTY,                                                        ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(RMARQTY,0)) AS RMARQTY,                                                        ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(MKTBUYQTY,0)) AS MKTBUYQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(MKTSELQTY,0)) AS MKTSELQTY,                                                    ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(BACQTY,0)) AS BACQTY,                                                          ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(DELQTY,0)) AS DELQTY,                                                          ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(BALQTY,0)) AS BALQTY,                                                          ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(CORPADJTYPEQTY,0)) AS CORPADJTYPEQTY,                                          ";
                strQry = strQry + Environment.NewLine + "  SUM(COALESCE(CORPADJTYPEQTY1,0)) AS CORPADJTYPEQTY1                                         ";
                strQry = strQry + Environment.NewLine + "FROM [TO_REPLACE_PD_HOLDING]                                                                          ";
                // The always-true condition lets every following condition, fixed or optional,
                // start with AND.
                strQry = strQry + Environment.NewLine + "WHERE 1 = 1                                                       ";
                if (IsClosingDate) {
                    strQry = strQry + Environment.NewLine + "AND PD_DATE IS NOT NULL                                                       ";
                }
                // FirmNumber is an int, so it is appended without quotes.
                strQry = strQry + Environment.NewLine + "AND FIRM_NUMBER = " + FirmNumber.ToString();
                if (IsClosingDate) {
                    // Both sides are eight-digit year-month-day strings, so equality matches the
                    // closing day whatever the time of day on either side.
                    strQry = strQry + Environment.NewLine + string.Format("AND TO_CHAR(PD_DATE, 'YYYYMMDD') = '{0:yyyyMMdd}' ", ClosingDate);
                }
                // Fixed-width year-month-day strings sort lexically in date order, so this keeps
                // every holding row dated on or before the holding day, including rows later that
                // same day.
                strQry = strQry + Environment.NewLine + string.Format("AND TO_CHAR(HOLDING_DATE, 'YYYYMMDD') <= '{0:yyyyMMdd}' ", HoldingDate);
                strQry = strQry + Environment.NewLine + "GROUP BY ";
                strQry = strQry + Environment.NewLine + "   BENEFICIARY_ACC_NUMBER, BM_ID                                        ";
                strQry = strQry + Environment.NewLine + ") HOLDING                                                                                     ";
                // Accounts without matching holding rows still survive this LEFT JOIN with null
                // quantities, which the outer COALESCE calls report as 0.
                strQry = strQry + Environment.NewLine + "ON ACCOUNTS.CDSL_BNFCRY_ACC_NO = HOLDING.HOLD_ACC_NUMBER                                             ";

                // Decodes the account status through the reference table under the 'ACS' group; an
                // unknown status code leaves AccStatus null instead of dropping the account.
                strQry = strQry + Environment.NewLine + "LEFT JOIN POAC.TBLGENREFNM4 accountstatus ON accountstatus.gencode='ACS' AND accountstatus.refnm4code=ACCOUNTS.account_status";
                // Because this is an INNER JOIN, accounts whose DPM_ID has no branch row are left
                // out of the report.
                strQry = strQry + Environment.NewLine + "INNER JOIN TBLBRANCHES BRANCH ON BRANCH.DPM_ID = ACCOUNTS.DPM_ID                                   ";
                // The optional filters that follow are attached to the ON clause of the branch
                // INNER JOIN, where they reject rows just as a WHERE condition would; they must
                // stay between this join and the WHERE line. CombinedText such as A,B becomes IN
                // ('A','B'), with single quotes doubled first so that a quote in an account number
                // stays inside its literal.
                if (!string.IsNullOrEmpty(CombinedText)) {
                    strQry = strQry + Environment.NewLine + string.Format("AND ACCOUNTS.CDSL_BNFCRY_ACC_NO IN ('{0}')", CombinedText.Replace("'", "''").Replace(",", "','"));
                }
                if (!string.IsNullOrWhiteSpace(BranchCode)) {
                    // Compares against the raw CDSL_BRANCH_CODE, so the caller must pass the code
                    // with the same leading zeros as the stored value.
                    strQry = strQry + Environment.NewLine + string.Format("AND BRANCH.CDSL_BRANCH_CODE = '{0}'                                             ", BranchCode.Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyCode)) {
                    // From and To family codes form an inclusive range on CDSL_SRRN using string
                    // comparison; either end may be left blank to leave that side open.
                    strQry = strQry + Environment.NewLine + string.Format("AND ACCOUNTS.CDSL_SRRN >= '{0}'", FromFamilyCode.Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyCode)) {
                    strQry = strQry + Environment.NewLine + string.Format("AND ACCOUNTS.CDSL_SRRN <= '{0}'", ToFamilyCode.Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(UDSFamilyCode)) {
                    strQry = strQry + Environment.NewLine + string.Format("AND ACCOUNTS.CDSL_UDSS_REF_NO = '{0}'", UDSFamilyCode.Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyName)) {
                    // The name range is inclusive and case-insensitive because both the column and
                    // the bound are uppercased; only the first holder name is compared.
                    strQry = strQry + Environment.NewLine + string.Format("AND UPPER(ACCOUNTS.NAME_ONE) >= UPPER('{0}')", FromFamilyName.ToUpper().Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyName)) {
                    strQry = strQry + Environment.NewLine + string.Format("AND UPPER(ACCOUNTS.NAME_ONE) <= UPPER('{0}')", ToFamilyName.ToUpper().Replace("'", "''"));
                }
                // Only accounts whose DPAM_SBA_NO begins with '3' and whose NNF_ID is null or 0
                // are reported, whatever other filters are given.
                strQry = strQry + Environment.NewLine + "WHERE ACCOUNTS.DPAM_SBA_NO LIKE '3%'                                                          ";
                strQry = strQry + Environment.NewLine + "AND COALESCE(ACCOUNTS.NNF_ID,0) = 0                                                           ";


                ds = ExecuteQuery(strQry, ref FamilyWiseHoldingSummary_ErrorMessage);
                // ExecuteQuery signals success with a message starting with "0"; any other first
                // character makes the method return an empty table and keeps the message for the
                // caller. An empty message would make Substring throw, and that exception is
                // handled by the catch below.
                if (string.Compare(FamilyWiseHoldingSummary_ErrorMessage.Substring(0, 1), "0", false) != 0) {
                    return new DataTable();
                }

                // The returned table is given this fixed name, the same one passed to
                // BuildErrorMessage in the catch.
                ds.TableName = "BO_FAMILYWISE_HOLDING_SUMMARY";

                return ds;
            } catch (Exception ex) {
                // Any exception, including one thrown while the SQL is being built, is turned into
                // the ref error message by BuildErrorMessage, so callers must check the message
                // and not rely on catching exceptions.
                FamilyWiseHoldingSummary_ErrorMessage = BuildErrorMessage(ex, 0, "FamilyWiseHoldingSummary", "BO_FAMILYWISE_HOLDING_SUMMARY");
                return new DataTable();
            }
        }
    }
}
