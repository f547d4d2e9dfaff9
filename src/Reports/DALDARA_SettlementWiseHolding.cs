/*
 * Lists each client's security holdings with a rate and value by building and running one nested
 * Oracle query. After storing credentials and passing MethodCheck, it joins clients from
 * TEMP_CC_CLIENT_MAS, certificates and balances from DataString-prefixed tables, and rates from
 * TEMP_SELVOTEC_ISIN_MSTR. IsClosingDate switches the balance source, rate and date columns and
 * grouping. HoldingDate decides whether the balance subquery gets extra filters, and
 * ExecuteQuery's message decides whether rows or an empty table go back.
 */
using System;

using System.Data;

using System.Data.OleDb;

using System.Data.SqlClient;

using System.Globalization;

using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports {

    public sealed partial class DALDARA_SettlementWiseHolding : DALDARA_Connection {

        public DALDARA_SettlementWiseHolding() {

        }


        public DataTable SettlementWiseHolding(String UserName, String Password, String DataString, DateTime HoldingDate, DateTime ClosingDate, Boolean IsClosingDate, String MarketType, String FromSettlement, String ToSettlement, String FromClientCode, String ToClientCode, String UDSClientCode, String FromClientName, String ToClientName, Int32 FirmNumber, String FiredFrom, ref String SettlementWiseHolding_ErrorMessage) {

            try {

                //===========Authenticate User

                OraUserName = UserName;

                //===========Authenticate Password

                OraPassword = Password;

                //===========Authenticate Datastring

                OraDataString = DataString;

                DataTable dtTable = new DataTable();

                String str_Command = string.Empty;

    

                if (!MethodCheck(FiredFrom, FirmNumber, ref SettlementWiseHolding_ErrorMessage)) {

                    return null;

                }



                str_Command = "";

                str_Command = (str_Command + " SELECT TAB.CLIENT_CODE, TAB.CLIENT_NAME, TAB.CERTIFICATE_NO,");

                str_Command = (str_Command + " TAB.ISIN_CODE, TAB.ISIN_NAME,TAB.ISIN_INT_ID, SUM(TAB.BALANCE) AS QTY_HOLD,");

                if (IsClosingDate)

                {

                    str_Command = (str_Command + " TAB.TRADING_RATE, TAB.TRADING_DATE, ");

                }

                else

                {

                    // Without a closing date the rate comes straight from RT, with null treated as
                    // zero, and no trading date column is returned.
                    str_Command = (str_Command + " NVL(RT.RATE, 0) AS TRADING_RATE,");

                }

                // Balances 10 and 15 at rate 40 give QTY_HOLD 25 and VALUE_HOLD 1000.
                str_Command = (str_Command + " SUM(TAB.BALANCE) * NVL(RT.RATE, 0) AS VALUE_HOLD ");

                str_Command = (str_Command + " FROM (SELECT DP.CLIENT_CODE, DP.CLIENT_NAME, DD.CERTIFICATE_NO,");

                str_Command = (str_Command + " RT.TRADING_RATE, RT.ISIN_CODE, RT.ISIN_NAME,RT.ISIN_INT_ID, BALANCE,");

                if (IsClosingDate)

                {

                    str_Command = (str_Command + " TO_DATE(RT.TRADING_DATE) AS TRADING_DATE ");

                }

                else {

                    str_Command = (str_Command + " RT.TRADING_RATE_INT_ID ");

                }

                str_Command = (str_Command + " FROM (SELECT DM_U_DETAILS INT_ID, DM_CLIENT_CODE_NEW CLIENT_CODE,");

                // Oracle treats a null part as empty in ||, so a client with no middle name gets
                // two spaces between first and last name. The name filters below compare against
                // this same expression.
                str_Command = (str_Command + " CLI_FIRST_NAME || ' ' || CLI_MIDDLE_NAME || ' ' || CLI_LAST_NAME CLIENT_NAME");

                str_Command = (str_Command + " FROM TEMP_CC_CLIENT_MAS");

                str_Command = (str_Command + " WHERE DM_CLIENT_CODE_OLD = ' '");

                if (FromClientCode != "")
                {
                    // Both bounds are inclusive. When UDSClientCode is also given, its exact match
                    // must hold as well.
                    str_Command = (str_Command + " AND DM_CLIENT_CODE_NEW BETWEEN '" + (FromClientCode ?? "").Replace("'", "''") + "' AND '" + (ToClientCode ?? "").Replace("'", "''") + "'");
                }
                if (UDSClientCode != "")
                {
                    str_Command = (str_Command + " AND DM_CLIENT_CODE_NEW ='" + (UDSClientCode ?? "").Replace("'", "''") + "'");
                }

                if (FromClientName != "")
                {
                    // No wildcards are added, so the name must match the caller's pattern as
                    // written. When both names are given, each LIKE must hold on the same name.
                    str_Command = (str_Command + " AND (CLI_FIRST_NAME || ' ' || CLI_MIDDLE_NAME || ' ' || CLI_LAST_NAME) LIKE '" + FromClientName.Replace("'", "''") + "'");
                }
                if (ToClientName != "")
                {
                    str_Command = (str_Command + " AND (CLI_FIRST_NAME || ' ' || CLI_MIDDLE_NAME || ' ' || CLI_LAST_NAME) LIKE '" + ToClientName.Replace("'", "''") + "'");
                }


                str_Command = (str_Command + " AND DM_DP_ID = " + FirmNumber);

                str_Command = (str_Command + " AND DM_DPM_ID = USERCLIENTBRANCHMAPPING_DPMID");

                str_Command = (str_Command + " AND DM_CLIENT_CODE_NEW NOT IN");

                // Digits, capital letters, semicolons, commas, spaces, colons and hyphens are
                // stripped from each reason text. Clients whose code equals what remains are
                // excluded.
                str_Command = (str_Command + " (SELECT REGEXP_REPLACE(REASON_TEXT, '[0-9;A-Z, :-]+', '') REASON_TEXT");

                str_Command = (str_Command + " FROM TEMP_DP_ERROR_REPORT WHERE REASON_CODE = '31683')) DP,");

                str_Command = (str_Command + " (SELECT DMDT_BOID, DMDT_CERTIFICATE_NO CERTIFICATE_NO");

                // DataString is placed directly in front of the table name with no separator
                // added.
                str_Command = (str_Command + " FROM " + DataString  + "DEMAT_MSTR WHERE DMDT_DM_ID = " + FirmNumber);
                str_Command = (str_Command + " )DD,");
                str_Command = (str_Command + " (SELECT ISIN_RATE TRADING_RATE, ISIN_RATE RATE, ISIN_CODE, ISIN_NAME, ISIN_INT_ID, TODAYRATE TRADING_DATE, ISIN_RATE_INT_ID TRADING_RATE_INT_ID");

                str_Command = (str_Command + " FROM TEMP_SELVOTEC_ISIN_MSTR) RT,");

                if (IsClosingDate)

                {

                    str_Command = (str_Command + " (SELECT ODBAL_INT_ID, ODBAL_CLOSING BALANCE, ODBAL_ISIN_INT_ID");

                }

                else

                {

                    str_Command = (str_Command + " (SELECT DMBAL_INT_ID, DMBAL_AVAIL_BAL BALANCE, DMBAL_ISIN_INT_ID");
                }


                str_Command = (str_Command + " FROM " + DataString + "DEMAT_BALANCE");
                str_Command = (str_Command + " WHERE DMBAL_TOT2_BAL <> 0");
                // The extra filters apply only when HoldingDate is not DateTime.MinValue. A
                // default date leaves just the non-zero DMBAL_TOT2_BAL condition.
                if (HoldingDate.CompareTo(System.DateTime.MinValue) != 0)

                {

                    str_Command = (str_Command + " AND DMBAL_DPM_ID = " + FirmNumber);

                    str_Command = (str_Command + " AND DMBAL_BOID IN (SELECT DMDT_BOID FROM " + DataString + "DEMAT_MSTR WHERE DMDT_DM_ID = " + FirmNumber + ")");

                    str_Command = (str_Command + " and DMBAL_AVAIL_BAL >0");

                    if (MarketType != "")
                    {
                        str_Command = (str_Command + " AND DMBAL_ISIN_INT_ID IN (SELECT isin_int_id FROM temp_selvotec_isin_mstr WHERE isin_mkt_type_int_id = '" + (MarketType ?? "").Replace("'", "''") + "')");
                    }
                    // Applies only when both bounds are non-empty. Each is parsed with the
                    // 'rrrr-mm-dd' mask, so callers pass year-month-day text, and both ends are
                    // inclusive.
                    if (FromSettlement != "" && ToSettlement != "")
                    {
                        str_Command = (str_Command + " AND DMBAL_CLOSE_DATE >= To_Date('" + (FromSettlement ?? "").Replace("'", "''") + "','rrrr-mm-dd')");
                        str_Command = (str_Command + " AND DMBAL_CLOSE_DATE <= To_Date('" + (ToSettlement ?? "").Replace("'", "''") + "','rrrr-mm-dd')");
                    }
        
                    // Invariant-culture formatting keeps the text matching the Oracle mask on any
                    // machine culture. The strict comparison excludes balances dated exactly at
                    // HoldingDate.
                    str_Command = (str_Command + " AND DMBAL_DATE <  To_Date('" + HoldingDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','yyyy-mm-dd hh24:mi:ss')");

                }

                str_Command = (str_Command + ") WHERE DMBAL_ISIN_INT_ID = RT.ISIN_INT_ID");

                str_Command = (str_Command + " AND DMBAL_ACCT_INT_ID = INT_ID)TAB");

                str_Command = (str_Command + " WHERE RT.ISIN_INT_ID = TAB.ISIN_INT_ID");

                str_Command = (str_Command + " GROUP BY TAB.CLIENT_CODE, TAB.CLIENT_NAME, TAB.CERTIFICATE_NO,TAB.ISIN_INT_ID,TAB.ISIN_CODE, TAB.ISIN_NAME,RT.TRADING_RATE");

                if (IsClosingDate)

                {

                    str_Command = (str_Command + " , TAB.TRADING_RATE, TAB.TRADING_DATE");

                    str_Command = (str_Command + " HAVING SUM(TAB.BALANCE) * TAB.TRADING_RATE <> 0");

                }

                else { 

                    str_Command = (str_Command + " , RT.TRADING_RATE_INT_ID,NVL(RT.RATE, 0)");

                    // Rows with zero value are dropped. A missing rate becomes 0 through NVL, so
                    // 25 units at an unknown rate are not listed.
                    str_Command = (str_Command + " HAVING SUM(TAB.BALANCE) * NVL(RT.RATE,0) <> 0");
                }

                str_Command = (str_Command + " ORDER BY TAB.CLIENT_CODE");

        

                dtTable = ExecuteQuery(str_Command, ref SettlementWiseHolding_ErrorMessage);



                // Convert.ToString turns a null message into an empty string. Rows are returned
                // only when the message ExecuteQuery wrote starts with the MSG0005 text; any other
                // message is kept and an empty table returned.
                if (!Convert.ToString(SettlementWiseHolding_ErrorMessage).StartsWith(setAppMessage.ConstMessageText(MessageConstants.MSG0005))) {

                    return new DataTable();

                }

    

                SettlementWiseHolding_ErrorMessage = setAppMessage.ConstMessageText(MessageConstants.MSG0011);

                return dtTable;

            } catch (Exception e) {

                // Any exception, including one raised while building the SQL, yields a
                // BuildErrorMessage text and an empty table.
                SettlementWiseHolding_ErrorMessage = BuildErrorMessage(e, 0, ExceptionConstants.PRMERROR, setAppMessage.ConstMessageText(MessageConstants.MSG0011));

                return new DataTable();

            }

        }


    }

}
