/*
 * Produces the client-wise financial status table by configuring a DALDARA_TrialBalance instance
 * from the caller's arguments and two config-derived flags, giving it this object's inherited
 * DBConnection, and returning its result under the shared dataset table name. Errors come back
 * through the ref message string.
 */
using System;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_ClientWiseFinancialStatus :DALDARA_Connection
    {
        public DALDARA_ClientWiseFinancialStatus()
            : base()
        {
        }

        public DataTable ClientWiseFinancialStatus(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, DateTime HoldingDate, DateTime ClosingDate, bool IsHoldingValuation, bool IsShowAccountDetails, string FinancialYear, string BranchCode, string FiredFrom, bool ExcludeZeroBalance, ref string ClientWiseFinancialStatus_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();
            try
            {
                #region Variable Declaration and Initialization

                // Any nonzero configured value turns the flag on and zero turns it off. It is
                // passed to TrialBalance as its DaysForInterest argument.
                bool DaysForInterest = (FrameworkUtilities.ValueToInt("DALDARA_DaysForInterest", "DaysForInterest") == 0) ? false : true;
              
                DALDARA_TrialBalance objInterfaceBase = new DALDARA_TrialBalance();
                objInterfaceBase.ClosingDate = ClosingDate;
                objInterfaceBase.HoldingDate = HoldingDate;
                objInterfaceBase.AFl_IncludeCrAndDrBalanceSeparately = (FrameworkUtilities.ValueToInt("AFF_IncludeCrAndDrBalanceSeparately ", "IncludeCrAndDrBalanceSeparately ") == 0) ? false : true;
                objInterfaceBase.AFl_ShowAccountsWithNoBalance = (FrameworkUtilities.ValueToInt("DALDARA_ShowAccountsWith ", "ShowAccountsWith ") == 0) ? false : true;
                objInterfaceBase.IsHoldingValuation = IsHoldingValuation;
                objInterfaceBase.IsShowAccountDetails = IsShowAccountDetails;
                objInterfaceBase.ExcludeZeroBalance = ExcludeZeroBalance;
                // The trial balance works through this object's inherited connection, which is
                // assigned before TrialBalance is called.
                objInterfaceBase.DBConnection = base.DBConnection;
                #endregion

                objDataTable = objInterfaceBase.TrialBalance(UserName, Password, DataString, FirmNumber, FromDate, ToDate, DaysForInterest, FinancialYear, BranchCode, FiredFrom,ref ClientWiseFinancialStatus_ErrorMessage);

                objDataTable.TableName = DALDARA_Constant.DALDARA_DataSetTableName;
                return objDataTable;
            }
            catch (Exception ex)
            {
                // The built message replaces whatever TrialBalance wrote into the ref string. The
                // table returned is whatever objDataTable held, which is a new empty table if
                // TrialBalance never returned.
                ClientWiseFinancialStatus_ErrorMessage = BuildErrorMessage(ex, (int)FrameworkGlobalModules.FrameworkModules.ClientWise, DALDARA_Constant.DALDARA_Contact_Support, DALDARA_Constant.DALDARA_DataSetTableName);
                return objDataTable;
            }
        }


    }
}
