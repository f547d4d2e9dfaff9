/*
 * Builds an Oracle SELECT text that lists imported instructions of one type for one firm number
 * over a date range. It runs the text through the inherited ExecuteQuery and returns the rows as a
 * DataTable, passing the outcome back through a ref error string. The steps run in a fixed order:
 * store the connection details on the instance, pass the MethodCheck gate, pick a query by the
 * upper-cased type, execute, check the ref-cursor status, then name the table. DPMT and DEMATEXE
 * each join two source tables with UNION ALL, while the six other types read one table and also
 * filter on its type-flag column. Every exit returns a DataTable instead of throwing, so callers
 * must read the message (REFCURSOR_SUCCESS on success); FormatOracleDate renders both date bounds
 * in the text form the To_Date masks expect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.Web;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;




namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_ImportedInstructionsDetails : DALDARA_Connection
    {
        /// <summary>
        /// Sets no state; the connection details are written onto the instance by each call to
        /// ImportedInstructionsDetails, so every call overwrites what the previous one stored.
        /// </summary>
        public DALDARA_ImportedInstructionsDetails()
        {
        }

        /// <summary>
        /// Returns the rows for InstructionType between FromDate and ToDate inclusive for
        /// FirmNumber. On any failure it returns a table, usually empty, and puts the reason in the
        /// ref message. On success the message equals REFCURSOR_SUCCESS and the table is named
        /// C_DATATABLE_DPM_IMPORTED_INSTRUCTION, so callers should test the message rather than the
        /// row count.
        /// </summary>
        public DataTable ImportedInstructionsDetails(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string InstructionType, string FiredFrom, ref string ImportedInstructionsDetails_ErrorMessage)
        {
            // Starts as an empty table so that every early return below hands back a non-null
            // table with no rows.
            DataTable d_datatable_InstructionImportDetails = new DataTable();
            // The query is assembled by appending fragments to this string; it stays empty if no
            // branch below adds to it.
            string s_Query_Str = string.Empty;
            // ExecuteQuery fills this through its ref parameter, and Query_Validator_RefCursor
            // then compares it with REFCURSOR_SUCCESS.
            string s_RefCursor_Result = string.Empty;

            try
            {
                // These must be set before MethodCheck and ExecuteQuery run, because
                // both inherited members work with this instance's connection details.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // MethodCheck receives FiredFrom, FirmNumber and the ref message. When it returns
                // false, no query is built and the caller gets the empty table with whatever
                // message MethodCheck left.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ImportedInstructionsDetails_ErrorMessage))
                {
                    // Returning here skips query building and execution entirely.
                    return d_datatable_InstructionImportDetails;
                }

                // A null type cannot be upper-cased, so it is routed to the same message as an
                // unknown type instead of reaching ToUpper.
                if (InstructionType != null)
                {
                    // Matching ignores the caller's casing: "dpmt", "Dpmt" and "DPMT" all select
                    // the DPMT branch. Any other value, including an empty string, falls to
                    // default.
                    switch (InstructionType.ToUpper())
                    {
                        case "DPMT":
                        case "DEMATEXE":
                            {
                                // The case labels admit only DPMT and DEMATEXE, so exactly one of
                                // these two inner branches runs.
                                if (InstructionType.ToUpper().Equals("DPMT"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_DPMT pk_cddpmt) */");
                                    // A constant, not a running count: every row from this half of
                                    // the UNION has RowNumber 1, and every row from the second
                                    // half has NULL.
                                    s_Query_Str += ("       1                           RowNumber");
                                    s_Query_Str += ("  ,CDSL_DPMT.FB                    FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_DPMT.CLIENT_ID             FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                            FIMM_PAN");
                                    s_Query_Str += ("  ,CDSL_DPMT.DP_CD                 ToAccountDPID");
                                    s_Query_Str += ("  ,CDSL_DPMT.CLIENT_CD             ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                            ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                            ISIN");
                                    s_Query_Str += ("  ,CDSL_DPMT.QUANTITY              Quantity");
                                    s_Query_Str += ("  ,NULL                            BrokerUploadRefNo");
                                    // The type is a literal here, so the rows read DPMT even when
                                    // the caller passed "dpmt".
                                    s_Query_Str += ("  ,'DPMT'                          InstructionType");
                                    s_Query_Str += ("  ,CDSL_TAMAST.CLIENT_STATUS       InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_DPMT");
                                    s_Query_Str += ("  ,CDSL_TAMAST");
                                    // The DateTime values are written as invariant text of the form
                                    // month/day/year, 12-hour time, AM/PM, which this mask parses.
                                    // For example, 03/05/2024
                                    // 02:07:00 PM is read as 5 March. BETWEEN includes both ends,
                                    // and the seconds are kept, so a ToDate of midnight leaves out
                                    // the rest of that day.
                                    s_Query_Str += (" WHERE CDSL_DPMT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    // FirmNumber is an int and concatenates as plain decimal text;
                                    // 42 gives "CDSL_ID =42", and a negative value such as -5
                                    // gives "CDSL_ID =-5".
                                    s_Query_Str += ("   AND CDSL_DPMT.CDSL_ID =" + FirmNumber);
                                    // UNION ALL keeps duplicate rows and needs both SELECTs to
                                    // return the same number of columns in the same order, here
                                    // twelve each. The DataTable's column names come from the
                                    // first SELECT's aliases, so the aliases in the second half
                                    // only document the mapping.
                                    s_Query_Str += (" UNION ALL ");
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(SELVOTEC_DPMT pk_nsdldpmt) */");
                                    // This second block selects no DP id for the from account, so
                                    // FromAccountDP_clientid is NULL for all of its rows.
                                    s_Query_Str += ("       NULL                        RowNumber");
                                    s_Query_Str += ("  ,NULL                            FromAccountDP_clientid");
                                    s_Query_Str += ("  ,SELVOTEC_DPMT.DEMATFRMCDSL          FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                            FIMM_PAN");
                                    s_Query_Str += ("  ,SELVOTEC_DPMT.CTD_DPID              ToAccountDPID");
                                    s_Query_Str += ("  ,SELVOTEC_DPMT.CTD_CLIENTID          ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                            ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                            ISIN");
                                    s_Query_Str += ("  ,SELVOTEC_DPMT.QTY                   Quantity");
                                    s_Query_Str += ("  ,NULL                            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,'DPMT'                          InstructionType");
                                    s_Query_Str += ("  ,SELVOTEC_DPMT.EXECFLG               InstructionExecutionStatus");
                                    s_Query_Str += (" FROM SELVOTEC_DPMT");
                                    // The same two formatted bounds are inlined again, so both
                                    // halves of the UNION cover the identical inclusive date
                                    // window.
                                    s_Query_Str += (" WHERE SELVOTEC_DPMT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND SELVOTEC_DPMT.CDSL_ID =" + FirmNumber);

                                }
                                else if (InstructionType.ToUpper().Equals("DEMATEXE"))
                                {
                                    // DEMATEXE follows the same two-part UNION ALL shape as DPMT,
                                    // with ISIN and BrokerUploadRefNo filled from the source
                                    // tables instead of NULL.
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_PMT pk_cdslpmt) */");
                                    // As in the DPMT query, only rows from the first SELECT carry
                                    // RowNumber 1; rows from the second carry NULL.
                                    s_Query_Str += ("       1                       RowNumber");
                                    s_Query_Str += ("  ,CDSL_PMT.FRDPID             FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_PMT.BENFCLTID          FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                        FIMM_PAN");
                                    s_Query_Str += ("  ,CDSL_PMT.TODPID             ToAccountDPID");
                                    s_Query_Str += ("  ,CDSL_PMT.CTLCLTID           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                        ToAccountClientName");
                                    s_Query_Str += ("  ,CDSL_PMT.ISIN               ISIN");
                                    s_Query_Str += ("  ,CDSL_PMT.EXECQTY            Quantity");
                                    s_Query_Str += ("  ,CDSL_PMT.BROKUID            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,'DEMATEXE'                  InstructionType");
                                    s_Query_Str += ("  ,CDSL_PMT.EXECSTATUS         InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_PMT");
                                    s_Query_Str += (" WHERE CDSL_PMT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_PMT.CDSL_ID =" + FirmNumber);
                                    s_Query_Str += (" UNION ALL ");
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(SELVOTEC_PMT pk_selvotec_pmt_pk) */");
                                    s_Query_Str += ("       NULL                    RowNumber");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.FRMDPID            FromAccountDP_clientid");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.FRMBENACNT         FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                        FIMM_PAN");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.TODPID             ToAccountDPID");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.TOACNT             ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                        ToAccountClientName");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.ISIN               ISIN");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.EXECQTY            Quantity");
                                    // Oracle's || treats a NULL operand as empty text. A REFNO of
                                    // 'A1' with a NULL REMTAGNAME yields 'A1', and only when both
                                    // are NULL is the result NULL.
                                    s_Query_Str += ("  ,SELVOTEC_PMT.REFNO || SELVOTEC_PMT.REMTAGNAME BrokerUploadRefNo");
                                    s_Query_Str += ("  ,'DEMATEXE'                  InstructionType");
                                    s_Query_Str += ("  ,SELVOTEC_PMT.STATUS             InstructionExecutionStatus");
                                    s_Query_Str += (" FROM SELVOTEC_PMT");
                                    s_Query_Str += (" WHERE SELVOTEC_PMT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    // This table's firm column is CDSLID, without the underscore
                                    // that the other tables use in CDSL_ID.
                                    s_Query_Str += ("   AND SELVOTEC_PMT.CDSLID = " + FirmNumber);
                                }
                                break;
                            }

                        case "FILLINVESTOR":
                        case "FILLINVESTORPLEDGE":
                        case "FILLPLEDGE":
                        case "PROVERIFT":
                        case "INVOK":
                        case "REJECT":
                            {
                                // The six case labels above map one-to-one onto these six inner
                                // branches, so exactly one runs. Each branch reads a single table
                                // with no UNION.
                                if (InstructionType.ToUpper().Equals("FILLINVESTOR"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_INSTAFILLINVESTOR pk_cdslinstafillinvestor) */");
                                    s_Query_Str += ("       NULL                       RowNumber");
                                    // Only this branch adds a DPId column, so its result has
                                    // thirteen columns, and OURDPID appears twice, as DPId and as
                                    // FromAccountDP_clientid.
                                    s_Query_Str += ("  ,CDSL_INSTAFILLINVESTOR.OURDPID DPId");
                                    s_Query_Str += ("  ,CDSL_INSTAFILLINVESTOR.OURDPID FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_INSTAFILLINVESTOR.CLTID       FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                           FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                           ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                           ISIN");
                                    s_Query_Str += ("  ,CDSL_INSTAFILLINVESTOR.QTY     Quantity");
                                    s_Query_Str += (" ,NULL                            BrokerUploadRefNo");
                                    // This selects the source table's own InstructionType column
                                    // rather than a literal, so the value shown is whatever that
                                    // column holds.
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_INSTAFILLINVESTOR.INSETRTFLG InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_INSTAFILLINVESTOR");
                                    s_Query_Str += (" WHERE CDSL_INSTAFILLINVESTOR.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_INSTAFILLINVESTOR.CDSL_ID =" + FirmNumber);
                                    // The flag filter uses InstructionType exactly as passed, not
                                    // upper-cased. A caller passing "fillinvestor" reaches this
                                    // branch through the case-insensitive switch but compares
                                    // INSTATYPFLG with 'fillinvestor'.
                                    s_Query_Str += ("   AND CDSL_INSTAFILLINVESTOR.INSTATYPFLG= '" + InstructionType + "'");

                                }
                                else if (InstructionType.ToUpper().Equals("FILLINVESTORPLEDGE"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_FILLINVESTOR_PLEDGE pk_cdsl_fillinvestor_plg) */");
                                    s_Query_Str += ("       NULL                    RowNumber");
                                    s_Query_Str += ("  ,CDSL_FILLINVESTOR_PLEDGE.OURDPID FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_FILLINVESTOR_PLEDGE.CLTID  FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                        FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                        ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                        ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                        ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                        ISIN");
                                    s_Query_Str += ("  ,CDSL_FILLINVESTOR_PLEDGE.QTY    Quantity");
                                    s_Query_Str += (" ,NULL                         BrokerUploadRefNo");
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_FILLINVESTOR_PLEDGE.EXECSTATUS InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_FILLINVESTOR_PLEDGE");
                                    // Same inclusive window and firm filter as the other branches.
                                    // Only the table and its status column, EXECSTATUS here,
                                    // differ.
                                    s_Query_Str += (" WHERE CDSL_FILLINVESTOR_PLEDGE.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_FILLINVESTOR_PLEDGE.CDSL_ID =" + FirmNumber);
                                    s_Query_Str += ("   AND CDSL_FILLINVESTOR_PLEDGE.INSTATYPFLG= '" + InstructionType + "'");
                                }
                                else if (InstructionType.ToUpper().Equals("FILLPLEDGE"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_FILLPLEDGE pk_cdslfillpledge) */");
                                    s_Query_Str += ("       NULL                       RowNumber");
                                    s_Query_Str += ("  ,CDSL_FILLPLEDGE.OURDPID        FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_FILLPLEDGE.CLTID          FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                           FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                           ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                           ISIN");
                                    s_Query_Str += ("  ,CDSL_FILLPLEDGE.QTY            Quantity");
                                    s_Query_Str += (" ,NULL                            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_FILLPLEDGE.INSEXECFLG     InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_FILLPLEDGE");
                                    s_Query_Str += (" WHERE CDSL_FILLPLEDGE.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_FILLPLEDGE.CDSL_ID =" + FirmNumber);
                                    // As in every single-table branch, the type flag compared here
                                    // is the caller's original text.
                                    s_Query_Str += ("   AND CDSL_FILLPLEDGE.INSTATYPFLG= '" + InstructionType + "'");

                                }
                                else if (InstructionType.ToUpper().Equals("PROVERIFT"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_PROVERIFT pk_cdslproverift) */");
                                    s_Query_Str += ("       NULL                       RowNumber");
                                    s_Query_Str += ("  ,CDSL_PROVERIFT.DPID            FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_PROVERIFT.BENACCT         FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                           FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                           ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                           ISIN");
                                    s_Query_Str += ("  ,CDSL_PROVERIFT.QTY             Quantity");
                                    s_Query_Str += (" ,NULL                            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_PROVERIFT.EXEC_FLG        InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_PROVERIFT");
                                    s_Query_Str += (" WHERE CDSL_PROVERIFT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_PROVERIFT.CDSL_ID =" + FirmNumber);
                                    // This table's flag column is INST_TYPFLG, not INSTATYPFLG as
                                    // in the other five single-table branches.
                                    s_Query_Str += ("   AND CDSL_PROVERIFT.INST_TYPFLG= '" + InstructionType + "'");

                                }
                                else if (InstructionType.ToUpper().Equals("INVOK"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_INVOK pk_cdsl_invok) */");
                                    s_Query_Str += ("       NULL                       RowNumber");
                                    s_Query_Str += ("  ,CDSL_INVOK.OURDPID             FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_INVOK.CLTID               FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                           FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                           ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                           ISIN");
                                    s_Query_Str += ("  ,CDSL_INVOK.QTY                 Quantity");
                                    s_Query_Str += (" ,NULL                            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_INVOK.EXECFLG             InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_INVOK");
                                    s_Query_Str += (" WHERE CDSL_INVOK.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_INVOK.CDSL_ID =" + FirmNumber);
                                    // The raw InstructionType string becomes part of the SQL text
                                    // between the quotes.
                                    s_Query_Str += ("   AND CDSL_INVOK.INSTATYPFLG= '" + InstructionType + "'");

                                }
                                else if (InstructionType.ToUpper().Equals("REJECT"))
                                {
                                    s_Query_Str += ("SELECT");
                                    s_Query_Str += ("       /*+ index(CDSL_INSTAREJECT pk_cdsl_instareject) */");
                                    s_Query_Str += ("       NULL                       RowNumber");
                                    s_Query_Str += ("  ,CDSL_INSTAREJECT.OURDPID       FromAccountDP_clientid");
                                    s_Query_Str += ("  ,CDSL_INSTAREJECT.CLTID         FromAccountClientid");
                                    s_Query_Str += ("  ,NULL                           FIMM_PAN");
                                    s_Query_Str += ("  ,NULL                           ToAccountDPID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientID");
                                    s_Query_Str += ("  ,NULL                           ToAccountClientName");
                                    s_Query_Str += ("  ,NULL                           ISIN");
                                    s_Query_Str += ("  ,CDSL_INSTAREJECT.QTY           Quantity");
                                    s_Query_Str += (" ,NULL                            BrokerUploadRefNo");
                                    s_Query_Str += ("  ,InstructionType");
                                    s_Query_Str += ("  ,CDSL_INSTAREJECT.EXECSTATUS    InstructionExecutionStatus");
                                    s_Query_Str += (" FROM CDSL_INSTAREJECT");
                                    s_Query_Str += (" WHERE CDSL_INSTAREJECT.PROCESSING_DATE BETWEEN To_Date('" + FormatOracleDate(FromDate) + "', 'MM/DD/YYYY hh:mi:ss AM') AND To_Date('" + FormatOracleDate(ToDate) + "', 'MM/DD/YYYY hh:mi:ss AM')");
                                    s_Query_Str += ("   AND CDSL_INSTAREJECT.CDSL_ID =" + FirmNumber);
                                    // This is the last single-table branch, and after it the built
                                    // string holds one complete SELECT with no trailing separator.
                                    s_Query_Str += ("   AND CDSL_INSTAREJECT.INSTATYPFLG= '" + InstructionType + "'");

                                }
                                break;
                            }
                        // Any value not listed in the two case groups ends here before any query
                        // text is built or executed.
                        default:
                            {
                                // Null and unrecognised types get the same message, so the caller
                                // cannot tell the two apart from the message alone.
                                ImportedInstructionsDetails_ErrorMessage = "Instruction Type Not Selected";
                                return d_datatable_InstructionImportDetails;
                            }
                    }
                }
                else
                {
                    // Reached only when InstructionType is null; the empty table is returned
                    // without running a query.
                    ImportedInstructionsDetails_ErrorMessage = "Instruction Type Not Selected";
                    return d_datatable_InstructionImportDetails;

                }

                // The assignment replaces the empty starting table, so the status check below and
                // the catch block both return whatever ExecuteQuery produced. The status text
                // comes back through s_RefCursor_Result.
                d_datatable_InstructionImportDetails = ExecuteQuery(s_Query_Str, ref s_RefCursor_Result);

                // A table can come back from ExecuteQuery and still be reported as a failure here
                // when the status text does not match REFCURSOR_SUCCESS.
                if (!Query_Validator_RefCursor(s_RefCursor_Result, REFCURSOR_SUCCESS))
                {
                    // The message combines the status text with stackTrace(), and the table from
                    // ExecuteQuery is returned as it is, without the report name.
                    ImportedInstructionsDetails_ErrorMessage = Error_Returned_By_SQLPROCEDURE(REFCURSOR_SQL_PROCEDURE_ERROR, s_RefCursor_Result, stackTrace());
                    return d_datatable_InstructionImportDetails;
                }

                // The name is set only on success, so a table returned from an earlier exit keeps
                // its default name.
                d_datatable_InstructionImportDetails.TableName = C_DATATABLE_DPM_IMPORTED_INSTRUCTION;
                // Callers detect success by comparing the message with REFCURSOR_SUCCESS; there is
                // no separate flag.
                ImportedInstructionsDetails_ErrorMessage = REFCURSOR_SUCCESS;

                return d_datatable_InstructionImportDetails;
            }
            catch (Exception s_excatchException)
            {
                // Any exception raised from setting the credentials through naming the table is
                // turned into a message instead of propagating. The table returned is whatever the
                // local held at the throw, which is the empty one if ExecuteQuery itself threw.
                ImportedInstructionsDetails_ErrorMessage = BuildErrorMessage(s_excatchException, C_INT_CONST_19028, "USP_MIS_*", C_DATATABLE_DPM_IMPORTED_INSTRUCTION);
                return d_datatable_InstructionImportDetails;
            }
        }

        /// <summary>
        /// Produces the exact text the 'MM/DD/YYYY hh:mi:ss AM' masks in the query expect.
        /// </summary>
        private static string FormatOracleDate(DateTime value)
        {
            // "hh" gives 01 to 12 and "tt" under the invariant culture gives AM or PM, so midnight
            // becomes "12:00:00 AM", which Oracle reads as 00:00. Fractional seconds are dropped,
            // so 23:59:59.900 becomes "11:59:59 PM".
            return value.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
        }
    }
}
