/*
 * Builds a cash and bank register report by sending two XML requests through the inherited
 * ExecuteQuery and combining the results into one DataTable. The first request carries user,
 * password, firm, optional financial year, from date and code; the second repeats them and adds an
 * optional BRANCH element. The first result's rows are copied, the second result is merged in, and
 * each description is then prefixed with its row date. Failures never throw: the method returns a
 * table and reports through its out message, which ends in "EOF" plus a timestamp on success.
 */
using System;
using System.Data;
using System.Security;
using sydaRio.Class.Utility;
using sydaRio.Class.Reports;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_CashBankRegister : DALDARA_Connection
    {
        public DALDARA_CashBankRegister()
        {
        }

        /// <summary>
        /// Returns an empty table whenever MethodCheck fails or either query reports an error code,
        /// and the message always ends with the current DateTime.Now text.
        /// </summary>
        public DataTable CashBankRegister(string UserName, string Password, string DataString, int FirmNumber,
                                          DateTime FromCBDate, DateTime ToCBDate, string CBCode,string BranchCode, 
										  string FinancialYear, string FiredFrom, out string CashBankRegister_ErrorMessage)
        {
            DataTable TheDataTable = new DataTable();

            string XMLNodes;
            string TheErrDescription;
            decimal LBalance = 0.00M;

            try
            {
                UserName = UserName.Trim();
                Password = Password.Trim();
                DataString = DataString.Trim();

                // Trimmed credentials are stored in the inherited Ora* members before MethodCheck
                // and both queries run; a false check returns the empty table with whatever
                // message MethodCheck wrote into the ref argument.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                CashBankRegister_ErrorMessage = string.Empty;
                bool CheckConnection = MethodCheck(FiredFrom, FirmNumber, ref CashBankRegister_ErrorMessage);

                if (!CheckConnection)
                {
                    return TheDataTable;
                }

                XMLNodes = string.Empty;
                TheErrDescription = string.Empty;
                LBalance = 0;

                // The first request omits BRANCH, so its result does not depend on BranchCode.
                XMLNodes = XMLNodes + "<REQUEST NODE='CASHBANKREGISTER'>";

                XMLNodes = XMLNodes + "<USERNAME VALUE='" + SecurityElement.Escape(UserName) + "' />";
                XMLNodes = XMLNodes + "<PASSWORD VALUE='" + SecurityElement.Escape(Password) + "' />";
                XMLNodes = XMLNodes + "<FIRMNUMBER VALUE='" + FirmNumber + "' />";

                if (!string.IsNullOrEmpty(FinancialYear))
                {
                    // FINYEAR is sent only for a non-empty year, with the escaped value wrapped in
                    // StringConversion.DQuote characters inside the single-quoted attribute.
                    XMLNodes = XMLNodes + "<FINYEAR VALUE='" + Convert.ToChar(StringConversion.DQuote) + SecurityElement.Escape(FinancialYear) + Convert.ToChar(StringConversion.DQuote) + "' />";
                }

                // The DateTime is concatenated with its default ToString, so the text format
                // follows the current culture.
                XMLNodes = XMLNodes + "<FROMDATE VALUE='" + FromCBDate + "' />";

                XMLNodes = XMLNodes + "<CBCODE VALUE='" + SecurityElement.Escape(CBCode) + "' />";

                DataTable _tableCashBankRegister = this.ExecuteQuery(XMLNodes, ref TheErrDescription);

                // The leading StringConversion.NumberFour characters of TheErrDescription are
                // parsed as an integer status; anything other than StringConversion.NumberZero is
                // failure, and the rest of the string becomes the message; a short or non-numeric
                // status throws and lands in the catch.
                if (Convert.ToInt32(TheErrDescription.Substring(StringConversion.NumberZero, StringConversion.NumberFour)) != StringConversion.NumberZero)
                {
                    CashBankRegister_ErrorMessage = "CASHBANKREGISTER : " + TheErrDescription.Substring(StringConversion.NumberFour) + DateTime.Now.ToString();
                    return TheDataTable;
                }

                // Reads BALANCE from the last row of the first result; an empty result makes the
                // index -1, which throws and is reported by the catch block.
                LBalance = _tableCashBankRegister.Rows[_tableCashBankRegister.Rows.Count - 1].Field<decimal>("BALANCE");

                // The second request rebuilds every element of the first and adds BRANCH only when
                // BranchCode is non-empty.
                XMLNodes = string.Empty;
                XMLNodes = XMLNodes + "<REQUEST NODE='CASHBANKREGISTER'>";
                XMLNodes = XMLNodes + "<USERNAME VALUE='" + SecurityElement.Escape(UserName) + "' />";
                XMLNodes = XMLNodes + "<PASSWORD VALUE='" + SecurityElement.Escape(Password) + "' />";
                XMLNodes = XMLNodes + "<FIRMNUMBER VALUE='" + FirmNumber + "' />";

                if (!string.IsNullOrEmpty(FinancialYear))
                {
                    XMLNodes = XMLNodes + "<FINYEAR VALUE='" + Convert.ToChar(StringConversion.DQuote) + SecurityElement.Escape(FinancialYear) + Convert.ToChar(StringConversion.DQuote) + "' />";
                }

                XMLNodes = XMLNodes + "<FROMDATE VALUE='" + FromCBDate + "' />";

                XMLNodes = XMLNodes + "<CBCODE VALUE='" + SecurityElement.Escape(CBCode) + "' />";

                if (!string.IsNullOrEmpty(BranchCode))
                {
                    XMLNodes = XMLNodes + "<BRANCH VALUE='" + SecurityElement.Escape(BranchCode) + "' />";
                }
                DataTable table1 = this.ExecuteQuery(XMLNodes, ref TheErrDescription);

                if (Convert.ToInt32(TheErrDescription.Substring(StringConversion.NumberZero, StringConversion.NumberFour))
                    != StringConversion.NumberZero)
                {
                    CashBankRegister_ErrorMessage = "CASHBANKREGISTER : " + TheErrDescription.Substring(StringConversion.NumberFour) + DateTime.Now.ToString();
                    return TheDataTable;

                }


                // Copy keeps the first result's schema and rows, Merge adds the second result's
                // rows (matched by primary key if the table has one), and AcceptChanges leaves
                // every row Unchanged before the descriptions are edited.
                TheDataTable = _tableCashBankRegister.Copy();
                TheDataTable.Merge(table1);
                TheDataTable.AcceptChanges();

                #region Prefix the date to the description of each row of the cash & bank register
                DateTime tmpDateTime;

                for (int i = 0; i < TheDataTable.Rows.Count; i++)
                {
                    // Column 0 is read by position and must hold a value convertible to a date; a
                    // null or unparsable value throws into the catch block.
                    tmpDateTime = Convert.ToDateTime(Convert.ToString(TheDataTable.Rows[i][0]));
                    // Only non-null descriptions get the "[dd/MM/yyyy] " prefix, so rows without a
                    // description keep DBNull.
                    if (TheDataTable.Rows[i]["DESCRIPTIONS"] != System.DBNull.Value)
                        TheDataTable.Rows[i]["DESCRIPTIONS"] = Convert.ToString("[" + tmpDateTime.ToString("dd/MM/yyyy") + "] " + TheDataTable.Rows[i]["DESCRIPTIONS"]); ;
                }
                #endregion


                CashBankRegister_ErrorMessage = "EOF" + DateTime.Now.ToString(); return TheDataTable;
            }
            catch (Exception ex)
            {
                // Returns whatever TheDataTable holds at the failure point, which may already be
                // the merged table if the exception came from the date loop.
                CashBankRegister_ErrorMessage = BuildErrorMessage(ex, 0, "MSG000001",
                                                                     "CASHBANKREGISTER : ") + DateTime.Now.ToString();
                return TheDataTable;
            }
        }
    }
}
