/*
 * Builds one SQL Server batch that runs the stored procedure S_BillingSheetRegister for a firm, a
 * date range and one charge type, and returns its rows as a DataTable. The batch declares a T-SQL
 * variable for each argument, sets only the filters the caller supplied, adds the charge-type text
 * chosen from the enum, and then executes the procedure. Failures come back as an empty table,
 * with the reason written to the ref message string.
 */
using System;
using System.Data;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Inherits its connection settings and the MethodCheck, ExecuteQuery and BuildErrorMessage
    /// helpers, so each call sets the credentials on this instance before it runs anything.
    /// </summary>
    public sealed class DALDARA_ChargesRegister : DALDARA_Connection
    {

        public DALDARA_ChargesRegister()
        { }
        /// <summary>
        /// The member names do not match the text sent to the procedure: the switch in
        /// ChargesRegister gives each member its charge-type string, for example MarginCharge sends
        /// 'Miscellaneous' and CashCharge sends 'Closure'.
        /// </summary>
        public enum ChargesRegisterType
        {
            AccountOpening, AnnualMaintenance, FundInvestment, MarginCharge, CashCharge,
            AdvisoryCharge, ServiceRecovery, SettlementBilling, PledgeCharge, PledgeCancellationCharge,
            PledgeInterestCharge
        }

        /// <summary>
        /// Blank filter strings are never written into the batch, so their variables stay NULL
        /// after DECLARE and reach the procedure as NULL. On success the message is
        /// CommonData.SuccessStatus and the table is named CommonData.TableName.
        /// </summary>
        public DataTable ChargesRegister(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, ChargesRegisterType ChargesType, string  BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode, string FiredFrom, ref string  ChargesRegister_ErrorMessage)
        {
            DataTable result = new DataTable();
            try
            {
                // The credentials go onto the inherited connection state before MethodCheck and
                // ExecuteQuery run.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // The message is passed to MethodCheck by reference, so on a failed check the
                // caller gets back whatever that call left in it, together with an empty table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ChargesRegister_ErrorMessage)) return new DataTable();

                string Query = string.Empty;
                string Error = string.Empty;

                // The batch reads without waiting on locks that other transactions hold, at the
                // cost that it can return rows that were never committed.
                Query = Query + "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLFirmCode int;" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLFromDate date;" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLToDate date;" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLBranchCode nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLFromFamilyCode nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLToFamilyCode nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLGroupCode nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLChargesType nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLFromClientCode nvarchar(max);" + System.Environment.NewLine;
                Query = Query + "DECLARE @SQLToClientCode nvarchar(max);" + System.Environment.NewLine;

                // Query is part of the format string here, so this works only because the text
                // built so far contains no braces.
                Query = String.Format(Query + "SET @SQLFirmCode = {0};" + System.Environment.NewLine, FirmNumber);
                // Doubling each single quote keeps a value such as AB'C inside its string literal
                // as 'AB''C'.
                if (!StringOperation.IsBlankString(BranchCode))
                {
                    Query = Query + String.Format("SET @SQLBranchCode = '{0}';" + System.Environment.NewLine, BranchCode.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(FromFamilyCode))
                { 
                    Query = Query + String.Format("SET @SQLFromFamilyCode = '{0}';" + System.Environment.NewLine, FromFamilyCode.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(ToFamilyCode))
                { 
                    Query = Query + String.Format("SET @SQLToFamilyCode = '{0}';" + System.Environment.NewLine, ToFamilyCode.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(GroupCode))
                {  
                    Query = Query + String.Format("SET @SQLGroupCode = '{0}';" + System.Environment.NewLine, GroupCode.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(UDSClientId))
                { 
                    Query = Query + String.Format("SET @SQLChargesType = '{0}';" + System.Environment.NewLine, UDSClientId.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(FromClientName))
                {  
                    Query = Query + String.Format("SET @SQLChargesType = '{0}';" + System.Environment.NewLine, FromClientName.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(ToClientName))
                { 
                    Query = Query + String.Format("SET @SQLChargesType = '{0}';" + System.Environment.NewLine, ToClientName.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(FromClientCode))
                { 
                    Query = Query + String.Format("SET @SQLFromClientCode = '{0}';" + System.Environment.NewLine, FromClientCode.Replace("'", "''"));
                }
                if (!StringOperation.IsBlankString(ToClientCode))
                { 
                    Query = Query + String.Format("SET @SQLToClientCode = '{0}';" + System.Environment.NewLine, ToClientCode.Replace("'", "''"));
                }
                // The switch comes after every optional SET, so for each listed member its
                // assignment is the last one made to @SQLChargesType. A value outside the enum
                // adds nothing, and the variable keeps any earlier value or NULL.
                switch (ChargesType)
                { 
                    case ChargesRegisterType.AccountOpening:
                        Query = Query + "SET @SQLChargesType = 'Account Opening';" + System.Environment.NewLine;
                        Query = Query + "SET @SQLChargesType = 'Account Opening';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.AnnualMaintenance: 
                    Query = Query + "SET @SQLChargesType = 'Account Maintenance';" + System.Environment.NewLine;
                    Query = Query + "SET @SQLChargesType = 'Account Maintenance';" + System.Environment.NewLine;
                    break;
                    case ChargesRegisterType.FundInvestment: 
                    Query = Query + "SET @SQLChargesType = 'FLAT-Inactive';" + System.Environment.NewLine;
                    Query = Query + "SET @SQLChargesType = 'FLAT-Inactive';" + System.Environment.NewLine;
                    break;
                    case ChargesRegisterType.MarginCharge:
                        Query = Query + "SET @SQLChargesType = 'Miscellaneous';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.CashCharge: 
                    Query = Query + "SET @SQLChargesType = 'Closure';" + System.Environment.NewLine;
                    Query = Query + "SET @SQLChargesType = 'Closure';" + System.Environment.NewLine;
                    break;
                    case ChargesRegisterType.AdvisoryCharge: 
                    Query = Query + "SET @SQLChargesType = 'ABG Charges';" + System.Environment.NewLine;
                    Query = Query + "SET @SQLChargesType = 'ABG Charges';" + System.Environment.NewLine;
                    break;
                    case ChargesRegisterType.ServiceRecovery:
                        Query = Query + "SET @SQLChargesType = 'SEBI Registration';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.SettlementBilling:
                        Query = Query + "SET @SQLChargesType = 'Surcharge for BDC';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.PledgeCharge:
                        Query = Query + "SET @SQLChargesType = 'Pledge Creation';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.PledgeCancellationCharge:
                        Query = Query + "SET @SQLChargesType = 'Pledge Closure';" + System.Environment.NewLine;
                        break;
                    case ChargesRegisterType.PledgeInterestCharge:
                        Query = Query + "SET @SQLChargesType = 'Pledge Invocation';" + System.Environment.NewLine;
                        break;
                }
                // The yyyyMMdd form is eight digits with no separators, and SQL Server reads it
                // the same way under any language or date-format setting. The invariant culture
                // keeps the digits and the calendar Gregorian on any thread culture.
                Query = Query + string.Format("SET @SQLFromDate = '{0}';" + System.Environment.NewLine, FromDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                Query = Query + string.Format("SET @SQLToDate = '{0}';" + System.Environment.NewLine, ToDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                // The arguments are positional, twelve in all, so their order must match the
                // procedure's parameter list. Every SET above must come before this line in the
                // batch.
                Query = Query + "EXEC S_BillingSheetRegister @SQLFirmCode,@SQLFromDate,@SQLToDate,@SQLBranchCode,@SQLFromFamilyCode,@SQLToFamilyCode,@SQLToFamilyCode,@SQLGroupCode,@SQLChargesType,@SQLChargesType,@SQLFromClientCode,@SQLToClientCode;";

                // ExecuteQuery reports failure through Error instead of throwing, so a non-blank
                // Error is the signal to replace the result with an empty table.
                result = ExecuteQuery(Query, ref Error);
                if (StringOperation.IsBlankString(Error) == false)
                {
                    ChargesRegister_ErrorMessage = StringOperation.FormatString(CommonData.ErrorOccurred, "", Error);
                    return new DataTable();
                }
                result.TableName = CommonData.TableName;
                ChargesRegister_ErrorMessage = CommonData.SuccessStatus;
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions from building or running the batch end up here. Result is returned as
                // it stands, which is the empty table created at the start unless ExecuteQuery had
                // already returned.
                ChargesRegister_ErrorMessage = BuildErrorMessage(ex, ModuleNumber.MIS, CommonData.ErrorOccurred, CommonData.TableName);
                return result;
            }
        }
    }
}
