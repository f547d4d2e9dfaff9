/*
 * Fetches voucher series master records into a DataTable and reports the outcome to the caller
 * through the ref message string instead of by throwing. The caller's user name, password and data
 * string are stored on the instance before MethodCheck and ExecuteQuery run. The method then
 * builds one query string from fixed fragments, the firm number, the financial year and whichever
 * optional filters hold a value. It runs that string through ExecuteQuery and compares the
 * returned status text with the success string to decide between an error path and a named result
 * table.
 */
using System;
using System.Data;

using Oracle.ManagedDataAccess.Client;

using sydaRio.Class.Utility;
using System.Runtime.CompilerServices;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// This class is used to get records of Voucher Series Master from Database.
    /// </summary>
    sealed public class DALDARA_VoucherSeriesMaster : DALDARA_Connection
    {
        #region Constructor
        /// <summary>
        /// This is the Default constructor of the class DALDARA_VoucherSeriesMaster.
        /// </summary>
        public DALDARA_VoucherSeriesMaster()
        {
        }
        #endregion  Constructor

        #region VoucherSeriesMaster
        /// <summary>
        /// This method is used to fatch records from Database.
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <param name="Password">Password</param>
        /// <param name="DataString">Company UNIQUE Confirmation String</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FromVSCode">VS Code</param>
        /// <param name="ToVSCode">VS Code</param>
        /// <param name="FromVSName">VS Name</param>
        /// <param name="ToVSName">VS Name</param>
        /// <param name="UDSVSCode">Voucher Type</param>
        /// <param name="FinancialYear">Financial Year</param>
        /// <param name="FiredFrom">Firing For</param>
        /// <param name="VoucherSeriesMaster_ErrorMessage"> Return error message on execution time</param>
        /// <returns>Data table in object form.</returns>
        public DataTable VoucherSeriesMaster(string UserName, string Password, string DataString, int FirmNumber, string FromVSCode, string ToVSCode, string FromVSName, string ToVSName, string UDSVSCode, string FinancialYear, string FiredFrom, ref string VoucherSeriesMaster_ErrorMessage)
        {
            // Created before the try so the early-check and exception paths have a table to return
            // instead of null.
            DataTable ls_dtVoucherSeriesMaster = new DataTable();
            try
            {
                #region Verify Username/Password
                // These instance values are set before MethodCheck. When the check fails, the
                // empty table is returned and the caller's message is whatever MethodCheck wrote
                // through the ref argument.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                if (!MethodCheck(FiredFrom, FirmNumber, ref VoucherSeriesMaster_ErrorMessage))
                {
                    return ls_dtVoucherSeriesMaster;
                }
                #endregion Verify Username/Password

                #region variables declaration

                string lsVoucherSeriesMaster = string.Empty;
                // Receives ExecuteQuery's status on its own, so the caller's message is set only
                // after the outcome has been checked.
                string lsVoucherSeriesMaster_ErrorMessage = string.Empty;

                #endregion variables declaration

                #region selection Criteria

                // The fixed fragments are appended in this order to form the start of the query
                // text. Reordering them changes the resulting string. The firm number is joined in
                // through StringConcatenation.
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSCode;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSName;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSSrtuccLevel;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSListID;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSClassType;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSClassIfSet;
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSUSDUDSVSCode;
                lsVoucherSeriesMaster = StringHelper.StringConcatenation(lsVoucherSeriesMaster, msComman_sp_VoucherSeriesMaster.cs_VSFirmNo, FirmNumber);

                // The from-date comes from shared state on msComman, not from a parameter. It is
                // appended, formatted with cs_VSFromDateFormat, only when CheckNull reports a
                // value.
                if (!StringHelper.CheckNull(msComman.mdt_VSFromDate))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_VSFromDate, StringHelper.DateDisplay(msComman.mdt_VSFromDate, msComman_sp_VoucherSeriesMaster.cs_VSFromDateFormat));
                }

                // The financial year fragment is appended on every call, even when the argument is
                // empty, unlike the optional filters below.
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_FinancialYear, FinancialYear);

                // Each optional filter is added only when CheckNull reports a value. For example,
                // with FromVSCode set and ToVSCode empty, only the lower-bound code fragment is
                // appended.
                if (!StringHelper.CheckNull(UDSVSCode))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_UDSVSCode, UDSVSCode);
                }
                if (!StringHelper.CheckNull(FromVSCode))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_FromVSCode, FromVSCode);
                }
                if (!StringHelper.CheckNull(ToVSCode))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_ToVSCode, ToVSCode);
                }
                if (!StringHelper.CheckNull(FromVSName))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_FromVSName, FromVSName);
                }
                if (!StringHelper.CheckNull(ToVSName))
                {
                    lsVoucherSeriesMaster = lsVoucherSeriesMaster + SetSingleAmpersandSign.SetAmpersandSign(msComman_sp_VoucherSeriesMaster.cs_ToVSName, ToVSName);
                }
                // The grouping-style fragment always comes last, after any optional filters.
                lsVoucherSeriesMaster = lsVoucherSeriesMaster + msComman_sp_VoucherSeriesMaster.cs_VSNumberGroupingStyle;
                #endregion selection Criteria

                ls_dtVoucherSeriesMaster = ExecuteQuery(lsVoucherSeriesMaster, ref lsVoucherSeriesMaster_ErrorMessage);

                #region if any error
                // Success needs a case-insensitive match with cs_SUCCESS_STRING. Any other status,
                // including an empty one, is treated as failure and wrapped with
                // CLASS_METHOD_RETURN_MESSAGE and cs_ENCRYPT_SUCCESS_STRING. The table returned on
                // this path is whatever ExecuteQuery produced.
                if (!String.Equals(lsVoucherSeriesMaster_ErrorMessage, msComman.cs_SUCCESS_STRING, StringComparison.OrdinalIgnoreCase))
                {
                    VoucherSeriesMaster_ErrorMessage = StringHelper.StringConcatenation(msComman.CLASS_METHOD_RETURN_MESSAGE, lsVoucherSeriesMaster_ErrorMessage, msComman.cs_ENCRYPT_SUCCESS_STRING);
                    return ls_dtVoucherSeriesMaster;
                }
                #endregion if any error

                // On success the table gets the fixed name from cs_TableName, and the caller's
                // message becomes the plain success string.
                ls_dtVoucherSeriesMaster.TableName = msComman_sp_VoucherSeriesMaster.cs_TableName;
                VoucherSeriesMaster_ErrorMessage = msComman.cs_SUCCESS_STRING;
                return ls_dtVoucherSeriesMaster;
            }
            catch (Exception ex)
            {
                // Any exception is turned into a message by BuildErrorMessage, using the procedure
                // and table names, and the method returns normally rather than rethrowing.
                VoucherSeriesMaster_ErrorMessage = BuildErrorMessage(ex, msComman.CLASS_METHOD_RETURN_MESSAGE, msComman_sp_VoucherSeriesMaster.cs_ERROR_MESSAGE_PROCEDURE, msComman_sp_VoucherSeriesMaster.cs_TableName);
                return ls_dtVoucherSeriesMaster;
            }
        }
        #endregion VoucherSeriesMaster
    }
}
