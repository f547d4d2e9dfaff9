/*
 * Builds one SQL text for the general account master report, runs it through the inherited query
 * executor and returns the rows as a DataTable. The text is joined in a fixed order: package
 * header, parameters, begin, two installer blocks, cursor open, firm number, optional filters and
 * cursor close. Status comes back through the ref message, which holds the success code on success
 * and an error text otherwise.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_GeneralAccountMaster : DALDARA_Connection
    {
        public DALDARA_GeneralAccountMaster() { }

        /// <summary>
        /// Returns null when MethodCheck rejects the call or the query reports an error. On an
        /// exception it returns whatever dt holds then, which is the empty table made at the start
        /// unless ExecuteQuery had already returned.
        /// </summary>
        public DataTable GeneralAccountMaster(string UserName, string Password, string DataString, int FirmNumber, string FromAccountCode, string ToAccountCode, string FromAccountName, string ToAccountName, string UDSAccountCode, string FiredFrom, ref string GeneralAccountMaster_ErrorMessage)
        {
            DataTable dt = new DataTable();
            try
            {
                // The credentials are stored on the instance before the check and the query run,
                // and they stay set after this call.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (!MethodCheck(FiredFrom, FirmNumber, ref GeneralAccountMaster_ErrorMessage)) return null;

                string _SQLQueryString = string.Empty;
                string _ErrorMessage = string.Empty;
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER);
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_PARAMETERS);
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_BEGIN);
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries_Install.DALDARA_PKG_REPORTS_INSTALLER_1);
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries_Install.DALDARA_PKG_REPORTS_INSTALLER_2);
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_OPENCURSOR);

                // The firm number and every filter land after the cursor-open fragment and before
                // the close fragment.
                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Binders.FIRMNUMBER, FirmNumber.ToString());

                // CombinedText is read from the instance, not from the parameters. Its separators
                // become quoted separators before binding.
                if (!string.IsNullOrEmpty(CombinedText)) _SQLQueryString += EvaluateSQLQuery_Binder(EnDALDARA_Binders.ACCOUNTNUMBER, CombinedText.Replace(EnDALDARA_Binders.SEPARATOR, EnDALDARA_Binders.SEPARATOR_QUOTED));
                // Each filter is added only when its argument is non-empty. All of them use
                // EQUALS, including the from and to pairs.
                if (!string.IsNullOrEmpty(UDSAccountCode)) _SQLQueryString += EvaluateSQLQuery_BinderDynamic(EnDALDARA_BinderOperands.EQUALS, "UDSACCOUNT", UDSAccountCode);
                if (!string.IsNullOrEmpty(FromAccountCode)) _SQLQueryString += EvaluateSQLQuery_BinderDynamic(EnDALDARA_BinderOperands.EQUALS, "FROMACCOUNT", FromAccountCode);
                if (!string.IsNullOrEmpty(ToAccountCode)) _SQLQueryString += EvaluateSQLQuery_BinderDynamic(EnDALDARA_BinderOperands.EQUALS, "TOACCOUNT", ToAccountCode);
                if (!string.IsNullOrEmpty(FromAccountName)) _SQLQueryString += EvaluateSQLQuery_BinderDynamic(EnDALDARA_BinderOperands.EQUALS, "FROMACCOUNTNAME", FromAccountName);
                if (!string.IsNullOrEmpty(ToAccountName)) _SQLQueryString += EvaluateSQLQuery_BinderDynamic(EnDALDARA_BinderOperands.EQUALS, "TOACCOUNTNAME", ToAccountName);

                _SQLQueryString = string.Concat(_SQLQueryString, EnDALDARA_Queries.DALDARA_PKG_REPORTS_GENERALACCOUNTMASTER_CLOSECURSOR);
                dt = ExecuteQuery(_SQLQueryString, ref _ErrorMessage);
                // An error counts only when the message is non-empty and lacks the success code,
                // ignoring case. An empty message means success.
                if ((_ErrorMessage.IndexOf(EnDALDARA_Messages.EC_SUCCESS, System.StringComparison.OrdinalIgnoreCase) < 0) && (_ErrorMessage.CompareTo(string.Empty) != 0))
                {
                    GeneralAccountMaster_ErrorMessage = string.Concat(EnDALDARA_Errors.FETCHING_REPORT, _ErrorMessage, Environment.NewLine);
                    return null;
                }
                ModifyTable(dt, DALDARA_Columns.DALDARA_COLUMNS_EMPTY.BENAME);
                GeneralAccountMaster_ErrorMessage = EnDALDARA_Messages.EC_SUCCESS;
                return dt;
            }
            catch (Exception _Exception)
            {
                // Builds the message with the information type and the report-fetch error prefix.
                GeneralAccountMaster_ErrorMessage = BuildErrorMessage(_Exception, EnDALDARA_Type.INFORMATION, EnDALDARA_Errors.FETCHING_REPORT, DALDARA_Columns.DALDARA_COLUMNS_EMPTY.BENAME);
                return dt;
            }
        }
    }
}
