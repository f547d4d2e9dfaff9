/*
 * Builds a cheque deposit report from one XML request sent through the inherited ExecuteQuery,
 * after MethodCheck confirms the connection. The request holds user, password, firm and cash/bank
 * code, plus a date range, a financial year and a voucher number range, the last two optional, and
 * a CHEQUEDEPOSIT flag of 'Y'. Errors are reported through the out message instead of exceptions,
 * and the message ends with "EOF" plus a timestamp when the query succeeds.
 */
using System;
using System.Data;
using System.Security;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ChequeDeposit : DALDARA_Connection
    {

        public DALDARA_ChequeDeposit() { }


        public DataTable ChequeDeposit(string UserName, string Password, string DataString, int FirmNumber,
                            DateTime CBFromDate, DateTime CBToDate, string CBCode,string FromVoucherNumber,
                            string ToVoucherNumber, string FinancialYear, string FiredFrom,
                            out string ChequeDeposit_ErrorMessage)
		{
			    DataTable TheDataTable = new DataTable();

			    try
			    {
				    UserName = UserName.Trim();
				    Password = Password.Trim();
				    DataString = DataString.Trim();
				
				    // When the check fails, the out message has already been set by
				    // MethodCheck.
				    OraUserName = UserName;
				    OraPassword = Password;
				    OraDataString = DataString;
				    ChequeDeposit_ErrorMessage = string.Empty;
				    bool CheckConnection = MethodCheck(FiredFrom, FirmNumber, ref ChequeDeposit_ErrorMessage);

				    if (!CheckConnection)
				    {
					    return TheDataTable;
				    }
				
				    string XMLNodes = string.Empty;
				    string TheErrDescription = string.Empty;


                    // The request element is closed after all optional elements are appended, so
                    // any new element must be added before that closing line.
                    XMLNodes = XMLNodes + "<REQUEST NODE='CHEQUEDEPOSIT'>";

				
				    
				    XMLNodes = XMLNodes + "<USERNAME VALUE='" + SecurityElement.Escape(UserName) + "' />";
				    XMLNodes = XMLNodes + "<PASSWORD VALUE='" + SecurityElement.Escape(Password) + "' />";				
				    XMLNodes = XMLNodes + "<FIRMNUMBER VALUE='" + FirmNumber + "' />";
				
				    XMLNodes = XMLNodes + "<CBCODE VALUE='" + SecurityElement.Escape(CBCode) + "' />";				
				
				    if(!string.IsNullOrEmpty(FinancialYear))
				    {
					    // FINYEAR is sent only for a non-empty year, with its escaped value
					    // wrapped in StringConversion.DQuote characters.
					    XMLNodes = XMLNodes + "<FINYEAR VALUE='" + Convert.ToChar(StringConversion.DQuote) + SecurityElement.Escape(FinancialYear) + Convert.ToChar(StringConversion.DQuote) + "' />";
				    }
					
				    XMLNodes = XMLNodes + "<CBFROMDATE VALUE='" + CBFromDate + "' />";
				    XMLNodes = XMLNodes + "<CBTODATE VALUE='" + CBToDate + "' />";
				
				    // Each voucher bound is optional and independent, so a request may carry only
				    // a lower bound, only an upper bound, both or neither.
				    if(!string.IsNullOrEmpty(FromVoucherNumber))
				    {
					    XMLNodes = XMLNodes + "<FROMVOUCHERNO VALUE='" + SecurityElement.Escape(FromVoucherNumber) + "' />";
				    }
				
				    if(!string.IsNullOrEmpty(ToVoucherNumber))
				    {
					    XMLNodes = XMLNodes + "<TOVOUCHERNO VALUE='" + SecurityElement.Escape(ToVoucherNumber) + "' />";
				    }				
                    XMLNodes = XMLNodes + "<CHEQUEDEPOSIT VALUE='Y' />";

                    XMLNodes = XMLNodes + "</REQUEST>";

				    TheDataTable = ExecuteQuery(XMLNodes, ref TheErrDescription);

				    // A status other than StringConversion.NumberZero in the leading
				    // StringConversion.NumberFour characters is failure; the table returned by
				    // ExecuteQuery is still handed back unrenamed.
				    if (Convert.ToInt32(TheErrDescription.Substring(StringConversion.NumberZero, StringConversion.NumberFour))
					    != StringConversion.NumberZero)
				    {
					    ChequeDeposit_ErrorMessage = "CHEQUEDEPOSIT : " + TheErrDescription.ToString().Substring(StringConversion.NumberFour) + DateTime.Now.ToString();
					    return TheDataTable;
				    }
				    // The table is named RPTCHEQUEDEPOSITS only on success.
				    TheDataTable.TableName = "RPTCHEQUEDEPOSITS";
				    ChequeDeposit_ErrorMessage = "EOF" + DateTime.Now.ToString();
				    return TheDataTable;
			    }
			    catch (Exception ex)
			    {
				    // A malformed status string or any other exception ends here with the
				    // BuildErrorMessage text and the table as it stood.
				    ChequeDeposit_ErrorMessage = BuildErrorMessage(ex, 0, "MSG000001", "CHEQUEDEPOSIT : ") + DateTime.Now.ToString();
				    return TheDataTable;
			    }
		    }
    }
}
