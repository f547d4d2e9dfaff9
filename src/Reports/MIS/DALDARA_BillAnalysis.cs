using System;
using System.Data;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Sealed data-access class whose connection settings (OraUserName, OraPassword,
    /// OraDataString), CombinedText, ExecuteQuery and BuildErrorMessage come from the base
    /// Utility.DALDARA_Connection, since none of them is declared here. Both methods write the
    /// credentials onto the instance, so calls made on one shared instance overwrite each other's
    /// settings.
    /// </summary>
    public sealed class DALDARA_BillAnalysis : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Holds no setup: credentials arrive as arguments on each report call and are stored on
        /// the instance at that point.
        /// </summary>
        public DALDARA_BillAnalysis()
        {
        }

        #region "Bill Analysis - Documentation"
        /*
            Scope of the function
            * 1. To get data of Bill Details separation to InvoiceDate

            Declaration Part
            Inpupt : 
            * @UserName (Oracle User Name)
            * @Password (Oracle User Password)
            * @DataString (Oracle Data String)
            * @FirmNumber (Firm Number)
            * @From_Date (From Date)
            * @To_Date (To Date)
            * @FiredFrom (if You Want Bill info to FiredFrom)

            Output : 
            * @BillAnalysis_ErrorMessage (Error Message)
        */
        #endregion

        public DataTable BillAnalysis(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string FiredFrom, ref string BillAnalysis_ErrorMessage)
        {
            {
                // Starts as an empty table with no columns and is the value returned on each
                // failure path after this point, so callers get an empty table rather than null.
                DataTable dtBillAnalysis = new DataTable();
                // Accumulates the whole script; every region below appends to it, so the order of
                // the regions is the order in which the statements run.
                string strquery = string.Empty;
                // ExecuteQuery fills this through ref, and the status test after execution reads
                // its first four characters, so it must come back with at least that many.
                string strErrorMessage = string.Empty;

                #region "Variable Initial"

                // The try also wraps the access check and all string building, so any exception
                // ends in the catch, which returns dtBillAnalysis as it stands at that moment.
                try
                {
                    // The credentials must be stored before Authorize, which receives this
                    // instance, and before ExecuteQuery, both of which run under whatever values
                    // the instance holds.
                    this.OraUserName = UserName;
                    this.OraPassword = Password;
                    this.OraDataString = DataString;

                    #region "Access Rights"

                    // Check User Accessibility to Firm or Not
                    if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref BillAnalysis_ErrorMessage)) { return new DataTable(); }

                    #endregion

                    #region "Build Query"

                    #region "Find Clients and their Bills"

                    // The script opens by defining the staging table that every later statement
                    // writes to or reads from. ON COMMIT PRESERVE ROWS keeps inserted rows across
                    // the COMMIT after each loop, so the report pass and the final select still
                    // see them.
                    strquery = strquery + "CREATE GLOBAL TEMPORARY TABLE ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "(" + Environment.NewLine;
                    strquery = strquery + "   ID VARCHAR2(20)," + Environment.NewLine;
                    strquery = strquery + "   ClientCode VARCHAR2(2000)," + Environment.NewLine;
                    strquery = strquery + "   ClientName VARCHAR2(1000)," + Environment.NewLine;
                    strquery = strquery + "   ClientType VARCHAR2(100)," + Environment.NewLine;
                    strquery = strquery + "   ClientCountry VARCHAR2(500)," + Environment.NewLine;
                    strquery = strquery + "   ResponsiblePerson VARCHAR2(500)," + Environment.NewLine;
                    strquery = strquery + "   ReferenceClientCode VARCHAR2(100)," + Environment.NewLine;
                    strquery = strquery + "   ReferenceClientName VARCHAR2(500)," + Environment.NewLine;
                    strquery = strquery + "   DocumentNumber VARCHAR2(100)," + Environment.NewLine;
                    // DocumentDate is a DATE, and the loops below match staged rows to source rows
                    // by equality on it, so a time part on either side prevents a match.
                    strquery = strquery + "   DocumentDate DATE," + Environment.NewLine;
                    strquery = strquery + "   DocumentCurrency VARCHAR2(15)," + Environment.NewLine;
                    strquery = strquery + "   BillCurrency VARCHAR2(15)," + Environment.NewLine;
                    strquery = strquery + "   BillStatus VARCHAR2(15)," + Environment.NewLine;
                    // The three amount columns hold up to 21 digits before the point and 4 after;
                    // these are the values that the Header and Footer totals are summed from.
                    strquery = strquery + "   Outstanding  Number(25,4)," + Environment.NewLine;
                    strquery = strquery + "   BillAmount  Number(25,4)," + Environment.NewLine;
                    strquery = strquery + "   OSBillAmount  Number(25,4)" + Environment.NewLine;
                    strquery = strquery + ") ON COMMIT PRESERVE ROWS" + Environment.NewLine;
                    strquery = strquery + ";" + Environment.NewLine + Environment.NewLine;

                    // Base fill: one staged row per bill that joins to client information and,
                    // through PurchaseClient, to the client list. The column list is positional,
                    // so DocumentCurrency and BillCurrency both take Currency, BillAmount takes
                    // InvoiceNumberCurrency and OSBillAmount takes SignedOutstanding.
                    strquery = strquery + "Insert Into ICSA_1321_Bill_Details (ID,ClientCode,ClientName,ClientType,ClientCountry,ResponsiblePerson,ReferenceClientCode,ReferenceClientName,DocumentNumber,DocumentDate,DocumentCurrency,BillCurrency,BillStatus,Outstanding,BillAmount,OSBillAmount)" + Environment.NewLine;
                    // Currency is selected twice so both currency columns start out equal; later
                    // loops overwrite DocumentCurrency for bills they match.
                    strquery = strquery + "Select ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.BillStatus, ICSA_1259_Bill_Information.Outstanding, ICSA_1259_Bill_Information.InvoiceNumberCurrency BillAmount, ICSA_1259_Bill_Information.SignedOutstanding OSBillAmount" + Environment.NewLine;
                    // The comma joins act as inner joins: a bill whose client has no row in
                    // ICSA_0067_Client_Information, or whose PurchaseClient is missing from
                    // ICSA_0045_ClientList, gets no staged row.
                    strquery = strquery + "   FROM  ICSA_1259_Bill_Information, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "  WHERE  ICSA_1259_Bill_Information.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "    AND  ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;

                    #endregion

                    #region "Firm, Access and Period"

                    // The firm, client and date conditions are appended after the join conditions,
                    // so they extend the WHERE clause of the base insert only.
                    strquery = strquery + "   AND  FirmNumber = :FirmNumber" + Environment.NewLine;
                    // Replace swaps every ":FirmNumber" already in the string for the literal firm
                    // number. The ":FirmNumber" and ":From_Date"/":To_Date" text appended further
                    // down is replaced once the script is complete, just before it runs.
                    strquery = strquery.Replace(":FirmNumber", FirmNumber.ToString());
                    // CombinedText is turned into a quoted IN list: single quotes are doubled
                    // first, then each comma becomes quote-comma-quote. For example, A01,B'2
                    // becomes 'A01','B''2'. Spaces are kept, so "A01, B02" yields ' B02' with a
                    // leading space. An empty or null CombinedText adds no client condition, so
                    // every client passes.
                    if (!string.IsNullOrEmpty(CombinedText)) { strquery = strquery + string.Format("   AND  ClientCode IN ('{0}')" + Environment.NewLine, CombinedText.Replace("'", "''").Replace(",", "','")); }
                    // Dates are written as a two-digit day, the month abbreviation of the current
                    // culture and a four-digit year, read back by TO_DATE with DD-MON-YYYY. Both
                    // bounds are inclusive, and TO_DATE yields midnight, so a DocumentDate with a
                    // time later in the day of ToDate falls outside the range.
                    strquery = strquery + string.Format("   AND  DocumentDate >= TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')" + Environment.NewLine, FromDate);
                    strquery = strquery + string.Format("   AND  DocumentDate <= TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')" + Environment.NewLine, ToDate);

                    #endregion

                    #region "Bill Share Carry Forward to Parent"

                    // Bill share pass: for each share row whose bill falls in the period, staged
                    // rows with the same number and date take the share's invoice currency and
                    // bill amount, and then one more row is added. A bill with two share rows
                    // therefore gains two extra rows.
                    strquery = strquery + "   FOR  c IN (Select ICSA_1274_Bill_Share_Info.ClientCode, ICSA_1274_Bill_Share_Info.BillNumber, ICSA_1274_Bill_Share_Info.BillDate, ICSA_1274_Bill_Share_Info.BillSequence, ICSA_1274_Bill_Share_Info.ProformaBeforeBillSeq, ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.InvoiceCurrency, ICSA_1274_Bill_Share_Info.ExchangeRate, ICSA_1274_Bill_Share_Info.TransactionAmount, ICSA_1259_Bill_Information.BillStatus, ICSA_1259_Bill_Information.BillAmount, ICSA_1259_Bill_Information.Province, ICSA_1259_Bill_Information.FirmType, ICSA_1259_Bill_Information.PAN, ICSA_1259_Bill_Information.ServiceTaxRegistrationNumber, ICSA_1259_Bill_Information.GSTRegistrationNumber, ICSA_1259_Bill_Information.SKAdjustmentType" + Environment.NewLine;
                    // Share rows are tied to their bill on client code, bill date and bill number
                    // together; a share row with no matching bill, client or client list entry is
                    // skipped.
                    strquery = strquery + "        FROM ICSA_1274_Bill_Share_Info INNER JOIN ICSA_1259_Bill_Information ON ICSA_1274_Bill_Share_Info.ClientCode = ICSA_1259_Bill_Information.ClientCode AND ICSA_1274_Bill_Share_Info.BillDate = ICSA_1259_Bill_Information.DocumentDate AND ICSA_1274_Bill_Share_Info.BillNumber = ICSA_1259_Bill_Information.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "        INNER JOIN ICSA_0067_Client_Information ON ICSA_1274_Bill_Share_Info.ClientCode = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "        INNER JOIN ICSA_0045_ClientList ON ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    // Rows whose ProcessID is null are also left out, since a <> comparison with
                    // null is never true in SQL.
                    strquery = strquery + "        WHERE ICSA_1274_Bill_Share_Info.ProcessID <> 12" + Environment.NewLine;
                    strquery = strquery + "          AND ICSA_1259_Bill_Information.DocumentDate between :From_Date and :To_Date)" + Environment.NewLine;
                    strquery = strquery + "  LOOP" + Environment.NewLine;
                    // The update matches on DocumentNumber and DocumentDate only, not on
                    // ClientCode, so it touches every staged row with that number and date
                    // whatever its client.
                    strquery = strquery + "     UPDATE ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "        SET DocumentCurrency = c.InvoiceCurrency," + Environment.NewLine;
                    strquery = strquery + "            BillAmount       = c.BillAmount" + Environment.NewLine;
                    strquery = strquery + "      WHERE DocumentNumber   = c.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "        AND DocumentDate     = c.DocumentDate;" + Environment.NewLine + Environment.NewLine;

                    // This insert leaves Outstanding and OSBillAmount unset, so these rows stay
                    // null in both columns. The Sum for DALDARA_Footer skips them.
                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, BillAmount)" + Environment.NewLine;
                    // The positional values put the share's InvoiceCurrency into DocumentCurrency
                    // and its Currency into BillCurrency, the same mapping that the update above
                    // applies.
                    strquery = strquery + "             Values (c.ID, c.ClientCode, c.ClientName, c.ClientType, c.ClientCountry, c.ResponsiblePerson, c.ReferenceClientCode, c.ReferenceClientName, c.DocumentNumber, c.DocumentDate, c.InvoiceCurrency, c.Currency, c.BillStatus, c.BillAmount);" + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    // Each pass ends with a COMMIT; the staged rows survive it because of the
                    // table's ON COMMIT PRESERVE ROWS setting.
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "Proforma Before Invoice & Adjustments - Bill Revision"

                    // Proforma-before-invoice pass: takes bills whose status is not 'C' and whose
                    // ProformaInvoice and ProformaBeforeInvoice flags are both 'Y'. These flags
                    // are compared exactly, with no trimming or case folding.
                    strquery = strquery + "   FOR  b IN (" + Environment.NewLine;
                    strquery = strquery + "              Select ICSA_1259_Bill_Information.ClientCode, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.BillSequence, ICSA_1259_Bill_Information.ProformaInvoiceBeforeSeq, ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.InvoiceCurrency, ICSA_1259_Bill_Information.ExchangeRate, ICSA_1259_Bill_Information.ExchangeRate, ICSA_1259_Bill_Information.BillStatus, ICSA_1259_Bill_Information.BillAmount,ICSA_1259_Bill_Information.Province, ICSA_1259_Bill_Information.FirmType, ICSA_1259_Bill_Information.PAN, ICSA_1259_Bill_Information.ServiceTaxRegistrationNumber, ICSA_1259_Bill_Information.GSTRegistrationNumber, ICSA_1259_Bill_Information.SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1259_Bill_Information, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1259_Bill_Information.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.BillStatus!='C'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.ProformaInvoice='Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.ProformaBeforeInvoice='Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND  ICSA_1259_Bill_Information.DocumentDate between :From_Date and :To_Date" + Environment.NewLine;
                    strquery = strquery + "    )" + Environment.NewLine;
                    strquery = strquery + "   LOOP" + Environment.NewLine;
                    // This update matches on DocumentNumber alone, so it rewrites the client
                    // fields, DocumentDate and amount of every staged row carrying that number,
                    // whatever its date or client.
                    strquery = strquery + "     UPDATE ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "        SET ClientCode          = b.ClientCode," + Environment.NewLine;
                    strquery = strquery + "            ClientName          = b.ClientName," + Environment.NewLine;
                    strquery = strquery + "            ClientType          = b.ClientType," + Environment.NewLine;
                    strquery = strquery + "            ClientCountry       = b.ClientCountry," + Environment.NewLine;
                    strquery = strquery + "            ResponsiblePerson   = b.ResponsiblePerson," + Environment.NewLine;
                    strquery = strquery + "            ReferenceClientCode = b.ReferenceClientCode," + Environment.NewLine;
                    strquery = strquery + "            ReferenceClientName = b.ReferenceClientName," + Environment.NewLine;
                    strquery = strquery + "            DocumentDate        = b.DocumentDate," + Environment.NewLine;
                    strquery = strquery + "            BillCurrency        = b.Currency," + Environment.NewLine;
                    strquery = strquery + "            BillStatus          = b.BillStatus," + Environment.NewLine;
                    strquery = strquery + "            BillAmount          = b.BillAmount" + Environment.NewLine;
                    strquery = strquery + "      WHERE DocumentNumber      = b.DocumentNumber;" + Environment.NewLine + Environment.NewLine;

                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount)" + Environment.NewLine;
                    // The bill amount fills Outstanding, BillAmount and OSBillAmount alike, so
                    // rows added here count in full towards both the Header and the Footer totals.
                    strquery = strquery + "             Values (b.ID, b.ClientCode, b.ClientName, b.ClientType, b.ClientCountry, b.ResponsiblePerson, b.ReferenceClientCode, b.ReferenceClientName, b.DocumentNumber, b.DocumentDate, b.InvoiceCurrency, b.Currency, b.BillStatus, b.BillAmount, b.BillAmount, b.BillAmount);" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "PreInvoice for Main to Original Bill"

                    // Pre-invoice pass: takes proforma bills not in status 'C' with PerformTax
                    // 'Y', InvoiceBeforePI 'N', TaxApplicable 'Y' and a Proformaannexuresequence.
                    // Only InvoiceBeforePI and TaxApplicable are trimmed and upper-cased, so ' n'
                    // still passes there, while the other flags must match exactly.
                    strquery = strquery + "   FOR  g IN(Select ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.InvoiceCurrency, ICSA_1259_Bill_Information.ExchangeRate, ICSA_1259_Bill_Information.BillStatus, ICSA_1259_Bill_Information.BillAmount,ICSA_1259_Bill_Information.Province, ICSA_1259_Bill_Information.FirmType, ICSA_1259_Bill_Information.PAN, ICSA_1259_Bill_Information.ServiceTaxRegistrationNumber, ICSA_1259_Bill_Information.GSTRegistrationNumber, ICSA_1259_Bill_Information.SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1259_Bill_Information, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1259_Bill_Information.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.BillStatus!='C'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.ProformaInvoice='Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.PerformTax = 'Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND upper(trim(ICSA_1259_Bill_Information.InvoiceBeforePI)) = 'N'" + Environment.NewLine;
                    strquery = strquery + "                 AND upper(trim(ICSA_1259_Bill_Information.TaxApplicable)) = 'Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.Proformaannexuresequence is not null" + Environment.NewLine;
                    strquery = strquery + "                 AND  ICSA_1259_Bill_Information.DocumentDate between :From_Date and :To_Date" + Environment.NewLine;
                    strquery = strquery + "    )" + Environment.NewLine;
                    strquery = strquery + "   LOOP" + Environment.NewLine;
                    // This pass only inserts and never updates, so a bill already staged by the
                    // base fill is added a second time.
                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount)" + Environment.NewLine;
                    strquery = strquery + "             Values (g.ID, g.ClientCode, g.ClientName, g.ClientType, g.ClientCountry, g.ResponsiblePerson, g.ReferenceClientCode, g.ReferenceClientName, g.DocumentNumber, g.DocumentDate, g.InvoiceCurrency, g.Currency, g.BillStatus, g.BillAmount, g.BillAmount, g.BillAmount);" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "Debit Credit Adjustmennt"

                    // Debit and credit adjustment pass: takes proforma bills not in status 'C'
                    // with ProformaBeforeInvoice 'N' and any non-null SKAdjustmentType. It too
                    // only inserts, so matching bills appear once more for each run of the loop.
                    strquery = strquery + "   FOR  j IN (" + Environment.NewLine;
                    strquery = strquery + "             Select ICSA_1259_Bill_Information.ClientCode, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.BillSequence, ICSA_1259_Bill_Information.ProformaInvoiceBeforeSeq, ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1259_Bill_Information.DocumentNumber, ICSA_1259_Bill_Information.DocumentDate, ICSA_1259_Bill_Information.Currency, ICSA_1259_Bill_Information.InvoiceCurrency, ICSA_1259_Bill_Information.ExchangeRate, ICSA_1259_Bill_Information.ExchangeRate, ICSA_1259_Bill_Information.BillStatus, ICSA_1259_Bill_Information.BillAmount, ICSA_1259_Bill_Information.Province, ICSA_1259_Bill_Information.FirmType, ICSA_1259_Bill_Information.PAN, ICSA_1259_Bill_Information.ServiceTaxRegistrationNumber, ICSA_1259_Bill_Information.GSTRegistrationNumber, ICSA_1259_Bill_Information.SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1259_Bill_Information, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1259_Bill_Information.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.BillStatus!='C'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.ProformaInvoice='Y'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.ProformaBeforeInvoice='N'" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1259_Bill_Information.SKAdjustmentType is not null" + Environment.NewLine;
                    strquery = strquery + "                 AND  ICSA_1259_Bill_Information.DocumentDate between :From_Date and :To_Date" + Environment.NewLine;
                    strquery = strquery + "    )" + Environment.NewLine;
                    strquery = strquery + "   LOOP" + Environment.NewLine;
                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount)" + Environment.NewLine;
                    strquery = strquery + "             Values (j.ID, j.ClientCode, j.ClientName, j.ClientType, j.ClientCountry, j.ResponsiblePerson, j.ReferenceClientCode, j.ReferenceClientName, j.DocumentNumber, j.DocumentDate, j.InvoiceCurrency, j.Currency, j.BillStatus, j.BillAmount, j.BillAmount, j.BillAmount);" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "Bill Amount Adjustmennt"

                    // Bill amount adjustment pass: reads ICSA_1273_bill_adjustments rows tied to a
                    // bill on client, bill date and bill number. The period test is on the bill's
                    // DocumentDate, not on any date of the adjustment row.
                    strquery = strquery + "   FOR  h IN (" + Environment.NewLine;
                    strquery = strquery + "             Select ICSA_1273_bill_adjustments.ClientCode, ICSA_1273_bill_adjustments.BillNumber DocumentNumber, ICSA_1273_bill_adjustments.BillDate DocumentDate, ICSA_0067_Client_Information.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1273_bill_adjustments.TransactionCurrency, ICSA_1273_bill_adjustments.BillCurrency, ICSA_1273_bill_adjustments.BillExchangeRate, ICSA_1273_bill_adjustments.ExchangeRate, ICSA_1259_Bill_Information.BillStatus, ICSA_1273_bill_adjustments.TransactionAmount, ICSA_1273_bill_adjustments.TransactionAmount, ICSA_1259_Bill_Information.Province, ICSA_1259_Bill_Information.FirmType, ICSA_1259_Bill_Information.PAN, ICSA_1259_Bill_Information.ServiceTaxRegistrationNumber, ICSA_1259_Bill_Information.GSTRegistrationNumber, ICSA_1259_Bill_Information.SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1273_bill_adjustments INNER JOIN ICSA_1259_Bill_Information ON ICSA_1273_bill_adjustments.ClientCode = ICSA_1259_Bill_Information.ClientCode AND ICSA_1273_bill_adjustments.BillDate = ICSA_1259_Bill_Information.DocumentDate AND ICSA_1273_bill_adjustments.BillNumber = ICSA_1259_Bill_Information.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "                     INNER JOIN ICSA_0067_Client_Information ON ICSA_1273_bill_adjustments.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                     INNER JOIN ICSA_0045_ClientList ON ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1259_Bill_Information.DocumentDate between :From_Date and :To_Date)" + Environment.NewLine;
                    strquery = strquery + "   LOOP" + Environment.NewLine;

                    // Matching staged rows get the adjustment's BillCurrency as DocumentCurrency
                    // and its TransactionCurrency as BillCurrency, the same mapping that the
                    // insert below uses.
                    strquery = strquery + "     UPDATE ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "        SET DocumentCurrency = h.BillCurrency," + Environment.NewLine;
                    strquery = strquery + "            BillCurrency     = h.TransactionCurrency" + Environment.NewLine;
                    strquery = strquery + "      WHERE DocumentNumber   = h.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "        AND DocumentDate     = h.DocumentDate;" + Environment.NewLine + Environment.NewLine;

                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount)" + Environment.NewLine;
                    strquery = strquery + "             Values (h.ID, h.ClientCode, h.ClientName, h.ClientType, h.ClientCountry, h.ResponsiblePerson, h.ReferenceClientCode, h.ReferenceClientName, h.DocumentNumber, h.DocumentDate, h.BillCurrency, h.TransactionCurrency, h.BillStatus, h.BillAmount, h.BillAmount, h.BillAmount);" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "FAR system date Code"
                    // Advance bill pass: unions advance bill rows with overseas cancelled cheque
                    // rows, which are tied to advance bills on SeriesNumber, ClientCode and
                    // BillDate. Both halves take their currency, amount and tax fields from the
                    // advance bill, and both get the constant status '5-SENT TO BILLING'.
                    strquery = strquery + "   FOR  y IN (" + Environment.NewLine;
                    strquery = strquery + "              Select ICSA_1563_adv_bill_info.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1563_adv_bill_info.BillNum DocumentNumber, ICSA_1563_adv_bill_info.BillDate DocumentDate, ICSA_1563_adv_bill_info.BillCurrency DocumentCurrency, ICSA_1563_adv_bill_info.BillCurrency, '5-SENT TO BILLING' BillStatus, ICSA_1563_adv_bill_info.ExchangeRate, ICSA_1563_adv_bill_info.BillAmount, ICSA_1563_adv_bill_info.Province Province, ICSA_1563_adv_bill_info.FirmType, ICSA_1563_adv_bill_info.PANNBR PAN, ICSA_1563_adv_bill_info.ServTaxRegNbr ServiceTaxRegistrationNumber, ICSA_1563_adv_bill_info.GSTRegNbr GSTRegistrationNumber, ICSA_0067_Client_Information.FARFixedBillNature SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1563_adv_bill_info, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1563_adv_bill_info.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_0067_Client_Information.PurchaseClient = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND  ICSA_1563_adv_bill_info.BillDate between :From_Date and :To_Date" + Environment.NewLine;
                    // In a UNION the output column names come from the first select, so
                    // y.DocumentNumber, y.BillCurrency and the other aliases resolve for cheque
                    // rows too. UNION also drops rows that are identical across or within the
                    // halves.
                    strquery = strquery + "              UNION" + Environment.NewLine;
                    strquery = strquery + "              Select ICSA_1968_OverseasCancelledCheque.ID, ICSA_0067_Client_Information.ClientCode, ICSA_0067_Client_Information.ClientName, ICSA_0067_Client_Information.ClientType, ICSA_0067_Client_Information.ClientCountry, ICSA_0067_Client_Information.ResponsiblePerson ResponsiblePerson, ICSA_0045_ClientList.ReferenceClientCode As ReferenceClientCode, ICSA_0045_ClientList.ClientName As ReferenceClientName, ICSA_1968_OverseasCancelledCheque.BillNum DocumentNumber, ICSA_1968_OverseasCancelledCheque.BillDate DocumentDate, ICSA_1563_adv_bill_info.BillCurrency, ICSA_1563_adv_bill_info.BillCurrency, '5-SENT TO BILLING' BillStatus, ICSA_1563_adv_bill_info.ExchangeRate, ICSA_1563_adv_bill_info.BillAmount, ICSA_1563_adv_bill_info.Province Province, ICSA_1563_adv_bill_info.FirmType, ICSA_1563_adv_bill_info.PANNBR PAN, ICSA_1563_adv_bill_info.ServTaxRegNbr ServiceTaxRegistrationNumber, ICSA_1563_adv_bill_info.GSTRegNbr GSTRegistrationNumber, ICSA_0067_Client_Information.FARFixedBillNature SKAdjustmentType" + Environment.NewLine;
                    strquery = strquery + "                FROM ICSA_1968_OverseasCancelledCheque, ICSA_1563_adv_bill_info, ICSA_0067_Client_Information, ICSA_0045_ClientList" + Environment.NewLine;
                    strquery = strquery + "               WHERE ICSA_1968_OverseasCancelledCheque.ClientCode       = ICSA_0067_Client_Information.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1563_adv_bill_info.SeriesNumber            = ICSA_1968_OverseasCancelledCheque.SeriesNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1563_adv_bill_info.ClientCode              = ICSA_1968_OverseasCancelledCheque.ClientCode" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_1563_adv_bill_info.BillDate                = ICSA_1968_OverseasCancelledCheque.BillDate" + Environment.NewLine;
                    strquery = strquery + "                 AND ICSA_0067_Client_Information.PurchaseClient     = ICSA_0045_ClientList.ClientCode" + Environment.NewLine;
                    // The period filter on both halves is the advance bill's BillDate; the
                    // cheque's own BillDate is only used for the join.
                    strquery = strquery + "                 AND  ICSA_1563_adv_bill_info.BillDate between :From_Date and :To_Date" + Environment.NewLine;
                    strquery = strquery + "    )" + Environment.NewLine;
                    strquery = strquery + "   LOOP" + Environment.NewLine;
                    // Staged rows with the same number and date are given the advance bill
                    // currency and the constant status before the advance row itself is inserted.
                    strquery = strquery + "     UPDATE ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "        SET DocumentCurrency = y.BillCurrency," + Environment.NewLine;
                    strquery = strquery + "            BillStatus       = '5-SENT TO BILLING'" + Environment.NewLine;
                    strquery = strquery + "      WHERE DocumentNumber   = y.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "        AND DocumentDate     = y.DocumentDate;" + Environment.NewLine + Environment.NewLine;

                    strquery = strquery + "     INSERT  INTO ICSA_1321_Bill_Details (ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount)" + Environment.NewLine;
                    strquery = strquery + "             Values (y.ID, y.ClientCode, y.ClientName, y.ClientType, y.ClientCountry, y.ResponsiblePerson, y.ReferenceClientCode, y.ReferenceClientName, y.DocumentNumber, y.DocumentDate, y.BillCurrency, y.BillCurrency, y.BillStatus, y.BillAmount, y.BillAmount, y.BillAmount);" + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + " COMMIT;" + Environment.NewLine + Environment.NewLine;
                    #endregion

                    #region "Report Query"

                    // Report pass: walks every staged row, including those added by all the
                    // earlier loops, ordered by DocumentDate, and replaces its amount with a
                    // figure taken from SLS_BILL_DISTRIBUTION for the same firm, invoice number
                    // and service date.
                    strquery = strquery + "  FOR   f IN (Select ID, ClientCode, ClientName, ClientType, ClientCountry, ResponsiblePerson, ReferenceClientCode, ReferenceClientName, DocumentNumber, DocumentDate, DocumentCurrency, BillCurrency, BillStatus, Outstanding, BillAmount, OSBillAmount From ICSA_1321_Bill_Details ORDER BY DocumentDate)" + Environment.NewLine;
                    strquery = strquery + "  LOOP" + Environment.NewLine;
                    // First lookup: distribution lines with a non-zero ACT_CHG_AMT set BillAmount
                    // to ACT_CHG_AMT divided by ExchangeRate; for example, 8000 with a rate of 80
                    // gives 100. A zero ExchangeRate raises a division error that stops the
                    // script.
                    strquery = strquery + "    FOR k IN (Select ACT_CHG_AMT/ExchangeRate INR_BillAmt, INVOICE_NBR, FILE_NBR, SERVICE_DATE" + Environment.NewLine;
                    strquery = strquery + "                FROM SLS_BILL_DISTRIBUTION" + Environment.NewLine;
                    strquery = strquery + "               WHERE FirmNumber = :FirmNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND ACT_CHG_AMT<>0" + Environment.NewLine;
                    strquery = strquery + "                 AND INVOICE_NBR  =f.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND SERVICE_DATE =f.DocumentDate)" + Environment.NewLine;
                    strquery = strquery + "    LOOP" + Environment.NewLine;
                    // The update matches on DocumentNumber alone, and each matching distribution
                    // line overwrites the previous one, so when several lines match, the one the
                    // loop visits last decides BillAmount for every staged row with that number.
                    strquery = strquery + "          UPDATE  ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "             SET  BillAmount = k.INR_BillAmt," + Environment.NewLine;
                    strquery = strquery + "                  DocumentCurrency = 'INR'" + Environment.NewLine;
                    strquery = strquery + "           WHERE  DocumentNumber  = f.DocumentNumber;" + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "    END LOOP;" + Environment.NewLine + Environment.NewLine;
                    // Second lookup, which runs after the first and so wins for documents that
                    // both lookups match: uses LCL_CHG_AMT divided by ExchangeRate where
                    // ACT_CHG_AMT is zero, null, or non-zero with a trimmed ACT_CHG_CODE of
                    // 'EVAL'. The null case needs its own branch because both =0 and <>0 are
                    // unknown for null.
                    strquery = strquery + "    FOR k IN (Select LCL_CHG_AMT/ExchangeRate INR_BillAmt, INVOICE_NBR, FILE_NBR, SERVICE_DATE, ACT_CHG_AMT" + Environment.NewLine;
                    strquery = strquery + "                FROM SLS_BILL_DISTRIBUTION" + Environment.NewLine;
                    strquery = strquery + "               WHERE FirmNumber = :FirmNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND ACT_CHG_AMT=0" + Environment.NewLine;
                    strquery = strquery + "                 AND INVOICE_NBR  =f.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND SERVICE_DATE =f.DocumentDate" + Environment.NewLine;
                    strquery = strquery + "          UNION" + Environment.NewLine;
                    strquery = strquery + "                Select LCL_CHG_AMT/ExchangeRate INR_BillAmt, INVOICE_NBR, FILE_NBR, SERVICE_DATE, ACT_CHG_AMT" + Environment.NewLine;
                    strquery = strquery + "                FROM SLS_BILL_DISTRIBUTION" + Environment.NewLine;
                    strquery = strquery + "               WHERE FirmNumber = :FirmNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND ACT_CHG_AMT is null" + Environment.NewLine;
                    strquery = strquery + "                 AND INVOICE_NBR  =f.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND SERVICE_DATE =f.DocumentDate" + Environment.NewLine;
                    strquery = strquery + "          UNION" + Environment.NewLine;
                    strquery = strquery + "                Select LCL_CHG_AMT/ExchangeRate INR_BillAmt, INVOICE_NBR, FILE_NBR, SERVICE_DATE, ACT_CHG_AMT" + Environment.NewLine;
                    strquery = strquery + "                FROM SLS_BILL_DISTRIBUTION" + Environment.NewLine;
                    strquery = strquery + "               WHERE FirmNumber = :FirmNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND ACT_CHG_AMT<>0" + Environment.NewLine;
                    strquery = strquery + "                 AND INVOICE_NBR  =f.DocumentNumber" + Environment.NewLine;
                    strquery = strquery + "                 AND SERVICE_DATE =f.DocumentDate" + Environment.NewLine;
                    strquery = strquery + "                 AND trim(ACT_CHG_CODE)='EVAL')" + Environment.NewLine;
                    strquery = strquery + "    LOOP" + Environment.NewLine;
                    strquery = strquery + "          UPDATE  ICSA_1321_Bill_Details" + Environment.NewLine;
                    strquery = strquery + "             SET  BillAmount = k.INR_BillAmt," + Environment.NewLine;
                    strquery = strquery + "                  DocumentCurrency = 'INR'" + Environment.NewLine;
                    strquery = strquery + "           WHERE  DocumentNumber  = f.DocumentNumber;" + Environment.NewLine + Environment.NewLine;
                    strquery = strquery + "    END LOOP;" + Environment.NewLine;
                    strquery = strquery + "  END LOOP;" + Environment.NewLine;
                    strquery = strquery + "COMMIT;" + Environment.NewLine + Environment.NewLine;
                    // The last statement returns the staged table sorted by DocumentDate; this
                    // result set is what ExecuteQuery hands back as dtBill.
                    strquery = strquery + "Select * from ICSA_1321_Bill_Details ORDER BY DocumentDate;" + Environment.NewLine;
                    #endregion
                    #endregion

                    #region "Execute Query"

                    // The substitutions must run after every append. Replace is ordinal and
                    // case-sensitive, so only markers written exactly as :FirmNumber, :From_Date
                    // and :To_Date are changed. Each date marker becomes a full TO_DATE call,
                    // matching the date conditions written directly into the base insert.
                    strquery = strquery.Replace(":FirmNumber", FirmNumber.ToString());
                    strquery = strquery.Replace(":From_Date", string.Format("TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')", FromDate));
                    strquery = strquery.Replace(":To_Date", string.Format("TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')", ToDate));

                    // This new table is replaced at once by the table ExecuteQuery returns.
                    DataTable dtBill = new DataTable();
                    dtBill = ExecuteQuery(strquery, ref strErrorMessage);

                    // Success is a case-insensitive "True" prefix on the executor's message. A
                    // message shorter than four characters makes Substring throw, which ends in
                    // the catch, and a null message throws as well.
                    if (string.Compare(strErrorMessage.Substring(0, 4), "True", true) != 0)
                    {
                        BillAnalysis_ErrorMessage = string.Format("Bill Analysis : ", strErrorMessage, SingletonHolder96.Current());
                        // Returns the empty table created at the start, not dtBill, so nothing
                        // from a failed run reaches the caller.
                        return dtBillAnalysis;
                    }

                    // Clone copies the columns but no rows, so the two total columns can be added
                    // before the rows are merged in.
                    dtBillAnalysis = dtBill.Clone();

                    if (dtBill.Rows.Count > 0)
                    {
                        // The sum is computed once and then formatted into the column expression
                        // as a constant. Every row therefore shows the same grand total. For
                        // example, if the bill amounts add up to 1250.75, each row's DALDARA_Header
                        // reads 1250.75.
                        DataColumn dtHeader = dtBillAnalysis.Columns.Add("DALDARA_Header", typeof(decimal), string.Format("{0}", dtBill.Compute("Sum(BillAmount)", "")));
                        // DALDARA_Footer works the same way over OSBillAmount. Null amounts, such as
                        // those left by the bill share inserts, are skipped by Sum.
                        DataColumn dtFooter = dtBillAnalysis.Columns.Add("DALDARA_Footer", typeof(decimal), string.Format("{0}", dtBill.Compute("Sum(OSBillAmount)", "")));
                    }
                    else
                    {
                        // With no rows there is nothing to sum, so both columns are added as plain
                        // nullable decimals without an expression and stay empty.
                        DataColumn dtHeader = dtBillAnalysis.Columns.Add("DALDARA_Header", typeof(decimal));
                        DataColumn dtFooter = dtBillAnalysis.Columns.Add("DALDARA_Footer", typeof(decimal));
                    }

                    // Merge appends dtBill's rows by matching column names; the two extra columns
                    // are not in dtBill and show their expression value, or null when the table
                    // had no rows. dtBill is then cleared and its changes accepted, so only
                    // dtBillAnalysis keeps the data.
                    dtBillAnalysis.Merge(dtBill.Copy());
                    dtBill.Clear();
                    dtBill.AcceptChanges();

                    // The table name and the "True" flag are set only here, after the merge, so a
                    // caller that sees "True" always receives a named table with both total
                    // columns.
                    dtBillAnalysis.TableName = "BillAnalysis";
                    BillAnalysis_ErrorMessage = "True";

                    return dtBillAnalysis;

                    #endregion
                }
                catch (Exception Ex)
                {
                    // BuildErrorMessage turns the exception into the text returned through the ref
                    // parameter. The table returned here is empty, or carries only the cloned
                    // schema if the failure came after the clone.
                    BillAnalysis_ErrorMessage = BuildErrorMessage(Ex, 0, "DALDARA_BillAnalysis", "BillAnalysis");

                    return dtBillAnalysis;
                }
                #endregion
            }
        }

        /// <summary>
        /// Returns staged bill rows between two dates and within an OSBillAmount range, reading
        /// ICSA_1321_Bill_Details without creating or filling it. It follows the same credential,
        /// access check and ref-status pattern as BillAnalysis, but it tests the executor's message
        /// for a "Success" prefix rather than "True".
        /// </summary>
        public DataTable BillAnalysisZoom(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, decimal FromAmount, decimal ToAmount, string FiredFrom, ref string BillAnalysisZoom_ErrorMessage)
        {
            {
                // Returned as it is when the access check fails or an exception occurs; on an
                // executor failure it instead holds whatever ExecuteQuery returned.
                DataTable dtBillAnalysis = new DataTable();
                string strquery = string.Empty;
                string strErrorMessage = string.Empty;

                #region "Variable Initial"

                try
                {
                    // As in BillAnalysis, the credentials must be on the instance before the
                    // access check and the query run.
                    this.OraUserName = UserName;
                    this.OraPassword = Password;
                    this.OraDataString = DataString;

                    #region "Access Rights"

                    // Check User Accessibility to Firm or Not
                    if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref BillAnalysisZoom_ErrorMessage)) { return new DataTable(); }

                    #endregion

                    #region "Build Query"

                    #region "BillAnalysisZoom for User"

                    // Reads the staging table filled by BillAnalysis's script; because its rows
                    // are private to each database session, this only returns data within the
                    // session that filled it.
                    strquery = strquery + "Select * from ICSA_1321_Bill_Details" + Environment.NewLine;

                    // 1=1 lets every following condition, including the optional client filter,
                    // begin with AND.
                    strquery = strquery + " WHERE  1=1" + Environment.NewLine;

                    // ICSA_1321_Bill_Details, as BillAnalysis creates it, has no FirmNumber column,
                    // so no firm filter is added and the Replace below finds nothing to replace.
                    strquery = strquery.Replace(":FirmNumber", FirmNumber.ToString());
                    // Same client filter as in BillAnalysis: CombinedText becomes a quoted IN
                    // list, and when it is empty or null, all clients pass.
                    if (!string.IsNullOrEmpty(CombinedText)) { strquery = strquery + string.Format("   AND  ClientCode IN ('{0}')" + Environment.NewLine, CombinedText.Replace("'", "''").Replace(",", "','")); }
                    // Both date bounds are inclusive and are written as day, culture month
                    // abbreviation and four-digit year for TO_DATE.
                    strquery = strquery + string.Format("   AND  DocumentDate >= TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')" + Environment.NewLine, FromDate);
                    strquery = strquery + string.Format("   AND  DocumentDate <= TO_DATE('{0:dd-MMM-yyyy}', 'DD-MON-YYYY')" + Environment.NewLine, ToDate);
                    // The lower bound is written as greater than FromAmount minus one. With
                    // FromAmount 500 the test is > 499, so 499.5 passes and 499 does not. Rows
                    // with a null OSBillAmount, such as those from the bill share pass, never pass
                    // this test.
                    strquery = strquery + string.Format("   AND  OSBillAmount> {0}" + Environment.NewLine, FromAmount - decimal.One);
                    // A ToAmount of zero means no upper limit. Otherwise the bound is strict, so
                    // with ToAmount 1000 a row of exactly 1000 is left out.
                    if (ToAmount != decimal.Zero) { strquery = strquery + string.Format("   And  OSBillAmount< {0}" + Environment.NewLine, ToAmount); }
                    strquery = strquery + " ORDER BY DocumentDate;" + Environment.NewLine;

                    #endregion

                    #endregion

                    #region "Execute Query"

                    // The executor's table goes straight into the return variable, so on failure
                    // the caller gets whatever ExecuteQuery produced.
                    dtBillAnalysis = ExecuteQuery(strquery, ref strErrorMessage);

                    // The executor's "Success" prefix is checked here. A message shorter than seven
                    // characters throws and ends in the catch.
                    if (string.Compare(strErrorMessage.Substring(0, 7), "Success", true) != 0)
                    {
                        // The error text joins the report prefix, the executor's message and the
                        // value of SingletonHolder96.Current().
                        BillAnalysisZoom_ErrorMessage = string.Format("Bill Analysis Zoom : {0}{1}", strErrorMessage, SingletonHolder96.Current());
                        return dtBillAnalysis;
                    }

                    // The table is named and "True" is reported only after the "Success" check
                    // passes.
                    dtBillAnalysis.TableName = "BillAnalysisZoom";
                    BillAnalysisZoom_ErrorMessage = "True";

                    return dtBillAnalysis;

                    #endregion
                }
                catch (Exception Ex)
                {
                    // The exception is turned into text by the inherited BuildErrorMessage, and
                    // the empty initial table is returned.
                    BillAnalysisZoom_ErrorMessage = BuildErrorMessage(Ex, 0, "DALDARA_BillAnalysis", "BillAnalysisZoom");

                    return dtBillAnalysis;
                }
                #endregion
            }
        }

    }
}
