/*
 * Produces a client bill for one date by forwarding every argument to
 * DALDARA_ClientGobalBill.ClientGobalBill, with the bill date used as both start and end of the
 * range. The error message is passed by reference so the called method sets it directly, and any
 * exception from the call is turned into a message and an empty DataSet.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using sydaRio.Class.Reports;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_ClientBill : DALDARA_Connection
    {
        public DALDARA_ClientBill() { }        

        /// <summary>
        /// Wraps DALDARA_ClientGobalBill.ClientBill for a single bill date.
        /// </summary>
        public DataSet ClientBill(string UserName, string Password, string DataString, int FirmNumber, DateTime BillDate,
                                  string FinancialYear, bool EntireClient, string BranchCode, string FromFamilyCode, 
                                  string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName,
                                  string ToClientName, string FromClientCode, string ToClientCode, bool AccountingInformation,
                                  bool TransactionStatementCharged, bool TransactionStatementAll, bool SELVOTECFormatTransactionStatement, 
                                  bool FinancialStatement, bool HoldingStatement, string ReportOption, string FiredFrom, 
                                  bool InculeZeroBillAmount, bool IsGSTBill, bool IsIncludeClosedAccount, bool IsBounce, 
                                  DateTime BounceDateFrom, DateTime BounceDateTo, bool UnBilledClient, out string ClientBill_ErrorMessage) 
        {
            try 
            {
                DataSet dsRet = new DataSet();
                ClientBill_ErrorMessage = string.Empty;
                // BillDate fills both date parameters, and four flags not exposed here are fixed
                // to Convert.ToBoolean(StringConversion.NumberZero); the ReportOption, bounce and
                // GST arguments pass through positionally, so argument order must match the
                // callee's signature.
                return new DALDARA_ClientGobalBill().ClientGobalBill(UserName, Password, DataString, FirmNumber, BillDate, BillDate, FinancialYear, EntireClient,
                               BranchCode, FromFamilyCode, ToFamilyCode, GroupCode, UDSClientId, FromClientName, ToClientName, FromClientCode,
                               ToClientCode, AccountingInformation, TransactionStatementCharged, TransactionStatementAll, SELVOTECFormatTransactionStatement,
                               FinancialStatement, HoldingStatement, Convert.ToBoolean(StringConversion.NumberZero), ReportOption, FiredFrom,
                               Convert.ToBoolean(StringConversion.NumberZero), InculeZeroBillAmount, IsBounce, BounceDateFrom, BounceDateTo, UnBilledClient,
                               Convert.ToBoolean(StringConversion.NumberZero), IsGSTBill, IsIncludeClosedAccount, ref ClientBill_ErrorMessage);
            }
            catch (Exception ex) 
            {
                // An exception from the wrapped call discards any partial result and returns a new
                // empty DataSet with the "CLIENTBILL : " message and timestamp.
                ClientBill_ErrorMessage = BuildErrorMessage(ex, 0, "MSG000001", "CLIENTBILL : ") + DateTime.Now.ToString(); 
                return new DataSet(); 
            }
        }
    }
}
