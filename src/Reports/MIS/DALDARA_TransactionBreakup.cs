/*
 * Builds one SQL text of report queries over bills, branches and brokers for a firm and a date
 * range, runs it through ExecuteQuery, and returns the resulting DataTable named Branch_1. The
 * only method first stores the caller's credentials on the connection fields, then lets
 * MethodCheck stop the call before any SQL is assembled. Every SELECT in the text repeats the same
 * optional branch code, branch name and U_SBNO filters, so a change to one filter has to be made
 * in each block. Status goes back through the ref string: "91" on success, otherwise a message
 * built by the base helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_TransactionBreakup : DALDARA_Connection
    {
        /// <summary>
        /// Adds no setup of its own; any construction work is in the DALDARA_Connection base
        /// constructor.
        /// </summary>
        public DALDARA_TransactionBreakup()
        {
        }

        /// <summary>
        /// Returns report rows for one firm and an inclusive bill-date range, narrowed by optional
        /// branch code, branch name and U_SBNO filters; a null or empty filter argument adds no
        /// condition. TransactionBreakup_ErrorMessage carries the outcome, "91" on success and a
        /// built message otherwise, and the method returns on every path instead of throwing, so
        /// callers must test the string rather than rely on an exception.
        /// </summary>
        public DataTable TransactionBreakup(string UserName, string Password, string DataString, int FirmNumber,
                   DateTime FromDate, DateTime ToDate, string FromBranchCode, string ToBranchCode, string FromBranchName,
                   string ToBranchName, string UDSBranchCode, string FiredFrom, ref string TransactionBreakup_ErrorMessage)
        {
            // Created first so the return after a failed MethodCheck hands back an empty table,
            // and the catch returns whatever DT holds when the exception occurs: this empty table
            // or the one from ExecuteQuery.
            DataTable DT = new DataTable();
            try
            {
                // The credentials go into the inherited fields before MethodCheck and ExecuteQuery
                // are called, so any use of them by those calls sees this request's values.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // When MethodCheck returns false the method stops before any SQL is built and
                // returns the empty table; the message in TransactionBreakup_ErrorMessage is
                // whatever MethodCheck left in it.
                if (!MethodCheck(FiredFrom, FirmNumber, ref TransactionBreakup_ErrorMessage)) return DT;

                // The whole query grows by repeated += into this one string; nothing reaches the
                // database until ExecuteQuery.
                string SQL = string.Empty;
                // Receives ExecuteQuery's status text, whose first two characters decide success
                // below.
                string ErrorMessage = string.Empty;

                // The branch codes go inside single-quoted SQL literals below, so each single
                // quote is doubled: A'1 becomes A''1 and the literal closes where the code
                // expects. The null checks keep Replace from throwing; the name filters instead go
                // through PreventDB where they are used.
                if (FromBranchCode != null) FromBranchCode = FromBranchCode.Replace("'", "''");
                if (ToBranchCode != null) ToBranchCode = ToBranchCode.Replace("'", "''");
                if (UDSBranchCode != null) UDSBranchCode = UDSBranchCode.Replace("'", "''");

                // Every SELECT in the text uses the same six aliases in the same order: branch
                // code, branch name, remisier code, remisier name, the constant '' as COL5, and
                // remisier PAN.
                SQL += " SELECT A.BRANCH_CODE AS COL1, A.BRANCH_NAME AS COL2 ";
                SQL += " , A.REMISIERCODE AS COL3, A.REMISIERNAME AS COL4, '' AS COL5 , A.REMISIERPAN AS COL6  ";
                // Derived table A holds one row per branch and remisier pair, with the latest bill
                // date among negative-numbered bills in the range whose scrip has a SETTNO
                // starting with N.
                SQL += " FROM (  SELECT BRANCH.BRANCH_CODE, BRANCH.BRANCH_NAME, REMISIER.REMISIERCODE, REMISIER.REMISIERNAME, REMISIER.REMISIERPAN, MAX(BILL.BILLDATE) AS BILLDATE  ";
                // The comma-separated FROM list is joined only through the BROKCODE and CLICODE
                // conditions further down; without them every bill would pair with every branch
                // and broker row.
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER , SCRIP  WHERE BILL.BILLNO <0  ";
                // FirmNumber is an int written as a quoted literal, e.g. 7 gives BILL.FIRMNO =
                // '7'.
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO=SCRIP.FIRMNO  ";
                SQL += " AND BILL.SCRIPCODE=SCRIP.SCRIPCODE ";
                // Keeps only scrips whose settlement number begins with N; only the prefix is
                // tested.
                SQL += " AND SCRIP.SETTNO LIKE 'N%' ";
                // TRUNC drops the time of day from BILLDATE, so both ends are whole days: with
                // FromDate and ToDate on the same day, every bill of that day matches whatever its
                // time. The invariant "yyyy-MM-dd" text with the 'YYYY-MM-DD' mask makes the date
                // literal independent of the thread's culture, and any time part of FromDate or
                // ToDate is dropped.
                SQL += " AND TRUNC(BILL.BILLDATE)>=TO_DATE('" + FromDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','YYYY-MM-DD')  ";
                SQL += " AND TRUNC(BILL.BILLDATE)<=TO_DATE('" + ToDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','YYYY-MM-DD') ";
                // Branch code bounds are string comparisons under a character ordering: with From
                // 10 and To 20, code 100 falls inside and code 3 does not.
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "'";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "'";
                // Branch names pass through PreventDB before being quoted, unlike the codes, which
                // were quote-doubled above.
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "'";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "'";
                // U_SBNO must equal the given code exactly; it is not a range.
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "'";
                // These two conditions are the join keys, so the BILL.BRANCHCODE range above
                // selects branches by BROKCODE, while COL1 reports BRANCH_CODE.
                SQL += " AND BRANCH.BROKCODE=BILL.BRANCHCODE  ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE  ";
                // GROUP BY with MAX(BILLDATE) reduces A to one row per pair; the date is kept only
                // for the comparison with B.
                SQL += " GROUP BY BRANCH.BRANCH_CODE, BRANCH.BRANCH_NAME, REMISIER.REMISIERCODE, REMISIER.REMISIERNAME, REMISIER.REMISIERPAN ) A ";
                SQL += " LEFT OUTER JOIN ";
                // Derived table B repeats A's grouping without the SCRIP join and SETTNO test, so
                // its MAX(BILLDATE) covers every negative-numbered bill of the pair in the range.
                SQL += " ( SELECT BRANCH.BRANCH_CODE, BRANCH.BRANCH_NAME, REMISIER.REMISIERCODE,REMISIER.REMISIERNAME, REMISIER.REMISIERPAN, MAX(BILL.BILLDATE) AS BILLDATE  ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                // Here, as in every later SELECT, the DateTime is concatenated with its default
                // ToString, so the literal follows the current culture's date and time format and
                // the comparison depends on how the database converts that text.
                SQL += " AND TRUNC(BILL.BILLDATE) >='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE) <='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "'";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "'";
                SQL += " AND BRANCH.BROKCODE=BILL.BRANCHCODE  ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE  ";
                SQL += " GROUP BY BRANCH.BRANCH_CODE, BRANCH.BRANCH_NAME, REMISIER.REMISIERCODE, REMISIER.REMISIERNAME, REMISIER.REMISIERPAN  ";
                // The left join with the B.BRANCH_CODE IS NULL test keeps an A row only when B has
                // no row for the same pair with a later date. Example: latest N-settlement bill on
                // the 10th, latest bill of any kind on the 12th; 10 < 12 matches, B is not null
                // and the pair is dropped. If both are the 10th nothing matches and the pair
                // stays.
                SQL += " )B ON A.REMISIERCODE = B.REMISIERCODE AND A.BRANCH_CODE =B.BRANCH_CODE  ";
                SQL += " AND A.BILLDATE < B.BILLDATE  ";
                // Rows are sorted by branch name through its COL2 alias.
                SQL += " WHERE B.BRANCH_CODE IS NULL ORDER BY COL2 ";
                // Each further SELECT is appended straight after the previous ORDER BY in the same
                // string, so ExecuteQuery receives all the statements as one command text. This
                // one lists distinct pairs with at least one negative-numbered N-settlement bill
                // in the range, with no latest-date comparison.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER, SCRIP  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO=SCRIP.FIRMNO ";
                SQL += " AND BILL.SCRIPCODE=SCRIP.SCRIPCODE  ";
                SQL += " AND SCRIP.SETTNO like 'N%' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE  ";
                SQL += " ORDER BY COL2 ";
                // The same pair listing without the SCRIP join, so bills of any settlement count;
                // several later statements repeat exactly these conditions.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                // Repeats the conditions of the N-settlement listing above.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER, SCRIP  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO=SCRIP.FIRMNO  ";
                SQL += " AND BILL.SCRIPCODE=SCRIP.SCRIPCODE  ";
                SQL += " AND SCRIP.SETTNO like 'N%' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE  ";
                SQL += " ORDER BY COL2 ";
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                // Unlike the other listings, this one takes bills with a positive BILLNO and joins
                // CLIENTMASTER on firm and client code instead of SCRIP. Because CLICODE is also
                // matched to REMISIERCODE, a bill appears only if its code has both a CLIENTMASTER
                // row for the firm and a BROKER row.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER, CLIENTMASTER  WHERE BILL.BILLNO >0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO= CLIENTMASTER.FIRMNO  ";
                SQL += " AND BILL.CLICODE=CLIENTMASTER.CLICODE  ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                // Another repeat of the N-settlement listing.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER, SCRIP  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO=SCRIP.FIRMNO ";
                SQL += " AND BILL.SCRIPCODE=SCRIP.SCRIPCODE  ";
                SQL += " AND SCRIP.SETTNO like 'N%' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE  ";
                SQL += " ORDER BY COL2 ";
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER  WHERE BILL.BILLNO <0  ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";
                // Repeats the positive-BILLNO CLIENTMASTER listing; as the last statement, its
                // ORDER BY ends the text.
                SQL += " SELECT DISTINCT BRANCH.BRANCH_CODE AS COL1, BRANCH.BRANCH_NAME AS COL2, REMISIER.REMISIERCODE AS COL3 ";
                SQL += " , REMISIER.REMISIERNAME AS COL4, '' AS COL5, REMISIER.REMISIERPAN AS COL6 ";
                SQL += " FROM BILL, BANKBRANCH BRANCH ,BROKER REMISIER, CLIENTMASTER  WHERE BILL.BILLNO >0 ";
                SQL += " AND BILL.FIRMNO = '" + FirmNumber + "' ";
                SQL += " AND BILL.FIRMNO= CLIENTMASTER.FIRMNO  ";
                SQL += " AND BILL.CLICODE=CLIENTMASTER.CLICODE  ";
                SQL += " AND TRUNC(BILL.BILLDATE)>='" + FromDate + "' ";
                SQL += " AND TRUNC(BILL.BILLDATE)<='" + ToDate + "' ";
                if (!string.IsNullOrEmpty(FromBranchCode))
                    SQL += " AND BILL.BRANCHCODE >= '" + FromBranchCode + "' ";
                if (!string.IsNullOrEmpty(ToBranchCode))
                    SQL += " AND BILL.BRANCHCODE <= '" + ToBranchCode + "' ";
                if (!string.IsNullOrEmpty(FromBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME >= '" + FromBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(ToBranchName))
                    SQL += " AND BRANCH.BRANCH_NAME <= '" + ToBranchName.PreventDB() + "' ";
                if (!string.IsNullOrEmpty(UDSBranchCode))
                    SQL += " AND  BRANCH.U_SBNO = '" + UDSBranchCode + "' ";
                SQL += " AND BRANCH.BROKCODE = BILL.BRANCHCODE ";
                SQL += " AND BILL.CLICODE =REMISIER.REMISIERCODE ";
                SQL += " ORDER BY COL2 ";

                // ExecuteQuery runs the assembled text and reports its status through
                // ErrorMessage; DT takes its result whether or not the status means success.
                DT = ExecuteQuery(SQL, ref ErrorMessage);
                // A status whose first two characters equal 91, compared case-insensitively,
                // counts as success. A status shorter than two characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into a code 90 message.
                if (string.Compare(ErrorMessage.Substring(0, 2), "91", true) != 0)
                {
                    // The failure message combines GetSystemErrorMessage's reading of the status,
                    // the raw status and PublicMethod.DataBaseErrorStr(); the table is still
                    // returned and the caller decides whether to use it.
                    TransactionBreakup_ErrorMessage = Information.CustomErrMsg(GetSystemErrorMessage(ErrorMessage), ErrorMessage, PublicMethod.DataBaseErrorStr());
                    return DT;
                }

                // Branch_1 is also the name passed to BuildErrorMessage in the catch, so both
                // paths report under the same table name.
                DT.TableName = "Branch_1";
                // Sets the same code tested above, so callers can apply one success test to this
                // method.
                TransactionBreakup_ErrorMessage = "91";
                return DT;
            }
            catch (Exception ex)
            {
                // Any exception, from building the text, running the query or checking the status,
                // becomes a message with code 90, this location string and the Branch_1 name, and
                // the method returns rather than rethrowing.
                TransactionBreakup_ErrorMessage = BuildErrorMessage(ex, 90, "Class.Information.MIS.TransactionBreakup", "Branch_1");
                return DT;
            }
        }
    }
}
