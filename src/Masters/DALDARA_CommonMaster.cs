/*
 * Loads a set of lookup and master tables for one firm in parallel and returns them together in
 * one DataSet. GetCommonMaster stores the connection credentials and firm number on the instance,
 * runs MethodCheck, then starts one thread for each lookup the caller asked for. Each worker
 * builds a SQL string, runs it through ExecuteQuery and writes its DataTable and a status string
 * into a pair of instance fields. The caller polls the threads every 100 ms until all are finished
 * or never started, or until any status string turns non-empty. Collected error text goes back
 * through Errormessage with an empty DataSet; otherwise all 29 table fields are added in a fixed
 * order.
 */
namespace sydaRio.Class.Masters
{
    /// <summary>
    /// The instance fields are how the worker threads hand results back to GetCommonMaster: each
    /// worker writes only its own DataTable and string fields. They keep their values after a call
    /// returns.
    /// </summary>
    public sealed class DALDARA_CommonMaster : sydaRio.Class.Utility.DALDARA_Connection
    {
        #region Private Variables
        /// <summary>
        /// Copied from the Firmnumber argument before any worker starts. Workers that filter by
        /// firm append it to their SQL as a plain number, so a firm number of 12 yields text such
        /// as " and firmnumber=12".
        /// </summary>
        private int intFirmNumber;
        /// <summary>
        /// Each dt field receives the DataTable returned by ExecuteQuery in its worker. Its str
        /// partner ends up empty on success or holding formatted error text on failure. A dt field
        /// whose worker was not requested is left as it was, which on a new instance is the empty
        /// table from this initialiser, and it is still added to the result.
        /// </summary>
        private System.Data.DataTable dtClientBoid = new System.Data.DataTable();
        /// <summary>
        /// Read by the polling loop and the error merge in GetCommonMaster. Any non-empty value
        /// ends the wait and is treated as a ClientBoid failure.
        /// </summary>
        private string strClientBoid = string.Empty;
        private System.Data.DataTable dtBranchMaster = new System.Data.DataTable();
        private string strBranchMaster = string.Empty;
        private System.Data.DataTable dtFamilyMaster = new System.Data.DataTable();
        private string strFamilyMaster = string.Empty;
        private System.Data.DataTable dtClientStatus = new System.Data.DataTable();
        private string strClientStatus = string.Empty;
        private System.Data.DataTable dtCustomerStatus = new System.Data.DataTable();
        private string strCustomerStatus = string.Empty;
        private System.Data.DataTable dtFeesMaster = new System.Data.DataTable();
        private string strFeesMaster = string.Empty;
        /// <summary>
        /// Status field for GetGroupMaster. It is declared before its DataTable, unlike the other
        /// pairs, but is used in the same way.
        /// </summary>
        private string strGroupMaster = string.Empty;
        private System.Data.DataTable dtGroupMaster = new System.Data.DataTable();
        private System.Data.DataTable dtCustSubMaster = new System.Data.DataTable();
        private string strCustSubMaster = string.Empty;
        private System.Data.DataTable dtCustomerCategory = new System.Data.DataTable();
        private string strCustomerCategory = string.Empty;
        private System.Data.DataTable dtCustomerOccupation = new System.Data.DataTable();
        private string strCustomerOccupation = string.Empty;
        private System.Data.DataTable dtBankAccountType = new System.Data.DataTable();
        private string strBankAccountType = string.Empty;
        private System.Data.DataTable dtBillingFrequency = new System.Data.DataTable();
        private string strBillingFrequency = string.Empty;
        private System.Data.DataTable dtRemissier = new System.Data.DataTable();
        private string strRemissier = string.Empty;
        private System.Data.DataTable dtCountryMaster = new System.Data.DataTable();
        private string strCountryMaster = string.Empty;
        private System.Data.DataTable dtPoaType = new System.Data.DataTable();
        private string strPoA = string.Empty;
        private System.Data.DataTable dtDocument = new System.Data.DataTable();
        private string strDocument = string.Empty;
        private System.Data.DataTable dtDispatch = new System.Data.DataTable();
        private string strDispatch = string.Empty;
        private System.Data.DataTable dtAnnualIncome = new System.Data.DataTable();
        private string strAnnualIncome = string.Empty;
        private System.Data.DataTable dtCategoryLookUp = new System.Data.DataTable();
        private string strCategoryLookup = string.Empty;
        private System.Data.DataTable dtPanFlag = new System.Data.DataTable();
        private string strPanFlag = string.Empty;
        private System.Data.DataTable dtIsdCode = new System.Data.DataTable();
        private string strIsdCode = string.Empty;
        private System.Data.DataTable dtStateMaster = new System.Data.DataTable();
        private string strStateMaster = string.Empty;
        private System.Data.DataTable dtBankMaster = new System.Data.DataTable();
        private string strBankMaster = string.Empty;
        private System.Data.DataTable dtCoparcenerMaster = new System.Data.DataTable();
        private string strCoparcenerMaster = string.Empty;
        private System.Data.DataTable dtAadhaarNonUpdationReasonMaster = new System.Data.DataTable();
        private string strAadhaarNonUpdationReasonMaster = string.Empty;
        private System.Data.DataTable dtModeofOperation = new System.Data.DataTable();
        private string strModeofOperation = string.Empty;
        private System.Data.DataTable dtCommunications = new System.Data.DataTable();
        private string strCommunications = string.Empty;
        /// <summary>
        /// Second table filled by GetREMISSIERDetails. It has no status field of its own and
        /// reports through strRemissier. It is not reached when the first remissier query fails.
        /// </summary>
        private System.Data.DataTable dtRemisAgainstTable = new System.Data.DataTable();
        /// <summary>
        /// Filled by GetSMSDetails. It is added to the DataSet right after GroupMaster rather than
        /// in field order.
        /// </summary>
        private System.Data.DataTable dtSmsDetails = new System.Data.DataTable();
        private string strSmsDetails = string.Empty;
        #endregion

        #region // Constructor

        /// <summary>
        ///  Constructor
        /// </summary>
        public DALDARA_CommonMaster()
        {
        }

        #endregion

        #region // Fire & Forget Processing

