/*
 * Generates SELVOTEC bills by calling an Oracle stored procedure and turning its dated,
 * caret-delimited output file into a DataTable. Both public methods follow one path: they copy the
 * user name, password and data string into OraUserName, OraPassword and OraDataString, run
 * MethodCheck, and pass the bill options as "Key=Value" strings to
 * firm_bill_inv.bill_gen_selvotec. They then read the output file either straight from a server
 * path or from a local folder after DownloadFile. Each file line becomes an XML element with seven
 * fields, and DataSet.ReadXml turns those elements into the returned table. Failures come back
 * through the ref message and an empty table named BillGeneration, except a failed MethodCheck,
 * which returns null.
 */
using sydaRio.Class.Utility;
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Transactions.Bill
{
    /// <summary>
    /// ExecuteParameterizedQuery, DownloadFile, MethodCheck, BuildErrorMessage and the Ora*
    /// settings are not declared here, so each public method sets the Ora* values before it calls
    /// any of them.
    /// </summary>
    public class DALDARA_BillGeneration : DALDARA_Connection
    {
        /// <summary>
        /// How a failure is reported
        /// </summary>
        private enum ErrorTypeEnum
        {
            /// <summary>
            /// The integer value of this member is what both catch blocks pass to
            /// BuildErrorMessage; as the only member it is 0.
            /// </summary>
            NormalErrorAbortWithMessageBox
        }

        public DALDARA_BillGeneration()
        { }

        #region BILL GENERATION
        /// <summary>
        /// Runs the SELVOTEC bill procedure for all clients of the firm, then reads the dated output
        /// file. Errors are reported through BillGenerationErrorMessage, which is overwritten with
        /// the procedure result.
        /// </summary>
        public DataTable BillGeneration(string UserName, string Password,
            string DataString, int FirmNumber, DateTime AsonDate, DateTime LedgerPostingDate,
            int BillFrequency, string FinancialYear, bool STonNet, bool ISBSDA,
            string FiredFrom, string ServerOutPutPath, string LocalOutPutPath,
            string DBServerUserName, string DBServerUserPassword, ref string BillGenerationErrorMessage)
        {
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                // A failed check returns null, not the empty table that every other failure
                // returns, so callers must handle both results.
                if (!MethodCheck(FiredFrom, FirmNumber, ref BillGenerationErrorMessage))
                    return null;
                string SPResult = string.Empty;
                ArrayList ArrayLst = new ArrayList();
                ArrayLst.Clear();
                ArrayLst = new ArrayList();
                DateTime CurrentDateTime = DateTime.Now;
                // The stamp is today's date as two-digit day, two-digit month and four-digit year,
                // eight digits in all. It names the file the procedure is asked to write and the
                // file read back below.
                string FileStamp = string.Format("{0:ddMMyyyy}", CurrentDateTime.Date);
                ArrayLst.Add("BillType=SELVOTEC");
                ArrayLst.Add("CLN=ALL");
                ArrayLst.Add(Convert.ToString("FirmNumber" + "=" + FirmNumber));
                ArrayLst.Add(Convert.ToString("BillFrequency" + "=" + BillFrequency));
                // The MMM part uses the current culture's abbreviated month name, so the same date
                // can give different text under different cultures.
                ArrayLst.Add(Convert.ToString("LedgerPostingDate" + "=" + LedgerPostingDate.ToString("ddMMMyyyy")));
                ArrayLst.Add(Convert.ToString("AsOnDate" + "=" + AsonDate.ToString("ddMMMyyyy")));
                ArrayLst.Add(Convert.ToString("FinancialYear" + "=" + FinancialYear));
                ArrayLst.Add(Convert.ToString("FileName" + "=" + FileStamp));
                ArrayLst.Add(Convert.ToString("BillFiredFrom" + "=" + string.Empty));
                // Only STonNet true sends ST; false sends NON-ST.
                ArrayLst.Add(Convert.ToString("ST" + "=" + (STonNet == true ? "ST" : "NON-ST")));
                // The procedure's result comes back both by return value and through the ref
                // argument; the assignment keeps the return value.
                SPResult = ExecuteParameterizedQuery("firm_bill_inv.bill_gen_selvotec", ArrayLst, ref SPResult);
                BillGenerationErrorMessage = SPResult;

                StringReader theReader;
                string[] QAry;

                // A result starting with 1 is appended to BillGeneration_Log.txt in the
                // application base directory. An empty result makes Substring throw, which ends in
                // the catch block.
                if (SPResult.Substring(0, 1) == "1")
                {
                    File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "BillGeneration_Log.txt", SPResult);
                }

                // A blank or whitespace-only server path selects the download route; a null one
                // makes Trim throw into the catch block.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    // The file name is joined to the folder by plain concatenation, so a folder
                    // Out must become Out\ for the file to be Out\ followed by the stamp and .txt.
                    if (!LocalOutPutPath.EndsWith(@"\"))
                    {
                        LocalOutPutPath = LocalOutPutPath + @"\";
                    }

                    SPResult = DownloadFile(FirmNumber, LocalOutPutPath, FileStamp + ".txt");

                    // Reading goes on only when the first nine characters are "Error: $$". Any
                    // other result is appended to the procedure message and an empty table is
                    // returned. A result shorter than nine characters throws into the catch block.
                    if (SPResult.Substring(0, 9) != "Error: $$")
                    {
                        BillGenerationErrorMessage = BillGenerationErrorMessage + SPResult;
                        return new DataTable("BillGeneration");
                    }

                    if (File.Exists(string.Format("{0}{1}.txt", LocalOutPutPath, FileStamp)))
                    {
                        QAry = File.ReadAllLines(string.Format("{0}{1}.txt", LocalOutPutPath, FileStamp));
                    }
                    else
                    {
                        return new DataTable("BillGeneration");
                    }
                }
                else if (File.Exists(string.Format("{0}{1}.txt", ServerOutPutPath, FileStamp)))
                {
                    // The server path is used as given, with no separator added, so it must
                    // already end with one; nothing is downloaded on this route.
                    QAry = File.ReadAllLines(string.Format("{0}{1}.txt", ServerOutPutPath, FileStamp));
                }
                else
                {
                    return new DataTable("BillGeneration");
                }

                // Each line is split on '^' and its first seven fields become the children of one
                // CpBillDLForSELVOTEC element, in order. Extra fields are dropped. A line with
                // fewer than seven fields, including a blank line, throws IndexOutOfRangeException
                // into the catch block. The tree is serialized to a string and read back through
                // the StringReader.
                theReader = new StringReader(new XElement("BillGenerationDetail", from line in QAry
                                                                                  let values = line.Split(new[] { '^' })
                                                                                  select new XElement("CpBillDLForSELVOTEC",
                                                                                     new XElement("MERKER_SLIN", values[0]),
                                                                                     new XElement("A_NAME_OF_INTERMEDIARY_", values[1]),
                                                                                     new XElement("A_MEMBER_I_D___NUMBER_", values[2]),
                                                                                     new XElement("C_DEPOSITORY_", values[3]),
                                                                                     new XElement("D_SUB_TYPE_", values[4]),
                                                                                     new XElement("E_BILLING_MONTH_", values[5]),
                                                                                     new XElement("F_FEE_NAME", values[6])
                                                                                     )).ToString());

                DataSet ReadDataSet = new DataSet();
                // ReadXml infers the schema from the elements, so each CpBillDLForSELVOTEC row becomes
                // one table. With no lines the root has no children and no table may be inferred,
                // which falls through to the empty table.
                XmlReadMode ReadMode = ReadDataSet.ReadXml(theReader);

                if (ReadDataSet.Tables.Count > 0)
                {
                    // The table is renamed so a filled result carries the same name as every empty
                    // result this method returns.
                    ReadDataSet.Tables[0].TableName = "BillGeneration";
                    return ReadDataSet.Tables[0];
                }
                else
                {
                    return new DataTable("BillGeneration");
                }
            }
            catch (Exception EX_BillGeneration)
            {
                // An exception from anywhere in the try block replaces the message with
                // BuildErrorMessage's text, and the method then returns the empty table below.
                BillGenerationErrorMessage = BuildErrorMessage(EX_BillGeneration, (int)ErrorTypeEnum.NormalErrorAbortWithMessageBox, "DALDARA_BillGeneration", "BillGeneration");
            }
            return new DataTable("BillGeneration");
        }

        /// <summary>
        /// Runs the same procedure as BillGeneration, but for a single client code and with no
        /// ledger posting date. It reads a .log output file first and falls back to .txt. Results
        /// starting with 1 go to ObligatedBill_Log.txt, and a failed download replaces the
        /// procedure message instead of appending to it.
        /// </summary>
        public DataTable ObligatedBill(string UserName, string Password,
            string DataString, int FirmNumber, DateTime AsonDate,
            int BillFrequency, string FinancialYear, bool STonNet, bool ISBSDA, string ClientCode,
            string FiredFrom, string ServerOutPutPath, string LocalOutPutPath,
            string DBServerUserName, string DBServerUserPassword, ref string BillGenerationErrorMessage)
        {
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                if (!MethodCheck(FiredFrom, FirmNumber, ref BillGenerationErrorMessage))
                    return null;
                string SPResult = string.Empty;
                string LedgerPostingDate = string.Empty;
                ArrayList ArrayLst = new ArrayList();
                string FileStamp = string.Empty;
                string Cln = string.Empty;
                if (!string.IsNullOrEmpty(ClientCode))
                {
                    Cln = ClientCode;
                }

                ArrayLst.Clear();
                ArrayLst = new ArrayList();
                DateTime CurrentDateTime = DateTime.Now;
                FileStamp = string.Format("{0:ddMMyyyy}", CurrentDateTime.Date);
                ArrayLst.Add("BillType=SELVOTEC");
                // A null or empty client code is sent as "CLN=" with nothing after the marker.
                ArrayLst.Add(Convert.ToString("CLN" + "=" + Cln));
                ArrayLst.Add(Convert.ToString("FirmNumber" + "=" + FirmNumber));
                ArrayLst.Add(Convert.ToString("BillFrequency" + "=" + BillFrequency));
                // This value is always empty here, so the procedure receives "LedgerPostingDate=".
                ArrayLst.Add(Convert.ToString("LedgerPostingDate" + "=" + LedgerPostingDate));
                ArrayLst.Add(Convert.ToString("AsOnDate" + "=" + AsonDate.ToString("ddMMMyyyy")));
                ArrayLst.Add(Convert.ToString("FinancialYear" + "=" + FinancialYear));
                ArrayLst.Add(Convert.ToString("FileName" + "=" + FileStamp));
                ArrayLst.Add(Convert.ToString("BillFiredFrom" + "=" + string.Empty));
                ArrayLst.Add(Convert.ToString("ST" + "=" + (STonNet == true ? "ST" : "NON-ST")));
                SPResult = ExecuteParameterizedQuery("firm_bill_inv.bill_gen_selvotec", ArrayLst, ref SPResult);

                BillGenerationErrorMessage = SPResult;

                StringReader theReader;
                string[] QAry;

                if (SPResult.Substring(0, 1) == "1")
                {
                    File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "ObligatedBill_Log.txt", SPResult);
                }

                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    if (!LocalOutPutPath.EndsWith(@"\"))
                        LocalOutPutPath = LocalOutPutPath + @"\";

                    // The download asks for the .log name, though the reading below also accepts a
                    // .txt file with the same stamp.
                    SPResult = DownloadFile(FirmNumber, LocalOutPutPath, FileStamp + ".log");

                    // This uses the same nine-character prefix test as BillGeneration. Here a
                    // failure overwrites the procedure message rather than adding to it.
                    if (SPResult.Substring(0, 9) != "Error: $$")
                    {
                        BillGenerationErrorMessage = SPResult;
                        return new DataTable("BillGeneration");
                    }

                    // The .txt file is read only when no .log file with this stamp exists.
                    if (File.Exists(string.Format("{0}{1}.log", LocalOutPutPath, FileStamp)))
                    {
                        QAry = File.ReadAllLines(string.Format("{0}{1}.log", LocalOutPutPath, FileStamp));
                    }
                    else if (File.Exists(string.Format("{0}{1}.txt", LocalOutPutPath, FileStamp)))
                    {
                        QAry = File.ReadAllLines(string.Format("{0}{1}.txt", LocalOutPutPath, FileStamp));
                    }
                    else
                    {
                        return new DataTable("BillGeneration");
                    }
                }
                else if (File.Exists(string.Format("{0}{1}.log", ServerOutPutPath, FileStamp)))
                {
                    // The server route checks the same order, .log then .txt, directly under
                    // ServerOutPutPath with no separator added.
                    QAry = File.ReadAllLines(string.Format("{0}{1}.log", ServerOutPutPath, FileStamp));
                }
                else if (File.Exists(string.Format("{0}{1}.txt", ServerOutPutPath, FileStamp)))
                {
                    QAry = File.ReadAllLines(string.Format("{0}{1}.txt", ServerOutPutPath, FileStamp));
                }
                else
                {
                    return new DataTable("BillGeneration");
                }

                // Lines are parsed exactly as in BillGeneration, so a line with fewer than seven
                // '^' fields throws into the catch block.
                theReader = new StringReader(new XElement("BillGenerationDetail",
                    from line in QAry
                    let values = line.Split(new[] { '^' })
                    select new XElement("CpBillDLForSELVOTEC",
                        new XElement("MERKER_SLIN", values[0]),
                        new XElement("A_NAME_OF_INTERMEDIARY_", values[1]),
                        new XElement("A_MEMBER_I_D___NUMBER_", values[2]),
                        new XElement("C_DEPOSITORY_", values[3]),
                        new XElement("D_SUB_TYPE_", values[4]),
                        new XElement("E_BILLING_MONTH_", values[5]),
                        new XElement("F_FEE_NAME", values[6])
                    )).ToString());

                DataSet ReadDataSet = new DataSet();
                XmlReadMode ReadMode = ReadDataSet.ReadXml(theReader);

                // An output file with no lines gives no table, so the empty fallback is returned.
                if (ReadDataSet.Tables.Count > 0)
                {
                    ReadDataSet.Tables[0].TableName = "BillGeneration";
                    return ReadDataSet.Tables[0];
                }
                else
                {
                    return new DataTable("BillGeneration");
                }
            }
            catch (Exception EX_BillGeneration)
            {
                // This is the same handling as in BillGeneration's catch block, except that the
                // call names ObligatedBill.
                BillGenerationErrorMessage = BuildErrorMessage(EX_BillGeneration, (int)ErrorTypeEnum.NormalErrorAbortWithMessageBox, "DALDARA_BillGeneration", "ObligatedBill");
            }
            return new DataTable("BillGeneration");
        }
        #endregion
    }
}
