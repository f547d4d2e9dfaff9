/*
 * Builds one large Oracle SQL statement for a demat ageing report, runs it through the inherited
 * ExecuteQuery and returns the rows as a DataTable. An inner derived table y combines several row
 * sources with UNION ALL: firm-specific demat request tables, a backup migration table, an offline
 * data table and off-market transaction tables, each tagged with a Nature label and a status. The
 * outer query joins y to the RTA, shareholder-name, DP-contact and base-code registers, then
 * left-joins per-ISIN closing-balance sources and keeps only rows where some balance is positive.
 * The caller's filters, request-type labels and optional values are appended to the end of the
 * text. Failures are reported through the ref error string rather than by throwing.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DematAgeingAnalysis : DALDARA_Connection
    {
        /// <summary>
        /// Takes no arguments; the connection details are passed to each DematAgeingAnalysis call
        /// instead and stored in the inherited fields there.
        /// </summary>
        public DALDARA_DematAgeingAnalysis() { }

        /// <summary>
        /// Chooses which request status the report is labelled with. Any value other than All also
        /// resets RequestCreationDate to a fixed date. Pending, Rejected and Accepted each add
        /// their own literal fragments to the end of the query, and All adds nothing.
        /// </summary>
        public enum DematRequestType
        {
            All,
            Pending,
            Rejected,
            Accepted
        }

        /// <summary>
        /// Returns null when MethodCheck rejects the call. Otherwise it returns the table from
        /// ExecuteQuery, or the initial empty table if an exception is thrown first. On success
        /// TableName is ErrorHandler.Yes and the ref message is empty; on any failure the ref
        /// message is non-empty. PeriodDate, when given, replaces FromDate and ToDate with a month
        /// window and adds settlement-date limits. ShowValuation changes the balance filter and
        /// adds ordering by RTA name.
        /// </summary>
        public DataTable DematAgeingAnalysis(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, DematRequestType TypeofDematRequest, int PreviousDays, string FromRTACode, string ToRTACode, string FromRTAName, string ToRTAName, string FromDRNNo, string ToDRNNo, string FromISINCode, string ToISINCode, string FiredFrom, ref string DematAgeingAnalysis_ErrorMessage, DateTime? PeriodDate = null, bool ShowValuation = false)
        {
            // Starts as an empty table rather than null, so the catch block still returns a
            // non-null table when the exception comes before ExecuteQuery.
            DataTable DT_Data = new DataTable();
            string GlobalQueryString = string.Empty;
            string QueryErrorMessage = string.Empty;

            // Defaults to FromDate. It is overwritten below when the request type is not All or
            // when PeriodDate is supplied.
            DateTime RequestCreationDate = FromDate;

            try
            {
                // The caller's connection details are written into the inherited connection fields
                // before this method makes any other inherited call.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                // MethodCheck receives the caller's error string by ref, so whatever it writes
                // there is what the caller sees when this method returns null.
                if (MethodCheck(FiredFrom, FirmNumber, ref DematAgeingAnalysis_ErrorMessage) == false)
                {
                    return null;
                }

                // Every request type except All moves RequestCreationDate to one fixed date,
                // whatever FromDate was.
                if (TypeofDematRequest != DematRequestType.All)
                {
                    RequestCreationDate = new DateTime(2022, 5, 12);
                }

                // Monthly mode: ToDate becomes PeriodDate and FromDate comes from
                // Get_FirstDateOfMonth with argument 1. The caller's FromDate and ToDate are
                // discarded for every date window built below.
                if (PeriodDate.HasValue == true)
                {
                    DateTime EOMonth = Convert.ToDateTime(PeriodDate);

                    // Get_FirstDateOfMonth takes EOMonth by ref, so EOMonth may no longer hold
                    // PeriodDate after this call.
                    FromDate = DALDARA_DateTimeFunctions.Get_FirstDateOfMonth(ref EOMonth, 1);
                    ToDate = Convert.ToDateTime(PeriodDate);

                    // EOMonth is reloaded from PeriodDate first, so this second call with argument
                    // 6 starts from PeriodDate and not from whatever the first call left in the
                    // variable.
                    EOMonth = Convert.ToDateTime(PeriodDate); RequestCreationDate = DALDARA_DateTimeFunctions.Get_FirstDateOfMonth(ref EOMonth, 6);
                }

                // The outer select takes every column of y, then a pair per balance source: the
                // closing balance, with NVL turning a missing left-join match into '0', and the
                // key that matched.
                GlobalQueryString = GlobalQueryString + "     select distinct y.* ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zcash.Closebal,'0') ax_cashtotal, zcash.Temp_ISIN_MKT temp_isin_cash ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdcash.Closebal,'0') ax_cashdemat, zdcash.Temp_ISIN_MKT temp_isin_dcash ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zderv.Closebal,'0') ax_derivtotal, zderv.Temp_ISIN_DER temp_isin_deriv ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdderv.Closebal,'0') ax_derivdemat, zdderv.Temp_ISIN_DER temp_isin_dderiv ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zcl.Closebal,'0') ax_clientfm, zcl.Temp_ISIN_MKT temp_isin_cl ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdcl.Closebal,'0') ax_clientdemat, zdcl.Temp_ISIN_MKT temp_isin_dcl ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zmf.Closebal,'0') ax_mftotal, zmf.Temp_ISIN_MKT temp_isin_mf ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdmf.Closebal,'0') ax_mfdemat, zdmf.Temp_ISIN_MKT temp_isin_dmf ";
                // Both columns come from PERC, joined twice under the aliases zmb and zcl2. The
                // filters below test the zmb balance in both modes and the zcl2 balance only when
                // ShowValuation is on.
                GlobalQueryString = GlobalQueryString + "                   , nvl(zmb.Closebal,'0') charges_amt_myjbok2, zmb.sett_type sett_type1 ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zcl2.Closebal,'0') charges_amt_myjbok1, zcl2.sett_type sett_type2 ";
                // These are read from the outer ci join, not the ci inside y. When no request
                // matches, DRN_NO1 falls back to a single space.
                GlobalQueryString = GlobalQueryString + "                   , nvl(ci.y9524_RECORD_ID,' ')DRN_NO1, ci.y9524_DEMAT_REQUEST_NO DRF_DRN_NO1";
                // Concatenates the market type with the MANDATORY_OR_OPTIONAL flag of the matching
                // map row, or 'O' when that flag is null. If no map row exists the scalar subquery
                // yields null and Oracle's || leaves only the market type; for example, 'N'
                // becomes 'NO' with a null flag and 'N' with no row. The subquery must match at
                // most one row, or Oracle raises an error.
                GlobalQueryString = GlobalQueryString + "                   , nvl(x.y9511_MARKET_TYPE || (Select nvl(MANDATORY_OR_OPTIONAL,'O') from T_JUR_EXC_DEPOSITORY_MAP where Market_Type=x.y9511_MARKET_TYPE AND NVL(SETT_TYPE,'*') = NVL(X.y9511_SETT_TYPE,'*') AND Depository=co.y9509_DP_TYPE),' ')myunq_key ";
                // Same lookup as myunq_key, but it appends '1' whenever a map row exists, so a
                // value longer than the market type itself shows that the mapping is present.
                GlobalQueryString = GlobalQueryString + "                   , nvl(x.y9511_MARKET_TYPE || (Select '1' from T_JUR_EXC_DEPOSITORY_MAP where Market_Type=x.y9511_MARKET_TYPE AND NVL(SETT_TYPE,'*') = NVL(X.y9511_SETT_TYPE,'*') AND Depository=co.y9509_DP_TYPE),' ')MyCount ";
                // Status code '3' gives the client-account label; any other value, including null,
                // gives the own-account label.
                GlobalQueryString = GlobalQueryString + "                   , case when y.y003_status_code = '3' ";
                GlobalQueryString = GlobalQueryString + "                   then 'Dematerialised Securities Received from Client A/C' ";
                GlobalQueryString = GlobalQueryString + "                   else 'Dematerialised Securities for own A/C-CM'";
                GlobalQueryString = GlobalQueryString + "                   End Nature1, nvl(Y003_OTHER_CLIENT_NAME,' ')OST_CLIENT_NAME ";
                // Four depository holding balances, one per transfer code, each defaulted to '0'
                // and, for its key, to a single space when no holding row matches.
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdptrf.Closebal,'0') AX_TOTAL_NOR_AM_DPTRF, nvl(zdptrf.Temp_ISIN_MKT,' ')TEMP_ISIN_DPTRF ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdptrw.Closebal,'0') AX_TOTAL_NOR_AM_DPTRW, nvl(zdptrw.Temp_ISIN_MKT,' ')TEMP_ISIN_DPTRW ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdprf.Closebal,'0') AX_TOTAL_NOR_AM_DPRF, nvl(zdprf.Temp_ISIN_MKT,' ')TEMP_ISIN_DPRF ";
                GlobalQueryString = GlobalQueryString + "                   , nvl(zdprw.Closebal,'0') AX_TOTAL_NOR_AM_DPRW, nvl(zdprw.Temp_ISIN_MKT,' ')TEMP_ISIN_DPRW ";
                GlobalQueryString = GlobalQueryString + "                   from ";

                // First branch of y: demat requests joined to their detail, delivery, certificate
                // and account rows. Because it is the first branch of the UNION ALL, its column
                // aliases name the combined columns, and later branches are matched to it by
                // position.
                GlobalQueryString = GlobalQueryString + "                   (";
                GlobalQueryString = GlobalQueryString + "                   Select distinct i1.y9012_CASH_COL_NO y0103_COL_NO, i1.Y9012_ISIN_CODE y0103_ISIN, ci.y9524_DATE, am.y003_other_client_code client_cdsl";
                GlobalQueryString = GlobalQueryString + "                   , ci.y9524_STATUS_CODE status, ";

                // Counts execution rows for the same DP id, client id and record id. DECODE maps a
                // count of 0 to '1' and any other count to '2'; for example, three executions give
                // '2'.
                GlobalQueryString = GlobalQueryString + "                   DECODE ((";
                GlobalQueryString = GlobalQueryString + "                   SELECT COUNT (*)";
                GlobalQueryString = GlobalQueryString + "                   FROM cs_dp_demat_request_execution";
                GlobalQueryString = GlobalQueryString + "                   WHERE y9524_dp_id = ci.y9524_dp_id";
                GlobalQueryString = GlobalQueryString + "                   AND y9524_client_id = ci.y9524_client_id";
                GlobalQueryString = GlobalQueryString + "                   AND y9524_record_id = ci.y9524_record_id";
                GlobalQueryString = GlobalQueryString + "                   ),";
                GlobalQueryString = GlobalQueryString + "                   0,";
                GlobalQueryString = GlobalQueryString + "                   '1',";
                GlobalQueryString = GlobalQueryString + "                   '2') y0126_status, ";
                // Same rule as Nature1 in the outer select, but read from this branch's request
                // status code.
                GlobalQueryString = GlobalQueryString + "                   case when ci.y9524_status_code = '3' ";
                GlobalQueryString = GlobalQueryString + "                   then 'Dematerialised Securities Received from Client A/C' ";
                GlobalQueryString = GlobalQueryString + "                   else 'Dematerialised Securities for own A/C-CM'";
                GlobalQueryString = GlobalQueryString + "                   End Nature";
                // FirmNumber is appended straight after "_20" to form the table name, so firm 59
                // reads t_cs_dp_demat_request_01_2059. The same suffix rule applies to every
                // firm-specific table in this query.
                GlobalQueryString = GlobalQueryString + "                   FROM t_cs_dp_demat_request_01_20" + FirmNumber.ToString() + " ci";
                GlobalQueryString = GlobalQueryString + "                   , t_cs_dp_demat_request_detail_01_20" + FirmNumber.ToString() + " i1";
                GlobalQueryString = GlobalQueryString + "                   , t_cs_dp_delivery_02_20" + FirmNumber.ToString() + " y1";
                GlobalQueryString = GlobalQueryString + "                   , dptrf m";
                GlobalQueryString = GlobalQueryString + "                   , cus_account_master m1";
                GlobalQueryString = GlobalQueryString + "                   , t_shrcertf_01_20" + FirmNumber.ToString() + " l";
                GlobalQueryString = GlobalQueryString + "                   , t_shrcertf_d1_a_res_n m2";
                GlobalQueryString = GlobalQueryString + "                   , t_system_param p";
                GlobalQueryString = GlobalQueryString + "                   , cs_dp_account_master am";
                GlobalQueryString = GlobalQueryString + "                   WHERE";
                GlobalQueryString = GlobalQueryString + "                   ";

                // The comma-separated FROM list makes these WHERE conditions the joins. A request
                // without matching detail, delivery, certificate, account-master or DP account
                // rows is dropped from this branch.
                GlobalQueryString = GlobalQueryString + "                   ci.y9524_record_id = i1.y9012_record_id";
                GlobalQueryString = GlobalQueryString + "                   AND ci.y9524_record_id = i1.y9012_record_id";
                GlobalQueryString = GlobalQueryString + "                   AND ci.y9524_record_id = y1.y917_record_id";
                GlobalQueryString = GlobalQueryString + "                   AND m.y906_tran_seq_no = y1.y917_value_in_paise";
                GlobalQueryString = GlobalQueryString + "                   AND l.ax_folioid_dp = i1.y9012_CASH_COL_NO";
                // A certificate row must match both the folio id and the requested quantity of the
                // detail line, not the folio alone.
                GlobalQueryString = GlobalQueryString + "                   AND l.ax_valueofshares = i1.y9012_REQUESTED_QUANTITY";
                GlobalQueryString = GlobalQueryString + "                   AND l.ax_folionumber = m1.ax_folionumber";
                GlobalQueryString += "                   and m1.ax_dpidnsdl = ci.Y9524_DP_ID ";
                GlobalQueryString = GlobalQueryString + "                   AND m1.ax_dpidcdsl = am.y003_other_client_code";
                GlobalQueryString = GlobalQueryString + "                   AND l.ax_mul_certf_no = m2.ax_mul_certf_no";
                GlobalQueryString = GlobalQueryString + "                   AND ";

                // Keeps a transfer row when its status is './', or when its status is '2', its
                // flag is not 'I' or 'P' (NVL lets a null flag through), and its quantity type is
                // '11' or '2'.
                GlobalQueryString = GlobalQueryString + "                   (";
                GlobalQueryString = GlobalQueryString + "                   m.y906_tran_status_cd = './'";
                GlobalQueryString = GlobalQueryString + "                   OR ((m.y906_tran_status_cd = '2'";
                GlobalQueryString = GlobalQueryString + "                   AND NVL (m.y906_tran_flg1, ' ') NOT IN ('I', 'P'))";
                GlobalQueryString = GlobalQueryString + "                   AND (m.y906_qty_type = '11' OR m.y906_qty_type = '2'))";
                GlobalQueryString = GlobalQueryString + "                   )";
                // Requests with status code '4' are excluded. Null status codes are excluded as
                // well, because <> against null is never true.
                GlobalQueryString = GlobalQueryString + "                   AND ci.y9524_status_code <> '4'";
                GlobalQueryString = GlobalQueryString + "                   AND c.ax_bankcode6 = CI.y9524_dp_id";
                GlobalQueryString = GlobalQueryString + "                   and p.prm_code = 'CO_DP_TYPE'";
                // FirmNumber 59 and 67 take this branch and every other firm takes the else
                // branch. In both, the .NET side writes two-digit day and month and a four-digit
                // year with the invariant culture, so the text does not depend on the machine's
                // locale.
                if (FirmNumber == 59 || FirmNumber == 67)
                {
                    GlobalQueryString = GlobalQueryString + "                   AND ci.y9524_date between to_date('"+ FromDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + "','dd-MM-rrrr') AND to_date('"+ ToDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture)+"','dd-MM-rrrr')";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   AND ci.y9524_date BETWEEN TO_DATE ('" + FromDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) +"', 'DD-MM-rrrr') AND TO_DATE ('" + ToDate.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + "', 'DD-MM-rrrr')";
                }
                // Drops requests whose DP id followed by client id equals the concatenated
                // reference fields of a pay-out row with FTRNREFNO 6, 4 or 11 dated inside the
                // window.
                GlobalQueryString = GlobalQueryString + "                   and ci.y9524_dp_id || ci.y9524_client_id not in ";
                GlobalQueryString = GlobalQueryString + "                   (select fref1 || fref2|| fref3 || fref5 || FTFREF2 from TRAN_CASH_PAY_OUT_01_20" + FirmNumber.ToString() + " ";
                GlobalQueryString = GlobalQueryString + "                   where   FTRNREFNO IN ";
                GlobalQueryString = GlobalQueryString + "                   (6,4,11)";
                GlobalQueryString = GlobalQueryString + "                   and  FVALDT between to_date('"+FromDate+"'";
                GlobalQueryString = GlobalQueryString + "                   ,'dd-mm-rrrr') AND to_date('"+ToDate+"','dd-mm-rrrr') ";
                GlobalQueryString = GlobalQueryString + "                   )";

                // UNION ALL keeps rows that appear in more than one branch. Only the DISTINCT
                // inside each branch and the outer DISTINCT remove duplicates.
                GlobalQueryString = GlobalQueryString + "                   UNION all";

                // Rows from the backup migration table with y0126_status 1 are labelled as own
                // deliveries. This branch has no date condition of its own.
                GlobalQueryString = GlobalQueryString + "                   SELECT distinct y0103_col_no,y0103_isin,ax_PostedOn,ax_dpidcdsl,y0126_status,'Own Deliery To CDSL'Nature";
                GlobalQueryString = GlobalQueryString + "                   FROM cdsl_new_bkup_mig01_20" + FirmNumber.ToString();
                GlobalQueryString = GlobalQueryString + "                   WHERE 1 = 1";
                GlobalQueryString = GlobalQueryString + "                   AND y0126_status = 1";

                GlobalQueryString = GlobalQueryString + "                   UNION ALL";

                // Offline rows posted inside the FromDate to ToDate window with status 1 get the
                // same own-delivery label.
                GlobalQueryString = GlobalQueryString + "                   select distinct y0103_col_no,y0103_isin,l.ax_PostedOn,y9207_cds_acct_no,y0126_status,'Own Deliery To CDSL'Nature";
                GlobalQueryString = GlobalQueryString + "                   from t_cs_offline_data_t0 l";
                GlobalQueryString = GlobalQueryString + "                   where l.ax_PostedOn between TO_DATE ('" + FromDate + "', 'DD-MM-rrrr') AND TO_DATE ('" + ToDate + "', 'DD-MM-rrrr') ";
                GlobalQueryString = GlobalQueryString + "                   and Y0126_STATUS in (1)";

                GlobalQueryString = GlobalQueryString + "                   UNION ALL";

                // Off-market branch for status code '3'. Its y0126_status is '1' when
                // CS_BO_OFFMKT_STATUS has no row for the original system reference and '2'
                // otherwise, and Nature is the status description stored on the transaction.
                GlobalQueryString = GlobalQueryString + "                   SELECT y1.Y9201_FOLIO_NO y0103_COL_NO,y1.Y9201_ISIN_CODE y0103_ISIN,y1.Y9201_DELIVERY_INSTR_DATE y0103_DATE,y1.Y9201_CLIENT_CODE client_cdsl";
                GlobalQueryString = GlobalQueryString + "                   ,y7.y003_status_code status";
                GlobalQueryString = GlobalQueryString + "                   , DECODE ((SELECT COUNT (*)";
                GlobalQueryString = GlobalQueryString + "                   FROM CS_BO_OFFMKT_STATUS s";
                GlobalQueryString = GlobalQueryString + "                   WHERE y9201_ORG_SYSTEM_REF_NO = s.Y9201_System_ref_no),0,'1','2') y0126_status";
                GlobalQueryString = GlobalQueryString + "                   , y7.y003_status_desc Nature";
                GlobalQueryString = GlobalQueryString + "                   FROM t_addl_msgs_particulars_t0 y1,t_off_market_transaction_t0 y7";
                // The particulars and transaction rows must agree on system reference, branch
                // settlement number and authorisation control number. Rows whose third message
                // code is a single space, or whose exchange code is not '03', are skipped.
                GlobalQueryString = GlobalQueryString + "                   WHERE y1.y9201_system_ref_no = y7.y003_system_ref_no";
                GlobalQueryString = GlobalQueryString + "                   and y1.y9201_branch_sett_no = y7.y003_branch_sett_no";
                GlobalQueryString = GlobalQueryString + "                   and y1.y9201_auth_cntrl_no = y7.y003_auth_cntrl_no";
                GlobalQueryString = GlobalQueryString + "                   and y1.y9201_msg_code3 <> ' '";
                GlobalQueryString = GlobalQueryString + "                   AND y7.y003_exg_cd = '03'";
                if (FirmNumber == 59 || FirmNumber == 67)
                {
                    GlobalQueryString = GlobalQueryString + "                   AND y1.Y9201_DELIVERY_INSTR_DATE  between to_date('"+ FromDate +"','dd-MM-rrrr') AND to_date('"+ ToDate+"','dd-MM-rrrr')";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   AND y1.Y9201_DELIVERY_INSTR_DATE BETWEEN TO_DATE ('" + FromDate + "', 'DD-MM-rrrr') AND TO_DATE ('" + ToDate + "', 'DD-MM-rrrr') ";
                }
                // Keeps only transactions whose counterparty DP id is listed in the depository
                // parameters for the same exchange code with depository type 'CDSL'.
                GlobalQueryString = GlobalQueryString + "                   AND EXISTS ";
                GlobalQueryString = GlobalQueryString + "                    (SELECT 1";
                GlobalQueryString = GlobalQueryString + "                   FROM T_PARAMETERS_DEPOSITORY_03 p1";
                GlobalQueryString = GlobalQueryString + "                   WHERE p1.y9722_exchange_code = y7.y003_exg_cd";
                GlobalQueryString = GlobalQueryString + "                   AND p1.y9722_depository_code = y1.Y9201_OTH_DP_ID";
                GlobalQueryString = GlobalQueryString + "                   AND p1.y9722_depository_type = 'CDSL')";
                // Only participant codes 'CL', 'PI' and 'HOC' pass.
                GlobalQueryString = GlobalQueryString + "                   AND y7.y003_part_code IN ('CL', 'PI', 'HOC')";
                GlobalQueryString = GlobalQueryString + "                    AND NVL (y3.y907_stamp_flg, ' ') IN ('N', 'O')";
                GlobalQueryString = GlobalQueryString + "                   and y7.y003_status_code = '3'";
                // The same pay-out exclusion as in the first branch, here keyed on the
                // counterparty DP id followed by the client code.
                GlobalQueryString = GlobalQueryString + "                   and y9201_oth_dp_id || Y9201_CLIENT_CODE not in ";
                GlobalQueryString = GlobalQueryString + "                   (select fref1 || fref2|| fref3 || fref5 || FTFREF2 from TRAN_CASH_PAY_OUT_01_20" + FirmNumber.ToString() + " ";
                GlobalQueryString = GlobalQueryString + "                   where   FTRNREFNO IN ";
                GlobalQueryString = GlobalQueryString + "                   (6,4,11)";

                if (FirmNumber == 59 || FirmNumber == 67)
                {
                    GlobalQueryString = GlobalQueryString + "                   and  FVALDT between to_date('"+ FromDate +"'";
                    GlobalQueryString = GlobalQueryString + "                   ,'dd-mm-rrrr') AND to_date('"+ ToDate +"','dd-mm-rrrr') ";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   and  FVALDT between to_date('" + FromDate + "'";
                    GlobalQueryString = GlobalQueryString + "                   ,'dd-mm-rrrr') AND to_date('" + ToDate + "','dd-mm-rrrr') ";
                }
                GlobalQueryString = GlobalQueryString + "                   )";

                // The backup table is read again, this time for y0126_status 2, under the
                // other-delivery label. Together with the branch for status 1, rows with any other
                // status are never read from this table.
                GlobalQueryString = GlobalQueryString + "                   UNION all";

                GlobalQueryString = GlobalQueryString + "                   SELECT distinct y0103_col_no,y0103_isin,ax_PostedOn,ax_dpidcdsl,y0126_status,'Other Deliery To CDSL' Nature";
                GlobalQueryString = GlobalQueryString + "                   FROM cdsl_new_bkup_mig01_20" + FirmNumber.ToString();
                GlobalQueryString = GlobalQueryString + "                   WHERE 1 = 1";
                GlobalQueryString = GlobalQueryString + "                   AND y0126_status = 2";

                GlobalQueryString = GlobalQueryString + "                   UNION ALL";

                // Offline rows with status 2 inside the posting window get the other-delivery
                // label.
                GlobalQueryString = GlobalQueryString + "                   select distinct y0103_col_no,y0103_isin,l.ax_PostedOn,y9207_cds_acct_no,y0126_status,'Other Deliery To CDSL'Nature";
                GlobalQueryString = GlobalQueryString + "                   from t_cs_offline_data_t0 l";
                GlobalQueryString = GlobalQueryString + "                   where  l.ax_PostedOn between TO_DATE ('" + FromDate + "', 'DD-MM-rrrr') AND TO_DATE ('" + ToDate + "', 'DD-MM-rrrr') ";
                GlobalQueryString = GlobalQueryString + "                   and Y0126_STATUS = 2";

                GlobalQueryString = GlobalQueryString + "                   UNION ALL";

                // The complement of the earlier off-market branch: status code not '3'. Rows whose
                // status code is null satisfy neither condition and appear in neither branch.
                GlobalQueryString = GlobalQueryString + "                   SELECT y1.Y9201_FOLIO_NO y0103_COL_NO,y1.Y9201_ISIN_CODE y0103_ISIN,y1.Y9201_DELIVERY_INSTR_DATE y0103_DATE,y1.Y9201_CLIENT_CODE client_cdsl";
                GlobalQueryString = GlobalQueryString + "                   ,y7.y003_status_code status  , DECODE ((SELECT COUNT (*)";
                GlobalQueryString = GlobalQueryString + "                   FROM CS_BO_OFFMKT_STATUS s";
                GlobalQueryString = GlobalQueryString + "                   WHERE y9201_ORG_SYSTEM_REF_NO = s.Y9201_System_ref_no),0,'1','2') y0126_status";
                GlobalQueryString = GlobalQueryString + "                   , y7.y003_status_desc Nature";
                GlobalQueryString = GlobalQueryString + "                   FROM t_addl_msgs_particulars_t0 y1,t_off_market_transaction_t0 y7";
                GlobalQueryString = GlobalQueryString + "                   WHERE y1.y9201_system_ref_no = y7.y003_system_ref_no";
                GlobalQueryString = GlobalQueryString + "                   AND y1.y9201_branch_sett_no = y7.y003_branch_sett_no";
                GlobalQueryString = GlobalQueryString + "                   AND y1.y9201_auth_cntrl_no = y7.y003_auth_cntrl_no";
                GlobalQueryString = GlobalQueryString + "                   AND y1.y9201_msg_code3 <> ' '";
                GlobalQueryString = GlobalQueryString + "                   AND y7.y003_exg_cd = '03'";
                if (FirmNumber == 59 || FirmNumber == 67)
                {
                    GlobalQueryString = GlobalQueryString + "                   AND y1.Y9201_DELIVERY_INSTR_DATE between to_date('"+ FromDate + "','dd-MM-rrrr') AND to_date('"+ ToDate +"','dd-MM-rrrr')";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   AND y1.Y9201_DELIVERY_INSTR_DATE BETWEEN TO_DATE ('" + FromDate + "', 'DD-MM-rrrr') AND TO_DATE ('" + ToDate + "', 'DD-MM-rrrr')";
                }
                // The same CDSL depository-parameter check as in the status '3' off-market branch.
                GlobalQueryString = GlobalQueryString + "                   AND EXISTS";
                GlobalQueryString = GlobalQueryString + "                   (SELECT 1";
                GlobalQueryString = GlobalQueryString + "                   FROM t_parameters_depository_03  p1";
                GlobalQueryString = GlobalQueryString + "                   WHERE p1.y9722_exchange_code = y7.y003_exg_cd";
                GlobalQueryString = GlobalQueryString + "                   AND p1.y9722_depository_code = y1.Y9201_OTH_DP_ID ";
                GlobalQueryString = GlobalQueryString + "                   AND p1.y9722_depository_type = 'CDSL')";
                GlobalQueryString = GlobalQueryString + "                   AND y7.y003_part_code IN ('CL','PI','HOC')";
                GlobalQueryString = GlobalQueryString + "                    AND NVL (y3.y907_stamp_flg, ' ') IN ('N', 'O')";
                GlobalQueryString = GlobalQueryString + "                   and y7.y003_status_code <> '3'";
                // The same pay-out exclusion as in the status '3' off-market branch, keyed on the
                // counterparty DP id followed by the client code.
                GlobalQueryString = GlobalQueryString + "                   and y9201_oth_dp_id || Y9201_CLIENT_CODE not in ";
                GlobalQueryString = GlobalQueryString + "                   (select fref1 || fref2|| fref3 || fref5 || FTFREF2 from TRAN_CASH_PAY_OUT_01_20" + FirmNumber.ToString() + " ";
                GlobalQueryString = GlobalQueryString + "                   where   FTRNREFNO IN ";
                GlobalQueryString = GlobalQueryString + "                   (6,4,11)";
                if (FirmNumber == 59 || FirmNumber == 67)
                {
                    GlobalQueryString = GlobalQueryString + "                   and  FVALDT between to_date('"+ FromDate +"'";
                    GlobalQueryString = GlobalQueryString + "                   ,'dd-mm-rrrr') AND to_date('"+ ToDate+"','dd-mm-rrrr') ";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   and  FVALDT between to_date('" + FromDate + "'";
                    GlobalQueryString = GlobalQueryString + "                   ,'dd-mm-rrrr') AND to_date('" + ToDate + "','dd-mm-rrrr') ";
                }
                GlobalQueryString = GlobalQueryString + "                   )";
                // Closes the derived table y. Everything after this joins to or filters its
                // combined rows.
                GlobalQueryString = GlobalQueryString + "                   ) y";

                // Matches the first eight characters of the column number to the register serial
                // number; for example, 'ABCDEFGH1234' joins on 'ABCDEFGH'. Only register rows with
                // status '0' take part.
                GlobalQueryString += "  join sh_register_rta x on substr(y0103_col_no, 1, 8) = y9511_RESIDUARY_SH_REG_SRNO ";
                // This is an inner join, so a register row without a matching RTA is dropped. The
                // RTA type is restricted to 'RTAD' in the WHERE clause.
                GlobalQueryString += " join register_rta rta on x.y9511_rta_code=rta.y9504_TA_PR_CODE ";
                GlobalQueryString = GlobalQueryString + "                   and x.y9511_STATUS = '0' ";

                // Needs a shareholder-name row of type 'AC' for the register serial number, or the
                // row is dropped.
                GlobalQueryString = GlobalQueryString + "                   join sh_name_master o ";
                GlobalQueryString = GlobalQueryString + "                   ON X.y9511_RESIDUARY_SH_REG_SRNO = o.Y9530_RESIDUARY_SH_REG_SRNO ";
                GlobalQueryString = GlobalQueryString + "                   AND o.y9530_shareholder_no_type = 'AC' ";

                // The DP contact row is narrowed later to the firm's own id and type 'CDSL', and
                // its DP type also drives the map lookups in the select list and the WHERE clause.
                GlobalQueryString = GlobalQueryString + "                   join DP_CONTACT co ";
                GlobalQueryString = GlobalQueryString + "                   ON co.y9509_dp_id = y._dp_id";
                // Inner join, so a register serial number without a 'BRTYP' base code removes the
                // row.
                GlobalQueryString = GlobalQueryString + "                   join t_base_code_master cc on cc.y439_code_type = 'BRTYP' ";
                GlobalQueryString = GlobalQueryString + "                   and cc.y439_reference_code = x.y9511_RESIDUARY_SH_REG_SRNO ";

                // Oracle treats a substr start position of 0 as 1, so substr(y0103_COL_NO, 0, 8)
                // is the same first-eight-character key used for the register join.
                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_CASH zcash ";
                GlobalQueryString = GlobalQueryString + "                   ON zcash.Temp_isin_cash = substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zcash.FIN_MASTERSECURITYKEY";
                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_DCASH zdcash ";
                GlobalQueryString = GlobalQueryString + "                   ON zdcash.Temp_isin_DCash=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zdcash.FIN_MASTERSECURITYKEY";
                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_DERV zderv ON zderv.Temp_isin_deriv=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zderv.FIN_MASTERSECURITYKEY";

                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_DDERV zdderv ON zdderv.Temp_isin_dderiv=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zdderv.FIN_MASTERSECURITYKEY";
                // A negative start takes the last eight characters, and rtrim strips trailing
                // spaces before matching; for example, 'ABCDEFGH1234' gives 'EFGH1234'. The CL and
                // DCL sources are the only ones keyed on the end of the column number.
                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_CL zcl ON zcl.Temp_isin_cl=rtrim(substr(y0103_COL_NO, -8))";
                GlobalQueryString = GlobalQueryString + "                   put = zcl.FIN_MASTERSECURITYKEY";

                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_DCL zdcl ON zdcl.Temp_isin_DCL=rtrim(substr(y0103_COL_NO, -8))";
                GlobalQueryString = GlobalQueryString + "                   put = zdcl.FIN_MASTERSECURITYKEY";
                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_MF zmf ON zmf.Temp_isin_MF=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zmf.FIN_MASTERSECURITYKEY";

                GlobalQueryString = GlobalQueryString + "                   left outer join Y20_METADATA_DMF zdmf ON zdmf.Temp_isin_DMF=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   put = zdmf.FIN_MASTERSECURITYKEY";
                // PERC is matched on the full column number, not an eight-character slice, and is
                // joined twice so that two separate balances can be read.
                GlobalQueryString = GlobalQueryString + "                   left outer join PERC zmb ON zmb.temp_isin=y0103_COL_NO";
                GlobalQueryString = GlobalQueryString + "                   put = zmb.myjbok2";
                GlobalQueryString = GlobalQueryString + "                   left outer join PERC zcl2 ON y0103_COL_NO=zcl2.temp_isin";
                GlobalQueryString = GlobalQueryString + "                   put = zcl2.myjbok1";

                // This outer ci supplies DRN_NO1, DRF_DRN_NO1 and the status and date tests in the
                // WHERE clause. When no request matches, ci's columns are null; with ShowValuation
                // off, a null status is neither '3' nor '1', so such rows are dropped.
                GlobalQueryString = GlobalQueryString + "                   left outer join t_cs_dp_demat_request_01_20" + FirmNumber.ToString() + " ci";
                GlobalQueryString = GlobalQueryString + "                   ON ci.Y9524_SETTLEMENT_NO = y._settlement_id";
                GlobalQueryString = GlobalQueryString + "                   AND ci.Y9524_MARKET_TYPE = y._market_type";
                GlobalQueryString = GlobalQueryString + "                   AND ci.Y9524_MKT_COL_NO = y0103_COL_NO";
                GlobalQueryString = GlobalQueryString + "                   and ci.Y9524_CLIENT_ID = _client_id";
                // Requires the request status to equal the status carried in y, so a request in a
                // different state does not attach.
                GlobalQueryString = GlobalQueryString + "                   and ci.y9524_status_code = y.status";

                // Left join, so a request whose entry exchange has no mapping keeps its row with
                // null mapping columns.
                GlobalQueryString = GlobalQueryString + "                   left outer join BO_EXCEPTION_MASTER_MIC_CODE_MAPPING c ";
                GlobalQueryString = GlobalQueryString + "                   ON ci.Y9524_REQ_ENTRY_EXCHANGE=c.Y9356_EXCHANGE_CODE";

                GlobalQueryString = GlobalQueryString + "                   LEFT OUTER JOIN";

                // The four depository sources all read equity holdings flagged 'D' from the same
                // table, one transfer code each, and all match on the first eight characters of
                // the column number.
                GlobalQueryString = GlobalQueryString + "                   (";
                GlobalQueryString = GlobalQueryString + "                   SELECT ax_ISIN Temp_ISIN_DPTRF,ax_closingbalcl Closebal";
                GlobalQueryString = GlobalQueryString + "                   FROM temporary_holding_depository";
                GlobalQueryString = GlobalQueryString + "                   WHERE ax_holdingcategory='EQ'";
                GlobalQueryString = GlobalQueryString + "                   AND ax_TRCode='DPTRF'";
                GlobalQueryString = GlobalQueryString + "                   AND ax_flag='D'";
                GlobalQueryString = GlobalQueryString + "                   )zdptrf";

                GlobalQueryString = GlobalQueryString + "                   ON zdptrf.Temp_ISIN_DPTRF=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   LEFT OUTER JOIN ";
                // The balance column differs by transfer code: DPTRF reads the client closing
                // balance, DPTRW the client share balance, and DPRF and DPRW the other-share
                // balance.
                GlobalQueryString = GlobalQueryString + "                   (SELECT ax_ISIN Temp_ISIN_DPTRW,ax_clbalshareCL Closebal FROM temporary_holding_depository WHERE ax_holdingcategory='EQ' AND ax_TRCode='DPTRW' AND ax_flag='D')zdptrw";
                GlobalQueryString = GlobalQueryString + "                   ON zdptrw.Temp_ISIN_DPTRW=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   LEFT OUTER JOIN ";
                GlobalQueryString = GlobalQueryString + "                   (SELECT ax_ISIN Temp_ISIN_DPRF,ax_clbalshareof Closebal FROM temporary_holding_depository WHERE ax_holdingcategory='EQ' AND ax_TRCode='DPRF' AND ax_flag='D')zdprf";
                GlobalQueryString = GlobalQueryString + "                   ON zdprf.Temp_ISIN_DPRF=substr(y0103_COL_NO, 0,8) ";
                GlobalQueryString = GlobalQueryString + "                   LEFT OUTER JOIN ";
                GlobalQueryString = GlobalQueryString + "                   (SELECT ax_ISIN Temp_ISIN_DPRW,ax_clbalshareOF Closebal FROM temporary_holding_depository WHERE ax_holdingcategory='EQ' AND ax_TRCode='DPRW' AND ax_flag='D')zdprw";
                GlobalQueryString = GlobalQueryString + "                   ON zdprw.Temp_ISIN_DPRW=substr(y0103_COL_NO, 0,8) ";
                // The first condition keeps a row only when its market type plus the flag for this
                // DP type appears among the market-type-plus-flag pairs listed for CDSL. For
                // example, 'N' with flag 'M' passes only if 'NM' is in that list.
                GlobalQueryString = GlobalQueryString + "                   where ";

                GlobalQueryString += "  x.y9511_MARKET_TYPE || ";
                GlobalQueryString += " (Select MANDATORY_OR_OPTIONAL from T_JUR_EXC_DEPOSITORY_MAP where Market_Type=x.y9511_MARKET_TYPE AND NVL(SETT_TYPE,'*') = NVL(X.y9511_SETT_TYPE,'*') AND Depository=co.y9509_DP_TYPE) ";
                GlobalQueryString += " in ";
                GlobalQueryString += " ( Select Market_Type || MANDATORY_OR_OPTIONAL from T_JUR_EXC_DEPOSITORY_MAP where Depository='CDSL') ";

                // Restricts the DP contact to the id returned by GetFirmID, so the report covers
                // one firm's CDSL DP only.
                GlobalQueryString += " and co.y9509_dp_id = '" + GetFirmID() + "' ";
                GlobalQueryString += " and co.y9509_dp_type='CDSL' ";
                GlobalQueryString += "  and rta.y9504_RTA_TYPE = 'RTAD' ";

                // In monthly mode, a request must be dated on or before PeriodDate and on or
                // before the first settlement date after PeriodDate whose end-of-day flag is 'I'.
                // If no such settlement date exists, the subquery is null and every row fails the
                // second test.
                if (PeriodDate.HasValue == true)
                {
                    GlobalQueryString = GlobalQueryString + string.Format("  AND ci.y9524_DATE <= '{0:dd-MMM-yyyy}' ", Convert.ToDateTime(PeriodDate));
                    GlobalQueryString = GlobalQueryString + "                   AND ci.Y9524_date <= ( select min(y0003_settlement_date) from t_settlement_calendar where y0003_end_of_day = 'I' and y0003_settlement_date > to_date('" + Convert.ToDateTime(PeriodDate).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + "','dd-MM-rrrr') )";
                }

                // With ShowValuation on, the zmb balance must be positive whatever the request
                // status. With it off, status '3' rows need a positive zmb balance and status '1'
                // rows pass without one.
                if (ShowValuation == true)
                {
                    GlobalQueryString = GlobalQueryString + "                   AND NVL(zmb.Closebal,'0') > 0 ";
                }
                else
                {
                    GlobalQueryString = GlobalQueryString + "                   AND ((ci.y9524_status_code = '3' and NVL(zmb.Closebal,'0') > 0) or (ci.y9524_status_code = '1'))";
                }

                // Opens a group that requires at least one positive balance among the depository
                // sources. The group is closed in whichever branch follows.
                GlobalQueryString = GlobalQueryString + "                   AND (NVL(zdcash.Closebal,'0') >0 OR NVL(zdderv.Closebal,'0') >0 ";
                GlobalQueryString = GlobalQueryString + "                   OR NVL(zdcl.Closebal,'0') >0 OR NVL(zdmf.Closebal,'0') >0  ";

                GlobalQueryString = GlobalQueryString + "                   OR NVL(zdptrf.Closebal,'0') >0 OR NVL(zdptrw.Closebal,'0') >0 ";
                GlobalQueryString = GlobalQueryString + "                   OR NVL(zdprf.Closebal,'0') >0 OR NVL(zdprw.Closebal,'0') >0 ";

                // With ShowValuation on, a positive zcl2 balance also satisfies the group and the
                // rows are ordered by RTA name. With it off, only the zmb balance is added and no
                // order is set.
                if (ShowValuation == true)
                {
                    GlobalQueryString = GlobalQueryString + "                   OR NVL(zmb.Closebal,'0') >0 OR NVL(zcl2.Closebal,'0') >0)";
                    GlobalQueryString = GlobalQueryString + "                   ORDER BY rta.y9504_TA_PR_Name ASC";
                }
                else
                    GlobalQueryString = GlobalQueryString + "                    OR NVL(zmb.Closebal,'0') >0)";

                // CombinedText is not a parameter of this method. When it is non-empty it goes in
                // as a quoted literal under the alias ax_filename, with each single quote doubled;
                // for example, ab'c becomes 'ab''c'.
                if (string.IsNullOrEmpty(CombinedText) == false)
                {
                    GlobalQueryString = GlobalQueryString + ErrorHandler.Get_Single_Quote + CombinedText.Replace("'", "''") + ErrorHandler.Get_Single_Quote + " AS ax_filename ";
                }

                // With PreviousDays 30 and no PeriodDate this appends ", to_date(sysdate) - 30".
                // With PeriodDate it subtracts from PeriodDate's text instead. A PreviousDays of
                // zero or less appends nothing.
                if (PreviousDays > 0 && PeriodDate.HasValue == false)
                {
                    GlobalQueryString = GlobalQueryString + ",  to_date(sysdate) - " + PreviousDays;
                }
                else
                {
                    if (PreviousDays > 0 && PeriodDate.HasValue == true)
                    {
                        GlobalQueryString = GlobalQueryString + ", to_date(" + ErrorHandler.Get_Single_Quote + PeriodDate + ErrorHandler.Get_Single_Quote + " ) - " + PreviousDays;
                    }
                }

                // Each range bound is added only when it is non-empty, in the order RTA code, RTA
                // name, DRN number, ISIN, as a quoted literal with any single quotes doubled. A
                // null or empty bound is skipped entirely.
                if (string.IsNullOrEmpty(FromRTACode) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + FromRTACode.Replace("'", "''") + ErrorHandler.Get_Single_Quote;
                }

                if (string.IsNullOrEmpty(ToRTACode) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + ToRTACode.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(FromRTAName) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + FromRTAName.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(ToRTAName) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + ToRTAName.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(FromDRNNo) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + FromDRNNo.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(ToDRNNo) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + ToDRNNo.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(FromISINCode) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + FromISINCode.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                if (string.IsNullOrEmpty(ToISINCode) == false)
                {
                    GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + ToISINCode.Replace("'", "''") + ErrorHandler.Get_Single_Quote + "";
                }

                // Pending adds ten literal columns and a DRN type condition; Rejected and Accepted
                // each add one label; All adds nothing.
                switch (TypeofDematRequest)
                {
                    case DematRequestType.Pending:
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Pending" + ErrorHandler.Get_Single_Quote + " AS TypeofDematRequest ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "NA" + ErrorHandler.Get_Single_Quote + " AS DrnOrDrfStatus ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Pending" + ErrorHandler.Get_Single_Quote + " AS Status ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "" + ErrorHandler.Get_Single_Quote + " AS ClientVerificationStatus ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Pending" + ErrorHandler.Get_Single_Quote + " AS DrnStatus ";

                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "" + ErrorHandler.Get_Single_Quote + " AS WithinCreationTAT ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "" + ErrorHandler.Get_Single_Quote + " AS WithinRejectionTAT ";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "" + ErrorHandler.Get_Single_Quote + " AS WithinExecutionTAT";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Pending" + ErrorHandler.Get_Single_Quote + " AS FinalStatus";
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "" + ErrorHandler.Get_Single_Quote + " AS ModificationDate";

                        // Keeps only requests whose DRN type is not 'RM'. A null DRN type also
                        // fails this test, because <> against null is never true.
                        GlobalQueryString = GlobalQueryString + "                   and ci.Y9524_DRN_TYPE <> 'RM' ";
                        break;

                    case DematRequestType.Rejected:
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Rejected" + ErrorHandler.Get_Single_Quote + " AS TypeofDematRequest ";
                        break;

                    case DematRequestType.Accepted:
                        GlobalQueryString = GlobalQueryString + ", " + ErrorHandler.Get_Single_Quote + "Accepted" + ErrorHandler.Get_Single_Quote + " AS TypeofDematRequest";
                        break;

                    case DematRequestType.All:
                        break;
                }

                GlobalQueryString = GlobalQueryString + "                   ";

                // ExecuteQuery reports failure through QueryErrorMessage. A non-empty message
                // means the statement failed, and the returned table is passed back to the caller
                // as it came.
                DT_Data = ExecuteQuery(GlobalQueryString, ref QueryErrorMessage);
                if (string.IsNullOrEmpty(QueryErrorMessage) == false)
                {
                    // The caller gets a fixed prefix, the database message and the output of
                    // GetDebugInfo in a single string.
                    DematAgeingAnalysis_ErrorMessage = "Error in executing the query " + QueryErrorMessage + GetDebugInfo();
                    return DT_Data;
                }

                // On success the table is named ErrorHandler.Yes, and the ref message is cleared
                // so no earlier text stays in it.
                DT_Data.TableName = ErrorHandler.Yes;
                DematAgeingAnalysis_ErrorMessage = string.Empty;

                return DT_Data;
            }
            catch (Exception ex)
            {
                // Any exception raised while building or running the query becomes a message built
                // with the "s0030" format and is returned through the ref string. DT_Data is still
                // the initial empty table unless ExecuteQuery had already replaced it.
                DematAgeingAnalysis_ErrorMessage = BuildErrorMessage(ex, 0, ErrorHandler.Get_String_Format("s0030"), ErrorHandler.Yes);
                return DT_Data;
            }
        }
    }
}