        /// <summary>
        /// Each bool argument selects one lookup. A false flag leaves that thread unstarted and its
        /// table field untouched, but the table is still added to the returned DataSet.
        /// Errormessage is passed by ref and ends as one of three values: the merged worker errors
        /// on failure, Utility.Constant.NoErrorReceived on success, or BuildErrorMessage text when
        /// an exception escapes this method.
        /// </summary>
        public System.Data.DataSet GetCommonMaster(string Username, string Userpass, string Datastring, int Firmnumber, bool ClientBoid, bool Branchmaster, bool Familymaster, bool ClientStatus, bool Customerstatus, bool Feesmaster, bool Groupmaster, bool Custsubstatus, bool Custcategory, bool Customeroccupation, bool Bankaccounttype, bool Billingfrequency, bool Smsdetails, bool Remissier, bool POA, bool Document, bool Dispatch, bool AnnualIncome, bool CategoryLookup, bool StateMaster, bool BankMaster, bool CoparcenerMaster, bool AadhaarNonUpdationReasonMaster, bool CountryMaster, bool PANFlag, bool ISDCode, bool ModeofOperation, bool Communications, string FiredFrom, ref string Errormessage)
        {
            // Returned as is, with no tables, when MethodCheck rejects the call.
            System.Data.DataSet objDataSet = new System.Data.DataSet();

            // Accumulates the status text of every worker after the wait. Empty here means no
            // worker reported a problem.
            string strResult = string.Empty;

            // All 28 threads are declared and created below whatever the flags say. This lets the
            // polling loop read ThreadState on each one without null checks; an unrequested thread
            // simply stays Unstarted.
            System.Threading.Thread ClientBoid_Thread;

            System.Threading.Thread BranchMaster_Thread;

            System.Threading.Thread FamilyMaster_Thread;

            System.Threading.Thread ClientStatus_Thread;

            System.Threading.Thread CustomerStatus_Thread;

            System.Threading.Thread FeesMaster_Thread;

            System.Threading.Thread GroupMaster_Thread;

            System.Threading.Thread CustSubMaster_Thread;

            System.Threading.Thread CustomerCategory_Thread;

            System.Threading.Thread CustomerOccupation_Thread;

            System.Threading.Thread BankAccountType_Thread;

            System.Threading.Thread BillingFrequency_Thread;

            System.Threading.Thread SMSDetails_Thread;

            System.Threading.Thread REMISSIER_Thread;

            System.Threading.Thread POA_Thread;

            System.Threading.Thread DOCUMENT_Thread;

            System.Threading.Thread DISPATCH_Thread;

            System.Threading.Thread ANNUALINCOME_Thread;

            System.Threading.Thread CATEGORYLOOKUP_Thread;

            System.Threading.Thread STATEMASTER_Thread;

            System.Threading.Thread BANKMASTER_Thread;

            System.Threading.Thread COPARCENERMASTER_Thread;

            System.Threading.Thread AadhaarNonUpdationReason_Thread;

            System.Threading.Thread COUNTRYMASTER_Thread;

            System.Threading.Thread PANFLAG_Thread;

            System.Threading.Thread ISDCODE_Thread;

            System.Threading.Thread ModeofOperation_Thread;

            System.Threading.Thread Communications_Thread;

            try
            {
                // The credentials are stored on the base-class properties before any worker
                // starts. The workers call ExecuteQuery on this same instance and pass no
                // connection details of their own.
                this.OraUserName = Username;

                this.OraPassword = Userpass;

                this.OraDataString = Datastring;

                // Must be set before the threads start, because each worker reads it while
                // building its SQL.
                intFirmNumber = Firmnumber;

                // MethodCheck receives FiredFrom, the firm number and Errormessage by ref. When it
                // returns false the method stops here, returning the empty DataSet and whatever
                // text MethodCheck left in Errormessage.
                if (!MethodCheck(FiredFrom, Firmnumber, ref Errormessage))
                {
                    return objDataSet;
                }

                // A fresh DataSet replaces the one created at declaration. From here on it is
                // returned only after the wait and the error merge below.
                objDataSet = new System.Data.DataSet();

                strResult = string.Empty;

                // Thread objects are local to this call, so every call gets new threads. A Thread
                // can be started at most once, and these are started only under their flags below.
                ClientBoid_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetClientBoid));

