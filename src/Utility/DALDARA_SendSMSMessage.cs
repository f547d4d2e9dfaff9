/*
 * Reads pending SMS rows from a database table and sends them one by one through an HTTP gateway
 * whose settings come from a setup table. getSMSMessage stores the connection credentials on
 * inherited fields, runs MethodCheck, builds a SELECT chosen by message type, and returns the rows
 * as a table named "Result". SendSMSMessage loads one setup row for the chosen provider and builds
 * a GET URL for each row of the caller's table. It sends each request and appends the reply to a
 * daily log file. For message types 0 and 1 it then adds one to the ping count of the rows it
 * sent, matched by ID. Both methods report problems through the ref error string and a return
 * value rather than by throwing. When SendSMSMessage gets the same firm, dates and type as
 * getSMSMessage, its update uses the same date window.
 */
using System;
using System.Linq;

using System.Data;

using System.IO;

using System.Net;
using System.Net.Cache;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_SendSMSMessage : DALDARA_Connection
    {
        public DALDARA_SendSMSMessage()
        {

        }

        /// <summary>
        /// Returns the unsent rows for one firm, message type and date range. The table is named
        /// "Result" on every path except a failed MethodCheck, which returns null, so callers must
        /// handle both null and an empty table. Problems are reported in
        /// SendSMSMessageErrorMessage; exceptions are caught and turned into that message.
        /// </summary>
        public DataTable getSMSMessage(string UserName, string Password, string DataString,
                                        int FirmNumber, DateTime FromDate, DateTime ToDate,
                                        int SMSMessageType, string FinancialYear, string FiredFrom,
                                        ref string SendSMSMessageErrorMessage)
        {
            try
            {
                // These are shared instance fields, set before MethodCheck and ExecuteQuery run; a
                // later call on the same object with other credentials replaces them.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // A failed check returns null, not the empty "Result" table used by the other
                // failure paths, and leaves whatever message MethodCheck wrote in the ref string.
                if (!MethodCheck(FiredFrom, FirmNumber, ref SendSMSMessageErrorMessage))
                {
                    return null;
                }

                string SQL = string.Empty;
                string OutPut = string.Empty;

                #region CODE

                // Types 0, 1, 8, 10 and 11 build a query. Types 2 to 7 and 9 build none and end in
                // the blank-data branch below. Any other value returns at once with an error.
                switch (SMSMessageType)
                {
                    case 0:
                        {
                            SQL = "";

                            // All five query cases select the same 23 columns in the same order,
                            // so a column added here must be added to every case to keep the
                            // result shape the same.
                            SQL += " SELECT " + "\n";

                            SQL += ReqAtrSMSID + "," + "\n";
                            SQL += ReqAtrSMSFrFirmNumber + "," + "\n";
                            SQL += ReqAtrSMSFrUserType + "," + "\n";
                            SQL += ReqAtrSMSFrUserID + "," + "\n";
                            SQL += ReqAtrSMSFrProductType + "," + "\n";
                            SQL += ReqAtrSMSFrPortalType + "," + "\n";
                            SQL += ReqAtrSMSFrData1 + "," + "\n";
                            SQL += ReqAtrSMSFrData2 + "," + "\n";
                            SQL += ReqAtrSMSFrData3 + "," + "\n";
                            SQL += ReqAtrSMSFrData4 + "," + "\n";
                            SQL += ReqAtrSMSFrData5 + "," + "\n";
                            SQL += ReqAtrSMSFrData6 + "," + "\n";
                            SQL += ReqAtrSMSFrData7 + "," + "\n";
                            SQL += ReqAtrSMSFrData8 + "," + "\n";
                            SQL += ReqAtrSMSFrErrorCode + "," + "\n";
                            SQL += ReqAtrSMSFrErrorDescription + "," + "\n";
                            SQL += ReqAtrSMSFrFileName + "," + "\n";
                            SQL += ReqAtrSMSFrPriority + "," + "\n";
                            SQL += ReqAtrSMSFrPingCount + "," + "\n";
                            SQL += ReqAtrSMSFrDLR + "," + "\n";

                            SQL += ReqAtrSMSFrMSGType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGCodeType + "," + "\n";
                            // The last column has no trailing comma, so FROM can follow directly.
                            SQL += ReqAtrSMSFrMSGDate + "\n";

                            SQL += " FROM" + "\n";
                            SQL += ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " WHERE" + "\n";
                            // Nvl maps a null Data3 to a single space, so rows where Data3 is null
                            // or exactly ' ' pass, and rows with any other value are excluded.
                            SQL += " Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";

                            // The firm number is appended with no newline; the next fragment
                            // begins with a space, which keeps " AND" separate from the number.
                            SQL += " AND " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            // SMSMessageType is written as its integer value, so in this case the
                            // filter is the message type column equal to 0.
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = " + SMSMessageType;
                            // Only the day part of FromDate and ToDate reaches the query, and the
                            // whole of ToDate's day is included. For example, 15-03-2024 17:40 as
                            // ToDate selects messages before To_Date('15-03-2024') + 1.
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            // In Oracle, adding 1 to a date adds one day, so the upper bound is
                            // midnight at the start of the day after ToDate.
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " < To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY') + 1" + "\n", ToDate);

                            break;
                        }
                    case 1:
                        {
                            SQL = "";

                            SQL += " SELECT" + "\n";

                            SQL += ReqAtrSMSID + "," + "\n";
                            SQL += ReqAtrSMSFrFirmNumber + "," + "\n";
                            SQL += ReqAtrSMSFrUserType + "," + "\n";
                            SQL += ReqAtrSMSFrUserID + "," + "\n";
                            SQL += ReqAtrSMSFrProductType + "," + "\n";
                            SQL += ReqAtrSMSFrPortalType + "," + "\n";
                            SQL += ReqAtrSMSFrData1 + "," + "\n";
                            SQL += ReqAtrSMSFrData2 + "," + "\n";
                            SQL += ReqAtrSMSFrData3 + "," + "\n";
                            SQL += ReqAtrSMSFrData4 + "," + "\n";
                            SQL += ReqAtrSMSFrData5 + "," + "\n";
                            SQL += ReqAtrSMSFrData6 + "," + "\n";
                            SQL += ReqAtrSMSFrData7 + "," + "\n";
                            SQL += ReqAtrSMSFrData8 + "," + "\n";
                            SQL += ReqAtrSMSFrErrorCode + "," + "\n";
                            SQL += ReqAtrSMSFrErrorDescription + "," + "\n";
                            SQL += ReqAtrSMSFrFileName + "," + "\n";
                            SQL += ReqAtrSMSFrPriority + "," + "\n";
                            SQL += ReqAtrSMSFrPingCount + "," + "\n";
                            SQL += ReqAtrSMSFrDLR + "," + "\n";

                            SQL += ReqAtrSMSFrMSGType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGCodeType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGDate + "\n";
                            
                            SQL += " FROM" + "\n";
                            SQL += ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " WHERE" + "\n";
                            SQL += " Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";

                            SQL += " AND " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = " + SMSMessageType;
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            // Unlike case 0, the upper bound is ToDate's day at midnight with
                            // "<=". With ToDate 15-03-2024, a row stamped 15-03-2024 00:00:00 is
                            // kept but one at 09:00 that day is not.
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " <= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", ToDate);

                            break;
                        }
                    case 8:
                        {
                            // SQL is still string.Empty here, so this leaves it empty and the
                            // appends below build the whole statement.
                            SQL = SQL ?? "";

                            SQL += " SELECT" + "\n";

                            SQL += ReqAtrSMSID + "," + "\n";
                            SQL += ReqAtrSMSFrFirmNumber + "," + "\n";
                            SQL += ReqAtrSMSFrUserType + "," + "\n";
                            SQL += ReqAtrSMSFrUserID + "," + "\n";
                            SQL += ReqAtrSMSFrProductType + "," + "\n";
                            SQL += ReqAtrSMSFrPortalType + "," + "\n";
                            SQL += ReqAtrSMSFrData1 + "," + "\n";
                            SQL += ReqAtrSMSFrData2 + "," + "\n";
                            SQL += ReqAtrSMSFrData3 + "," + "\n";
                            SQL += ReqAtrSMSFrData4 + "," + "\n";
                            SQL += ReqAtrSMSFrData5 + "," + "\n";
                            SQL += ReqAtrSMSFrData6 + "," + "\n";
                            SQL += ReqAtrSMSFrData7 + "," + "\n";
                            SQL += ReqAtrSMSFrData8 + "," + "\n";
                            SQL += ReqAtrSMSFrErrorCode + "," + "\n";
                            SQL += ReqAtrSMSFrErrorDescription + "," + "\n";
                            SQL += ReqAtrSMSFrFileName + "," + "\n";
                            SQL += ReqAtrSMSFrPriority + "," + "\n";
                            SQL += ReqAtrSMSFrPingCount + "," + "\n";
                            SQL += ReqAtrSMSFrDLR + "," + "\n";

                            SQL += ReqAtrSMSFrMSGType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGCodeType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGDate + "\n";

                            SQL += " FROM" + "\n";
                            SQL += ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " WHERE" + "\n";
                            SQL += " Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";
                            // Data5 must equal FinancialYear, with each quote doubled for the SQL
                            // literal; ab'c becomes 'ab''c'. A null or empty FinancialYear gives =
                            // '', which Oracle treats as NULL, so no row matches.
                            SQL += string.Format(" AND Nvl(" + ReqAtrSMSFrData5 + ", ' ') = '{0}'" + "\n",
                                (FinancialYear ?? "").Replace("'", "''"));

                            SQL += " AND " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = " + SMSMessageType;
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " <= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", ToDate);

                            break;
                        }
                    // Case 10 uses the same filters as case 1, with no financial-year test and no
                    // ordering.
                    case 10:
                        {
                            SQL = SQL ?? "";

                            SQL += " SELECT" + "\n";

                            SQL += ReqAtrSMSID + "," + "\n";
                            SQL += ReqAtrSMSFrFirmNumber + "," + "\n";
                            SQL += ReqAtrSMSFrUserType + "," + "\n";
                            SQL += ReqAtrSMSFrUserID + "," + "\n";
                            SQL += ReqAtrSMSFrProductType + "," + "\n";
                            SQL += ReqAtrSMSFrPortalType + "," + "\n";
                            SQL += ReqAtrSMSFrData1 + "," + "\n";
                            SQL += ReqAtrSMSFrData2 + "," + "\n";
                            SQL += ReqAtrSMSFrData3 + "," + "\n";
                            SQL += ReqAtrSMSFrData4 + "," + "\n";
                            SQL += ReqAtrSMSFrData5 + "," + "\n";
                            SQL += ReqAtrSMSFrData6 + "," + "\n";
                            SQL += ReqAtrSMSFrData7 + "," + "\n";
                            SQL += ReqAtrSMSFrData8 + "," + "\n";
                            SQL += ReqAtrSMSFrErrorCode + "," + "\n";
                            SQL += ReqAtrSMSFrErrorDescription + "," + "\n";
                            SQL += ReqAtrSMSFrFileName + "," + "\n";
                            SQL += ReqAtrSMSFrPriority + "," + "\n";
                            SQL += ReqAtrSMSFrPingCount + "," + "\n";
                            SQL += ReqAtrSMSFrDLR + "," + "\n";

                            SQL += ReqAtrSMSFrMSGType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGCodeType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGDate + "\n";
                            
                            SQL += " FROM" + "\n";
                            SQL += ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " WHERE" + "\n";
                            SQL += " Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";

                            SQL += " AND " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = " + SMSMessageType;
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " <= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", ToDate);

                            break;
                        }
                    case 11:
                        {
                            // Case 11 combines the financial-year filter of case 8 with an ORDER
                            // BY, and it is the only case with a set row order.
                            SQL = SQL ?? "";

                            SQL += " SELECT" + "\n";

                            SQL += ReqAtrSMSID + "," + "\n";
                            SQL += ReqAtrSMSFrFirmNumber + "," + "\n";
                            SQL += ReqAtrSMSFrUserType + "," + "\n";
                            SQL += ReqAtrSMSFrUserID + "," + "\n";
                            SQL += ReqAtrSMSFrProductType + "," + "\n";
                            SQL += ReqAtrSMSFrPortalType + "," + "\n";
                            SQL += ReqAtrSMSFrData1 + "," + "\n";
                            SQL += ReqAtrSMSFrData2 + "," + "\n";
                            SQL += ReqAtrSMSFrData3 + "," + "\n";
                            SQL += ReqAtrSMSFrData4 + "," + "\n";
                            SQL += ReqAtrSMSFrData5 + "," + "\n";
                            SQL += ReqAtrSMSFrData6 + "," + "\n";
                            SQL += ReqAtrSMSFrData7 + "," + "\n";
                            SQL += ReqAtrSMSFrData8 + "," + "\n";
                            SQL += ReqAtrSMSFrErrorCode + "," + "\n";
                            SQL += ReqAtrSMSFrErrorDescription + "," + "\n";
                            SQL += ReqAtrSMSFrFileName + "," + "\n";
                            SQL += ReqAtrSMSFrPriority + "," + "\n";
                            SQL += ReqAtrSMSFrPingCount + "," + "\n";
                            SQL += ReqAtrSMSFrDLR + "," + "\n";

                            SQL += ReqAtrSMSFrMSGType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGCodeType + "," + "\n";
                            SQL += ReqAtrSMSFrMSGDate + "\n";

                            SQL += " FROM" + "\n";
                            SQL += ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " WHERE" + "\n";
                            SQL += " Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";
                            SQL += string.Format(" AND Nvl(" + ReqAtrSMSFrData5 + ", ' ') = '{0}'" + "\n",
                                (FinancialYear ?? "").Replace("'", "''"));

                            SQL += " AND " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = " + SMSMessageType;
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " <= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", ToDate);

                            // Rows come out sorted by message date, and rows with the same date
                            // are sorted by ID.
                            SQL += " ORDER BY" + "\n";
                            SQL += ReqAtrSMSFrMSGDate + "," + "\n";
                            SQL += ReqAtrSMSID + "\n";

                            break;
                        }
                    // These types build no statement, so SQL stays empty and the blank-data branch
                    // returns an empty "Result" table with a message.
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 9:
                        {
                            break;
                        }
                     default:
                        {
                            SendSMSMessageErrorMessage = "Error : No Such SMSMessageType Type Exist";
                            
                            // An unknown type returns an empty table rather than null, and its
                            // message differs from the blank-data one.
                            return new DataTable("Result");
                        }                   
                }
                #endregion

                if (string.IsNullOrEmpty(SQL))
                {
                    // SQL is empty whenever this branch runs, so the message ends right after "SQL
                    // = ".
                    SendSMSMessageErrorMessage = "Blank Data : SQL = " + SQL;
                    return new DataTable("Result");
                }
                else
                {
                    // The result is renamed "Result" so that callers see the same table name from
                    // every path of this method.
                    DataTable DTXMLQueryOutput = ExecuteQuery(SQL, ref OutPut);

                    DTXMLQueryOutput.TableName = "Result";

                    return DTXMLQueryOutput;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from ExecuteQuery or from renaming its result,
                // becomes an error message built for this class and method, plus an empty "Result"
                // table.
                SendSMSMessageErrorMessage = BuildErrorMessage(ex, 0, "DALDARA_SendSMSMessage", "getSMSMessage");
                return new DataTable("Result");
            }
        }

        /// <summary>
        /// Sends one HTTP request per row of SendSMSMSG, using the setup row picked by SMSProvider,
        /// and logs each reply. Each row must have a string ID column named by ReqAtrSMSID and
        /// string columns "FieldValue" (the number sent to MobileNoName) and "FieldName" (the
        /// message text). Returns true once all requests and the optional ping-count update are
        /// done, and false on the first failure, by which point earlier rows may already have been
        /// sent.
        /// </summary>
        public Boolean SendSMSMessage(string UserName, string Password, string DataString, int FirmNumber,
                                        DateTime FromDate, DateTime ToDate, int SMSMessageType,
                                        DataTable SendSMSMSG, int SMSProvider,
                                        string FiredFrom, ref string SendSMSMessageErrorMessage)
        {
            #region WRITE_LOG
            // The log folder sits under the application base directory and is created on first
            // use.
            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Log") == false)
            {
                DirectoryInfo DI = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Log");
            }

            // Opens one file per calendar day in append mode, for example
            // Log\SendSMS_20240315.log. This is done before the try block, so a failure to open
            // the file reaches the caller as an exception rather than as a false return.
            StreamWriter LogFile = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory +
                                                string.Format(@"Log\SendSMS_{0:yyyyMMdd}.log", DateTime.Now), true);
            #endregion LOG

            #region COMMON_DECLARATION
            DataTable DTXMLQueryOutput;
            string SQL, String_FieldValue, String_FieldName;

            HttpWebRequest OutReqHttpWebRequest;
            HttpWebResponse OutResHttpWebResponse;

            string strSendSMSPostXMLString;

            // Gathers every sent row's ID in brackets, such as "[12][7]", so that the update after
            // the loop can find those same rows.
            string aa = string.Empty;

            #endregion COMMON_DECLARATION

            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                if (!MethodCheck(FiredFrom, FirmNumber, ref SendSMSMessageErrorMessage))
                {
                    return false;
                }

                // Negative providers are refused here. A value of 2 or above 6 passes this check
                // but fails in the URL switch at the first row; with an empty SendSMSMSG it never
                // reaches that switch.
                if (SMSProvider < 0)
                {
                    SendSMSMessageErrorMessage = "Parameter  : Invalid FirmSendSMSID Passed. " +
                        "Valid Values are [0 or Any +ve Value]";

                    return false;
                }

                SQL = string.Empty;

                SQL += " SELECT *" + "\n";
                // The setup row is picked only by FirmSendSMSID equal to SMSProvider, not by firm
                // number, and only the first returned row is used.
                SQL += " FROM " + ReqAtrSPCSendSMSFirmSetup + "\n";
                SQL += " WHERE" + "\n";
                SQL += " 1 = 1" + "\n";
                SQL += " AND FirmSendSMSID = " + SMSProvider;

                // ExecuteQuery overwrites the ref message, and the next check reads it to decide
                // whether the query succeeded.
                DTXMLQueryOutput = ExecuteQuery(SQL, ref SendSMSMessageErrorMessage);

                // Success means the message starts with ValidResult. Anything else returns false
                // and passes on the message ExecuteQuery left.
                if (SendSMSMessageErrorMessage.Substring(0, ValidResult.Length) != ValidResult)
                {
                    return false;
                }

                // A provider with no setup row stops before any message is sent.
                if (DTXMLQueryOutput.Rows.Count < 1)
                {
                    SendSMSMessageErrorMessage = "CONFIGURING ERROR :" +
                    " No Such Entry Exist" +
                    " In SPCSendSMSFirmSetup" +
                    " Please Configure SendSMS For This Firm";

                    return false;
                }

                strSendSMSPostXMLString = string.Empty;
                String_FieldValue = string.Empty;
                String_FieldName = string.Empty;

                // Select() with no filter returns all rows, and each row leads to one HTTP request
                // in table order.
                foreach (DataRow DR in SendSMSMSG.Select())
                {
                    // A null ID adds "[]", which the later Instr match cannot tie to any row.
                    aa += string.Format("[{0}]", DR.Field<string>(ReqAtrSMSID));

                    // The number goes into the URL exactly as read, while the message text below
                    // is escaped.
                    String_FieldValue = DR.Field<string>("FieldValue");
                    String_FieldName = DR.Field<string>("FieldName");
                    // The message text is FieldName with every "_vcr_" removed, escaped for the
                    // URL it goes into.
                    String_FieldName = Uri.EscapeDataString(String_FieldName.Replace("_vcr_", ""));

                    // Each provider case starts from SendSMSURL and "?" and then adds
                    // "&name=value" pairs, where the names come from the setup row. The result
                    // looks like base?&user=u&pwd=p&mobile=n&msg=text&Sender=s, so the first pair
                    // follows the "?" with an "&". The cases differ mainly in the name of the
                    // sender parameter.
                    switch (SMSProvider)
                    {
                        case 0:
                            {
                                strSendSMSPostXMLString = "";
                                strSendSMSPostXMLString += string.Format("{0}?", DTXMLQueryOutput.Rows[0].Field<string>("SendSMSURL"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("UserIDName"), DTXMLQueryOutput.Rows[0].Field<string>("UserIDValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("PasswordName"), DTXMLQueryOutput.Rows[0].Field<string>("PasswordValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MobileNoName"), String_FieldValue);
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MessageName"), String_FieldName);
                                strSendSMSPostXMLString += string.Format("&Sender={0}", DTXMLQueryOutput.Rows[0].Field<string>("SenderID"));
                                break;
                            }
                        case 1:
                            {
                                strSendSMSPostXMLString = "";
                                strSendSMSPostXMLString += string.Format("{0}?", DTXMLQueryOutput.Rows[0].Field<string>("SendSMSURL"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("UserIDName"), DTXMLQueryOutput.Rows[0].Field<string>("UserIDValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("PasswordName"), DTXMLQueryOutput.Rows[0].Field<string>("PasswordValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MobileNoName"), String_FieldValue);
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MessageName"), String_FieldName);
                                // Provider 1 also sends SMSType as Type, plus a local timestamp.
                                strSendSMSPostXMLString += string.Format("&Sender={0}&Type={1}", DTXMLQueryOutput.Rows[0].Field<string>("SenderID"), DTXMLQueryOutput.Rows[0].Field<string>("SMSType"));
                                // The time is local, to the second; 15 March 2024 at 17:40:05
                                // gives 20240315174005.
                                strSendSMSPostXMLString += string.Format("&time={0:yyyyMMddHHmmss}", DateTime.Now);
                                break;
                            }
                        case 3:
                            {
                                strSendSMSPostXMLString = "";
                                strSendSMSPostXMLString += string.Format("{0}?", DTXMLQueryOutput.Rows[0].Field<string>("SendSMSURL"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("UserIDName"), DTXMLQueryOutput.Rows[0].Field<string>("UserIDValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("PasswordName"), DTXMLQueryOutput.Rows[0].Field<string>("PasswordValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MobileNoName"), String_FieldValue);
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MessageName"), String_FieldName);
                                // Provider 3 names the sender parameter "senderid".
                                strSendSMSPostXMLString += string.Format("&senderid={0}", DTXMLQueryOutput.Rows[0].Field<string>("SenderID"));
                                break;
                            }
                        case 4:
                            {
                                strSendSMSPostXMLString = "";
                                strSendSMSPostXMLString += string.Format("{0}?", DTXMLQueryOutput.Rows[0].Field<string>("SendSMSURL"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("UserIDName"), DTXMLQueryOutput.Rows[0].Field<string>("UserIDValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("PasswordName"), DTXMLQueryOutput.Rows[0].Field<string>("PasswordValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MobileNoName"), String_FieldValue);
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MessageName"), String_FieldName);
                                // Provider 4 names the sender parameter "from".
                                strSendSMSPostXMLString += string.Format("&from={0}", DTXMLQueryOutput.Rows[0].Field<string>("SenderID"));
                                break;
                            }
                        // Providers 5 and 6 build the same URL, with the sender sent as "source".
                        case 5:
                        case 6:
                            {
                                strSendSMSPostXMLString = "";
                                strSendSMSPostXMLString += string.Format("{0}?", DTXMLQueryOutput.Rows[0].Field<string>("SendSMSURL"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("UserIDName"), DTXMLQueryOutput.Rows[0].Field<string>("UserIDValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("PasswordName"), DTXMLQueryOutput.Rows[0].Field<string>("PasswordValue"));
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MobileNoName"), String_FieldValue);
                                strSendSMSPostXMLString += string.Format("&{0}={1}", DTXMLQueryOutput.Rows[0].Field<string>("MessageName"), String_FieldName);
                                strSendSMSPostXMLString += string.Format("&source={0}", DTXMLQueryOutput.Rows[0].Field<string>("SenderID"));
                                break;
                            }
                        default:
                            {
                                // This return happens at the first row, before any request is
                                // made, so nothing is sent and no ping count changes.
                                SendSMSMessageErrorMessage = "Error : No Such SMSProvider Property Exist.";
                                return false;
                            }
                    }

                    if (string.IsNullOrEmpty(strSendSMSPostXMLString))
                    {
                        SendSMSMessageErrorMessage = "NOT PROPER PROCESSING : INVALID REQUEST.";
                        return false;
                    }

                    // WebRequest.Create on an http or https URL gives an HttpWebRequest, which
                    // sends a GET by default.
                    OutReqHttpWebRequest = (HttpWebRequest)WebRequest.Create(strSendSMSPostXMLString);

                    // The proxy is configured whenever the setup row has a ProxyAddress. ProxyPort
                    // is read as a non-null int, so a null port in that row throws here.
                    if (!string.IsNullOrEmpty(DTXMLQueryOutput.Rows[0].Field<string>("ProxyAddress")))
                    {
                        OutReqHttpWebRequest.Proxy = new WebProxy(DTXMLQueryOutput.Rows[0].Field<string>("ProxyAddress"),
                                                                  DTXMLQueryOutput.Rows[0].Field<int>("ProxyPort"));
                        // The proxy credentials are also set on the request itself, so the same
                        // user name and password answer both proxy and server challenges.
                        OutReqHttpWebRequest.Proxy.Credentials = new NetworkCredential(DTXMLQueryOutput.Rows[0].Field<string>("ProxyUserName"),
                                                                                       DTXMLQueryOutput.Rows[0].Field<string>("ProxyPassword"));
                        OutReqHttpWebRequest.Credentials = OutReqHttpWebRequest.Proxy.Credentials;
                    }

                    // A non-success HTTP status throws a WebException, which the catch below turns
                    // into a false return. Rows sent before it stay sent, the loop stops, and the
                    // ping-count update is skipped.
                    OutResHttpWebResponse = (HttpWebResponse)OutReqHttpWebRequest.GetResponse();

                    // SQL is reused to hold the log line: the number followed at once by "Response
                    // : " and the reply body, for example "<number>Response : <body>".
                    SQL = String_FieldValue + "Response : ";
                    SQL += new StreamReader(OutResHttpWebResponse.GetResponseStream()).ReadToEnd();
                    // Closing the reply frees its connection for the next message.
                    OutResHttpWebResponse.Close();

                    // Writes one line per message. The file is flushed when it is closed in the
                    // finally block.
                    LogFile.WriteLine(SQL);
                }

                // SQL is cleared so that an empty string after the switch means no update.
                SQL = string.Empty;

                // Only types 0 and 1 update rows. Types 2 to 11 skip the update and return true.
                // Any other type returns false even though its messages have already been sent.
                switch (SMSMessageType)
                {
                    case 0:
                        {
                            SQL = "";
                            SQL += " UPDATE " + ReqSPCSMSFrSELVOTEC + "\n";
                            // Adds one to PingCount for each run that sends the row. In Oracle
                            // NULL + 1 is NULL, so a null count stays null.
                            SQL += " SET " + ReqAtrSMSFrPingCount + " = " + ReqAtrSMSFrPingCount + " + 1" + "\n";
                            SQL += " WHERE " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = 0" + "\n";
                            // Instr finds the row's ID wrapped in brackets inside the collected
                            // list, with quotes doubled. With "[12][7]", IDs 12 and 7 match, but
                            // ID 1 does not, because "[1]" is not in the text.
                            SQL += string.Format(" AND Instr('{0}', '[' || " + ReqAtrSMSID + " || ']') > 0" + "\n", aa.Replace("'", "''"));
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            // Uses the same window as getSMSMessage type 0: from FromDate's day up
                            // to the start of the day after ToDate.
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " < To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY') + 1" + "\n", ToDate);

                            break;
                        }
                    case 1:
                        {
                            SQL = "";
                            SQL += " UPDATE " + ReqSPCSMSFrSELVOTEC + "\n";
                            SQL += " SET " + ReqAtrSMSFrPingCount + " = " + ReqAtrSMSFrPingCount + " + 1" + "\n";
                            SQL += " WHERE " + ReqAtrSMSFrFirmNumber + " = " + FirmNumber;
                            SQL += " AND Nvl(" + ReqAtrSMSFrData3 + ", ' ') = ' '" + "\n";
                            SQL += " AND " + ReqAtrSMSFrMSGType + " = 1" + "\n";
                            SQL += string.Format(" AND Instr('{0}', '[' || " + ReqAtrSMSID + " || ']') > 0" + "\n", aa.Replace("'", "''"));
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " >= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", FromDate);
                            // Uses the same window as getSMSMessage type 1, so only rows stamped
                            // at or before ToDate's midnight are updated.
                            SQL += string.Format(" AND " + ReqAtrSMSFrMSGDate + " <= To_Date('{0:dd-MM-yyyy}', 'DD-MM-YYYY')" + "\n", ToDate);

                            break;
                        }
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        {
                            break;
                        }
                    default:
                        {
                            SendSMSMessageErrorMessage = "Error : No Such SMSMessageType Type Exist";

                            return false;
                        }
                }

                if (!string.IsNullOrEmpty(SQL))
                {
                    // The update's outcome is written only into the ref message; the method still
                    // returns true after it.
                    ExecuteQuery(SQL, ref SendSMSMessageErrorMessage);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed request or a missing column in SendSMSMSG,
                // becomes this method's error message and a false return.
                SendSMSMessageErrorMessage = BuildErrorMessage(ex, 0, "DALDARA_SendSMSMessage", "SendSMSMessage");
               
                return false;
            }
            finally
            {
                // Runs on every return path, including early ones, so the log lines written so far
                // are flushed and the file is released.
                if (LogFile != null)
                {
                    LogFile.Close();
                    LogFile = null;
                }
            }
        }
    }
}
