using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Linq;
using System.Text;

using sydaRio.Class.Utility;
using sydaRio.Properties;

namespace sydaRio.Class.Reports
{
    #region Journal Register

    /// <summary>
    /// Journal Register Report Class
    /// </summary>
    public sealed class DALDARA_JournalRegister : DALDARA_Connection
    {
        #region Enumerator

        /// <summary>
        /// Journal Register Type Enumerator
        /// </summary>
        public enum JournalRegisterType
        {
            /// <summary>
            /// The trailing numbers are the implicit int values. Adding a member above another
            /// shifts every value after it.
            /// </summary>
            All,                            //0
            Manual_Journal_Voucher,         //1
            Financial_Transfer_Journal_Voucher,//2
            Import_Journal_Voucher,         //3
            Interest_Calculation            //4
        }

        #endregion

        #region Constructors

        #region Parameterless
        /// <summary>
        /// JournalRegister Constructor without parameter
        /// </summary>
        public DALDARA_JournalRegister() { }
        #endregion

        #endregion

        /// <summary>
        /// JournalRegister Function for Getting Journal Register
        /// </summary>
        /// <param name="UserName">Oracle UserName</param>
        /// <param name="Password">Oracle Password</param>
        /// <param name="DataString">Data String Like DATA5</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FromJVDate">From JV Date</param>
        /// <param name="ToJVDate">To JV Date</param>
        /// <param name="FinancialYear">Financial Year</param>
        /// <param name="BranchCode">Branch Code</param>
        /// <param name="FromJVCode">From JV Code</param>
        /// <param name="ToJVCode">To JV Code</param>
        /// <param name="JVType">Journal Register Type Selected</param>
        /// <param name="SortOrder">Sort Order Like 0 for Asscending and 1 for Desscending</param>
        /// <param name="JournalRegister_ErrorMessage">Error Message if any occured during processing</param>
        /// <param name="FiredFrom">Enum type telling from where the method i.e. DLL is getting fired</param>
        /// <returns>DataTable</returns>
        public DataTable JournalRegister(string UserName, string Password, string DataString, int FirmNumber, DateTime FromJVDate, DateTime ToJVDate, string FinancialYear, string BranchCode, string FromJVCode, string ToJVCode, JournalRegisterType JVType, int SortOrder, string FiredFrom, ref string JournalRegister_ErrorMessage)
        {
            #region Local_Variable
            DataTable dtbl_JournalRegister = new DataTable();
            StringBuilder _sb_Query = new StringBuilder();

            string err_message = string.Empty;

            #endregion

            try
            {
                // The credentials are stored on this instance before the check and the query. They
                // stay there for later calls on the same object.
                this.OraUserName = UserName;                   //Set Username for the Connection                
                this.OraPassword = Password;                   //Set Password for the Connection                
                this.OraDataString = DataString;               //Set Datastring for the Connection                
                // MethodCheck fills the error message through the ref parameter. On failure the
                // method returns null instead of a table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref JournalRegister_ErrorMessage))
                {
                    return null;
                }

                #region Build_Query_to_Get_JournalRegister_Data

                // No separators are added between these pieces, so each constant must carry its
                // own commas and spacing. The order here is the order of the text sent to the
                // database.
                _sb_Query.Append(Constants.TRANSACTION_DATE);
                _sb_Query.Append(Constants.BTCH_NO);
                _sb_Query.Append(Constants.ACSEG5);
                _sb_Query.Append(Constants.VOUCHER_NO);
                _sb_Query.Append(Constants.DEBIT_AMOUNT);
                _sb_Query.Append(Constants.CREDIT_AMOUNT);
                _sb_Query.Append(Constants.SHORT_NARRATION);
                _sb_Query.Append(Constants.AUTO_REVERSAL);
                _sb_Query.Append(Constants.CO_CNT);
                _sb_Query.Append(Constants.CASH_FLOW_CODE);
                _sb_Query.Append(Constants.HOST);

                //FirmNumber
                _sb_Query.AppendFormat(Constants.WHERE_FIRM_NUMBER, FirmNumber);

                //Query for whether selected date is within the Financial Year or not
                _sb_Query.AppendFormat(Constants.WHERE_Date_BETWEEN_DATE, FromJVDate, ToJVDate);

                //Query with Financial Year
                _sb_Query.AppendFormat(Constants.WHERE_Financial_Year, (FinancialYear ?? string.Empty).Replace("'", "''"));

                //Query with Combined Text
                if (!Misc.IsEmpty((object)CombinedText))
                {
                    // CombinedText is an inherited member, not a parameter. Its search token is
                    // swapped for the Journal Register replacement before the text is added.
                    _sb_Query.AppendFormat(Constants.WHERE_COMBINED_TEXT, CombinedText.Replace(Constants.CombinedText_Search, Constants.CombinedText_Replace_JournalRegister));
                }

                //Query with Branch Code
                if (!Misc.IsEmpty(BranchCode))
                {
                    // Each quote is doubled so it stays inside the literal, e.g. A'B is written as
                    // A''B.
                    _sb_Query.Append(string.Format(" AND FLEX_TOP = '{0}'", BranchCode.Replace("'", "''")));
                }

                //Query with From JV Code
                if (!Misc.IsEmpty(FromJVCode))
                {
                    // The JV code bounds are inclusive and independent, so either end may be left
                    // empty for an open range.
                    _sb_Query.Append(string.Format(" AND BTCH_NO >= '{0}'", FromJVCode.Replace("'", "''")));
                }

                //Query with To JV Code
                if (!Misc.IsEmpty(ToJVCode))
                {
                    _sb_Query.Append(string.Format(" AND BTCH_NO <= '{0}'", ToJVCode.Replace("'", "''")));
                }

                switch (JVType)
                {
                    // Manual vouchers cover two transaction types, JV and ANN.
                    case JournalRegisterType.Manual_Journal_Voucher:
                        _sb_Query.Append(" AND TRAN_TYPE in ('JV','ANN')");
                        break;

                    case JournalRegisterType.Financial_Transfer_Journal_Voucher:
                        _sb_Query.Append(" AND TRAN_TYPE = 'FTR'");
                        break;

                    case JournalRegisterType.Import_Journal_Voucher:
                        _sb_Query.Append(" AND TRAN_TYPE = 'IPT'");
                        break;

                    case JournalRegisterType.Interest_Calculation:
                        _sb_Query.Append(" AND TRAN_TYPE = 'INT'");
                        break;
                    // All adds no type filter, and so does any int cast to this enum outside the
                    // named values. Both return every type.
                    case JournalRegisterType.All:
                        break;
                    default:
                        break;
                }


                // Only 0 gives ascending order. Any other value sorts date and batch descending,
                // while branch, type and voucher number stay ascending.
                if (SortOrder == 0)
                {
                    _sb_Query.Append(" ORDER BY TRAN_DATE,PASSING_BRANCH,TRAN_TYPE,BTCH_NO,VOUCH_NO");
                }
                else
                {
                    _sb_Query.Append(" ORDER BY TRAN_DATE DESC,PASSING_BRANCH,TRAN_TYPE,BTCH_NO DESC,VOUCH_NO");
                }

                #endregion

                // Query errors come back in err_message rather than as an exception.
                dtbl_JournalRegister = ExecuteQuery(_sb_Query.ToString(), ref err_message);
                if (!Misc.IsBlank(err_message))
                {
                    // On a query error the table from ExecuteQuery is still returned, without its
                    // TableName. Callers must check the message, not the result.
                    JournalRegister_ErrorMessage = Misc.getString(Resources.Messages.Error_In_Running_Report).Replace(Constants.PARA_xxx, err_message) + Misc.getMessageForFooter();
                    return dtbl_JournalRegister;
                }

                dtbl_JournalRegister.TableName = Constants.TABLE_JournalRegister;
                // The message is cleared only here, on the success path.
                JournalRegister_ErrorMessage = string.Empty;
                return dtbl_JournalRegister;
            }
            catch (Exception ex)
            {
                // The table returned here is either the empty one created above or whatever
                // ExecuteQuery had already returned.
                JournalRegister_ErrorMessage = BuildErrorMessage(ex, Constants.ERROR_CODE, Resources.Messages.Code_Location, Constants.TABLE_JournalRegister);
                return dtbl_JournalRegister;
            }
        }
    }
    #endregion
}
