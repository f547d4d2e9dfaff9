/*
 * Runs a firm's re-billing work for one date: one method reads up to five matching bills from the
 * database, and the other runs a stored routine that writes a caret-separated file and loads that
 * file into a table. Both public methods first put the given credentials and data string into
 * inherited connection fields, then call MethodCheck and return null if it refuses. The details
 * query is built by joining fixed fragments from the GeneratedODBC instance with an inline
 * subquery. Re-billing calls backoffice_report_generate_bill, checks the result text, then reads
 * the output file either straight from the server path or after a download to a local folder.
 * Exceptions are turned into the ref error string by BuildErrorMessage, and an empty table named
 * ReBillGeneration is returned.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using sydaRio.Class.Utility;
using System.Diagnostics;

namespace sydaRio.Class.Transactions.Bill
{
    public class DALDARA_ReBillGeneration : sydaRio.Class.Utility.DALDARA_Connection
    {
        /// <summary>
        /// Supplies the fixed SQL fragments that GetReBillGenerationDetails joins together.
        /// </summary>
        GeneratedODBC o=new GeneratedODBC();

        public DALDARA_ReBillGeneration()
        {
        }

        /// <summary>
        /// What a job returns when the licence check refuses it
        /// </summary>
        private static readonly DataTable DataTableNull = null;

        /// <summary>
        /// Writes a routine's failure to the log, after its time stamp
        /// </summary>
        private void WriteDALDARALog(string Title, string Message)
        {
            // Title and message are joined with no separator, so callers put their own separator
            // at the end of the title.
            LogMessage(Title + Message);
        }

        /// <summary>
        /// Returns bills for FirmNumber on AsonDate. It returns null when MethodCheck refuses and
        /// an empty table named ReBillGeneration when an exception occurs; in both cases the reason
        /// is reported through ReBillGenerationErrorMessage.
        /// </summary>
        public System.Data.DataTable GetReBillGenerationDetails(string UserName, string Password, string DataString, int FirmNumber, DateTime AsonDate, string FiredFrom, ref string ReBillGenerationErrorMessage)
        {
            try
            {
                OraUserName = UserName;
                OraPassword = Password;

                OraDataString = DataString;
                // On refusal the caller gets null, not an empty table, along with whatever
                // MethodCheck wrote into the ref string.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ReBillGenerationErrorMessage))
                {
                    return DataTableNull;
                }

                String myQuery = "";
                myQuery = myQuery + o.Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_COLUMN_1;
                myQuery = myQuery + o.Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_401_COLUMN_2;
                myQuery = myQuery + o.Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_COLUMN_3;
                // FirmNumber is appended right after the generated WHERE fragment, with no
                // quoting.
                myQuery = myQuery + o.Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_WHERE + FirmNumber;

                // The date uses the invariant culture so that it matches the 'DD/MM/YYYY' mask
                // whatever the machine's culture. For example, 5 March 2024 becomes '05/03/2024'.
                // Any time of day is dropped.
                myQuery = myQuery + string.Format(" BILTD_BILLNO mIN (select DALDARA_TO_CHAR(BILTD_BILLNO) from" +
                   " (select BILTD_FIRMNO , BILTD_BILLNO, BILTM_BILLDT, BILTM_FSSAITT,  max(case when( bilted_taxcode = taxtab_taxcode and taxtab_invacccode = 'BRAT') then bilted_amt end) as taxamt1," +
                   " max(case when( bilted_taxcode = taxtab_taxcode and taxtab_invacccode = 'ST') then bilted_amt  end) as taxamt2," +
                   " max(case when( bilted_taxcode = taxtab_taxcode and taxtab_invacccode = 'SC') then bilted_amt end) as taxamt3," +
                   " max(case when( bilted_taxcode = taxtab_taxcode and taxtab_invacccode = 'SHEC') then bilted_amt end) as taxamt4" +
                   " from billed, taxtab,billt,billm where bilttd_firmno = " + FirmNumber +
                   " and bilted_taxcode = taxtab_taxcode  AND (CASE WHEN BILTM_FSSAITT = '402' THEN billd_testcmpflag = 'T' END)" +

                   " group by BILTD_FIRMNO , BILTD_BILLNO, BILTM_BILLDT, BILTM_FSSAITT) where (CASE WHEN BILTM_FSSAITT = '402' THEN" +
                   " taxamt2 > 0 END) and BILTM_BILLDT = DALDARA_TO_DATE('{0}','DD/MM/YYYY')", AsonDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                // Only the first five bills, in ascending bill-number order, are returned.
                myQuery = myQuery + " ORDER BY BILTD_BILLNO ASC  FETCH FIRST 5 ROWS ONLY ";

                return ExecuteQuery(myQuery, ref ReBillGenerationErrorMessage);
            }
            catch (Exception ee)
            {
                ReBillGenerationErrorMessage = BuildErrorMessage(ee, 0, "DALDARA_ReBillGeneration", "GetReBillGenerationDetails");
                return new DataTable("ReBillGeneration");
            }
        }

        /// <summary>
        /// Generates the bill output file for the firm and date and loads it into a table. It
        /// returns null on a MethodCheck refusal and an empty table on any other failure.
        /// </summary>
        public System.Data.DataTable ReBillGeneration(string UserName, string Password, string DataString, int FirmNumber, DateTime AsonDate, int BillFrequency, 
            string FinancialYear,  bool STonNet, string FileName, string FiredFrom,string ServerOutPutPath,string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword, ref string ReBillGenerationErrorMessage)
        {
             try
            {
                string startMessage = "RE_BILLGENERATION User Name-{0}ason Date-{1}Password-{2}Bill Frequency-{3}";
                // The password is written to the trace as asterisks. Only the DB server user name,
                // the date and the bill frequency appear in clear.
                Trace.WriteLine(string.Format(startMessage, DBServerUserName, AsonDate, "********", BillFrequency));

                OraUserName = UserName;
                OraPassword = Password;

                OraDataString = DataString;
                if (!MethodCheck(FiredFrom, FirmNumber, ref ReBillGenerationErrorMessage))
                {
                    return DataTableNull;
                }

                string resultstr = string.Empty;

                string txnfle = FileName;

                // The first two entries are bare names and the rest are name=value pairs. The bill
                // frequency is always sent empty, and the BillFrequency argument appears only in
                // the trace. STonNet is sent as "True" or "False".
                ArrayList listKey = new ArrayList();
                listKey.Add("T_er_FIRMNO");
                listKey.Add("T_er_BILLDATE");
                listKey.Add("FN_ER_FIRMNO=" + FirmNumber);
                listKey.Add("FN_ER_FILENAME=" + FileName);
                listKey.Add("AD_BILL_FREQUENCY=" + string.Empty);
                listKey.Add("AD_FINANCIAL_YEAR=" + FinancialYear);
                listKey.Add("AD_STonNET=" + STonNet.ToString());

                // listValue refers to the same list as listKey.
                ArrayList listValue = listKey;                

                resultstr = ExecuteParameterizedQuery("backoffice_report_generate_bill", listValue, ref ReBillGenerationErrorMessage);

                string[] resultstr11 = { };
                
                // Only the first seven characters are compared with "SUCCESS". Any other result is
                // logged and stays the error message, and an empty table is returned without
                // reading the file. A result shorter than seven characters throws and ends in the
                // catch.
                if ("SUCCESS" != resultstr.Substring(0, 7))
                {
                    WriteDALDARALog(DateTime.Now.ToString() + " : ", resultstr);
                    return new DataTable("ReBillGeneration");
                }
                
                // A blank or whitespace-only ServerOutPutPath selects the download path; any other
                // value is read directly. A null path throws in Trim and ends in the catch.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    
                    // The trailing backslash lets the plain concatenation below form a path, so
                    // "C:\out" and "bills.txt" become "C:\out\bills.txt". The server path gets no
                    // such step.
                    if (!LocalOutPutPath.EndsWith(@"\"))
                    {
                        LocalOutPutPath = LocalOutPutPath + @"\";
                    }

                    // When the download does not report its success marker, its result becomes the
                    // error message and an empty table is returned.
                    resultstr = DownloadFile(FirmNumber, LocalOutPutPath, txnfle);
                    // Processing continues only when the download result starts with the nine
                    // characters "Error: $$". A result shorter than nine characters throws and
                    // ends in the catch.
                    if ("Error: $$" != resultstr.Substring(0, 9))
                    {
                        ReBillGenerationErrorMessage = resultstr;
                        return new DataTable("ReBillGeneration");
                    }
                    resultstr11 = File.ReadAllLines(string.Format("{0}{1}", LocalOutPutPath, txnfle));
                }
                else
                {
                    resultstr11 = File.ReadAllLines(string.Format("{0}{1}", ServerOutPutPath, txnfle));
                }
                             
                
                // The columns are added without a type, so every field is stored as a string.
                DataTable dt = new DataTable();
                               

                DataColumn FirmNumberColumn = dt.Columns.Add("FirmNumber"); 
                DataColumn BillNumberColumn = dt.Columns.Add("BillNumber"); 
                DataColumn BillDateColumn = dt.Columns.Add("BillDate");
                DataColumn FSSAIColumn = dt.Columns.Add("FSSAI");
                DataColumn GSTINColumn = dt.Columns.Add("GSTIN");
                DataColumn TotalBillAmountColumn = dt.Columns.Add("TotalBillAmount");
                DataColumn SGSTColumn = dt.Columns.Add("SGSTAmount");
                DataColumn CGSTColumn = dt.Columns.Add("CGSTAmount");
                DataColumn HSCGSTColumn = dt.Columns.Add("HSCGSTAmount");

                // Each line is split on '^' and fields 12 to 20 fill the nine columns in order. A
                // line with fewer than 21 fields throws, and the catch below returns an empty
                // table.
                resultstr11.Select(z => z.Split(new char[] {'^'})).ToList().ForEach(a =>
                {
                    DataRow row;
                    row = dt.Rows.Add(
                        a[12],
                        a[13],
                        a[14],
                        a[15],
                        a[16],
                        a[17],
                        a[18],
                        a[19],
                        a[20]

                        );
                });
                // The name is set so that a successful result carries the same table name as the
                // failure results.
                dt.TableName = "ReBillGeneration";
                return dt;
            }
            catch (Exception ee)
            {
                // This catch handles failures from the stored-routine call, the file reads and
                // short split lines alike, so the caller cannot tell them apart except by the
                // error message.
                ReBillGenerationErrorMessage = BuildErrorMessage(ee, 0, "DALDARA_ReBillGeneration", "ReBillGeneration");
                return new DataTable("ReBillGeneration");
            }
        }

    }
}
