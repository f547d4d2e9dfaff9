/*
 * Reads and writes voucher series rows for one firm and financial year through the inherited
 * connection helpers. VoucherSeries builds a SELECT over Sample_Series_Master filtered by firm and
 * year, runs it with ExecuteQuery and returns the named table, or an empty one with a message in
 * the ref parameter. AddEditDelete turns the series fields into a list of Name=value strings that
 * ExecuteParameterizedQuery applies to the table under the chosen action. Each method first copies
 * the caller's credentials and firm number into instance state before any base-class call.
 */
using System;
using System.Data;
using System.Collections;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_VoucherSeries : DALDARA_Connection 
    {
        /// <summary>
        /// Firm number of the latest call; both public methods overwrite it before reading it.
        /// </summary>
        private int Firms;
        #region VoucherSeries Section 
        public DALDARA_VoucherSeries()
        { }
        /// <summary>
        /// Returns the series rows of one firm and financial year, or an empty DataTable when the
        /// caller check, the query or anything else fails. The ref message explains the result and
        /// is set to OPERATION_SUCCESSFUL only on success.
        /// </summary>
        public DataTable VoucherSeries(
            string UserName,
            string Password,
            string DataString, int FirmNumber, string FiredFrom, string FinancialYear,
            ref string VoucherSeries_ErrorMessge)
        {
            try
            {
                DataTable dtrVoucherSeries = new DataTable();
                string strErrors = string.Empty;
                string strSqlQuery = string.Empty;
                // The credentials are stored on the inherited properties before MethodCheck and
                // ExecuteQuery run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                Firms = FirmNumber;

                // On rejection the message is whatever MethodCheck wrote into the ref parameter.
                if (!MethodCheck(FiredFrom, FirmNumber, ref VoucherSeries_ErrorMessge))
                {
                    return new DataTable(); ;
                }
                strSqlQuery = "";
                // Callers read columns by the aliases VseID1 and Vse2 to Vse14; Financial_Year is
                // used only as a filter and is not returned.
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("Select FROM_M.Series_Code As VseID1, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Series_Description As Vse2, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Branch_Code As Vse3, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Series_Type As Vse4, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Series_Tag As Vse5, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Series_Month As Vse6, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Series_Date As Vse7, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Prefix1 As Vse8, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Last_No As Vse9, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Prefix2 As Vse10, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Suffix As Vse11, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Correlate As Vse12, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Bank_Code As Vse13, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Firm_No As Vse14 ");
                strSqlQuery = strSqlQuery + DALDARA_Functions.StringAppend("FROM Sample_Series_Master FROM_M  WHERE FROM_M.Firm_No=", Firms.ToString());
                // A null year is treated as empty, and single quotes are doubled so the value
                // stays inside the SQL literal; A'B becomes A''B. The quote opened here is closed
                // by the next append, giving Financial_Year='A''B' ORDER BY.
                strSqlQuery = strSqlQuery + DALDARA_Functions.StringAppend(" AND FROM_M.Financial_Year='", (FinancialYear ?? string.Empty).Replace("'", "''"));
                strSqlQuery = strSqlQuery + DALDARA_Functions.StringAppend("' ORDER BY FROM_M.Series_Code", "");
                dtrVoucherSeries = ExecuteQuery(strSqlQuery, ref strErrors);
                // Success is judged from the first seven characters of strErrors. On any other
                // text the query is appended to the message so the failing statement can be
                // traced.
                if (DALDARA_Functions.StringStrComp(strErrors.Substring(0, 7), "Success", 1) != 0)
                {
                    VoucherSeries_ErrorMessge = DALDARA_Functions.StringAppend(strErrors, "  ", strSqlQuery);
                    return new DataTable(); ;
                }
                VoucherSeries_ErrorMessge = DALDARA_Conventions.OPERATION_SUCCESSFUL;
                // The name is set only on success, so an empty unnamed table marks a failed call.
                dtrVoucherSeries.TableName = DALDARA_Information.SetString("VoucherSeries");
                return dtrVoucherSeries;
            }
            catch (Exception Ex)
            {
                // Any exception yields an empty table and a message built from the exception, a
                // numeric code read from EmbeddedBlobReader and labels naming this method and its
                // table.
                VoucherSeries_ErrorMessge = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(22148), DALDARA_Information.SetString("VoucherSeries, DATA"), DALDARA_Information.SetString("Sample_Series_Master"));
                return new DataTable(); ;
            }
        }

        /// <summary>
        /// Inserts, changes or removes one series row depending on EntryMode and returns the
        /// outcome text, which is also written to the ref message.
        /// </summary>
        public string AddEditDelete(
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            string FinancialYear,
            string EntryMode,
            string SeriesCode,
            string SeriesDescription,
            string BranchCode,
            string SeriesTag,
            string SeriesType,
            string SeriesMonth,
            string SeriesDate,
            int LastNo,
            int Correlate,
            string BankCode,
             
            ref string VoucherSeries_ErrorMessge)
        {
            try
            {
                string strErrors = string.Empty;
                string CZ;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                Firms = FirmNumber;

                ArrayList Sample_Collection;
                Sample_Collection = new ArrayList();
                int i;
                // The empty first entry puts the Action entry at index 1 and the fields after it.
                i = Sample_Collection.Add("");
                // Only the three mode constants are accepted; any other value, null included,
                // returns an error message before any database call.
                if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_NEW))
                {
                    i = Sample_Collection.Add("Action=NEW");
                }
                else if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_MODIFY))
                {
                    i = Sample_Collection.Add("Action=MODIFY");
                }
                else if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_DELETE))
                {
                    i = Sample_Collection.Add("Action=DELETE");
                }
                else
                {
                    VoucherSeries_ErrorMessge = "Please Select Correct Mode ...";
                    return VoucherSeries_ErrorMessge;
                }

                // Values are appended as given, so a null string argument yields just the name and
                // the equals sign.
                i = Sample_Collection.Add("Firm_No=" + Firms.ToString());
                i = Sample_Collection.Add("Series_Code=" + SeriesCode);
                i = Sample_Collection.Add("Series_Description=" + SeriesDescription);
                i = Sample_Collection.Add("Branch_Code=" + BranchCode);
                i = Sample_Collection.Add("Series_Tag=" + SeriesTag);
                i = Sample_Collection.Add("Series_Type=" + SeriesType);
                i = Sample_Collection.Add("Series_Month=" + SeriesMonth);
                i = Sample_Collection.Add("Series_Date=" + SeriesDate);
                // The integer fields are sent as decimal text, so LastNo 40 becomes "Last_No=40".
                i = Sample_Collection.Add("Last_No=" + LastNo.ToString());
                i = Sample_Collection.Add("Correlate=" + Correlate.ToString());
                i = Sample_Collection.Add("Bank_Code=" + BankCode);
                // The financial year is sent as a field of the row, matching the year filter that
                // VoucherSeries applies when reading.
                i = Sample_Collection.Add("Financial_Year=" + FinancialYear);
                // The outcome text arrives through strErrors, which becomes both the ref message
                // and the return value.
                CZ = ExecuteParameterizedQuery("SAMPLE_SERIES_MASTER", Sample_Collection, ref strErrors);
                VoucherSeries_ErrorMessge = strErrors;
                return VoucherSeries_ErrorMessge;
            }
            catch (Exception Ex)
            {
                // Exceptions become a message the same way as in VoucherSeries, but with a
                // different code read from EmbeddedBlobReader.
                VoucherSeries_ErrorMessge = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(22152), "VoucherSeries, DATA", "Sample_Series_Master");
                return VoucherSeries_ErrorMessge;
            }


        }
         
         

        #endregion
    }
}
