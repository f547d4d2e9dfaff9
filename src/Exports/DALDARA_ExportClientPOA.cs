/*
 * Exports client POA (power of attorney) data for one firm through the inherited database
 * connection helpers. Each public method first stores the credentials and firm number in shared
 * instance state, then must pass MethodCheck before it touches the database. One path selects POA
 * detail columns, writes each row to an ini-style file in the application folder and returns the
 * table. The other sends an export request procedure a list of NAME=value parameters and turns its
 * status text into a return value. Failures come back through the ref message, built by
 * BuildErrorMessage with a code specific to each method.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections;

namespace sydaRio.Class.Exports
{
    public sealed class DALDARA_ExportClientPOA : sydaRio.Class.Utility.DALDARA_Connection
    {
        // Fields
        private int intFirmNumber;

        // Methods
        public DALDARA_ExportClientPOA()
        {
        }

        /// <summary>
        /// Returns the POA detail rows and writes them to INT_CLIENT_POA_DETAIL.ini as a side
        /// effect. If MethodCheck fails, it returns an empty table and leaves the reason in
        /// ExportMasterErrorMessage.
        /// </summary>
        public DataTable GetClientPOAToExport(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ExportMasterErrorMessage)
        {
            StringBuilder objWebSeriveStringBuilder = new StringBuilder();
            try
            {
                // These assignments must come before ExecuteQuery, because the query runs on the
                // connection details held in these inherited properties.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.intFirmNumber = FirmNumber;
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ExportMasterErrorMessage))
                {
                    return new DataTable();
                }
                
                
                // Append returns the same builder, so every objWebSeriveSelect local points to one
                // object, and the query text is these fragments joined in this order.
                StringBuilder objWebSeriveSelectB = objWebSeriveStringBuilder.Append(" SELECT DP.DEMAT_ACCT_NO ");

                StringBuilder objWebSeriveSelectC = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_1 ");

                StringBuilder objWebSeriveSelectD = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_2 ");

                StringBuilder objWebSeriveSelectE = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_3 ");

                StringBuilder objWebSeriveSelectF = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_4 ");

                StringBuilder objWebSeriveSelectG = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_5 ");

                StringBuilder objWebSeriveSelectH = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_6 ");

                StringBuilder objWebSeriveSelectI = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_7 ");

                StringBuilder objWebSeriveSelectJ = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_8 ");

                StringBuilder objWebSeriveSelectK = objWebSeriveStringBuilder.Append(" ,POADTL.POA_EXECUTANT_ADINF_BASIC ");

                // The schema name carries the firm number, so firm 12 reads
                // DCMSDP12.HOLDING_DETAILS.
                StringBuilder objWebSeriveSelectL = objWebSeriveStringBuilder.Append(String.Format(" ,(SELECT TABLEDATA FROM DCMSDP{0}.HOLDING_DETAILS WHERE H.H_HOLDING_ACT_PRIORTY = 1) ACCOUNT_A1  ", intFirmNumber));

                StringBuilder objWebSeriveSelectQ = objWebSeriveStringBuilder.Append(" ,DP.DP_DELIVERY_TYPE ");

                StringBuilder objWebSeriveSelectR = objWebSeriveStringBuilder.Append(" ,DP.DP_INTRODUCER");

                DataTable objAddPOADetail = new DataTable();

                DataTable objWebServiceDataTable = ExecuteQuery(objWebSeriveStringBuilder.ToString(), ref ExportMasterErrorMessage);

                // Runs on whatever ExecuteQuery returned, so the file written here matches the
                // table handed back to the caller.
                FlatFileCreateAndDelete(objWebServiceDataTable, "INT_CLIENT_POA_DETAIL.ini");

                objWebSeriveStringBuilder.Clear();
                objWebSeriveStringBuilder = null;

                return (objWebServiceDataTable);
            }
            catch (Exception o_Exception)
            {
                // Code 27528 marks failures in this method. The table returned below has no
                // columns and is named after the export file.
                ExportMasterErrorMessage = this.BuildErrorMessage(o_Exception, 27528, string.Empty, string.Empty);
                return new DataTable("INT_CLIENT_POA_DETAIL.ini");
            }
        }


        /// <summary>
        /// Returns the procedure's status text when it passes the check below, "E-2" when it does
        /// not, or an error message. ExportMasterErrorMessage is set on every path through the
        /// method.
        /// </summary>
        public string ExportClientMaster(string UserName, string Password, string DataString, string DPID, string FileName, int FirmNumber, string FiredFrom, ref string ExportMasterErrorMessage)
        {
            var strErrorRemarks = string.Empty;
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.intFirmNumber = FirmNumber;
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ExportMasterErrorMessage))
                {
                    return (ExportMasterErrorMessage);
                }
                 strErrorRemarks = string.Empty;
                 string strExecutionStatus = string.Empty;


                 // The first entry is the DbType, and each later entry is a NAME=value string.
                 ArrayList alParamList = new ArrayList();
                 alParamList.Add(DbType.String);
                 alParamList.Add(string.Concat("DPID=", DPID));
                 alParamList.Add(string.Concat("FIRMNUMBER=", intFirmNumber.ToString()));
                 alParamList.Add(string.Concat("FILENAME=", FileName));
                 // DateTime.Now is turned into text using the current culture's date format.
                 alParamList.Add(string.Concat("RET_REMARKS=", DateTime.Now));

                 // The assigned return value replaces whatever the procedure left in the ref
                 // argument.
                 strExecutionStatus = ExecuteParameterizedQuery("DALDARA_WS_CLIENT_POA_EXPORT_REQUEST", alParamList, ref strExecutionStatus);



                // The status passes if "EXPORT RESPONSE" contains its first three characters. For
                // example, "EXP..." passes, but "ERR..." does not, because "ERR" does not appear
                // in that text.
                if (DirectoryExist(strExecutionStatus.Substring(0, 3), "EXPORT RESPONSE"))
                {
                    ExportMasterErrorMessage = strExecutionStatus;
                    return ExportMasterErrorMessage;
                }
                ExportMasterErrorMessage = strExecutionStatus;
                return "E-2";
            }
            catch (Exception o_Exception)
            {
                // Code 27536 marks failures in this method. This handler also receives the
                // exception Substring throws when the status has fewer than three characters.
                ExportMasterErrorMessage = this.BuildErrorMessage(o_Exception, 27536, string.Empty, string.Empty);
                return ExportMasterErrorMessage;
            }
        }

        /// <summary>
        /// Writes the table to FileName in the application folder, one [section] per row with a
        /// COLUMN=value line per column, after deleting the file an earlier export left there.
        /// </summary>
        private static void FlatFileCreateAndDelete(DataTable Table, string FileName)
        {
            string strPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            if (System.IO.File.Exists(strPath))
            {
                System.IO.File.Delete(strPath);
            }
            StringBuilder sbFile = new StringBuilder();
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                // Section numbers start at 1, so the first row is written under [1]. An empty
                // table produces an empty file.
                sbFile.AppendLine("[" + (i + 1) + "]");
                foreach (DataColumn dc in Table.Columns)
                {
                    // Convert.ToString turns DBNull into an empty string, so a null column is
                    // written as COLUMN= with nothing after it.
                    sbFile.AppendLine(dc.ColumnName + "=" + Convert.ToString(Table.Rows[i][dc]));
                }
            }
            System.IO.File.WriteAllText(strPath, sbFile.ToString());
        }

        /// <summary>
        /// Whether Entry is listed in Directory
        /// </summary>
        private static bool DirectoryExist(string Entry, string Directory)
        {
            // string.Contains compares ordinally and is case-sensitive, so "exp" does not match
            // "EXPORT RESPONSE".
            return Directory.Contains(Entry);
        }
    }
}
