/*
 * Builds and runs an Oracle SQL query that returns one client's transaction rows for a voucher
 * number or a numeric settlement number, joined with scrip, holding, company and party tables.
 * getVoucherDetails first rejects a blank number. It then copies the credentials into the
 * inherited OraUserName, OraPassword and OraDataString fields. Next it picks a query from
 * characters five to eight of the number or, failing that, from whether the number is all digits.
 * Each query is a two-part UNION inside an outer select ordered by ENTRYDATE, and ExecuteQuery
 * runs it with those credentials. Exceptions caught here come back as an empty DataTable plus
 * ErrorMessage.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Linq;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Builds the client ledger rows for one voucher or settlement number. It uses the connection
    /// credentials inherited from DALDARA_Connection, which are set from the arguments on each call.
    /// </summary>
    public sealed partial class DALDARA_ClientWiseLedger : sydaRio.Class.Utility.DALDARA_Connection
    {
        /// <summary>
        /// Returns the ledger rows for VoucherNumber and ClientId within FirmNumber, or an empty
        /// table with ErrorMessage set. An empty table alone does not tell "no rows" from "failed",
        /// so callers should also check ErrorMessage, which ExecuteQuery can set through the ref
        /// parameter.
        /// </summary>
        public DataTable getVoucherDetails(string UserName,string Password, string DataString, int FirmNumber, string FinancialYear, string VoucherNumber, string ClientId, ref string ErrorMessage)
        {

            // Created before the try so the early returns and the catch path always have a table
            // to hand back.
            DataTable dtReturn = new DataTable();
            StringBuilder sb_Query = new StringBuilder();
            try
            {
                // Checked before the credentials are copied or any query is built. A null number
                // stops here instead of reaching Replace and Substring below.
                if (string.IsNullOrEmpty(VoucherNumber))
                {
                    ErrorMessage = ReadResource("Voucher.BlankVoucherNumber");
                    return dtReturn;
                }
                // ExecuteQuery connects with these inherited fields, so they must be set before
                // either query call below, including the settlement lookup.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                dtReturn = new DataTable();
                sb_Query = new StringBuilder();
                // Doubling each single quote keeps the value inside its quoted SQL literal: O'12
                // becomes O''12, which the database reads back as O'12.
                string safeVoucherNumber = VoucherNumber.Replace("'", "''");
                // A null ClientId is turned into an empty string first, so Replace is never called
                // on null.
                string safeClientId = (ClientId ?? string.Empty).Replace("'", "''");
                // Keeps only letters, digits and underscores, so "AB-12" becomes "AB12" and null
                // becomes empty. The result goes into the MEMO literal and, in the settlement
                // branch, directly into a table name.
                string safeFinancialYear = new string((FinancialYear ?? string.Empty).Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
                // Characters at indexes 4 to 7 pick the voucher type, so "XXXX1234YYYY" gives
                // "1234". A number shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into an error message.
                string strQuery1 = VoucherNumber.Substring(4, 4);
                // A match with any of the three resource codes reads APPS.MISDPTRAN by VOUCHERNO.
                // Any other value falls through to the settlement check.
                if (strQuery1 == ReadResource("VoucherType.VA3") || strQuery1 == ReadResource("VoucherType.VA98") || strQuery1 == ReadResource("VoucherType.VA4"))
                {
                    // The outer SELECT * lets ORDER BY ENTRYDATE sort the combined rows of both
                    // UNION parts. UNION, not UNION ALL, also drops rows that are identical across
                    // the two parts.
                    sb_Query.AppendFormat(" SELECT * FROM ( ");
                    sb_Query.AppendFormat("SELECT HD.COMPANYPAN, HD.FROMADDRESS1 AS COMPANYADDR1,");
                    sb_Query.AppendFormat(" HD.FROMADDRESS2 AS COMPANYADDR2,HD.FROMADDRESS3 AS COMPANYADDR3,");
                    sb_Query.AppendFormat(" HD.TOADDRESS1 AS C_ADDR1,HD.TOADDRESS2 AS C_ADDR2,HD.TOADDRESS3 AS C_ADDR3,");
                    sb_Query.AppendFormat(" HD.TOADDRESS4 AS C_ADDR4,");
                    sb_Query.AppendFormat(" A.BURSERIAL, A.DPCLSERIAL, A.TRANSDATE AS ENTRYDATE, A.BILLSERIAL, A.TRANSMODE, ");
                    // CREDDEBT is forced to 'C' whenever the company's TDSFLAG is 'Y', whatever
                    // the transaction's own value.
                    sb_Query.AppendFormat(" (CASE WHEN E.TDSFLAG = 'Y' THEN 'C' ELSE A.CREDDEBT END) CREDDEBT, ");
                    sb_Query.AppendFormat(" A.CLIENT1, A.HOLDING,A.QTY, A.PRICE, A.STAMPDUTY, ");
                    // The five charge columns each show the same A.CHARGES amount when their flag
                    // matches, else 0. For example, CHGFLAG = 'E' with CHARGES 50 gives EXCHMARGIN
                    // 50 and OTHERMARGIN 0. STAX, OTHERCHG and BROKERAGE test separate flags, so
                    // one amount can appear in more than one of them.
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG1 = 'Y' THEN A.CHARGES ELSE 0 END) STAX, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG4 = 'Y' THEN A.CHARGES ELSE 0 END) OTHERCHG, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG2 = 'Y' THEN A.CHARGES ELSE 0 END) BROKERAGE, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG = 'E' THEN A.CHARGES ELSE 0 END) EXCHMARGIN,");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG = 'O' THEN A.CHARGES ELSE 0 END) OTHERMARGIN, ");
                    // ISIN1 falls back to the DPMSTR value when the transaction's is null. ISIN0
                    // and ISIN2 below return B's value in both arms.
                    sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN1 ELSE A.ISIN1 END) ISIN1, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN0 ELSE B.ISIN0 END) ISIN0, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN2 ELSE B.ISIN2 END) ISIN2, ");
                    // TO_CHAR turns the transaction REFNO into text so both CASE arms share one
                    // type with B.REFNO.
                    sb_Query.AppendFormat(" (CASE WHEN TO_CHAR(A.REFNO) IS NULL THEN B.REFNO ELSE TO_CHAR(A.REFNO) END) REFNO,PDDD.CDSLID, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.SCRIPNAME ELSE D.SCRIPNAME END) SCRIPNAME,");
                    // LPAD left-pads the memo with 'X' to 18 characters (longer memos are cut to
                    // 18), then the filtered year is put in front. For example, year "AB12" and
                    // memo "77" give "AB12XXXXXXXXXXXXXXXX77".
                    sb_Query.AppendFormat(" '{0}'||  LPAD(A.MEMO,18,'X' ) AS MEMO FROM APPS.MISDPTRAN A, APPS.DPMSTR B , APPS.CLIENTDTL C , ", safeFinancialYear);
                    sb_Query.AppendFormat(" APPS.DPSCRIPSTATIC D,APPS.COMPANYMSTR E,APPS.CLIENTPOADDRESS F, APPS.HOLDING_OWNERTYPE OH,APPS.PARTYADDRESS  PAD,APPS.PARTYDETAILDTL PDDD WHERE ");
                    // FirmNumber is an int and goes in unquoted. The voucher number goes inside
                    // quotes after its quotes are doubled.
                    sb_Query.AppendFormat(" A.FIRMNUMBER = {0}  AND A.VOUCHERNO = '{1}' ", FirmNumber, safeVoucherNumber);
                    sb_Query.AppendFormat(" AND A.ISIN1 = B.ISIN1 AND A.CLIENT1 = '{0}' ", safeClientId);
                    sb_Query.AppendFormat(" AND A.FIRMNUMBER = C.FIRMNUMBER  AND B.COMPANYNUMBER = E.COMPANYNUMBER");
                    sb_Query.AppendFormat(" AND D.COMPANYNUMBER = B.COMPANYNUMBER  AND A.COMPANYNUMBER = E.COMPANYNUMBER");
                    // The same DPMID literal appears in all four query parts, so any change must
                    // be made in each.
                    sb_Query.AppendFormat(" AND D.SECURITYNUMBER = B.SECURITYNUMBER  AND C.DPMID = '129043200126405'");
                    // The correlated subquery limits D to the rows with the latest SCRIPDATE for
                    // the transaction's ISIN.
                    sb_Query.AppendFormat(" AND D.SCRIPDATE =(SELECT MAX(SCRIPDATE) FROM APPS.DPSCRIPSTATIC ");
                    sb_Query.AppendFormat(" WHERE ISIN1 = B.ISIN1) AND A.CLIENT1 = C.DPCLTNO ");
                    // The (+) marks an Oracle outer join, so transactions are kept even without a
                    // CLIENTPOADDRESS row.
                    sb_Query.AppendFormat(" AND A.FIRMNUMBER =F.FIRMNUMBER(+) AND A.CLIENT1 = F.POACCOUNT(+) ");
                    sb_Query.AppendFormat("AND  A.CLIENT1 = OH.CLIENT1 AND A.FIRMNUMBER = OH.FIRMNUMBER AND OH.CDSLID =  PDDD.CDSLID AND OH.ADDRESSSERIAL = PAD.ADDRESSSERIAL ");
                    // The second part reads the same transactions without DPMSTR and joins scrip
                    // data directly on A.ISIN1. It zeroes the serials, price, stamp duty,
                    // brokerage and margins. UNION pairs columns by position, so its column count
                    // and order must match the first part.
                    sb_Query.AppendFormat(" UNION ");
                    sb_Query.AppendFormat(" SELECT HD.COMPANYPAN, HD.FROMADDRESS1 AS COMPANYADDR1, ");
                    sb_Query.AppendFormat(" HD.FROMADDRESS2 AS COMPANYADDR2,HD.FROMADDRESS3 AS COMPANYADDR3,");
                    sb_Query.AppendFormat(" HD.TOADDRESS1 AS C_ADDR1,HD.TOADDRESS2 AS C_ADDR2,HD.TOADDRESS3 AS C_ADDR3,");
                    sb_Query.AppendFormat(" HD.TOADDRESS4 AS C_ADDR4,");
                    sb_Query.AppendFormat(" 0 AS BURSERIAL, ");
                    sb_Query.AppendFormat(" A.DPCLSERIAL, ");
                    sb_Query.AppendFormat(" A.TRANSDATE AS ENTRYDATE, ");
                    sb_Query.AppendFormat(" 0 AS BILLSERIAL, ");
                    sb_Query.AppendFormat(" A.TRANSMODE, ");
                    sb_Query.AppendFormat(" (CASE WHEN E.TDSFLAG = 'Y' THEN 'C' ELSE A.CREDDEBT END) CREDDEBT, ");
                    sb_Query.AppendFormat(" A.CLIENT1, "); 
                    sb_Query.AppendFormat(" A.HOLDING, ");
                    sb_Query.AppendFormat(" A.QTY, ");
                    sb_Query.AppendFormat(" 0 AS PRICE, ");
                    sb_Query.AppendFormat(" 0 AS STAMPDUTY, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG1 = 'Y' THEN A.CHARGES ELSE 0 END) STAX, ");
                    sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG4 = 'Y' THEN A.CHARGES ELSE 0 END) OTHERCHG,");
                    sb_Query.AppendFormat(" 0 AS BROKERAGE,"); 
                    sb_Query.AppendFormat(" 0 AS EXCHMARGIN, ");
                    sb_Query.AppendFormat(" 0 AS OTHERMARGIN, ");
                    sb_Query.AppendFormat(" A.ISIN1 ISIN1 , ");
                    sb_Query.AppendFormat(" '' ISIN0 , ");
                    sb_Query.AppendFormat(" '' ISIN2 , ");
                    sb_Query.AppendFormat(" (CASE WHEN TO_CHAR(A.REFNO) IS NULL THEN '' ELSE TO_CHAR(A.REFNO) END) REFNO, PDDD.CDSLID, ");
                    sb_Query.AppendFormat(" D.SCRIPNAME, ");
                    sb_Query.AppendFormat(" '{0}'||  LPAD(A.MEMO,18,'X' ) AS MEMO ", safeFinancialYear);
                    sb_Query.AppendFormat(" FROM APPS.MISDPTRAN A, APPS.CLIENTDTL C , APPS.DPSCRIPSTATIC D ,APPS.COMPANYMSTR E, APPS.CLIENTPOADDRESS F, APPS.HOLDING_OWNERTYPE OH,APPS.PARTYADDRESS PAD,APPS.PARTYDETAILDTL PDDD ");
                    sb_Query.AppendFormat(" WHERE A.FIRMNUMBER = {0} AND A.VOUCHERNO = '{1}' ", FirmNumber, safeVoucherNumber);
                    sb_Query.AppendFormat(" AND A.CLIENT1 = '{0}' ", safeClientId);
                    sb_Query.AppendFormat(" AND A.FIRMNUMBER = C.FIRMNUMBER AND A.COMPANYNUMBER = D.COMPANYNUMBER AND A.ISIN1 = D.ISIN1 ");
                    sb_Query.AppendFormat(" AND A.COMPANYNUMBER = E.COMPANYNUMBER AND C.DPMID = '129043200126405' ");
                    sb_Query.AppendFormat(" AND D.SCRIPDATE = (SELECT MAX(SCRIPDATE) FROM APPS.DPSCRIPSTATIC ");
                    sb_Query.AppendFormat(" WHERE ISIN1 = A.ISIN1) AND A.CLIENT1 = C.DPCLTNO ");
                    sb_Query.AppendFormat(" AND A.FIRMNUMBER =F.FIRMNUMBER(+) AND A.CLIENT1 = F.POACCOUNT(+) ");
                    sb_Query.AppendFormat(" AND A.CLIENT1 = OH.CLIENT1 AND A.FIRMNUMBER = OH.FIRMNUMBER ");
                    sb_Query.AppendFormat(" AND OH.CDSLID = PDDD.CDSLID AND OH.ADDRESSSERIAL = PAD.ADDRESSSERIAL");
                    // The sort is applied to the combined result, not to either part alone.
                    sb_Query.AppendFormat(" ) TEMPTAB ORDER BY ENTRYDATE ");
                }
                else
                {
                    // A number made only of numeric characters is treated as a settlement number
                    // and placed unquoted in the SQL below.
                    if (VoucherNumber.All(char.IsNumber))
                    {
                        DataTable dtTranin = new DataTable();
                        StringBuilder sbTranin = new StringBuilder();
                        // Looks up the settlement's TRANSIN first. No row means the settlement
                        // does not exist for this firm.
                        sbTranin.AppendFormat("SELECT TRANSIN FROM APPS.SETTLEMENTINFO ");
                        sbTranin.AppendFormat(" WHERE FIRMNUMBER = {0} AND FINSETNO = {1} ", FirmNumber, VoucherNumber);
                        dtTranin = ExecuteQuery(sbTranin.ToString(), ref ErrorMessage);
                        // Missing settlements are reported with the same message as a blank
                        // number.
                        if (dtTranin.Rows.Count == 0)
                        {
                            ErrorMessage = ReadResource("Voucher.BlankVoucherNumber");
                            return dtReturn;
                        }
                        // TRANSIN is parsed from its text form with the current culture. A value
                        // that cannot be parsed throws FormatException into the catch.
                        DateTime FromDate = Convert.ToDateTime(dtTranin.Rows[0]["TRANSIN"].ToString());
                        DateTime ToDate = Convert.ToDateTime(dtTranin.Rows[0]["TRANSIN"].ToString());
                        // Round-tripping through the short date string drops the time part,
                        // leaving today at midnight.
                        DateTime CDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());

                        sb_Query.AppendFormat(" SELECT * FROM ( ");
                        sb_Query.AppendFormat("SELECT HD.COMPANYPAN, HD.FROMADDRESS1 AS COMPANYADDR1,");
                        sb_Query.AppendFormat(" HD.FROMADDRESS2 AS COMPANYADDR2,HD.FROMADDRESS3 AS COMPANYADDR3,");
                        sb_Query.AppendFormat(" HD.TOADDRESS1 AS C_ADDR1,HD.TOADDRESS2 AS C_ADDR2,HD.TOADDRESS3 AS C_ADDR3,");
                        sb_Query.AppendFormat(" HD.TOADDRESS4 AS C_ADDR4,");
                        sb_Query.AppendFormat(" A.BURSERIAL, A.DPCLSERIAL, A.TRANSDATE AS ENTRYDATE, A.BILLSERIAL, A.TRANSMODE, ");
                        // In this branch STAX is read from A.STAX directly instead of being split
                        // out of CHARGES by CHGFLAG1.
                        sb_Query.AppendFormat(" (CASE WHEN E.TDSFLAG = 'Y' THEN 'C' ELSE A.CREDDEBT END) CREDDEBT, A.CLIENT1, A.HOLDING,A.QTY, A.PRICE, A.STAMPDUTY, A.STAX, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG4 = 'Y' THEN A.CHARGES ELSE 0 END) OTHERCHG, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG2 = 'Y' THEN A.CHARGES ELSE 0 END) BROKERAGE, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG = 'E' THEN A.CHARGES ELSE 0 END) EXCHMARGIN,");
                        sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG = 'O' THEN A.CHARGES ELSE 0 END) OTHERMARGIN, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN1 ELSE A.ISIN1 END) ISIN1, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN0 ELSE B.ISIN0 END) ISIN0, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.ISIN2 ELSE B.ISIN2 END) ISIN2, ");
                        sb_Query.AppendFormat(" (CASE WHEN TO_CHAR(A.REFNO) IS NULL THEN B.REFNO ELSE TO_CHAR(A.REFNO) END) REFNO,PDDD.CDSLID, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.ISIN1 IS NULL THEN B.SCRIPNAME ELSE D.SCRIPNAME END) SCRIPNAME,");
                        // {0} is used twice here: once to prefix MEMO and once to form the table
                        // name, so year "AB12" reads APPS.DPTRANSAB12. That use as a table name is
                        // why the year is cut down to letters, digits and underscores.
                        sb_Query.AppendFormat(" '{0}'||  LPAD(A.MEMO,18,'X' ) AS MEMO FROM APPS.DPTRANS{0} A, APPS.DPMSTR B , APPS.CLIENTDTL C , ", safeFinancialYear);
                        sb_Query.AppendFormat(" APPS.DPSCRIPSTATIC D,APPS.COMPANYMSTR E,APPS.CLIENTPOADDRESS F, APPS.HOLDING_OWNERTYPE OH,APPS.PARTYADDRESS  PAD,APPS.PARTYDETAILDTL PDDD WHERE ");
                        // Rows are matched by FINSETNO, compared as a number, instead of by
                        // VOUCHERNO.
                        sb_Query.AppendFormat(" A.FIRMNUMBER = {0} AND A.FINSETNO = {1}  ", FirmNumber, VoucherNumber);
                        sb_Query.AppendFormat(" AND A.ISIN1 = B.ISIN1 AND A.CLIENT1 = '{0}' ", safeClientId);
                        sb_Query.AppendFormat(" AND A.FIRMNUMBER = C.FIRMNUMBER  AND B.COMPANYNUMBER = E.COMPANYNUMBER");
                        sb_Query.AppendFormat(" AND D.COMPANYNUMBER = B.COMPANYNUMBER  AND A.COMPANYNUMBER = E.COMPANYNUMBER");
                        sb_Query.AppendFormat(" AND D.SECURITYNUMBER = B.SECURITYNUMBER  AND C.DPMID = '129043200126405'");
                        sb_Query.AppendFormat(" AND D.SCRIPDATE =(SELECT MAX(SCRIPDATE) FROM APPS.DPSCRIPSTATIC ");
                        sb_Query.AppendFormat(" WHERE ISIN1 = B.ISIN1) AND A.CLIENT1 = C.DPCLTNO ");
                        sb_Query.AppendFormat(" AND A.FIRMNUMBER =F.FIRMNUMBER(+) AND A.CLIENT1 = F.POACCOUNT(+) ");
                        sb_Query.AppendFormat("AND  A.CLIENT1 = OH.CLIENT1 AND A.FIRMNUMBER = OH.FIRMNUMBER AND OH.CDSLID =  PDDD.CDSLID AND OH.ADDRESSSERIAL = PAD.ADDRESSSERIAL ");
                        sb_Query.AppendFormat(" UNION ");
                        sb_Query.AppendFormat(" SELECT HD.COMPANYPAN, HD.FROMADDRESS1 AS COMPANYADDR1, ");
                        sb_Query.AppendFormat(" HD.FROMADDRESS2 AS COMPANYADDR2,HD.FROMADDRESS3 AS COMPANYADDR3,");
                        sb_Query.AppendFormat(" HD.TOADDRESS1 AS C_ADDR1,HD.TOADDRESS2 AS C_ADDR2,HD.TOADDRESS3 AS C_ADDR3,");
                        sb_Query.AppendFormat(" HD.TOADDRESS4 AS C_ADDR4,");
                        sb_Query.AppendFormat(" 0 AS BURSERIAL, ");
                        sb_Query.AppendFormat(" A.DPCLSERIAL, ");
                        sb_Query.AppendFormat(" A.TRANSDATE AS ENTRYDATE, ");
                        sb_Query.AppendFormat(" 0 AS BILLSERIAL, ");
                        sb_Query.AppendFormat(" A.TRANSMODE, ");
                        sb_Query.AppendFormat(" (CASE WHEN E.TDSFLAG = 'Y' THEN 'C' ELSE A.CREDDEBT END) CREDDEBT, ");
                        sb_Query.AppendFormat(" A.CLIENT1, "); 
                        sb_Query.AppendFormat(" A.HOLDING, ");
                        sb_Query.AppendFormat(" A.QTY, ");
                        sb_Query.AppendFormat(" 0 AS PRICE, ");
                        sb_Query.AppendFormat(" 0 AS STAMPDUTY, ");
                        sb_Query.AppendFormat(" A.STAX AS STAX, ");
                        sb_Query.AppendFormat(" (CASE WHEN A.CHGFLAG4 = 'Y' THEN A.CHARGES ELSE 0 END) OTHERCHG,");
                        sb_Query.AppendFormat(" 0 AS BROKERAGE,"); 
                        sb_Query.AppendFormat(" 0 AS EXCHMARGIN, ");
                        sb_Query.AppendFormat(" 0 AS OTHERMARGIN, ");
                        sb_Query.AppendFormat(" A.ISIN1 ISIN1 , ");
                        sb_Query.AppendFormat(" '' ISIN0 , ");
                        sb_Query.AppendFormat(" '' ISIN2 , ");
                        sb_Query.AppendFormat(" (CASE WHEN TO_CHAR(A.REFNO) IS NULL THEN '' ELSE TO_CHAR(A.REFNO) END) REFNO, PDDD.CDSLID, ");
                        sb_Query.AppendFormat(" D.SCRIPNAME, ");
                        sb_Query.AppendFormat(" '{0}'||  LPAD(A.MEMO,18,'X' ) AS MEMO ", safeFinancialYear);
                        // The second part reads from the same year table as the first.
                        sb_Query.AppendFormat(" FROM APPS.DPTRANS{0} A, APPS.CLIENTDTL C , APPS.DPSCRIPSTATIC D ,APPS.COMPANYMSTR E, APPS.CLIENTPOADDRESS F,APPS.HOLDING_OWNERTYPE OH,APPS.PARTYADDRESS PAD,APPS.PARTYDETAILDTL PDDD ", safeFinancialYear);
                        sb_Query.AppendFormat(" WHERE A.FIRMNUMBER = {0}  AND A.FINSETNO = {1}   ", FirmNumber, VoucherNumber);
                        sb_Query.AppendFormat(" AND A.CLIENT1 = '{0}' ", safeClientId);
                        sb_Query.AppendFormat(" AND A.FIRMNUMBER = C.FIRMNUMBER AND A.COMPANYNUMBER = D.COMPANYNUMBER AND A.ISIN1 = D.ISIN1 ");
                        sb_Query.AppendFormat(" AND A.COMPANYNUMBER = E.COMPANYNUMBER AND C.DPMID = '129043200126405' ");
                        sb_Query.AppendFormat(" AND D.SCRIPDATE = (SELECT MAX(SCRIPDATE) FROM APPS.DPSCRIPSTATIC ");
                        sb_Query.AppendFormat(" WHERE ISIN1 = A.ISIN1) AND A.CLIENT1 = C.DPCLTNO ");
                        sb_Query.AppendFormat(" AND A.FIRMNUMBER =F.FIRMNUMBER(+) AND A.CLIENT1 = F.POACCOUNT(+) ");
                        sb_Query.AppendFormat(" AND A.CLIENT1 = OH.CLIENT1 AND A.FIRMNUMBER = OH.FIRMNUMBER ");
                        sb_Query.AppendFormat(" AND OH.CDSLID = PDDD.CDSLID AND OH.ADDRESSSERIAL = PAD.ADDRESSSERIAL");
                        sb_Query.AppendFormat(" ) TEMPTAB ORDER BY ENTRYDATE ");
                    }
                    else
                    {
                        // A number that neither matches a voucher type nor is all digits is
                        // rejected with the blank-number message.
                        ErrorMessage = ReadResource("Voucher.BlankVoucherNumber");
                        return dtReturn;
                    }
                }
                // Both branches end here. ExecuteQuery gets ErrorMessage by ref, so it can report
                // a failed query there.
                dtReturn = ExecuteQuery(sb_Query.ToString(), ref ErrorMessage);
            }
            catch (Exception e)
            {
                // Any exception thrown in the try, such as from Substring or date parsing, becomes
                // a message built from the exception, this file name and the method name.
                ErrorMessage = BuildErrorMessage(e, 0, "ClientWiseLedger.cs", MethodInfo.GetCurrentMethod().Name);
                // Replaced so the caller gets an empty table after an exception.
                dtReturn = new DataTable();
            }
            return dtReturn;  
        }
    }
}
