using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Linq;
using System.Text;

using sydaRio.Class.Utility;
using sydaRio.Properties;

namespace sydaRio.Class.Reports
{
    #region Journal Voucher
    /// <summary>
    /// Journal Voucher Report Class
    /// </summary>
    public sealed class DALDARA_JournalVoucher : DALDARA_Connection
    {

        #region Constructors

        #region Parameterless
        /// <summary>
        /// JournalVoucher Constructor without parameter
        /// </summary>
        public DALDARA_JournalVoucher() { }
        #endregion

        #endregion

        /// <summary>
        /// JournalVoucher Function for Getting Journal Voucher
        /// </summary>
        /// <param name="UserName">Oracle UserName</param>
        /// <param name="Password">Oracle Password</param>
        /// <param name="DataString">Data String Like DATA5</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FromJVDate">From JV Date</param>
        /// <param name="ToJVDate">To JV Date</param>
        /// <param name="FromAccountNumber">From Account Number</param>
        /// <param name="ToAccountNumber">To Account Number</param>
        /// <param name="FromAccountName">From Account Name</param>
        /// <param name="ToAccountName">To Account Name</param>
        /// <param name="FromVoucherNumber">From Voucher Number</param>
        /// <param name="ToVoucherNumber">To Voucher Number</param>
        /// <param name="UDSAccountNumber">UDS Account Number</param>
        /// <param name="FinancialYear">Financial Year</param>
        /// <param name="JournalVoucher_ErrorMessage">Error Message if any occured during processing</param>
        /// <param name="FiredFrom">Enum type telling from where the method i.e. DLL is getting fired</param>
        /// <returns>DataTable</returns>
        public DataTable JournalVoucher(string UserName, string Password, string DataString, int FirmNumber, DateTime FromJVDate, DateTime ToJVDate, string FromAccountNumber, string ToAccountNumber, string FromAccountName, string ToAccountName, string FromVoucherNumber, string ToVoucherNumber, string UDSAccountNumber, string FinancialYear, string FiredFrom, ref string JournalVoucher_ErrorMessage)
        {
            #region Local_Variable
            // The table is created up front so the catch block always has one to return. It stays
            // empty if the failure comes before the query runs.
            DataTable dtbl_JournalVoucher = new DataTable();
            #endregion

            try
            {
                this.OraUserName = UserName;                   //Set Username for the Connection                
                this.OraPassword = Password;                   //Set Password for the Connection                
                this.OraDataString = DataString;               //Set Datastring for the Connection                
                // MethodCheck fills the error message through the ref parameter. On failure the
                // method returns null instead of a table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref JournalVoucher_ErrorMessage))
                {                    
                    return null;
                }

                #region Build_Query_to_Get_JournalVoucher_Data

                // The builder and error holder live inside the try block. Nothing in the catch
                // block reads them.
                StringBuilder _sb_Query = new StringBuilder();

                string err_message = string.Empty;

                // No separators are added between these pieces, so each constant must carry its
                // own commas and spacing. The order here is the order of the text sent to the
                // database.
                _sb_Query.Append(Constants.DALDARA_Transaction_FLEX_TOP);
                _sb_Query.Append(Constants.DALDARA_Transaction_ACSEG5);
                _sb_Query.Append(Constants.ACCOUNT_NAME);
                _sb_Query.Append(Constants.TRAN_VOUCHER_NO);
                _sb_Query.Append(Constants.DALDARA_Transaction_TRAN_TYPE);
                _sb_Query.Append(Constants.DALDARA_Transaction_TRAN_DATE);
                _sb_Query.Append(Constants.DALDARA_Transaction_TRAN_MASTER_NO);
                _sb_Query.Append(Constants.DALDARA_Transaction_REF_NO_2);
                _sb_Query.Append(Constants.DEBIT_AMOUNT);
                _sb_Query.Append(Constants.CREDIT_AMOUNT);
                _sb_Query.Append(Constants.DALDARA_Transaction_SHORT_NARRATION);
                _sb_Query.Append(Constants.COST_CENTRE);
                _sb_Query.Append(Constants.PRODUCT);
                _sb_Query.Append(Constants.Foreign_Currency);
                _sb_Query.Append(Constants.CHQ_DET);
                _sb_Query.Append(Constants.VARIOUS_ACOUNT);
                _sb_Query.Append(Constants.CASH_FLOW_CODE);
                _sb_Query.Append(Constants.HOST);

                //FirmNumber
                _sb_Query.AppendFormat(Constants.WHERE_FIRM_NUMBER, FirmNumber);

                //Query with Financial Year
                _sb_Query.AppendFormat(Constants.WHERE_FINANCIAL_YEAR_2, (FinancialYear ?? string.Empty).Replace("'", "''"));

                //Query with From Date To Date
                _sb_Query.AppendFormat(Constants.WHERE_Date_BETWEEN_DATE, FromJVDate, ToJVDate);

                //Query with Combined Text
                if (!Misc.IsEmpty((object)CombinedText))
                {
                    // This uses the Journal Voucher replacement constant, not the Journal Register
                    // one. The same inherited CombinedText gets different substitutions in the two
                    // reports.
                    _sb_Query.AppendFormat(Constants.WHERE_COMBINED_TEXT, CombinedText.Replace(Constants.CombinedText_Search, Constants.CombinedText_Replace_JournalVoucher));
                }

                //Query with UDS Account Number
                if (!Misc.IsEmpty((object)UDSAccountNumber))
                {
                    // Each quote is doubled so it stays inside the literal, e.g. A'B is written as
                    // A''B. The same rule applies to every text filter below.
                    _sb_Query.Append(string.Format(" AND FLEX_SEG_CODE = '{0}'", UDSAccountNumber.Replace("'", "''"))); 
                }

                //Query with From Account Number
                if (!Misc.IsEmpty((object)FromAccountNumber))
                {
                    // The From and To account numbers are matched exactly against two separate
                    // columns. They do not bound a range.
                    _sb_Query.Append(string.Format(" AND FROM_ACCOUNT_CODE = '{0}'", FromAccountNumber.Replace("'", "''")));
                }

                //Query with To Account Number
                if (!Misc.IsEmpty((object)ToAccountNumber))
                {
                    _sb_Query.Append(string.Format(" AND TO_ACCOUNT_CODE = '{0}'", ToAccountNumber.Replace("'", "''")));
                }

                //Query with From Account Name
                if (!Misc.IsEmpty((object)FromAccountName))
                {
                    // Account names are compared with =, so they must match the stored value in
                    // full, including case and spacing.
                    _sb_Query.Append(string.Format(" AND FROM_ACCOUNT_NAME = '{0}'", FromAccountName.Replace("'", "''")));
                }

                //Query with To Account Name
                if (!Misc.IsEmpty((object)ToAccountName))
                {
                    _sb_Query.Append(string.Format(" AND TO_ACCOUNT_NAME = '{0}'", ToAccountName.Replace("'", "''")));
                }

                //Query with From Voucher Number
                if (!Misc.IsEmpty((object)FromVoucherNumber))
                {
                    // The voucher number bounds are inclusive and independent, so either may be
                    // left empty for an open range.
                    _sb_Query.Append(string.Format(" AND TRAN_VOUCHER_NO >= '{0}'", FromVoucherNumber.Replace("'", "''")));
                }

                //Query with To Voucher Number
                if (!Misc.IsEmpty((object)ToVoucherNumber))
                {
                    _sb_Query.Append(string.Format(" AND TRAN_VOUCHER_NO <= '{0}'", ToVoucherNumber.Replace("'", "''")));
                }

                // Rows always come back in TRAN_MASTER_NO order. This report has no sort-order
                // option.
                _sb_Query.Append(" ORDER BY TRAN_MASTER_NO");
                #endregion;

                dtbl_JournalVoucher = ExecuteQuery(_sb_Query.ToString(), ref err_message);
                if (!Misc.IsBlank(err_message))
                {
                    JournalVoucher_ErrorMessage = Misc.getString(Resources.Messages.Error_In_Running_Report).Replace(Constants.PARA_xxx, err_message) + Misc.getMessageForFooter();
                    // A query error returns null here, while an exception returns a table. Callers
                    // can get either null or a table together with an error message.
                    return null;
                }
                
                // TableName is set only on success, so a table returned from the catch block keeps
                // its default name.
                dtbl_JournalVoucher.TableName = Constants.TABLE_JournalVoucher;
                JournalVoucher_ErrorMessage = string.Empty;
                return dtbl_JournalVoucher;
            }
            catch(Exception ex)
            {
                // This returns the empty table created above, or the result of ExecuteQuery if the
                // exception came after that call.
                JournalVoucher_ErrorMessage = BuildErrorMessage(ex, Constants.ERROR_CODE, Resources.Messages.Code_Location, Constants.TABLE_JournalVoucher);
                return dtbl_JournalVoucher;

            }           
        }
    }
    #endregion
}
