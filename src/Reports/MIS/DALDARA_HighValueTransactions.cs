/*
 * Builds and runs one Oracle SELECT over UNPAID_DIVIDEND_MASTER and returns the rows as a
 * DataTable named DATA. The method first stores the caller's credentials on the inherited
 * connection properties and lets MethodCheck stop the call. It then chooses the query text by
 * InstructionType. Every case selects the same source columns under report-friendly aliases, adds
 * constant label columns, and filters on the delete flag, the firm, an issue-date range and
 * optional branch and node values. The text is sorted by CREATED_ON and passed to ExecuteQuery,
 * and the ref string reports the outcome: "0" means success and any other text describes what
 * failed.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Sealed report data class built on the shared connection base, whose OraUserName,
    /// OraPassword, OraDataString, CombinedText, MethodCheck, ExecuteQuery and BuildErrorMessage
    /// members it uses. It keeps no state of its own, so every call carries its connection details
    /// and filters as arguments.
    /// </summary>
    public sealed class DALDARA_HighValueTransactions : sydaRio.Class.Utility.DALDARA_Connection
    {
        /// <summary>
        /// Empty constructor; an instance has no settings until HighValueTransactions assigns the
        /// inherited connection properties.
        /// </summary>
        public DALDARA_HighValueTransactions()
        {

        }




        /// <summary>
        /// Returns the filtered rows for one InstructionType from 0 to 6. Error text comes back
        /// through the ref parameter: "0" on success, "Invalid Instruction Type" for any other
        /// number, or a built message on a query or exception failure. In every failure path the
        /// returned table is empty or newly made, so callers should check the ref string and not
        /// the row count. FromDate and ToDate are compared by calendar day only, and empty branch
        /// arguments add no filter.
        /// </summary>
        public DataTable HighValueTransactions(string UserName,
                                string Password,
                                string DataString,
                                int FirmNumber,
                                DateTime FromDate,
                                DateTime ToDate,
                                int InstructionType,
                                string FromBranchName,
                                string ToBranchName,
                                string FromBranchCode,
                                string ToBranchCode,
                                string UDSBranchCode,
                                string FiredFrom,
                                ref string HighValueTransactions_ErrorMessage)
        {
            // Created before the try block so the default case and the catch can return it. On
            // those paths it is the empty table made here, unless an exception is raised after
            // ExecuteQuery has replaced it.
            DataTable dtTemp = new DataTable();
            try
            {
                // The credentials and data string are written onto the inherited properties before
                // the check and the query run. They stay set on this instance after the call
                // returns.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // When MethodCheck returns false the method ends at once with a new empty table.
                // The ref message is then whatever MethodCheck wrote through it, because nothing
                // here overwrites it.
                if (this.MethodCheck(FiredFrom, FirmNumber, ref HighValueTransactions_ErrorMessage) == false)
                {
                    return new DataTable();
                }
                // SqlQuery grows by appending fragments, so the order of the += lines is the order
                // of the SQL. ErrorMessage is a separate local that receives ExecuteQuery's
                // status, which is later wrapped into the caller's message.
                string SqlQuery = string.Empty;
                string ErrorMessage = string.Empty;

                // Each case writes a complete SELECT ... FROM ... WHERE text, and only the ORDER
                // BY is added after the switch. Cases 0 and 1 build the same text. Cases 2, 3 and
                // 4 build the same text with F_DELFLAG = 'Y'. Cases 5 and 6 differ from case 0
                // only in their label columns, and case 5 also changes the first column.
                switch (InstructionType)
                {
                    // Case 0 reads rows with F_DELFLAG = 'N' and labels them with the
                    // unpaid-dividend report names. A change to the column list here must be
                    // repeated in every other case, because each case keeps its own copy.
                    case 0:
                        // The leading space on every fragment keeps the appended pieces apart. For
                        // example, " SELECT X " followed by " , Y " gives valid SQL, while
                        // fragments without the spaces would join words together.
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        // The double-quoted aliases keep their exact case, spaces and slashes,
                        // such as "BOOK_NO / LEAF_NO". Consumers of the DataTable must use these
                        // exact strings as column names.
                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        // Oracle's CONCAT takes only two arguments, so the six address parts are
                        // nested. No separator is inserted, so parts "12 MAIN" and "CITY" come out
                        // as "12 MAINCITY". A NULL part adds nothing to the result.
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        // U_NODE_CODE is returned under the alias ISSUER. It is also the column
                        // compared against CombinedText and UDSBranchCode further down.
                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        // These columns are string literals, so every row carries the same value
                        // whatever is stored in the table. Only the report, module and action
                        // names vary between cases, and MODULE_QUERY_ID is '1.' in every case.
                        SqlQuery += " , '1.'                                AS \"MODULE_QUERY_ID\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'UNPAID_DIVIDEND_ALLOTMENT' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        // Runs on the text built so far, which is only the column list. The FROM
                        // and WHERE parts, including the FIRM_ID filter, are appended after this
                        // call.
                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        // The delete-flag filter is what separates case 0 from cases 2 to 4, which
                        // use 'Y'.
                        SqlQuery += " WHERE F_DELFLAG = 'N' ";
                        // FirmNumber is appended as an unquoted integer, so rows must match it
                        // exactly. The optional branch-code range below is combined with AND, so a
                        // range that does not include this firm returns no rows.
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        // The timestamp is formatted with invariant-style fields that match the
                        // Oracle mask, and TRUNC then drops the time on both sides. For example, a
                        // FromDate at 18:00 still includes rows stamped 00:05 on the same day.
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        // The upper bound is also compared by day. A ToDate at 09:15 still
                        // includes a row stamped 23:59 that day, and a ToDate earlier than
                        // FromDate returns no rows.
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        // The inherited CombinedText is checked with Utilities.CNullCheckStr, and
                        // the filter is appended only when that call returns false. Its value goes
                        // through Utilities.CSrtingReplace with a single quote and an empty
                        // string, which differs from the quote doubling used on the branch
                        // arguments below.
                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        // The branch bounds are compared as quoted text, and every single quote is
                        // doubled. For example, AB'C becomes 'AB''C'. Either bound may be supplied
                        // without the other, which gives an open-ended range.
                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        // Branch names form a second range on F_FIRMNAME, combined with AND with
                        // the code range and with each other, so all supplied bounds must hold at
                        // once.
                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        // UDSBranchCode uses string.IsNullOrEmpty rather than CNullCheckStr. It
                        // adds a second equality on U_NODE_CODE, so if CombinedText is also set to
                        // a different value, no row can match both.
                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;

                    // Case 1 produces exactly the text of case 0: the same flag 'N', the same
                    // labels and the same filters.
                    case 1:
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.'                                AS \"MODULE_QUERY_ID\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'UNPAID_DIVIDEND_ALLOTMENT' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        SqlQuery += " WHERE F_DELFLAG = 'N' ";
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;
                    // Cases 2, 3 and 4 read rows with F_DELFLAG = 'Y' and otherwise keep the
                    // unpaid-dividend labels and the full set of filters.
                    case 2:
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.'                                AS \"MODULE_QUERY_ID\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'UNPAID_DIVIDEND_ALLOTMENT' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        // This flag value is the only difference from case 0's WHERE clause.
                        SqlQuery += " WHERE F_DELFLAG = 'Y' ";
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;

                    // Case 3 repeats case 2 line for line, including the 'Y' flag.
                    case 3:
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.'                                AS \"MODULE_QUERY_ID\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'UNPAID_DIVIDEND_ALLOTMENT' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        SqlQuery += " WHERE F_DELFLAG = 'Y' ";
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;

                    // Case 4 repeats case 2 line for line, including the 'Y' flag.
                    case 4:
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.'                                AS \"MODULE_QUERY_ID\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'UNPAID DIVIDEND ALLOTMENT'         AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'UNPAID_DIVIDEND_ALLOTMENT' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        SqlQuery += " WHERE F_DELFLAG = 'Y' ";
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;
                    // Case 5 uses the 'N' flag like case 0 but replaces the source
                    // INSTRUCTION_TYPE value and the label columns with its own constants.
                    case 5:
                        // INSTRUCTION_TYPE is a literal here, so every row shows the same text,
                        // not the stored column value. The column name stays INSTRUCTION_TYPE, so
                        // the table shape matches the other cases.
                        SqlQuery += " SELECT 'PAYMENT ADVICE RECEIVED' AS INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.' AS \"MODULE_QUERY_ID\" ";
                        // The report, module and action labels for this case are all set to the
                        // payment-advice names. Only these label columns differ from case 0.
                        SqlQuery += " , 'PAYMENT ADVICE RECEIVED' AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'PAYMENT ADVICE RECEIVED' AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'PAYMENT_ADVICE_RECEIVED' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        SqlQuery += " WHERE F_DELFLAG = 'N' ";
                        SqlQuery += " AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;
                    // Case 6 keeps the stored INSTRUCTION_TYPE and the 'N' flag and changes only
                    // the label columns.
                    case 6:
                        SqlQuery += " SELECT INSTRUCTION_TYPE ";

                        SqlQuery += " , FIRM_ID             AS \"BRANCH_CODE\" ";
                        SqlQuery += " , F_FIRMNAME          AS \"BRANCH_NAME\" ";
                        SqlQuery += " , SLIP_BOOK_SERIAL    AS \"BOOK_NO / LEAF_NO\" ";
                        SqlQuery += " , INSTA_STATUS_ISSDT  AS \"TX_DATE\" ";

                        SqlQuery += " , BO_ID               AS \"BO_ID\" ";
                        SqlQuery += " , BO_NAME             AS \"BO_NAME\" ";

                        SqlQuery += " , ISSUER_NAME         AS \"ISSUER_NAME\" ";
                        SqlQuery += " , ISIN                AS \"ISIN_CODE\" ";
                        SqlQuery += " , ISIN_NAME           AS \"ISIN_NAME\" ";
                        SqlQuery += " , CERT_FROM           AS \"CERT_FROM\" ";
                        SqlQuery += " , CERT_TO             AS \"CERT_TO\" ";

                        SqlQuery += " , CERT_NO             AS \"CERT_NO / PAY_IN_NO / DEBIT_NO\" ";
                        SqlQuery += " , TOTQTY              AS \"TOT_QTY\" ";

                        SqlQuery += " , DEMAT_ID            AS \"OLD_DEMAT_ID / NEW_DEMAT_ID\" ";
                        SqlQuery += " , CONCAT(U_ADD1,CONCAT(U_ADD2,CONCAT(U_ADD3,CONCAT(U_CITY,CONCAT(PIN_CODE,STATE_CODE)))))  AS \"U_ADD\" ";

                        SqlQuery += " , U_NODE_CODE         AS \"ISSUER\" ";
                        SqlQuery += " , CRTD_BY             AS \"USER_ID\" ";
                        SqlQuery += " , SETON               AS \"STP / ENTERED\" ";

                        SqlQuery += " , '1.' AS \"MODULE_QUERY_ID\" ";
                        // The report, module and action labels for case 6 are set to the
                        // beneficial-ownership names.
                        SqlQuery += " , 'ELECTRONIC BENEFICIAL OWNERSHIP' AS \"REPORT_NAME\" ";
                        SqlQuery += " , 'ELECTRONIC BENEFICIAL OWNERSHIP' AS \"MODULE_NAME\" ";
                        SqlQuery += " , 'ELECTRONIC_BENEFICIAL_OWNERSHIP' AS \"ACTION_COLUMN\" ";
                        SqlQuery += " , 'PENDING / APPROVED / OPEN / CLOSED' AS \"FIRM_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / PUNCHED / REJECTED' AS \"SELVOTEC_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"NDML_ACTION\" ";
                        SqlQuery += " , 'GENERATED / PENDING / OPEN / CLOSED / REJECTED' AS \"CDSL_ACTION\" ";

                        SqlQuery += " , INSTRUCTION_SERIAL_NO   AS \"SERIAL_NO\" ";

                        SqlQuery = SqlQuery.Replace(":FirmNumber", FirmNumber.ToString());
                        SqlQuery += " FROM UNPAID_DIVIDEND_MASTER ";
                        // The flag and firm conditions sit on one fragment here, but the SQL is
                        // the same as the two separate lines in the other cases.
                        SqlQuery += " WHERE F_DELFLAG = 'N' AND FIRM_ID = " + FirmNumber.ToString();
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) >= TRUNC(TO_DATE('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";
                        SqlQuery += " AND TRUNC(INSTA_STATUS_ISSDT) <= TRUNC(TO_DATE('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')) ";

                        if (!Utilities.CNullCheckStr(this.CombinedText))
                            SqlQuery += " AND U_NODE_CODE = '" + Utilities.CSrtingReplace(this.CombinedText, "'", "") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchCode))
                            SqlQuery += " AND FIRM_ID >= '" + FromBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchCode))
                            SqlQuery += " AND FIRM_ID <= '" + ToBranchCode.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(FromBranchName))
                            SqlQuery += " AND F_FIRMNAME >= '" + FromBranchName.Replace("'", "''") + "' ";

                        if (!Utilities.CNullCheckStr(ToBranchName))
                            SqlQuery += " AND F_FIRMNAME <= '" + ToBranchName.Replace("'", "''") + "' ";

                        if (!string.IsNullOrEmpty(UDSBranchCode))
                            SqlQuery += " AND U_NODE_CODE = '" + UDSBranchCode.Replace("'", "''") + "' ";
                        break;
                    // Any InstructionType outside 0 to 6 skips the database entirely. The method
                    // returns the empty table from the start together with a fixed message.
                    default:
                        HighValueTransactions_ErrorMessage = "Invalid Instruction Type";
                        return dtTemp;
                }

                // Appended once after the switch, so every case sorts by CREATED_ON even though
                // that column is not in the select list. The ORDER BY must remain the last
                // fragment because the WHERE filters come before it.
                SqlQuery += " ORDER BY CREATED_ON ";

                // ExecuteQuery receives the finished text and reports its status through
                // ErrorMessage. The returned table replaces the empty one made at the start.
                dtTemp = ExecuteQuery(SqlQuery, ref ErrorMessage);

                // Success is recognised only when the first seven characters of the status equal
                // "Success" in a case-insensitive comparison. Any other status is treated as a
                // failure.
                if (string.Compare(ErrorMessage.Substring(0, 7), "Success", true) != 0)
                {
                    // The failure message joins a fixed prefix, the status from ExecuteQuery and
                    // the value from Utilities.CPathNameWithExtention, separated by a colon. The
                    // method then returns a new empty table, not the one ExecuteQuery returned.
                    HighValueTransactions_ErrorMessage = "Error While Retrieving HighValueTransactions : " + ErrorMessage + ":" + Utilities.CPathNameWithExtention();
                    return new DataTable();
                }

                // The table is named DATA, the same name passed to BuildErrorMessage in the catch
                // below.
                dtTemp.TableName = "DATA";
                // "0" in the ref message is the success signal for callers, replacing any text
                // that MethodCheck may have written earlier.
                HighValueTransactions_ErrorMessage = "0";
                return dtTemp;
            }
            catch (Exception ex)
            {
                // Any exception raised after the credentials are set is turned into a message by
                // BuildErrorMessage, using this method's name and the DATA table name. dtTemp is
                // returned as it stands at that moment.
                HighValueTransactions_ErrorMessage = BuildErrorMessage(ex, 0, "HighValueTransactions", "DATA");
                return dtTemp;
            }
        }
    }
}
