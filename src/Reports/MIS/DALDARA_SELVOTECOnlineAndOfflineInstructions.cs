/*
 * Builds and runs an Oracle report query that lists SELVOTEC instructions for one firm and date
 * range, and returns the rows as a DataTable. The caller's credentials go onto the inherited
 * connection state, and MethodCheck must pass before any SQL is built. InstructionType chooses the
 * source table, and then firm, date, record-type, debit/credit and online filters are appended as
 * literal SQL text. In "both" mode for instruction types 0 to 2, a UNION adds offline rows. The
 * result is ordered by order_date, and a status or error text goes back through the ref message
 * parameter.
 */
namespace sydaRio.Class.Reports.MIS
{
    using System;
    using System.Linq;
    using sydaRio.Class;
    using sydaRio.Class.Utility;
    using System.Data;
    using Oracle.ManagedDataAccess.Client;

    /// <summary>
    /// Adds one report query on top of the inherited DALDARA_Connection members, MethodCheck,
    /// ExecuteQuery and BuildErrorMessage.
    /// </summary>
    public sealed class DALDARA_SELVOTECOnlineAndOfflineInstructions : DALDARA_Connection
    {
        public DALDARA_SELVOTECOnlineAndOfflineInstructions()
        {

        }

        //DebitOrCredit-->0-Debit,1-Credit, Blank-Both
        // OnOrOfflineRecords-->0-Online,1-Offline,2-Both
        // InstructionType--->0-All,1-Receipt,2-Delivery,3-Pledge Request,4-Pledge Invocation,5-Pledge Closure,6-Remat

