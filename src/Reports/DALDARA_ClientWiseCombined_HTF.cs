/*
 * Builds a combined client-wise report by running up to three child reports (holding, transaction,
 * ledger) in parallel and merging their tables into one DataSet. The public method first copies
 * every argument into instance fields, and the three private task bodies read them from there.
 * Each task writes only its own result DataSet and error field. After all tasks finish, section
 * errors are folded into the caller's ref message. The section DataSets are merged only when that
 * message passes the IsERROR check, and a SecurityCategory primary key lets later sections' rows
 * land on matching rows from earlier ones.
 */
using System;
using System.Collections.Generic;
//Microsoft
using Microsoft.CSharp;
using System.Security;
using System.Xml.Serialization;

using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Linq;
//Oracle
using Oracle.ManagedDataAccess.Client;
//sydaRio
using sydaRio.Class.Utility;
using sydaRio.Class.Reports;
using sydaRio.Class.Masters;


namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseCombined_HTF : DALDARA_Connection
    {

	/// <summary>
	/// Filter and connection settings for the current call, overwritten at the start of each
	/// ClientWiseCombined_HTF call before any task starts, so the task bodies, which take no
	/// parameters, see the values of that call.
	/// </summary>
	private int iFirmNumber=0;
	private DateTime dFromTranDate;
	private DateTime dToTranDate;
	private DateTime dHoldingDate;
	private DateTime dClosingRateDate;
	private int iFinancialDr_Cr=0;
	private bool bSELVOTECFormat=false;
	private bool bUnBilledClient=false;
	private bool bIsIncludeClosedAccount=false;
	private bool bIsBounce=false;
	private DateTime dBounceDateFrom;
	private DateTime dBounceDateTo;
	private string sUserName = string.Empty ;
	private string sPassword = string.Empty ;
	private string sDataString = string.Empty ;
	private string sFinancialCondition = string.Empty ;
	private string sFinancialConditionValue = string.Empty ;
	private string sFinancialYear = string.Empty ;
	private string sBranchCode = string.Empty ;
	private string sFromFamilyCode = string.Empty ;
	private string sToFamilyCode = string.Empty ;
	private string sGroupCode = string.Empty ;
	private string sUDSClientId = string.Empty ;
	private string sFromClientName = string.Empty ;
	private string sToClientName = string.Empty ;
	private string sFromClientCode = string.Empty ;
	private string sToClientCode = string.Empty ;
	private string sReportOption = string.Empty ;
	private string sFiredFrom = string.Empty ;

	/// <summary>
	/// Per-section results, replaced with fresh DataSets on every call; each is filled only by its
	/// own task and is left with no tables when that section fails or is not requested.
	/// </summary>
	private DataSet dsTransaction = new DataSet();
	private DataSet dsHolding = new DataSet();
	private DataSet dsLedger = new DataSet();

	/// <summary>
	/// Per-section error text, reset to empty on every call; an empty value after the tasks finish
	/// means the section either succeeded or was not run.
	/// </summary>
	string sClientWiseTransaction_ErrorMessage=string.Empty;
	string sClientWiseHolding_ErrorMessage=string.Empty;
	string sClientWiseLedger_ErrorMessage=string.Empty;

	public DALDARA_ClientWiseCombined_HTF()
        { }

	/// <summary>
	/// Returns the merged report DataSet, or an empty one on error, and reports status through the
	/// ref message, which ends as "UPDATE : No Error !!!" only on the merge path.
	/// </summary>
	public DataSet ClientWiseCombined_HTF(
		string UserName, string Password, string DataString
		, int FirmNumber
		, bool ShowHolding, bool ShowTransaction, bool ShowFinance
		, bool SELVOTECFormat
		, DateTime FromTranDate, DateTime ToTranDate, DateTime HoldingDate, DateTime ClosingRateDate
		, int FinancialDr_Cr, string FinancialCondition, string FinancialConditionValue, string FinancialYear
		, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, string ToClientName, string FromClientCode, string ToClientCode
		, bool UnBilledClient, bool IsIncludeClosedAccount, bool IsBounce, DateTime BounceDateFrom, DateTime BounceDateTo, string ReportOption, string FiredFrom
		, ref string ClientWiseCombined_HTF_ErrorMessage		
		)
	{
		DataSet ds = new DataSet();
		try
		{
			// The Oracle credentials go to the inherited connection properties for MethodCheck and
			// BuildErrorMessage, and are also kept in private fields for the child report objects
			// created inside the tasks.
			OraUserName = UserName;
			OraPassword = Password;
			OraDataString = DataString ;

			sUserName = UserName; sPassword = Password; sDataString = DataString ;
			iFirmNumber = FirmNumber;
			dFromTranDate = FromTranDate; dToTranDate = ToTranDate; dHoldingDate = HoldingDate; dClosingRateDate = ClosingRateDate;
			iFinancialDr_Cr = FinancialDr_Cr; sFinancialCondition = FinancialCondition; sFinancialConditionValue = FinancialConditionValue; sFinancialYear = FinancialYear;
			sBranchCode = BranchCode; sFromFamilyCode = FromFamilyCode; sToFamilyCode = ToFamilyCode; sGroupCode = GroupCode; sUDSClientId = UDSClientId;
			sFromClientName = FromClientName; sToClientName = ToClientName; sFromClientCode = FromClientCode; sToClientCode = ToClientCode;
			bSELVOTECFormat = SELVOTECFormat; bIsBounce = IsBounce; dBounceDateFrom = BounceDateFrom; dBounceDateTo = BounceDateTo;
			sReportOption = ReportOption; sFiredFrom = FiredFrom;
			bUnBilledClient = UnBilledClient; bIsIncludeClosedAccount = IsIncludeClosedAccount;
			ClientWiseCombined_HTF_ErrorMessage = string.Empty;
			dsHolding = new DataSet(); dsTransaction = new DataSet(); dsLedger = new DataSet();
			sClientWiseHolding_ErrorMessage = string.Empty; sClientWiseTransaction_ErrorMessage = string.Empty; sClientWiseLedger_ErrorMessage = string.Empty;

			// On a failed check the shared global blank DataSet is returned, not the local one,
			// and no child report is started.
			if(!MethodCheck(FiredFrom,FirmNumber,ref ClientWiseCombined_HTF_ErrorMessage))
				return DALDARA_GlobalVariable.gdsBlankDataSet;

			// Each requested section runs on its own task; an unrequested section adds no task and
			// leaves its DataSet and error field empty.
			List<Task> lstTasks = new List<Task>();

			if (ShowHolding==true)
				lstTasks.Add(Task.Factory.StartNew(new Action(FunctionClientWiseHolding)));


			if (ShowTransaction==true)
				lstTasks.Add(Task.Factory.StartNew(new Action(FunctionClientWiseTransaction)));

			if (ShowFinance==true)
				lstTasks.Add(Task.Factory.StartNew(new Action(FunctionClientWiseLedger)));

			// Blocks until all started tasks end; with no sections requested the array is empty
			// and this returns at once. An exception inside any task surfaces here as an
			// AggregateException and is handled by the catch below.
			Task.WaitAll(lstTasks.ToArray());


			// The same rule is applied to each section's message in turn: when IsERROR returns
			// false for it, that message is appended to the combined text, so several failing
			// sections accumulate into one message.
			if(DALDARA_GlobalVariable.IsERROR(sClientWiseHolding_ErrorMessage)==false) ClientWiseCombined_HTF_ErrorMessage =DALDARA_GlobalFunction. AppendError(ClientWiseCombined_HTF_ErrorMessage, sClientWiseHolding_ErrorMessage);
			if(DALDARA_GlobalVariable.IsERROR(sClientWiseTransaction_ErrorMessage)==false) ClientWiseCombined_HTF_ErrorMessage =DALDARA_GlobalFunction. AppendError(ClientWiseCombined_HTF_ErrorMessage, sClientWiseTransaction_ErrorMessage);
			if(DALDARA_GlobalVariable.IsERROR(sClientWiseLedger_ErrorMessage)==false) ClientWiseCombined_HTF_ErrorMessage =DALDARA_GlobalFunction. AppendError(ClientWiseCombined_HTF_ErrorMessage, sClientWiseLedger_ErrorMessage);


			// If the combined message fails the IsERROR check, the still-empty local DataSet is
			// returned and no section data is merged.
			if(DALDARA_GlobalVariable.IsERROR(ClientWiseCombined_HTF_ErrorMessage)==false) return ds;

			ClientWiseCombined_HTF_ErrorMessage = "UPDATE : No Error !!!";

			// Holding is merged first. Keying RPT_ClientWiseCombined on SecurityCategory right
			// after the first non-empty section is merged makes later Merge calls update rows with
			// an equal SecurityCategory instead of appending them. For example, a holding row
			// "Equity" and a transaction row "Equity" end up as one row carrying columns from
			// both.
			ds.Merge(dsHolding);
			if (dsHolding.Tables.Count > Convert.ToInt32(DALDARA_MagicConstant.cs_0))
			{
				DataTable dt = ds.Tables["RPT_ClientWiseCombined"];
				DataColumn[] key = new DataColumn[Convert.ToInt32(DALDARA_MagicConstant.cs_1)];				
				key[Convert.ToInt32(DALDARA_MagicConstant.cs_0)] = ds.Tables["RPT_ClientWiseCombined"].Columns["SecurityCategory"];				
				dt.PrimaryKey = key;
			}
			

			ds.Merge(dsTransaction);
			if (dsTransaction.Tables.Count > Convert.ToInt32(DALDARA_MagicConstant.cs_0))
                        {
				// The key is set here only if holding contributed no tables, so the first section
				// that was actually merged always defines it.
				if (ds.Tables["RPT_ClientWiseCombined"].PrimaryKey.Count() == 0)
				{
					DataTable dt = ds.Tables["RPT_ClientWiseCombined"];
					DataColumn[] key = new DataColumn[Convert.ToInt32(DALDARA_MagicConstant.cs_1)];				
					key[Convert.ToInt32(DALDARA_MagicConstant.cs_0)] = ds.Tables["RPT_ClientWiseCombined"].Columns["SecurityCategory"];				
					dt.PrimaryKey = key;
				}
			}
			

			ds.Merge(dsLedger);
			if (dsLedger.Tables.Count > Convert.ToInt32(DALDARA_MagicConstant.cs_0))
			{
				// Same rule as for transactions: the key is set only if neither earlier section
				// already set it.
				if (ds.Tables["RPT_ClientWiseCombined"].PrimaryKey.Count() == 0)
				{
					DataTable dt = ds.Tables["RPT_ClientWiseCombined"];
					DataColumn[] key = new DataColumn[Convert.ToInt32(DALDARA_MagicConstant.cs_1)];				
					key[Convert.ToInt32(DALDARA_MagicConstant.cs_0)] = ds.Tables["RPT_ClientWiseCombined"].Columns["SecurityCategory"];				
					dt.PrimaryKey = key;
				}
			}
			
			return ds;
		}

		catch (Exception Ex)
		{
			// Any exception, including one from a task, replaces the ref message with a built
			// error text and returns whatever the local DataSet holds at that point.
			ClientWiseCombined_HTF_ErrorMessage = BuildErrorMessage(Ex, Convert.ToInt32(DALDARA_MagicConstant.cs_0), DALDARA_GlobalMagic.cs_NSDLDLL, DALDARA_GlobalMagic.cs_Class + "." + "ClientWiseCombined_HTF");
			return ds;
		}

	}

	/// <summary>
	/// Task body for the holding section. It reads the shared fields, and on success copies two
	/// tables from the child result into dsHolding. On failure it stores the child's message in
	/// sClientWiseHolding_ErrorMessage.
	/// </summary>
	private void FunctionClientWiseHolding()
	{

			DALDARA_ClientWiseHolding Obj = new DALDARA_ClientWiseHolding();
			// The child report receives this object's WriteLog as its LogId.
			Obj.LogId = WriteLog;

			DataSet dstmp;
			dstmp = Obj.ClientWiseHolding(
				sUserName, sPassword, sDataString
				, dHoldingDate, dClosingRateDate
				, Convert.ToInt32(DALDARA_MagicConstant.cs_1) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, sBranchCode, sFromFamilyCode, sToFamilyCode, sGroupCode, sUDSClientId, sFromClientName, sToClientName, sFromClientCode, sToClientCode
				, iFirmNumber, DALDARA_GlobalMagic.cs_Push_One
				, sFinancialYear, sFiredFrom,Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false, Convert.ToInt32(DALDARA_MagicConstant.cs_1) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, sReportOption
				, Convert.ToInt32(DALDARA_MagicConstant.cs_1) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, bIsIncludeClosedAccount, bIsBounce, dBounceDateFrom, dBounceDateTo);
			 
			// Success is recognized by a prefix of the child's message, of the length given by
			// cs_SELVOTEC_AMCPANRecordCount. Substring throws if the message is shorter than that
			// length.
			if (Obj.ClientWiseHolding_ErrorMessage.Substring(Convert.ToInt32(DALDARA_MagicConstant.cs_0), Convert.ToInt32(DALDARA_MagicConstant.cs_SELVOTEC_AMCPANRecordCount)) == "UPDATE : No Error !!!") 
			{ 
				// Tables are copied because the child's tables already belong to its own DataSet,
				// and a DataTable can belong to only one DataSet at a time.
				dsHolding.Tables.Add(dstmp.Tables[1].Copy());
				dsHolding.Tables.Add(dstmp.Tables[Convert.ToInt32(DALDARA_MagicConstant.cs_0)].Copy());
				return;
			}

			sClientWiseHolding_ErrorMessage = Obj.ClientWiseHolding_ErrorMessage;			
	}

	/// <summary>
	/// Task body for the transaction section. Unlike the other two, it receives its status through
	/// the ref field itself, so on success it must clear that field; otherwise the success text
	/// would be fed into the error aggregation.
	/// </summary>
	private void FunctionClientWiseTransaction()
	{

			DALDARA_ClientWiseTransaction Obj = new DALDARA_ClientWiseTransaction();
			Obj.LogId = WriteLog;

			DataSet dstmp = Obj.ClientWiseTransaction(
				sUserName, sPassword, sDataString
				, dFromTranDate, dToTranDate
				, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false, sBranchCode, sFromFamilyCode, sToFamilyCode, sGroupCode, sUDSClientId, sFromClientName, sToClientName, sFromClientCode, sToClientCode
				,iFirmNumber, DALDARA_GlobalMagic.cs_Push_One
				, sFinancialYear,  sFiredFrom, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, bUnBilledClient, Convert.ToInt32(DALDARA_MagicConstant.cs_1) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, bSELVOTECFormat, Convert.ToInt32(DALDARA_MagicConstant.cs_1) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, sReportOption, string.Empty
				, bIsIncludeClosedAccount, bIsBounce, dBounceDateFrom, dBounceDateTo, ref sClientWiseTransaction_ErrorMessage
				);

			// Applies the same prefix-length success test as the holding section.
			if (sClientWiseTransaction_ErrorMessage.Substring(Convert.ToInt32(DALDARA_MagicConstant.cs_0), Convert.ToInt32(DALDARA_MagicConstant.cs_SELVOTEC_AMCPANRecordCount)) == "UPDATE : No Error !!!") 
			{ 
				dsTransaction.Tables.Add(dstmp.Tables[1].Copy());
				dsTransaction.Tables.Add(dstmp.Tables[Convert.ToInt32(DALDARA_MagicConstant.cs_0)].Copy());

				// Clearing here keeps a successful section looking the same as in the holding and
				// ledger tasks, which leave their error field empty on success.
				sClientWiseTransaction_ErrorMessage=string.Empty;
			}
	}

	/// <summary>
	/// Task body for the ledger section. It follows the holding pattern: on success it copies two
	/// child tables into dsLedger, and otherwise it stores the child's error text.
	/// </summary>
	private void FunctionClientWiseLedger()
	{

			DALDARA_ClientWiseLedger Obj = new DALDARA_ClientWiseLedger();
			Obj.LogId = WriteLog;

			DataSet dstmp;
			dstmp = Obj.ClientWiseLedger(
				sUserName, sPassword, sDataString
				, dFromTranDate, dToTranDate
				, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false, sBranchCode, sFromFamilyCode, sToFamilyCode, sGroupCode, sUDSClientId, sFromClientName, sToClientName, sFromClientCode, sToClientCode
				, iFirmNumber, DALDARA_GlobalMagic.cs_Push_One
				, sFinancialYear, sFiredFrom, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, string.Empty, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false
				, Convert.ToInt32(DALDARA_MagicConstant.cs_0) == Convert.ToInt32(DALDARA_MagicConstant.cs_1) ? true : false);
			 
			// Applies the same prefix-length success test as the holding section.
			if (Obj.ClientWiseLedger_ErrorMessage.Substring(Convert.ToInt32(DALDARA_MagicConstant.cs_0), Convert.ToInt32(DALDARA_MagicConstant.cs_SELVOTEC_AMCPANRecordCount)) == "UPDATE : No Error !!!") 
			{ 
				dsLedger.Tables.Add(dstmp.Tables[1].Copy());
				dsLedger.Tables.Add(dstmp.Tables[Convert.ToInt32(DALDARA_MagicConstant.cs_0)].Copy());
				return;
			}

			// Reached only when the prefix test fails, so the child's full message becomes this
			// section's error text.
			sClientWiseLedger_ErrorMessage = Obj.ClientWiseLedger_ErrorMessage;			
	}


    }
}
