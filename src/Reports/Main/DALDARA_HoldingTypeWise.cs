/*
 * Builds one SQL statement as a chain of common table expressions and runs it to produce a holding
 * summary grouped by instrument type. The query selects holders, then their beneficiary accounts
 * and instruments, then their transactions and balances. It returns one grand-total row followed
 * by one row per requested instrument type and ISIN. Credentials are set on the inherited
 * connection before any query runs. All failures, including query errors, come back as an empty
 * table, with the reason in the ref error message.
 */
using System;
using System.Linq;
using System.Data;
namespace sydaRio.Class.Reports.Main
{
    /// <summary>
    /// Inherits the Ora credential properties and the MethodCheck and ExecuteQuery helpers from
    /// DALDARA_Connection, and adds no state of its own.
    /// </summary>
    public sealed class DALDARA_HoldingTypeWise: sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_HoldingTypeWise() { }
        /// <summary>
        /// Returns the report table, or an empty table when MethodCheck refuses the call, the query
        /// reports an error, or an exception is thrown. The caller reads
        /// HoldingTypeWise_ErrorMessage to tell these cases from a report that simply has no rows.
        /// </summary>
        public DataTable HoldingTypeWise(string UserName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingDate, bool IsClosingDate, string ClientCode, string BranchCode, 
            string FromFamilyCode, string ToFamilyCode, string ISINCode, int[] HoldingTypes, int FirmNumber, string FiredFrom, ref string HoldingTypeWise_ErrorMessage)
        {
            try
            {
                // These must be assigned before MethodCheck and ExecuteQuery, so that the
                // inherited connection uses this caller's login rather than values left over from
                // an earlier call.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                DataTable dtblHoldingTypeWise = new DataTable();
                string strQuery = string.Empty;
                // HoldingTypes {1, 3} becomes "1,3", which later fills the IN list of the per-type
                // rows. A null array makes string.Join throw, and the catch block below turns that
                // into an empty table with an error message.
                string strHoldingTypes = string.Join(",", HoldingTypes);
                // When the check fails, the caller gets an empty, unnamed table, and no SQL is
                // built or run.
                if (!MethodCheck(FiredFrom, FirmNumber, ref HoldingTypeWise_ErrorMessage))
                { return dtblHoldingTypeWise; }
                strQuery = "";
                // DALDARA_Holding lists the firm's holders with their family, investor category
                // and status. Rows whose TableStatus is 'D' are dropped, and a null TableStatus
                // counts as not deleted.
                strQuery += "Select * FROM " +
                        "(" +
                        "With DALDARA_Holding As " +
                        "(" +
                        "Select MST_Family.FamilyCode, MST_Holders.HolderNumber, MST_Holders.HolderName, MST_Holders.HolderOrderCmb HolderOrder, " +
                        "MST_Holders.HolderPANNo, MST_Holders.RelationCode, MST_Holders.PersonalDetailsReceived, MST_Holders.KYCDetailsReceived, " +
                        "MST_InvestorCategory.InvestorCategoryNumber, MST_Holders.InvestorCategoryOText, MST_Holders.InvestorStatus InvestorStatusNumber, " +
                        "MST_InvestorStatus.Description InvestorStatus FROM MST_Holders " +
                        "Inner Join MST_Client On MST_Client.ClientCode=MST_Holders.ClientCode And MST_Holders.FirmNumber=" + FirmNumber + " " +
                        "Left Outer Join MST_Family on MST_Family.FirmNumber=mst_client.FirmNumber and MST_Family.FamilyCode=mst_client.FamilyCode " +
                        "Left Outer Join MST_InvestorCategory On CONVERT(INTEGER,MST_Holders.InvestorCategoryCmb)=MST_InvestorCategory.InvestorCategoryNumber " +
                        "Left Outer Join MST_InvestorStatus On CONVERT(INTEGER,MST_Holders.InvestorStatus)=MST_InvestorStatus.InvestorStatusNumber " +
                        "Where IsNull(TableStatus,'')<>'D' And MST_Holders.FirmNumber=" + FirmNumber + " ";

                // Each optional filter is appended only when its argument is non-empty, so a null
                // or empty code means no restriction on that column.
                if (!string.IsNullOrEmpty(ClientCode)) { strQuery += " And (MST_Holders.ClientCode=" + sydaRio.Class.Utility.SqlStringUtility.AddQuote(ClientCode) + ")"; }

                // Both family bounds are inclusive and independent, so giving only one of them
                // leaves the range open at the other end.
                if (!string.IsNullOrEmpty(FromFamilyCode)) { strQuery += " And (MST_Family.FamilyCode>=" + sydaRio.Class.Utility.SqlStringUtility.AddQuote(FromFamilyCode) + ")"; }
                if (!string.IsNullOrEmpty(ToFamilyCode)) { strQuery += " And (MST_Family.FamilyCode<=" + sydaRio.Class.Utility.SqlStringUtility.AddQuote(ToFamilyCode) + ")"; }

                // DALDARA_DPInstrumentType links each selected holder's beneficiary accounts to
                // instrument types by ISIN and depository. The InstrumentType label joins type and
                // granularity, so type "X" with granularity 5 becomes "X (5)".
                strQuery += "),DALDARA_DPInstrumentType AS (" +
                        "Select MST_BeneficiaryAccounts.FamilyCode FamilyCodeNumber, MST_BeneficiaryAccounts.HolderNumber HolderNumberNumber, " +
                        "MST_BeneficiaryAccounts.BeneficiaryAccountNumber, MST_BeneficiaryAccounts.ClientCode, MST_BeneficiaryAccounts.HolderOrder, " +
                        "MST_BeneficiaryAccounts.DateOfOpeningAccount, MST_BeneficiaryAccounts.BranchCode, MST_BeneficiaryAccounts.BeneficiaryStatusNumber, " +
                        "IsNull(MST_DPInstrumentTypeMTF.[Type],'') + ' (' + CONVERT (VARCHAR, MST_DPInstrumentTypeMTF.Granularity, 128) + ')' InstrumentType, " +
                        "MST_DPInstrumentTypeMTF.InstrumentTypeNumber, MST_DPInstrumentTypeMTF.ISIN,MST_DPInstrumenttypeMtf.Granularity FROM MST_BeneficiaryAccounts " +
                        "INNER JOIN DALDARA_Holding On DALDARA_Holding.FamilyCode=MST_BeneficiaryAccounts.FamilyCode And DALDARA_Holding.HolderNumber=MST_BeneficiaryAccounts.HolderNumber And DALDARA_Holding.HolderOrder=MST_BeneficiaryAccounts.HolderOrder " +
                        "Left Outer Join MST_DPInstrumentTypeMTF On MST_DPInstrumentTypeMTF.ISIN=MST_BeneficiaryAccounts.ISIN And MST_DPInstrumentTypeMTF.DepositoryCode=MST_BeneficiaryAccounts.DepositoryCode " +
                        "Where MST_BeneficiaryAccounts.FirmNumber=" + FirmNumber + " ";

                if (!string.IsNullOrEmpty(BranchCode)) { strQuery += " And (MST_BeneficiaryAccounts.BranchCode=" + sydaRio.Class.Utility.SqlStringUtility.AddQuote(BranchCode) + ")"; }

                // The filter is on the left-joined instrument table, so when an ISIN is given,
                // accounts without a matching instrument row drop out entirely.
                if (!string.IsNullOrEmpty(ISINCode)) { strQuery += " And (MST_DPInstrumentTypeMTF.ISIN=" + sydaRio.Class.Utility.SqlStringUtility.AddQuote(ISINCode) + ")"; }

                // DALDARA_Transactions keeps a firm's transactions in a selected account, on
                // either the control or destination side, for the same ISIN. At least one side
                // must have the GetCMRBOId account type. It also needs the Commit updation flag
                // and the TransactionValidateStatusN status.
                strQuery += "),DALDARA_Transactions AS (" +
                        "Select MST_Transactions.TransactionRefNo,MST_Transactions.ControlAccountNumber,MST_Transactions.ControlAccountType,MST_Transactions.DestinationAccountNumber," +
                        "MST_Transactions.DestinationAccountType,MST_Transactions.TransactionCode,MST_Transactions.TransactionSubTypeNumber,MST_Transactions.ISIN," +
                        "MST_Transactions.Quantity,MST_Transactions.TransactionStatus,MST_Transactions.ExecutionDate,MST_Transactions.DataFlow,MST_Transactions.FirmNumber " +
                        "From MST_Transactions " +
                        "INNER JOIN DALDARA_DPInstrumentType ON DALDARA_DPInstrumentType.BeneficiaryAccountNumber IN (ControlAccountNumber,DestinationAccountNumber)  " +
                        "And MST_Transactions.ISIN=DALDARA_DPInstrumentType.ISIN AND (MST_Transactions.ControlAccountType=" + FormatControl.GetCMRBOId + " or MST_Transactions.DestinationAccountType=" + FormatControl.GetCMRBOId + ") " +
                        "Where MST_Transactions.FirmNumber=" + FirmNumber + " And IsNull(MST_Transactions.TransactionUpdationStatus,'')='" + FlagDataIGenericFilter.Commit + 
                        "' And TransactionStatus='" + FlagDataIGenericFilter.TransactionValidateStatusN + "' ";

                // DALDARA_BalanceMin gives every selected account and ISIN a credit, debit and
                // FreeBalance, with missing balances counted as 0. For example, credit 100 and
                // debit 30 give 70. The first select then sums these over all selected holders
                // into one 'ZZZ_Total' row, without the HoldingTypes filter.
                strQuery += "),DALDARA_Balance AS (" +
                        "GENERATE_BALANCEQuery@Alternate FROM GENERATE_BALANCE Where GENERATE_BALANCE.FirmNumber=" + FirmNumber + "),DALDARA_BalanceMin AS (" +
                        "Select DALDARA_DPInstrumentType.FamilyCodeNumber,DALDARA_DPInstrumentType.HolderNumberNumber,DALDARA_DPInstrumentType.HolderOrder,DALDARA_DPInstrumentType.BeneficiaryAccountNumber," +
                        "DALDARA_DPInstrumentType.ClientCode,DALDARA_DPInstrumentType.DateOfOpeningAccount,DALDARA_DPInstrumentType.BranchCode,DALDARA_DPInstrumentType.BeneficiaryStatusNumber,DALDARA_DPInstrumentType.InstrumentTypeNumber," +
                        "DALDARA_DPInstrumentType.ISIN,IsNull(DALDARA_Balance.Credit,0) As ClearCredit,IsNull(DALDARA_Balance.Debit,0) As ClearDebit,IsNull(DALDARA_Balance.Credit,0) - IsNull(DALDARA_Balance.Debit,0) As FreeBalance From DALDARA_DPInstrumentType " +
                        "Left Outer Join DALDARA_Balance On DALDARA_Balance.DestinationAccountNumber=DALDARA_DPInstrumentType.BeneficiaryAccountNumber " +
                        "AND DALDARA_Balance.DestinationAccountType=" + FormatControl.GetCMRBOId + " AND DALDARA_Balance.ISIN=DALDARA_DPInstrumentType.ISIN)" +
                        "Select 0 InstrumentTypeNumber,'ZZZ_Total' InstrumentType,'0' ISIN,'BD' InstrumentTypeCode,Sum(IsNull(DALDARA_BalanceMin.ClearCredit,0)) ClearCredit,Sum(IsNull(DALDARA_BalanceMin.ClearDebit,0)) ClearDebit,Sum(IsNull(DALDARA_BalanceMin.FreeBalance,0)) FreeBalance,0 GranularFlag From DALDARA_Holding " +
                        "Left Outer Join DALDARA_BalanceMin DALDARA_BalanceMin on DALDARA_BalanceMin.FamilyCodeNumber=DALDARA_Holding.FamilyCode and DALDARA_Holding.HolderNumber=DALDARA_BalanceMin.HolderNumberNumber And DALDARA_Holding.HolderOrder=DALDARA_BalanceMin.HolderOrder ";
                // The second part sums the same figures per instrument type and ISIN, only for the
                // requested types and for holders with a known investor status. Type numbers 1 to
                // 4 map to their two-letter codes, and any other number gives a null code.
                strQuery += " Union All " +
                        "Select DALDARA_BalanceMin.InstrumentTypeNumber,DALDARA_BalanceMin.InstrumentType,ISNULL(DALDARA_BalanceMin.ISIN,''),case DALDARA_BalanceMin.InstrumentTypeNumber when 1 then 'BE' when '2' then 'BC' when '3' then 'BD' when '4' then 'BF' end As InstrumentTypeCode," +
                        "IsNull(Sum(DALDARA_BalanceMin.ClearCredit),0) ClearCredit,IsNull(Sum(DALDARA_BalanceMin.ClearDebit),0) ClearDebit,IsNull(Sum(DALDARA_BalanceMin.ClearCredit)-Sum(DALDARA_BalanceMin.ClearDebit),0) FreeBalance,0 GranularFlag From DALDARA_BalanceMin " +
                        "LEFT OUTER JOIN DALDARA_HOLDING ON DALDARA_HOLDING.FamilyCode=DALDARA_BalanceMin.FamilyCodeNumber AND DALDARA_HOLDING.HolderNumber=DALDARA_BalanceMin.HolderNumberNumber " +
                        "Where DALDARA_BalanceMin.InstrumentTypeNumber In (" + strHoldingTypes + ") And DALDARA_HOLDING.InvestorStatusNumber is not null ";
                // The outer Select * over alias A returns the union as one result set: the total
                // row first in the statement, then the grouped rows.
                strQuery += "Group By DALDARA_BalanceMin.InstrumentTypeNumber,DALDARA_BalanceMin.InstrumentType,ISNULL(DALDARA_BalanceMin.ISIN,'')) A";
                dtblHoldingTypeWise = ExecuteQuery(strQuery, ref HoldingTypeWise_ErrorMessage);
                // A message containing "ORA-" or "SQL" is treated as a query failure, and the
                // partial result is discarded. Any other message still lets the table through.
                if (!string.IsNullOrEmpty(HoldingTypeWise_ErrorMessage) && (HoldingTypeWise_ErrorMessage.Contains("ORA-") || HoldingTypeWise_ErrorMessage.Contains("SQL")))
                { return new DataTable(); }
                // The fixed name lets callers find this result when the table is placed in a
                // DataSet.
                dtblHoldingTypeWise.TableName = "HoldingTypeWise";
                return dtblHoldingTypeWise;
            }
            catch (Exception ex)
            {
                // The method name is added to the message so that the caller can tell which report
                // failed.
                HoldingTypeWise_ErrorMessage = ex.Message + "\r\n\r\n" + "HoldingTypeWise";
                return new DataTable();
            }
        }
    }
}