        public DataTable SELVOTECOnlineAndOfflineInstructions(string UserName, string Password, string DataString,
                        int FirmNumber, DateTime FromDate, DateTime ToDate, int OffOrOnLine, string DebitOrCredit,int InstructionType,
                        string FiredFrom, ref string SELVOTECOnlineAndOfflineInstructions_ErrorMessage)
        {
            // The return value depends on where the call stops: null when MethodCheck fails or the
            // query status is not success, an empty table for a bad InstructionType or
            // DebitOrCredit, and otherwise this table.
            DataTable table = new DataTable();

            try
            {
                // These values are written onto the base object and stay set on this instance
                // after the call returns.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;


                if (!MethodCheck(FiredFrom, FirmNumber, ref SELVOTECOnlineAndOfflineInstructions_ErrorMessage))
                {
                    return null;
                }

                string SQLstring = string.Empty, ProcString = string.Empty, DB_String = string.Empty, DebOrCre = string.Empty;

                System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();

                stopWatch.Start();
                
                // Maps InstructionType to the table used in the FROM clause. Type 0 reads
                // WH_TXN_DW_ODS and types 1 to 6 each read their own table. Any other value, such
                // as 7, returns an empty table with an error message before any SQL runs.
                switch (InstructionType)
                {
                    case 0:
                        {
                            DebOrCre = "DEBIT OR CREDIT";
                            DB_String = "WH_TXN_DW_ODS";
                            break;
                        }
                    case 1:
                        {
                            DebOrCre = " CREDIT";
                            DB_String = "WH_TXN_SELVOTEC_RECEIPTS";
                            break;
                        }
                    case 2:
                        {
                            DebOrCre = " DEBIT";
                            DB_String = "WH_TXN_SELVOTEC_DELIVERY";
                            break;
                        }
                    case 3:
                        {
                            DebOrCre = " PLEDGE REQUEST";
                            DB_String = "WH_TXN_SELVOTEC_PLEDGE";
                            break;
                        }
                    case 4:
                        {
                            DebOrCre = " PLEDGE INVOCATION";
                            DB_String = "WH_TXN_SELVOTEC_INVOCATION";
                            break;
                        }
                    case 5:
                        {
                            DebOrCre = " PLEDGE CLOSER";
                            DB_String = "WH_TXN_SELVOTEC_CLOSER";
                            break;
                        }
                    case 6:
                        {
                            DebOrCre = " DEBIT";
                            DB_String = "WH_TXN_SELVOTEC_REMAT";
                            break;
                        }

                    default:
                        {
                            SELVOTECOnlineAndOfflineInstructions_ErrorMessage = "Invalid Record Type !";
                            return table;
                        }
                }

                // DebitOrCredit is later appended without quotes as a number, so only digits are
                // accepted. For example, "1" passes, "1a" is rejected, and null or empty skips the
                // debit/credit filter entirely.
                if (!string.IsNullOrEmpty(DebitOrCredit) && !DebitOrCredit.All(char.IsDigit))
                {
                    SELVOTECOnlineAndOfflineInstructions_ErrorMessage = "Invalid Debit Or Credit Type !";
                    return table;
                }

                // The first SELECT marks its rows with check_packet 1 and TYPE 1. Its left outer
                // join keeps rows that have no BOSB_MASTERS match, and client_name is null for
                // those rows.
                SQLstring += "SELECT 1 check_packet,";
                SQLstring += "1 TYPE,";
                SQLstring += "FILLER1 BO_ID,";
                SQLstring += "BOSBNAME client_name,";
                SQLstring += DB_String + ".* ";
                SQLstring += "FROM " + DB_String ;             
                SQLstring += " left outer join BOSB_MASTERS on FILLER1 = BOSBCODE ";
                SQLstring += " where 1=1";

                // FirmNumber is an int, so it is inserted as plain digits. The dates are inserted
                // as SQL text built by ObjectSQLString.GetString.
                SQLstring += " and FILLER3 = " + FirmNumber;
                SQLstring += " and FILLER7 between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate);
                // These eight REC_TYP codes are repeated in the subquery below, so a change here
                // must be made there too.
                SQLstring += " and REC_TYP in('11','50','51','52','53','54','55','12') ";




                if (!string.IsNullOrEmpty(DebitOrCredit))
                {
                    SQLstring += " and FILLER84 =  " + Convert.ToString(DebitOrCredit);
                }                

                // Online (0) and both (2) append the same filters. Offline (1) appends none here
                // and gets no union either, so it returns only the rows that match the base
                // filters.
                if (OffOrOnLine == 0)
                {//ONLINE

                    SQLstring += " and clt_cust_kyc_update_date between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate);
                    SQLstring += " and clt_cust_status = 'ACTIVE'";
                    SQLstring += " and BOSBFIRMNO = " + FirmNumber;
                    // The subquery keeps only BO ids that have an ODS row for the same firm with a
                    // KYC update date in range, ACTIVE status and a FILLER7 day equal to its
                    // order_date day.
                    SQLstring += " and FILLER1 IN(SELECT FILLER1 FROM WH_TXN_DW_ODS WHERE FILLER3="+ Convert.ToInt32(FirmNumber) +" " +
                                "and CLT_CUST_KYC_UPDATE_DATE between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate) + " " +
                                "and  CLT_CUST_STATUS = 'ACTIVE' and trunc(FILLER7)=trunc(order_date)  and  WH_TXN_DW_ODS.REC_TYP in('11','50','51','52','53','54','55','12')) ";

                }
                else if (OffOrOnLine == 2)
                {//BOTH

                    SQLstring += " and clt_cust_kyc_update_date between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate);
                    SQLstring += " and clt_cust_status = 'ACTIVE'";
                    SQLstring += " and BOSBFIRMNO = " + FirmNumber;
                    SQLstring += " and FILLER1 IN(SELECT FILLER1 FROM WH_TXN_DW_ODS WHERE FILLER3=" + Convert.ToInt32(FirmNumber) + " " +
                                "and CLT_CUST_KYC_UPDATE_DATE between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate) + " " +
                                "and  CLT_CUST_STATUS = 'ACTIVE' and trunc(FILLER7)=trunc(order_date)  and  WH_TXN_DW_ODS.REC_TYP in('11','50','51','52','53','54','55','12')) ";
                }


                string z, aa;
                // The offline union is added only in "both" mode for instruction types 0, 1 and 2.
                // In "both" mode, types 3 to 6 run the first SELECT alone.
                if (OffOrOnLine == 2)
                {//BOTH
                    if (InstructionType == 0 || InstructionType == 1 || InstructionType == 2)  
                    { 

                        z = string.Empty;
                        aa = string.Empty;

                        // aa keeps an F65 test only when exactly one of the digits 0 and 1 is
                        // found in DB_String, and it is cleared when both are found. z collects
                        // the matching FILLER84 tests.
                        if (DB_String.Contains("0"))
                        {
                            z = " AND FILLER84=0";
                            aa = " AND F65=0";
                        }
                        if (DB_String.Contains("1"))
                        {
                            if (!string.IsNullOrEmpty(z))
                            {
                                z += " OR";
                            }
                            if (!string.IsNullOrEmpty(aa))
                            {
                                aa = string.Empty;
                            }
                            else
                            {
                                aa = " AND F65=1";
                            }
                            z += " FILLER84=1";
                        }

                        // UNION needs both SELECTs to have the same number of columns. After the
                        // four leading columns, the source table's columns must line up by
                        // position with the 29 listed from REC_TYP through error_message. UNION
                        // also drops rows that are duplicated across the result.
                        SQLstring += " union";
                        // Offline rows are marked with check_packet 0 and TYPE 2. Unlike the first
                        // SELECT, this inner join drops any offline row whose F1 has no
                        // BOSB_MASTERS match for the firm.
                        SQLstring += " SELECT 0 check_packet,";
                        SQLstring += "2 TYPE,";
                        SQLstring += "F1 BO_ID,";
                        SQLstring += "BOSBNAME client_name,";                        
                        // The offline rows get a synthetic record type, for example "SELVOTEC1" for
                        // receipts, instead of a numeric REC_TYP code.
                        SQLstring += "'SELVOTEC"+ Convert.ToString(InstructionType)  + "' REC_TYP,";
                        SQLstring += "F61,";
                        SQLstring += "F62,";
                        SQLstring += "F96,";
                        SQLstring += "F6,";
                        SQLstring += "F7,";
                        SQLstring += "F21,";
                        SQLstring += "F39,";
                        SQLstring += "F4,";
                        SQLstring += "F2,";
                        SQLstring += "F3,";
                        SQLstring += "F97,";
                        SQLstring += "F5,";
                        SQLstring += "F19,";
                        SQLstring += "F45,";
                        SQLstring += "F22,";
                        SQLstring += "F83,";
                        SQLstring += "F84,";
                        SQLstring += "F65,";
                        SQLstring += "F26,";
                        SQLstring += "F27,";
                        SQLstring += "F28,";
                        SQLstring += "F29,";
                        SQLstring += "F30,";
                        SQLstring += "F31,";
                        SQLstring += "F32,";
                        SQLstring += "trunc(IEXTC_DATE) order_date,";
                        SQLstring += "error_code,";
                        SQLstring += "error_message ";
                        SQLstring += " from WH_SELVOTEC_OFFLINE_INT ";
                        SQLstring += " join BOSB_MASTERS on F1 = BOSBCODE ";
                        SQLstring += " and BOSBFIRMNO = " + FirmNumber;
                        // Here the date range is tested on the truncated IEXTC_DATE, the same
                        // value that is exposed below as order_date.
                        SQLstring += " where trunc(IEXTC_DATE) between " + ObjectSQLString.GetString(FromDate) + " and " + ObjectSQLString.GetString(ToDate);
                        // Only offline rows that have no SELVOTEC response yet are listed.
                        SQLstring += "  and IEXTC_SELVOTEC_RESP is null";
                        SQLstring += z;
                        // The same digits-only DebitOrCredit filter as in the first SELECT is
                        // applied again to the offline branch.
                        if (!string.IsNullOrEmpty(DebitOrCredit))
                        {
                            SQLstring += " and FILLER84 =  " + Convert.ToString(DebitOrCredit);
                        }
                        SQLstring += aa;
                    }                       
                }
                
                // In a union, ORDER BY sorts the whole combined result. Both branches must
                // therefore expose a column named order_date.
                SQLstring += " order by order_date";
                // ExecuteQuery reports its status through ProcString, which the next check reads.
                table = ExecuteQuery(SQLstring, ref ProcString);
                // A return code from ExecuteQuery counts as success only when it starts with "Success",
                // compared case-insensitively. A code shorter than seven characters makes Substring
                // throw, and the catch below then handles it.
                if (string.Compare(ProcString.Substring(0, 7), "Success", true) != 0)
                {

                    // On a failed status the message carries the returned ProcString text, and the
                    // method returns null instead of a partly filled table.
                    SELVOTECOnlineAndOfflineInstructions_ErrorMessage = string.Format("Error in SQL : {0} //// ERROR MESSAGE  : {1}", ProcString, DateTime.Now);
                    return null;
                } 

                // The same name is passed to BuildErrorMessage in the catch block.
                table.TableName = "SELVOTEC_Instructions";               
                stopWatch.Stop();
                // The success message starts with "1F", so callers can test the message for
                // that prefix.
                SELVOTECOnlineAndOfflineInstructions_ErrorMessage = "1F" + string.Format("SQL EXCEPTION // Execution Time : {0}:{1}:{2}:{3}",
                    stopWatch.Elapsed.Hours,
                    stopWatch.Elapsed.Minutes,
                    stopWatch.Elapsed.Seconds,
                    stopWatch.Elapsed.Milliseconds / 1024);
                return table;
            }
            catch (Exception ex)
            {
                // The exception path returns the current table. It is empty if the failure came
                // before the query ran, and it may already hold rows if the failure came after,
                // for example in the status check.
                SELVOTECOnlineAndOfflineInstructions_ErrorMessage = this.BuildErrorMessage(ex, 3, "M-SELVOTECOnlineAndOfflineInstructions //// CONNECTION FAILED //// SQL : ", "SELVOTEC_Instructions");
                return table;
            }
        }
    }
}