                BranchMaster_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetBranchMaster));

                FamilyMaster_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetFamilyMaster));

                ClientStatus_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetClientStatus));

                CustomerStatus_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCustomerstatus));

                FeesMaster_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetFeesMaster));

                GroupMaster_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetGroupMaster));

                CustSubMaster_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCustomersubStatus));

                CustomerCategory_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCustomerCategory));

                CustomerOccupation_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCustomerOccupation));

                BankAccountType_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetBankAccountType));

                BillingFrequency_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetBillingFrequency));

                SMSDetails_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetSMSDetails));

                // This thread runs GetREMISSIERDetails, which fills both dtRemissier and
                // dtRemisAgainstTable, so one flag controls two tables in the result.
                REMISSIER_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetREMISSIERDetails));

                POA_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetPOADetails));

                DOCUMENT_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetDocumentDetails));

                DISPATCH_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetDispatchDetails));

                ANNUALINCOME_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetAnnualIncomeDetails));

                CATEGORYLOOKUP_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCategoryLookUp));

                STATEMASTER_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetStateMaster));

                BANKMASTER_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetBankMaster));

                COPARCENERMASTER_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCoparcenerMaster));

                // Started by the AadhaarNonUpdationReasonMaster flag. It fills
                // dtAadhaarNonUpdationReasonMaster, which the DataSet names
                // AadhaarNonUpdationReason on success.
                AadhaarNonUpdationReason_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetAadhaarNonUpdationReasonMaster));

                COUNTRYMASTER_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCountryMaster));

                PANFLAG_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetPANflagDetails));

                ISDCODE_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetISDcodeDetails));

                ModeofOperation_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetModeofOperation));

                Communications_Thread = new System.Threading.Thread(new System.Threading.ThreadStart(GetCommunications));

                // The threads run concurrently once started. The order of these Start calls does
                // not order the queries, and since each worker writes only its own fields the
                // order carries no dependency.
                if (ClientBoid)
                {
                    ClientBoid_Thread.Start();
                }

                if (Branchmaster)
                {
                    BranchMaster_Thread.Start();
                }

                if (Familymaster)
                {
                    FamilyMaster_Thread.Start();
                }

                if (ClientStatus)
                {
                    ClientStatus_Thread.Start();
                }

                if (Customerstatus)
                {
                    CustomerStatus_Thread.Start();
                }

                if (Feesmaster)
                {
                    FeesMaster_Thread.Start();
                }

                if (Groupmaster)
                {
                    GroupMaster_Thread.Start();
                }

                if (Custsubstatus)
                {
                    CustSubMaster_Thread.Start();
                }

                if (Custcategory)
                {
                    CustomerCategory_Thread.Start();
                }

                if (Customeroccupation)
                {
                    CustomerOccupation_Thread.Start();
                }

                if (Bankaccounttype)
                {
                    BankAccountType_Thread.Start();
                }

                if (Billingfrequency)
                {
                    BillingFrequency_Thread.Start();
                }

                if (Smsdetails)
                {
                    SMSDetails_Thread.Start();
                }

                if (Remissier)
                {
                    REMISSIER_Thread.Start();
                }

                if (POA)
                {
                    POA_Thread.Start();
                }

                if (Document)
                {
                    DOCUMENT_Thread.Start();
                }

                if (Dispatch)
                {
                    DISPATCH_Thread.Start();
                }

                if (AnnualIncome)
                {
                    ANNUALINCOME_Thread.Start();
                }

                if (CategoryLookup)
                {
                    CATEGORYLOOKUP_Thread.Start();
                }

                if (StateMaster)
                {
                    STATEMASTER_Thread.Start();
                }

                if (BankMaster)
                {
                    BANKMASTER_Thread.Start();
                }

                if (CoparcenerMaster)
                {
                    COPARCENERMASTER_Thread.Start();
                }

                if (AadhaarNonUpdationReasonMaster)
                {
                    AadhaarNonUpdationReason_Thread.Start();
                }

                if (CountryMaster)
                {
                    COUNTRYMASTER_Thread.Start();
                }

                if (PANFlag)
                {
                    PANFLAG_Thread.Start();
                }

                if (ISDCode)
                {
                    ISDCODE_Thread.Start();
                }

                if (ModeofOperation)
                {
                    ModeofOperation_Thread.Start();
                }

                if (Communications)
                {
                    Communications_Thread.Start();
                }

                // Polls rather than joining. The loop exits when every thread is either finished
                // (Stopped) or was never started (Unstarted), or as soon as any worker's status
                // field is non-empty. It sleeps 100 ms between checks. With no flags set, all 28
                // threads are Unstarted and the first pass breaks at once.
                while (true)
                {
                    // A thread that is still executing or blocked inside a query reports Running
                    // or WaitSleepJoin rather than Stopped, which keeps this condition false and
                    // the loop waiting.
                    if ((ClientBoid_Thread.ThreadState == System.Threading.ThreadState.Stopped || ClientBoid_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (BranchMaster_Thread.ThreadState == System.Threading.ThreadState.Stopped || BranchMaster_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (FamilyMaster_Thread.ThreadState == System.Threading.ThreadState.Stopped || FamilyMaster_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (ClientStatus_Thread.ThreadState == System.Threading.ThreadState.Stopped || ClientStatus_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (CustomerStatus_Thread.ThreadState == System.Threading.ThreadState.Stopped || CustomerStatus_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (FeesMaster_Thread.ThreadState == System.Threading.ThreadState.Stopped || FeesMaster_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (GroupMaster_Thread.ThreadState == System.Threading.ThreadState.Stopped || GroupMaster_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (CustomerCategory_Thread.ThreadState == System.Threading.ThreadState.Stopped || CustomerCategory_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (CustomerOccupation_Thread.ThreadState == System.Threading.ThreadState.Stopped || CustomerOccupation_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (BankAccountType_Thread.ThreadState == System.Threading.ThreadState.Stopped || BankAccountType_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (BillingFrequency_Thread.ThreadState == System.Threading.ThreadState.Stopped || BillingFrequency_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (CustSubMaster_Thread.ThreadState == System.Threading.ThreadState.Stopped || CustSubMaster_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (SMSDetails_Thread.ThreadState == System.Threading.ThreadState.Stopped || SMSDetails_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (REMISSIER_Thread.ThreadState == System.Threading.ThreadState.Stopped || REMISSIER_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (POA_Thread.ThreadState == System.Threading.ThreadState.Stopped || POA_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (DOCUMENT_Thread.ThreadState == System.Threading.ThreadState.Stopped || DOCUMENT_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (DISPATCH_Thread.ThreadState == System.Threading.ThreadState.Stopped || DISPATCH_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (ANNUALINCOME_Thread.ThreadState == System.Threading.ThreadState.Stopped || ANNUALINCOME_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (CATEGORYLOOKUP_Thread.ThreadState == System.Threading.ThreadState.Stopped || CATEGORYLOOKUP_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (STATEMASTER_Thread.ThreadState == System.Threading.ThreadState.Stopped || STATEMASTER_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (BANKMASTER_Thread.ThreadState == System.Threading.ThreadState.Stopped || BANKMASTER_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (COPARCENERMASTER_Thread.ThreadState == System.Threading.ThreadState.Stopped || COPARCENERMASTER_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (COUNTRYMASTER_Thread.ThreadState == System.Threading.ThreadState.Stopped || COUNTRYMASTER_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (PANFLAG_Thread.ThreadState == System.Threading.ThreadState.Stopped || PANFLAG_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (ISDCODE_Thread.ThreadState == System.Threading.ThreadState.Stopped || ISDCODE_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (ModeofOperation_Thread.ThreadState == System.Threading.ThreadState.Stopped || ModeofOperation_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (Communications_Thread.ThreadState == System.Threading.ThreadState.Stopped || Communications_Thread.ThreadState == System.Threading.ThreadState.Unstarted)
                        && (AadhaarNonUpdationReason_Thread.ThreadState == System.Threading.ThreadState.Stopped || AadhaarNonUpdationReason_Thread.ThreadState == System.Threading.ThreadState.Unstarted))
                    {
                        break;
                    }

                    // A non-empty status field ends the wait without waiting for the other
                    // threads. Those threads are neither stopped nor joined; they keep running and
                    // writing their own fields while the merge below reads the status strings.
                    if (!string.IsNullOrEmpty(strClientBoid))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strBranchMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strFamilyMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strClientStatus))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCustomerStatus))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strFeesMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strGroupMaster))
                    {
                        break;
                    }

                    // The sub-status check sits here, after GroupMaster, though its table is added
                    // later in a different position; the order of these checks has no effect
                    // beyond which break fires first.
                    if (!string.IsNullOrEmpty(strCustSubMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCustomerCategory))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strBankAccountType))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCustomerOccupation))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strBillingFrequency))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strSmsDetails))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strRemissier))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strPoA))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strDocument))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strDispatch))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strAnnualIncome))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCategoryLookup))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strStateMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strBankMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCoparcenerMaster))
                    {
                        break;
                    }

                    // The Aadhaar reason field is checked before the country field, matching its
                    // place in the error merge rather than its place in the thread condition
                    // above.
                    if (!string.IsNullOrEmpty(strAadhaarNonUpdationReasonMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCountryMaster))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strPanFlag))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strIsdCode))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strModeofOperation))
                    {
                        break;
                    }

                    if (!string.IsNullOrEmpty(strCommunications))
                    {
                        break;
                    }

                    // The 100 ms pause bounds how late completion is noticed. If the last thread
                    // stops just after a check, up to about 100 ms passes before the next pass
                    // breaks out.
                    System.Threading.Thread.Sleep(100);
                }

                // Cleared before the merge so that, on the success path, the only value later
                // written here is Utility.Constant.NoErrorReceived.
                Errormessage = string.Empty;

                // Concatenates all 28 status fields in a fixed order with no separator. Errors
                // formatted inside the workers begin with the method name and end with the local
                // time, which keeps the pieces readable when several workers fail.
                strResult = strResult + strClientBoid + strBranchMaster + strFamilyMaster + strClientStatus + strCustomerStatus;

                strResult = strResult + strFeesMaster + strGroupMaster + strCustSubMaster + strCustomerCategory + strBankAccountType;

                strResult = strResult + strCustomerOccupation + strBillingFrequency + strSmsDetails + strRemissier + strPoA + strDocument;

                strResult = strResult + strDispatch + strAnnualIncome + strCategoryLookup + strStateMaster + strBankMaster + strCoparcenerMaster;

                strResult = strResult + strAadhaarNonUpdationReasonMaster + strCountryMaster + strPanFlag + strIsdCode + strModeofOperation;

                strResult = strResult + strCommunications;

                // Any error text fails the whole call. For example, if only GetBankMaster failed,
                // strResult is "GetBankMaster : <status> <time>". That text becomes Errormessage,
                // and the DataSet goes back with no tables, so no partial set of tables is
                // returned.
                if (strResult.Length > 0)
                {
                    Errormessage = strResult;

                    return objDataSet;
                }

                // Every table field is added whether or not its thread ran. A field for an
                // unrequested lookup holds whatever it held before, on a new instance the empty
                // table from its initialiser. Because such a table has no TableName, the DataSet
                // assigns one of its own default names. Positions in the DataSet follow the order
                // of these Add calls.
                objDataSet.Tables.Add(dtClientBoid);

                objDataSet.Tables.Add(dtBranchMaster);

                objDataSet.Tables.Add(dtFamilyMaster);

                objDataSet.Tables.Add(dtClientStatus);

                objDataSet.Tables.Add(dtCustomerStatus);

                objDataSet.Tables.Add(dtFeesMaster);

                // The sub-status table goes in right after CustomerStatus, while GroupMaster is
                // added only after BillingFrequency. Positions therefore differ from the order of
                // the flag arguments.
                objDataSet.Tables.Add(dtCustSubMaster);

                objDataSet.Tables.Add(dtCustomerCategory);

                objDataSet.Tables.Add(dtCustomerOccupation);

                objDataSet.Tables.Add(dtBankAccountType);

                objDataSet.Tables.Add(dtBillingFrequency);

                objDataSet.Tables.Add(dtGroupMaster);

                objDataSet.Tables.Add(dtSmsDetails);

                objDataSet.Tables.Add(dtRemissier);

                // RemisAgainst directly follows Remissier. Both come from the same worker and are
                // included under the one Remissier flag.
                objDataSet.Tables.Add(dtRemisAgainstTable);

                objDataSet.Tables.Add(dtPoaType);

                objDataSet.Tables.Add(dtDocument);

                objDataSet.Tables.Add(dtDispatch);

                objDataSet.Tables.Add(dtAnnualIncome);

                objDataSet.Tables.Add(dtCategoryLookUp);

                objDataSet.Tables.Add(dtStateMaster);

                objDataSet.Tables.Add(dtBankMaster);

                objDataSet.Tables.Add(dtCoparcenerMaster);

                objDataSet.Tables.Add(dtAadhaarNonUpdationReasonMaster);

                objDataSet.Tables.Add(dtCountryMaster);

                objDataSet.Tables.Add(dtPanFlag);

                objDataSet.Tables.Add(dtIsdCode);

                objDataSet.Tables.Add(dtModeofOperation);

                objDataSet.Tables.Add(dtCommunications);

                // Reached only when every status field was empty. The caller sees NoErrorReceived
                // together with the filled DataSet.
                Errormessage = Utility.Constant.NoErrorReceived;

                return objDataSet;
            }
            catch (System.Exception ex)
            {
                // Catches exceptions raised on this thread, for example by thread creation or a
                // Start call. Exceptions inside workers are caught by the workers themselves. The
                // error is tagged with the "FireForget" label, and a new empty DataSet is returned
                // rather than objDataSet.
                Errormessage = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCommonMaster, Utility.Constant.CommonMaster, "FireForget");

                return new System.Data.DataSet();
            }
        }

        /// <summary>
        /// Worker thread body. Selects non-deleted client_boid rows for the firm, with DISTINCT
        /// collapsing rows that repeat across all selected columns. A NULL boid_type comes back as
        /// '', and BoIdName and Remarks are returned as blank columns.
        /// </summary>
        private void GetClientBoid()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT DISTINCT bpmasterid,branchcd,ifnull(boid_type,'') boid_type,defaultrelationno,boid1,";

                strQuerry += "boid2,credittime,debittime,tCheckBoIdDigit,'' BoIdName, ";

                strQuerry += "'' Remarks,chkSameOnline,chkValidateTransfer,IsApproved,CustType, ";

                strQuerry += "SELVOTEC_Comp_Id from client_boid where is_deleted=0";

                // Restricts the rows to the firm copied into intFirmNumber by GetCommonMaster.
                strQuerry += " and Firmnumber = " + intFirmNumber.ToString();

                // CombinedText comes from the base class. When set, it is ANDed in as a bracketed
                // condition, with the token BRANCHCODE rewritten to this table's column branchcd.
                // Example: "BRANCHCODE in (1,2)" becomes " and (branchcd in (1,2))".
                // String.Replace is case-sensitive, so a token written in another case passes
                // through unchanged.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuerry += string.Format(" and ({0})", CombinedText.Replace("BRANCHCODE", "branchcd"));
                }

                strQuerry += " ";

                // ExecuteQuery returns the table and writes its status text into strClientBoid
                // through the ref argument. The same field is then tested and overwritten below,
                // which is why it is non-empty for a moment even on success.
                dtClientBoid = ExecuteQuery(strQuerry, ref strClientBoid);

                // Success is recognised when the status text begins with
                // Utility.Constant.NoErrorReceived, compared without regard to case. A status
                // shorter than that constant makes Substring throw ArgumentOutOfRangeException,
                // and the catch below turns it into an error message.
                if (string.Compare(strClientBoid.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    // The failure text is prefixed with the method name and suffixed with the
                    // local time. TableName is left unset, and the non-empty field ends the
                    // polling loop in GetCommonMaster.
                    strClientBoid = string.Format("GetClientBoid : {0} {1}", strClientBoid, System.DateTime.Now);

                    return;
                }

                // Cleared on success because GetCommonMaster treats any non-empty text in this
                // field as an error.
                strClientBoid = string.Empty;

                // TableName is set only after a successful query. It is the name the table carries
                // inside the returned DataSet.
                dtClientBoid.TableName = "ClientBoid";
            }
            catch (System.Exception ex)
            {
                // Any exception, including one from the Substring check, leaves its
                // BuildErrorMessage text in the field. GetCommonMaster then reports it as this
                // worker's failure.
                strClientBoid = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetClientBoid, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Selects every branch_mstr row of the firm with its audit and header columns, plus a
        /// constant 'Modify' value in an operation column. No deletion filter is applied here, so
        /// IsDeleted and deleted come back as columns instead.
        /// </summary>
        private void GetBranchMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT BranchCode,BranchName,Branch_Location,Firmnumber,Trans_Cd,CreatedBy,CreatedOn,";

                strQuerry += "ModifiedBy,ModifiedOn,DeletedBy,DeletedOn,IsDeleted,Status,ExDtlRdColHeader1,";

                strQuerry += "ExDtlRdColHeader2,ExDtlRdColHeader3,ExDtlRdColHeader4,ExDtlRdColHeader5,deleted,";

                // The firm number is placed into the WHERE clause with string.Format, giving for
                // firm 7 "... from branch_mstr where Firmnumber = 7".
                strQuerry += string.Format("'Modify' operation from branch_mstr where Firmnumber = {0}", intFirmNumber);

                // Here BRANCHCODE is rewritten to BranchCode, the column name used by branch_mstr.
                // A filter "BRANCHCODE='01'" therefore becomes " and (BranchCode='01')".
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuerry += string.Format(" and ({0})", CombinedText.Replace("BRANCHCODE", "BranchCode"));
                }

                dtBranchMaster = ExecuteQuery(strQuerry, ref strBranchMaster);

                // The same NoErrorReceived prefix test as in every worker. A status that does not
                // start with it becomes "GetBranchMaster : <status> <time>".
                if (string.Compare(strBranchMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strBranchMaster = string.Format("GetBranchMaster : {0} {1}", strBranchMaster, System.DateTime.Now);

                    return;
                }

                strBranchMaster = string.Empty;

                // Named BranchMaster in the DataSet. That happens only when the status test above
                // passed.
                dtBranchMaster.TableName = "BranchMaster";
            }
            catch (System.Exception ex)
            {
                strBranchMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetBranchMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Selects non-deleted family_group rows for the firm. FamilyCode, FamilyName and cmbposopy
        /// come back as blank columns, and a NULL Powgen or Maxaccciid becomes 0. The latter is
        /// aliased in lower case as maxaccciid.
        /// </summary>
        private void GetFamilyMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT '' FamilyCode,'' FamilyName,FamilyId,familythreshamt,threshvalue,PoabankOset,ifnull(Powgen,0) Powgen,";

                strQuerry += "ifnull(Maxaccciid,0) maxaccciid,'' cmbposopy from family_group ";

                strQuerry += string.Format("where is_deleted=0 and firmnumber={0}", intFirmNumber);

                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // For family_group the branch token is rewritten to brcode. That column is
                    // used only for filtering and is not among the selected columns.
                    strQuerry += string.Format(" and ({0})", CombinedText.Replace("BRANCHCODE", "brcode"));
                }

                // The status for this worker travels through strFamilyMaster, the field the
                // polling loop and the merge read for this lookup.
                dtFamilyMaster = ExecuteQuery(strQuerry, ref strFamilyMaster);

                if (string.Compare(strFamilyMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strFamilyMaster = string.Format("GetFamilyMaster : {0} {1}", strFamilyMaster, System.DateTime.Now);

                    return;
                }

                strFamilyMaster = string.Empty;

                dtFamilyMaster.TableName = "FamilyMaster";
            }
            catch (System.Exception ex)
            {
                strFamilyMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetFamilyMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'Acstatuscode'. poastsmsg holds several lookups told
        /// apart by Flag, and other workers below read it with different flag values. This query
        /// has no firm filter, and a NULL Sr comes back as SRNo 0.
        /// </summary>
        private void GetClientStatus()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2 ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='Acstatuscode'";

                // Fills dtClientStatus, which the DataSet names ClientStatus on success.
                dtClientStatus = ExecuteQuery(strQuerry, ref strClientStatus);

                if (string.Compare(strClientStatus.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strClientStatus = string.Format("GetClientStatus : {0} {1}", strClientStatus, System.DateTime.Now);

                    return;
                }

                strClientStatus = string.Empty;

                dtClientStatus.TableName = "ClientStatus";
            }
            catch (System.Exception ex)
            {
                strClientStatus = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetClientStatus, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'Status' with the same five columns as GetClientStatus.
        /// It omits the audit columns that most later poastsmsg readers add, and it has no firm
        /// filter.
        /// </summary>
        private void GetCustomerstatus()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2 ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='Status'";

                // Status text for this lookup lands in strCustomerStatus. Note the method name in
                // the error prefix uses the lower-case "Customerstatus" spelling.
                dtCustomerStatus = ExecuteQuery(strQuerry, ref strCustomerStatus);

                if (string.Compare(strCustomerStatus.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCustomerStatus = string.Format("GetCustomerstatus : {0} {1}", strCustomerStatus, System.DateTime.Now);

                    return;
                }

                strCustomerStatus = string.Empty;

                dtCustomerStatus.TableName = "CustomerStatus";
            }
            catch (System.Exception ex)
            {
                strCustomerStatus = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCustomerStatus, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads non-deleted poastsclg rows of the firm. Flag and Fld2 are returned blank even
        /// though Flag is used to select rows, and a NULL CreatedOn comes back as ''. A constant
        /// operflag of 1 is added to every row.
        /// </summary>
        private void GetFeesMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select codeNo,Fld1,'' Flag,'' Fld2,CreatedBy,ifnull(CreatedOn,'') CreatedOn,";

                // ModifiedOn is converted with UNIX_TIMESTAMP, so the column carries a count of
                // seconds rather than a date, or '' when the source value is NULL.
                strQuerry += "ModifiedBy,ifnull(UNIX_TIMESTAMP(ModifiedOn),'') ModifiedOn,1 as operflag from poastsclg ";

                // The OR chain keeps rows whose Flag is any one of DC, SC, AC, EC or OC. A row
                // with any other Flag value is left out.
                strQuerry += "where Is_Deleted=0  and (Flag='DC' or Flag='SC' or Flag='AC' or Flag='EC' or Flag='OC')";

                // The firm condition is appended last, after the bracketed flag list, so it
                // applies to all five flag values.
                strQuerry += " and firmnumber=" + intFirmNumber.ToString();

                dtFeesMaster = ExecuteQuery(strQuerry, ref strFeesMaster);

                if (string.Compare(strFeesMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strFeesMaster = string.Format("GetFeesMaster : {0} {1}", strFeesMaster, System.DateTime.Now);

                    return;
                }

                strFeesMaster = string.Empty;

                dtFeesMaster.TableName = "FeesMaster";
            }
            catch (System.Exception ex)
            {
                strFeesMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetFeesMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads non-deleted ac_class_mstr rows of the firm. Constant columns Typ 'I', flag ';' and
        /// operflag 1 are added to every row.
        /// </summary>
        private void GetGroupMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                // The CASE rewrites an acgroup of 'IN' to 'IND' and passes any other value through
                // unchanged. For example, 'IN' gives 'IND' and 'CO' stays 'CO'; a NULL falls to
                // the ELSE branch and stays NULL.
                strQuerry += "select AcClass,AcClassName,ACByType,case when acgroup='IN' then 'IND' Else AcGroup End acGroup,";

                strQuerry += "'I' Typ,Category,CashLimit,BankAC,Incom,SebiRegAcClass,BseACGrp,FolioType,POISettle,POIHolding,PaymentDays,';' flag,";

                strQuerry += "UniqueId,CreatedBy,CreatedOn,ModifiedBy,ModifiedOn,1 as operflag from ac_class_mstr where  Is_Deleted=0 and firmnumber=" + intFirmNumber.ToString();

                // The firm filter is part of the same string literal above, so this query has no
                // CombinedText branch filter.
                dtGroupMaster = ExecuteQuery(strQuerry, ref strGroupMaster);

                if (string.Compare(strGroupMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strGroupMaster = string.Format("GetGroupMaster : {0} {1}", strGroupMaster, System.DateTime.Now);

                    return;
                }

                strGroupMaster = string.Empty;

                dtGroupMaster.TableName = "GroupMaster";
            }
            catch (System.Exception ex)
            {
                strGroupMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetGroupMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'SubStatus' with their audit columns, with no firm
        /// filter. A NULL createdby comes back as '', and a NULL Sr as SRNo 0.
        /// </summary>
        private void GetCustomersubStatus()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn from poastsmsg ";

                strQuerry += "where Is_Deleted=0 and Flag='SubStatus'";

                dtCustSubMaster = ExecuteQuery(strQuerry, ref strCustSubMaster);

                if (string.Compare(strCustSubMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCustSubMaster = string.Format("GetCustomersubStatus : {0} {1}", strCustSubMaster, System.DateTime.Now);

                    return;
                }

                strCustSubMaster = string.Empty;

                // The table is named CustSubStatus in the DataSet, which differs from the name of
                // the field that holds it.
                dtCustSubMaster.TableName = "CustSubStatus";
            }
            catch (System.Exception ex)
            {
                strCustSubMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCustomerSubStatus, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'Category' in the same column layout as
        /// GetCustomersubStatus, with no firm filter.
        /// </summary>
        private void GetCustomerCategory()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='Category'";

                // The result and status go to the CustomerCategory field pair, which the polling
                // loop and merge read under that name.
                dtCustomerCategory = ExecuteQuery(strQuerry, ref strCustomerCategory);

                if (string.Compare(strCustomerCategory.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCustomerCategory = string.Format("GetCustomerCategory : {0} {1}", strCustomerCategory, System.DateTime.Now);

                    return;
                }

                strCustomerCategory = string.Empty;

                dtCustomerCategory.TableName = "CustomerCategory";
            }
            catch (System.Exception ex)
            {
                strCustomerCategory = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCustomerCategory, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'Occupation' in the shared poastsmsg column layout,
        /// with no firm filter.
        /// </summary>
        private void GetCustomerOccupation()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='Occupation'";

                dtCustomerOccupation = ExecuteQuery(strQuerry, ref strCustomerOccupation);

                if (string.Compare(strCustomerOccupation.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCustomerOccupation = string.Format("GetCustomerOccupation : {0} {1}", strCustomerOccupation, System.DateTime.Now);

                    return;
                }

                strCustomerOccupation = string.Empty;

                // Named CustomerOccupation in the DataSet once the prefix test passes.
                dtCustomerOccupation.TableName = "CustomerOccupation";
            }
            catch (System.Exception ex)
            {
                strCustomerOccupation = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCustomerOccupation, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'BankAcType' in the shared poastsmsg column layout,
        /// with no firm filter.
        /// </summary>
        private void GetBankAccountType()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='BankAcType'";

                dtBankAccountType = ExecuteQuery(strQuerry, ref strBankAccountType);

                if (string.Compare(strBankAccountType.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strBankAccountType = string.Format("GetBankAccountType : {0} {1}", strBankAccountType, System.DateTime.Now);

                    return;
                }

                strBankAccountType = string.Empty;

                // The table is named BankAccountType only on success; on failure the field keeps
                // the table ExecuteQuery returned but with no name set here.
                dtBankAccountType.TableName = "BankAccountType";
            }
            catch (System.Exception ex)
            {
                strBankAccountType = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetBankAccountType, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'BillFrequency' in the shared poastsmsg column layout,
        /// with no firm filter.
        /// </summary>
        private void GetBillingFrequency()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='BillFrequency'";

                dtBillingFrequency = ExecuteQuery(strQuerry, ref strBillingFrequency);

                if (string.Compare(strBillingFrequency.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strBillingFrequency = string.Format("GetBillingFrequency : {0} {1}", strBillingFrequency, System.DateTime.Now);

                    return;
                }

                strBillingFrequency = string.Empty;

                // Named BillingFrequency in the DataSet, where it sits just before GroupMaster.
                dtBillingFrequency.TableName = "BillingFrequency";
            }
            catch (System.Exception ex)
            {
                strBillingFrequency = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetBillingFrequency, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'SMSMsg' in the shared poastsmsg column layout, with no
        /// firm filter.
        /// </summary>
        private void GetSMSDetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,";

                strQuerry += "ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='SMSMsg'";

                dtSmsDetails = ExecuteQuery(strQuerry, ref strSmsDetails);

                if (string.Compare(strSmsDetails.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strSmsDetails = string.Format("GetSMSDetails : {0} {1}", strSmsDetails, System.DateTime.Now);

                    return;
                }

                strSmsDetails = string.Empty;

                // Named SmsDetails in the DataSet; its field is added right after GroupMaster.
                dtSmsDetails.TableName = "SmsDetails";
            }
            catch (System.Exception ex)
            {
                strSmsDetails = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetSMSDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Runs two queries in sequence: remissier_details for the firm into dtRemissier, then the
        /// poastsmsg 'RemisAgainst' rows for the firm into dtRemisAgainstTable. Both share
        /// strRemissier, so either failure is reported under this one method name.
        /// </summary>
        private void GetREMISSIERDetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select REMIS_ID,REMIS_NAME,MKT_REP_ID ";

                // The constant condition 1=1 lets the firm condition that follows begin with "
                // and".
                strQuerry += "from remissier_details where 1=1";

                strQuerry += " and firmnumber=" + intFirmNumber.ToString();

                dtRemissier = ExecuteQuery(strQuerry, ref strRemissier);

                // If the first query fails, the method returns here before the second runs.
                // dtRemisAgainstTable then keeps its previous contents, though the error still
                // causes GetCommonMaster to return no tables.
                if (string.Compare(strRemissier.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strRemissier = string.Format("GetREMISSIERDetails : {0} {1}", strRemissier, System.DateTime.Now);

                    return;
                }

                strRemissier = string.Empty;

                dtRemissier.TableName = "Remissier";

                // strQuerry is reset and reused for the second query. Without this reset the new
                // SELECT would be appended to the first one.
                strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='RemisAgainst'";

                strQuerry += " and firmnumber=" + intFirmNumber.ToString();

                // The second ExecuteQuery writes into strRemissier, which was just cleared. A
                // failure here is therefore reported with the same GetREMISSIERDetails prefix as
                // the first query.
                dtRemisAgainstTable = ExecuteQuery(strQuerry, ref strRemissier);

                if (string.Compare(strRemissier.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strRemissier = string.Format("GetREMISSIERDetails : {0} {1}", strRemissier, System.DateTime.Now);

                    return;
                }

                // The field ends empty only when both queries passed the prefix test.
                strRemissier = string.Empty;

                dtRemisAgainstTable.TableName = "RemisAgainst";
            }
            catch (System.Exception ex)
            {
                strRemissier = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetREMISSIERDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'PoaType'. Unlike most poastsmsg readers, this one also
        /// filters by firm.
        /// </summary>
        private void GetPOADetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='PoaType'";

                strQuerry += " and firmnumber=" + intFirmNumber.ToString();

                // Status travels through strPoA, whose name is shorter than the method's but is
                // the field the polling loop and merge read for this lookup.
                dtPoaType = ExecuteQuery(strQuerry, ref strPoA);

                if (string.Compare(strPoA.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strPoA = string.Format("GetPOADetails : {0} {1}", strPoA, System.DateTime.Now);

                    return;
                }

                strPoA = string.Empty;

                dtPoaType.TableName = "PoaType";
            }
            catch (System.Exception ex)
            {
                strPoA = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetPOADetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads no table. Selecting constants from dual yields one row of blank Flag, Fld3, Fld4
        /// and Fld5 plus operflag 1, so a successful call always produces a single placeholder row.
        /// </summary>
        private void GetDocumentDetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "Select '' Flag,'' Fld3,";

                strQuerry += "'' Fld4,'' Fld5,1 operflag";

                strQuerry += " from dual";

                dtDocument = ExecuteQuery(strQuerry, ref strDocument);

                if (string.Compare(strDocument.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strDocument = string.Format("GetDocumentDetails : {0} {1}", strDocument, System.DateTime.Now);

                    return;
                }

                strDocument = string.Empty;

                // Named Document in the DataSet, even though its content is only the placeholder
                // row.
                dtDocument.TableName = "Document";
            }
            catch (System.Exception ex)
            {
                strDocument = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetDocumentDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Same single placeholder row as GetDocumentDetails, stored in the dispatch field pair and
        /// named Dispatch.
        /// </summary>
        private void GetDispatchDetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "Select '' Flag,'' Fld3,";

                strQuerry += "'' Fld4,'' Fld5,1 operflag";

                strQuerry += " from dual";

                // The query text is identical to the document query; only the fields that receive
                // the result differ.
                dtDispatch = ExecuteQuery(strQuerry, ref strDispatch);

                if (string.Compare(strDispatch.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strDispatch = string.Format("GetDispatchDetails : {0} {1}", strDispatch, System.DateTime.Now);

                    return;
                }

                strDispatch = string.Empty;

                dtDispatch.TableName = "Dispatch";
            }
            catch (System.Exception ex)
            {
                strDispatch = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetDispatchDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Same single placeholder row as GetDocumentDetails, stored in the annual-income field
        /// pair and named AnnualIncome.
        /// </summary>
        private void GetAnnualIncomeDetails()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "Select '' Flag,'' Fld3,";

                strQuerry += "'' Fld4,'' Fld5,1 operflag";

                strQuerry += " from dual";

                // The status for this lookup is kept in strAnnualIncome and checked with the same
                // prefix test.
                dtAnnualIncome = ExecuteQuery(strQuerry, ref strAnnualIncome);

                if (string.Compare(strAnnualIncome.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strAnnualIncome = string.Format("GetAnnualIncomeDetails : {0} {1}", strAnnualIncome, System.DateTime.Now);

                    return;
                }

                strAnnualIncome = string.Empty;

                dtAnnualIncome.TableName = "AnnualIncome";
            }
            catch (System.Exception ex)
            {
                strAnnualIncome = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetAnnualIncomeDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Same single placeholder row as GetDocumentDetails, stored in the category-lookup field
        /// pair and named CategoryLookup.
        /// </summary>
        private void GetCategoryLookUp()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "Select '' Flag,'' Fld3,";

                strQuerry += "'' Fld4,'' Fld5,1 operflag";

                strQuerry += " from dual";

                // The status field spells "Lookup" with a lower-case u, while the table field uses
                // "LookUp"; both belong to this worker.
                dtCategoryLookUp = ExecuteQuery(strQuerry, ref strCategoryLookup);

                if (string.Compare(strCategoryLookup.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCategoryLookup = string.Format("GetCategoryLookUp : {0} {1}", strCategoryLookup, System.DateTime.Now);

                    return;
                }

                strCategoryLookup = string.Empty;

                dtCategoryLookUp.TableName = "CategoryLookup";
            }
            catch (System.Exception ex)
            {
                strCategoryLookup = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCategoryLookUp, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads non-deleted state_master rows with no firm filter. Flag and param1 to param10 come
        /// back blank, and operflag is 1.
        /// </summary>
        private void GetStateMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                // StateName is upper-cased and trimmed, so "  abc " comes back as "ABC" under the
                // alias SName.
                strQuerry += "select Code,trim(upper(StateName)) SName,'' Flag,'' param1,'' param2,'' param3,'' param4,'' param5,'' param6,'' param7,'' param8,'' param9,'' param10,1 operflag ";

                strQuerry += "from state_master where Is_Deleted=0";

                dtStateMaster = ExecuteQuery(strQuerry, ref strStateMaster);

                if (string.Compare(strStateMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strStateMaster = string.Format("GetStateMaster : {0} {1}", strStateMaster, System.DateTime.Now);

                    return;
                }

                strStateMaster = string.Empty;

                dtStateMaster.TableName = "StateMaster";
            }
            catch (System.Exception ex)
            {
                strStateMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetStateMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads non-deleted bank_master rows with no firm filter. BankName is aliased BName,
        /// Chequenumberlength, Flag and param1 to param9 are blank, bank_id is the constant 0, and
        /// operflag is 1.
        /// </summary>
        private void GetBankMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select Code,BankName BName,'' Chequenumberlength,'' Flag,";

                strQuerry += "'' param1,'' param2,'' param3,'' param4,'' param5,'' param6,'' param7,'' param8,'' param9,";

                strQuerry += "0 bank_id,1 operflag ";

                strQuerry += "from bank_master where Is_Deleted=0";

                dtBankMaster = ExecuteQuery(strQuerry, ref strBankMaster);

                if (string.Compare(strBankMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strBankMaster = string.Format("GetBankMaster : {0} {1}", strBankMaster, System.DateTime.Now);

                    return;
                }

                strBankMaster = string.Empty;

                // Named BankMaster in the DataSet once the prefix test passes.
                dtBankMaster.TableName = "BankMaster";
            }
            catch (System.Exception ex)
            {
                strBankMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetBankMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads every column of the pos_common rows for the firm flagged 'CPCRHOLDERDELETE'.
        /// Because the query uses select *, the columns of this table follow whatever pos_common
        /// defines.
        /// </summary>
        private void GetCoparcenerMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select * ";

                strQuerry += "from pos_common where";

                strQuerry += " firmnumber = " + intFirmNumber.ToString();

                strQuerry += " and flag = 'CPCRHOLDERDELETE'";

                // Fills dtCoparcenerMaster and reports through strCoparcenerMaster, the pair the
                // polling loop and merge read for this lookup.
                dtCoparcenerMaster = ExecuteQuery(strQuerry, ref strCoparcenerMaster);

                if (string.Compare(strCoparcenerMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCoparcenerMaster = string.Format("GetCoparcenerMaster : {0} {1}", strCoparcenerMaster, System.DateTime.Now);

                    return;
                }

                strCoparcenerMaster = string.Empty;

                dtCoparcenerMaster.TableName = "CoparcenerMaster";
            }
            catch (System.Exception ex)
            {
                strCoparcenerMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCoparcenerMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads every column of the pos_common rows flagged 'IPVNONVERREASON'. This query applies
        /// neither a firm filter nor a deletion filter.
        /// </summary>
        private void GetAadhaarNonUpdationReasonMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "select * ";

                strQuerry += "from pos_common ";

                strQuerry += "where flag = 'IPVNONVERREASON'";

                dtAadhaarNonUpdationReasonMaster = ExecuteQuery(strQuerry, ref strAadhaarNonUpdationReasonMaster);

                if (string.Compare(strAadhaarNonUpdationReasonMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strAadhaarNonUpdationReasonMaster = string.Format("GetAadhaarNonUpdationReasonMaster : {0} {1}", strAadhaarNonUpdationReasonMaster, System.DateTime.Now);

                    return;
                }

                strAadhaarNonUpdationReasonMaster = string.Empty;

                // The DataSet name drops the Master suffix and is AadhaarNonUpdationReason.
                dtAadhaarNonUpdationReasonMaster.TableName = "AadhaarNonUpdationReason";
            }
            catch (System.Exception ex)
            {
                strAadhaarNonUpdationReasonMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnAadhaarNonUpdationReasonMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads non-deleted country_master rows with no firm filter. CountryName is aliased CName,
        /// FATCADeclarationFlag is 'N', and OperFlag is 1. The firmnumber column is returned but
        /// not used to filter.
        /// </summary>
        private void GetCountryMaster()
        {
            try
            {
                string strQuerry = string.Empty;

                // Utility.Constant.ResidentialStatus is written into the SQL between single
                // quotes, so every row carries that constant in its flag column.
                strQuerry += "select Code,CountryName CName,'" + Utility.Constant.ResidentialStatus + "' flag,firmnumber,'N' FATCADeclarationFlag,1 OperFlag ";

                strQuerry += "from country_master where is_deleted=0";

                dtCountryMaster = ExecuteQuery(strQuerry, ref strCountryMaster);

                if (string.Compare(strCountryMaster.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCountryMaster = string.Format("GetCountryMaster : {0} {1}", strCountryMaster, System.DateTime.Now);

                    return;
                }

                strCountryMaster = string.Empty;

                dtCountryMaster.TableName = "CountryMaster";
            }
            catch (System.Exception ex)
            {
                strCountryMaster = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCountryMaster, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'PanFlag' in the shared poastsmsg column layout, with
        /// no firm filter. Here the query string starts from its first clause instead of from an
        /// empty string.
        /// </summary>
        private void GetPANflagDetails()
        {
            try
            {
                string strQuerry = "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='PanFlag'";

                // The status for this lookup is written into strPanFlag, the field the polling
                // loop and merge read for it.
                dtPanFlag = ExecuteQuery(strQuerry, ref strPanFlag);

                if (string.Compare(strPanFlag.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strPanFlag = string.Format("GetPANflagDetails : {0} {1}", strPanFlag, System.DateTime.Now);

                    return;
                }

                strPanFlag = string.Empty;

                dtPanFlag.TableName = "PanFlag";
            }
            catch (System.Exception ex)
            {
                strPanFlag = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetPANflagDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the pos_common rows whose flag is 'Fld2' and returns them in the poastsmsg column
        /// layout. code is mapped to SelvotecCode, and the columns that are not present are returned
        /// empty.
        /// </summary>
        private void GetISDcodeDetails()
        {
            try
            {
                // A NULL code comes back as '' under SelvotecCode. No SRNo column is produced, so
                // this table lacks the first column of the other poastsmsg-shaped tables.
                string strQuerry = "select ifnull(code,'') SelvotecCode,Fld1,'' PaaSCode,'' Fld2,'' CreatedBy,'' createdon,'' ModifiedBy,'' ModifiedOn";

                strQuerry += " from pos_common where Is_Deleted=0 and flag='Fld2'";

                // Fills dtIsdCode and reports through strIsdCode, with the same prefix test as the
                // other workers.
                dtIsdCode = ExecuteQuery(strQuerry, ref strIsdCode);

                if (string.Compare(strIsdCode.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strIsdCode = string.Format("GetISDcodeDetails : {0} {1}", strIsdCode, System.DateTime.Now);

                    return;
                }

                strIsdCode = string.Empty;

                dtIsdCode.TableName = "IsdCode";
            }
            catch (System.Exception ex)
            {
                strIsdCode = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetISDCodeDetails, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'ModeOfOpn' in the shared poastsmsg column layout, with
        /// no firm filter.
        /// </summary>
        private void GetModeofOperation()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='ModeOfOpn'";

                dtModeofOperation = ExecuteQuery(strQuerry, ref strModeofOperation);

                if (string.Compare(strModeofOperation.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strModeofOperation = string.Format("GetModeofOperation : {0} {1}", strModeofOperation, System.DateTime.Now);

                    return;
                }

                strModeofOperation = string.Empty;

                // Named ModeofOperation in the DataSet, where it sits just before Communications.
                dtModeofOperation.TableName = "ModeofOperation";
            }
            catch (System.Exception ex)
            {
                strModeofOperation = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetModeofOperation, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads the poastsmsg rows flagged 'Communications' in the shared poastsmsg column layout,
        /// with no firm filter.
        /// </summary>
        private void GetCommunications()
        {
            try
            {
                string strQuerry = string.Empty;

                strQuerry += "SELECT ifnull(Sr,0) SRNo,SelvotecCode,Fld1,PaaSCode,Fld2,ifnull(createdby,'') CreatedBy,createdon,ModifiedBy,ModifiedOn ";

                strQuerry += "from poastsmsg where Is_Deleted=0 and Flag='Communications'";

                dtCommunications = ExecuteQuery(strQuerry, ref strCommunications);

                if (string.Compare(strCommunications.Substring(0, Utility.Constant.NoErrorReceived.Length), Utility.Constant.NoErrorReceived, true) != 0)
                {
                    strCommunications = string.Format("GetCommunications : {0} {1}", strCommunications, System.DateTime.Now);

                    return;
                }

                strCommunications = string.Empty;

                // Added last to the DataSet, so on a full result it is the final table.
                dtCommunications.TableName = "Communications";
            }
            catch (System.Exception ex)
            {
                strCommunications = this.BuildErrorMessage(ex, Utility.CommonConstant.FnGetCommunications, Utility.Constant.CommonMaster, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
        #endregion
    }
}
