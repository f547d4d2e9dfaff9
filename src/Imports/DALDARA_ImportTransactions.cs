/*
 * Runs one transaction import for a firm. It stores the caller's credentials and file details in
 * fields, builds a parameter list for one of three import procedures chosen by ImportOption, and
 * runs that procedure. For BOR, folio and plain transaction options, a background task started
 * beforehand reads the firm's link settings and hands the source file to DALDARA_LDLink; its
 * outcome reaches the caller through mTransForMLErrorFilePath after Task.WaitAll. After a
 * successful procedure the method locates the output file, either locally after DownloadFile or
 * under the server path, and splits each delimited line into a row of a DataTable whose columns
 * depend on ImportOption. Errors come back through the ref message together with a failure table,
 * or as null when MethodCheck rejects the caller.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using sydaRio.Class.Utility;
using sydaRio.Class.CommonDALApp;

namespace sydaRio.Class.Imports
{
    /// <summary>
    /// Sealed import class built on DALDARA_Connection; one instance holds one firm's state through an
    /// import, and its background tasks read that state.
    /// </summary>
    public sealed class DALDARA_ImportTransactions : DALDARA_Connection
    {
        #region Private meber variable declaration

        /// <summary>
        /// Firm number from the caller; the background link tasks use it to format their settings
        /// query and hand it to DALDARA_LDLink.
        /// </summary>
        int mfirmnumber;
        /// <summary>
        /// Link connection string kept for the background tasks, which cannot see the method's
        /// parameters; the synchronous segment link in ImportTransactions uses the parameter
        /// directly instead.
        /// </summary>
        string mLDConnectionString;
        /// <summary>
        /// Full path of the source file; the background tasks open it to read the year, month and
        /// day at fixed offsets.
        /// </summary>
        string mSourceFileName;
        /// <summary>
        /// Shares its name with the ImportTransactions parameter, so the method must assign it
        /// through this.FiredFrom; both the tasks and the synchronous link copy it to
        /// DALDARA_LDLink.FiredFrom.
        /// </summary>
        string FiredFrom;
        /// <summary>
        /// Written only by the background tasks, from DALDARA_LDLink.FailureText, and read by
        /// ImportTransactions after Task.WaitAll, which orders the write before the read. Because
        /// it starts empty, the appended link message has nothing after its header when no task
        /// reported a failure. It is not reset per call, so a reused instance keeps an earlier
        /// import's text until a task overwrites it.
        /// </summary>
        string mTransForMLErrorFilePath = string.Empty;
        #endregion

        #region Public Constructor

        /// <summary>
        /// Does nothing; every field is set by ImportTransactions, so the background tasks see the
        /// values of the latest call.
        /// </summary>
        public DALDARA_ImportTransactions()
        {

        }
        #endregion

        #region Public Method

        /// <summary>
        /// Returns the parsed output file as a DataTable on success. On procedure, download,
        /// missing-file or exception failures it returns the failure table from
        /// GetInfrastructureDTResult, and it returns null only when MethodCheck rejects FiredFrom.
        /// ImportMasterErrorMessage carries the procedure status, link messages, download text or
        /// exception text; when the output file is missing it keeps the success text set earlier.
        /// ImportOption drives every decision below, so a new option needs matching entries in the
        /// parameter switch, the procedure switch, the task checks and the column chain.
        /// </summary>
        public DataTable ImportTransactions(string UserName, string Password, string DataString, string ImportOption, string ImportOptionType,
                                             string FileName, string SourceFileName, string SourceFileDateTime, string SourceFileDirectory,
                                             string ImportFormat, int PayOutType, bool IsSpeedorSpice, int FirmNumber, string FiredFrom,
                                             string ServerOutPutPath, string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword,
                                             string LDConnectionString, bool IsStandardization, ref string ImportMasterErrorMessage)
        {
            #region local Variable declaration

            // Stays null unless ImportOption matches one of the column branches further down.
            DataTable ldtbl_Result = null;
            ArrayList lal_Parameters;
            // Holds the procedure status first and later the DownloadFile status; each is checked
            // by comparing its first const_StatusLength characters with const_Successful.
            string lstr_ProcReturnMessage = string.Empty;
            string[] lstr_FileLines = null;
            // A single slot that holds the link task for BOR, folio and plain transaction options;
            // for every other option it stays null and is never waited on.
            Task[] ltsk_Tasks;
            string lstr_OutputFile;
            #endregion

            try
            {
                //Set Non Login Database Credentials
                SetDBServerCredential(DBServerUserName + DBServerUserPassword);

                //Set Values to Global variables
                this.OraUserName = UserName;
                // These fields must be set before the tasks start below, because ActivateLDLink
                // and UploadLDLink read the credentials, firm number, link connection string,
                // source file and FiredFrom from the instance rather than from arguments.
                this.OraPassword = Password;
                this.OraDataString = DataString;
                mfirmnumber = FirmNumber;
                mLDConnectionString = LDConnectionString;
                mSourceFileName = SourceFileName;
                this.FiredFrom = FiredFrom;

                //validate the FiredFrom

                if (!MethodCheck(FiredFrom, FirmNumber, ref ImportMasterErrorMessage))
                    return null;

                // Reached only when MethodCheck accepted FiredFrom for this firm; a rejection
                // returns null rather than a failure table, so callers have to handle both.
                lstr_ProcReturnMessage = string.Empty;

                // Each entry is a parameter name with its value appended in the same string, so
                // firm number 12 gives "p_firmnumber12"; ExecuteParameterizedQuery receives the
                // list exactly as built.
                lal_Parameters = new ArrayList();
                ltsk_Tasks = new Task[1];

                #region Set Parameters for the import procedure

                // Three parameter sets are built here. The segment options also send option type,
                // creator, output format, payment option and a const_Yes or const_No deal source.
                // Folio and plain transactions send a shorter set. Every other option, BOR
                // included, falls to default, which also sends the source directory. These case
                // lists must match the procedure switch below, or a procedure would receive
                // another set's parameters.
                switch (ImportOption)
                {
                    case DALDARA_Constants.const_ImportDBTransactions:
                    case DALDARA_Constants.const_ImportFPTransactions:
                    case DALDARA_Constants.const_ImportBSETransactions:
                    case DALDARA_Constants.const_ImportBSEDBTransactions:
                    case DALDARA_Constants.const_ImportMDTransactions:
                    case DALDARA_Constants.const_ImportBORTransactionClientOid:
                    case DALDARA_Constants.const_ImportTransactions_IsEPN:
                    case DALDARA_Constants.const_ImportTransactions_IsEPNExcess:
                        lal_Parameters.Add("p_DealType");
                        lal_Parameters.Add("p_ImportOption" + ImportOption);
                        lal_Parameters.Add("p_firmnumber" + mfirmnumber.ToString());
                        lal_Parameters.Add("p_ImportOptionType" + ImportOptionType);
                        lal_Parameters.Add("p_CreatedBy" + this.OraUserName);
                        lal_Parameters.Add("p_ImportFile" + FileName);
                        // Unlike the other entries, both the name and the value of this one come
                        // from constants.
                        lal_Parameters.Add(DALDARA_Constants.const_ImportDateParameter + DALDARA_Constants.const_CurrentDate);
                        lal_Parameters.Add("p_SourceFileName" + SourceFileName);
                        lal_Parameters.Add("p_SourceFileDateTime" + SourceFileDateTime);
                        // p_LoginLevel carries the option itself in all three sets, even where
                        // p_ImportOption is replaced.
                        lal_Parameters.Add("p_LoginLevel" + ImportOption);
                        lal_Parameters.Add("p_outputformat" + ImportFormat);
                        lal_Parameters.Add("p_PaymentOption" + PayOutType.ToString());
                        lal_Parameters.Add("p_DealSource" + (IsSpeedorSpice ? DALDARA_Constants.const_Yes : DALDARA_Constants.const_No));
                        break;

                    case DALDARA_Constants.const_ImportTransactions:
                    case DALDARA_Constants.const_ImportMFolio:
                        lal_Parameters.Add("p_DealType");
                        // With IsStandardization set, cst_Standardization replaces the option as
                        // p_ImportOption, while p_LoginLevel below still carries the option.
                        lal_Parameters.Add("p_ImportOption" + (IsStandardization ? DALDARA_Constants.cst_Standardization : ImportOption));
                        lal_Parameters.Add("p_firmnumber" + mfirmnumber.ToString());
                        lal_Parameters.Add("p_ImportFile" + FileName);
                        lal_Parameters.Add(DALDARA_Constants.const_ImportDateParameter + DALDARA_Constants.const_CurrentDate);
                        lal_Parameters.Add("p_SourceFileName" + SourceFileName);
                        lal_Parameters.Add("p_SourceFileDateTime" + SourceFileDateTime);
                        lal_Parameters.Add("p_LoginLevel" + ImportOption);
                        break;

                    default:
                        lal_Parameters.Add("p_DealType");
                        // In the default set the option travels as p_ImportOptionType, and
                        // p_ImportOption only says cst_Standardization or cst_Normal depending on
                        // IsStandardization.
                        lal_Parameters.Add("p_ImportOption" + (IsStandardization ? DALDARA_Constants.cst_Standardization : DALDARA_Constants.cst_Normal));
                        lal_Parameters.Add("p_firmnumber" + mfirmnumber.ToString());
                        lal_Parameters.Add("p_ImportOptionType" + ImportOption);
                        lal_Parameters.Add("p_ImportFile" + FileName);
                        lal_Parameters.Add(DALDARA_Constants.const_ImportDateParameter + DALDARA_Constants.const_CurrentDate);
                        lal_Parameters.Add("p_CreatedBy" + this.OraUserName);
                        lal_Parameters.Add("p_SourceFileName" + SourceFileName);
                        lal_Parameters.Add("p_SourceFileDateTime" + SourceFileDateTime);
                        lal_Parameters.Add("p_LoginLevel" + ImportOption);
                        lal_Parameters.Add("p_SourceFileDirectory" + SourceFileDirectory);
                        break;
                }

                #endregion

                //Start the LD link in the background
                if (ImportOption == DALDARA_Constants.const_ImportBORTransaction)
                {
                    // Started before the procedure runs, so the link work overlaps the import. The
                    // task catches its own exceptions and only logs them, so Task.WaitAll later
                    // does not throw because of it.
                    ltsk_Tasks[0] = Task.Factory.StartNew(new Action(ActivateLDLink));
                }

                if (ImportOption == DALDARA_Constants.const_ImportTransactions || ImportOption == DALDARA_Constants.const_ImportMFolio)
                {
                    // Folio and plain transaction imports use UploadLDLink instead, which reads a
                    // different settings query and calls UploadLinkRecord.
                    ltsk_Tasks[0] = Task.Factory.StartNew(new Action(UploadLDLink));
                }

                //Import the Details
                switch (ImportOption)
                {
                    case DALDARA_Constants.const_ImportDBTransactions:
                    case DALDARA_Constants.const_ImportFPTransactions:
                    case DALDARA_Constants.const_ImportBSETransactions:
                    case DALDARA_Constants.const_ImportBSEDBTransactions:
                    case DALDARA_Constants.const_ImportMDTransactions:
                    case DALDARA_Constants.const_ImportBORTransactionClientOid:
                    case DALDARA_Constants.const_ImportTransactions_IsEPN:
                    case DALDARA_Constants.const_ImportTransactions_IsEPNExcess:
                        // Each call passes lstr_ProcReturnMessage by ref and also assigns the
                        // return value to it, so the return value is what the status check below
                        // sees.
                        lstr_ProcReturnMessage = ExecuteParameterizedQuery(DALDARA_Constants.const_ImportSegmentTransactionsProc, lal_Parameters, ref lstr_ProcReturnMessage);
                        break;

                    case DALDARA_Constants.const_ImportTransactions:
                    case DALDARA_Constants.const_ImportMFolio:
                        lstr_ProcReturnMessage = ExecuteParameterizedQuery(DALDARA_Constants.const_ImportFolioTransactionsProc, lal_Parameters, ref lstr_ProcReturnMessage);
                        break;

                    default:
                        lstr_ProcReturnMessage = ExecuteParameterizedQuery(DALDARA_Constants.const_ImportTransactionsProc, lal_Parameters, ref lstr_ProcReturnMessage);
                        break;
                }

                // The first const_StatusLength characters hold the status. Any other prefix logs
                // the message with the file name and returns the failure table, and this early
                // return does not wait for a running link task. A message shorter than
                // const_StatusLength makes Substring throw, which lands in the catch.
                if (lstr_ProcReturnMessage.Substring(0, DALDARA_Constants.const_StatusLength) != DALDARA_Constants.const_Successful)
                {
                    LogMessage(DateTime.Now.ToString() + DALDARA_Constants.const_ImportTransactionsLogTitle +
                                 string.Concat(lstr_ProcReturnMessage, DALDARA_Constants.const_FileNameSeparator, FileName));
                    // On failure the caller receives the procedure text unchanged; on success it
                    // is instead rebuilt from const_Successful and the text after the status.
                    ImportMasterErrorMessage = lstr_ProcReturnMessage;
                    return DALDARA_CommonAppDataAccess.GetInfrastructureDTResult(DALDARA_Constants.cst_failure);
                }

                //Set ErrorMessgae which is used for archive
                ImportMasterErrorMessage = DALDARA_Constants.const_Successful + lstr_ProcReturnMessage.Substring(DALDARA_Constants.const_StatusLength);

                // Waits only for the options that filled the task slot. Adding another option here
                // without starting a task would pass a null element, which Task.WaitAll rejects
                // with an exception. After the wait, mTransForMLErrorFilePath holds whatever the
                // task wrote.
                if (ImportOption == DALDARA_Constants.const_ImportBORTransaction || ImportOption == DALDARA_Constants.const_ImportTransactions || ImportOption == DALDARA_Constants.const_ImportMFolio)
                {
                    Task.WaitAll(ltsk_Tasks);
                }

                #region Import Data from file to Database

                // Link results are reported only when the caller passed a link connection string,
                // although the background tasks ran either way.
                if (lstr_ProcReturnMessage.Substring(0, DALDARA_Constants.const_StatusLength) == DALDARA_Constants.const_Successful)
                {
                    // Without a link connection string, ImportMasterErrorMessage keeps just the
                    // success text built from the procedure status.
                    if (!string.IsNullOrEmpty(LDConnectionString))
                    {
                        if (ImportOption == DALDARA_Constants.const_ImportBORTransaction)
                        {
                            // BOR gets the link header and the task's text appended on a new line.
                            // BOR is not in the next check, so it reaches neither of the following
                            // branches.
                            ImportMasterErrorMessage = string.Concat(ImportMasterErrorMessage, Environment.NewLine, DALDARA_Constants.const_LDLinkMessageHeader, mTransForMLErrorFilePath);
                        }

                        if (ImportOption == DALDARA_Constants.const_ImportTransactions || ImportOption == DALDARA_Constants.const_ImportMFolio)
                        {
                            // Folio and plain transactions append the same header and task text;
                            // an empty task text leaves the header alone at the end.
                            ImportMasterErrorMessage = string.Concat(ImportMasterErrorMessage, Environment.NewLine, DALDARA_Constants.const_LDLinkMessageHeader, mTransForMLErrorFilePath);
                        }
                        else if (ImportOption == DALDARA_Constants.const_ImportDBTransactions || ImportOption == DALDARA_Constants.const_ImportBSETransactions || ImportOption == DALDARA_Constants.const_ImportBSEDBTransactions)
                        {
                            // The DB option refreshes the DB segment, and BSE and BSEDB share the
                            // BSE segment; every other option gets no link refresh here.
                            string lstr_Segment = (ImportOption == DALDARA_Constants.const_ImportDBTransactions) ? DALDARA_Constants.const_LDSegmentDBTransactions : DALDARA_Constants.const_LDSegmentBSETransactions;

                            // Unlike the BOR and folio paths, this link runs synchronously and
                            // takes the credentials from the method's parameters rather than from
                            // the fields.
                            sydaRio.Class.Utility.DALDARA_LDLink lobj_LDLink = new Class.Utility.DALDARA_LDLink();

                            //Set the Parameter
                            lobj_LDLink.SELVOTECFirmNumber = mfirmnumber;
                            lobj_LDLink.LDConnectString = LDConnectionString;
                            lobj_LDLink.SELVOTECDataString = DataString;
                            lobj_LDLink.SELVOTECUserName = UserName;
                            lobj_LDLink.SELVOTECPassword = Password;
                            lobj_LDLink.FiredFrom = this.FiredFrom;

                            // A non-empty FailureText after the refresh replaces
                            // ImportMasterErrorMessage with const_LDLinkErrorPrefix and that text,
                            // rather than appending to the success text. The import still goes on
                            // to read the output file.
                            lobj_LDLink.RefreshLinkState(lstr_Segment);

                            //Validate The method which is called for save Data in LD Database
                            if (!string.IsNullOrEmpty(lobj_LDLink.FailureText))
                                ImportMasterErrorMessage = DALDARA_Constants.const_LDLinkErrorPrefix + lobj_LDLink.FailureText;
                        }
                    }
                }

                #endregion

                #region Read the output file

                // An empty or whitespace-only server path means the output must first be fetched
                // into LocalOutPutPath; otherwise the file is read directly under
                // ServerOutPutPath.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    if (!LocalOutPutPath.EndsWith(@"\"))
                    {
                        // Makes the path end with a backslash before DownloadFile gets it, so
                        // "D:\Exports" becomes "D:\Exports\"; a path already ending that way is
                        // left alone.
                        LocalOutPutPath += @"\";
                    }

                    // The third argument is the option with "Walking" appended, so an option value
                    // "ABC" gives "ABCWalking".
                    lstr_ProcReturnMessage = DownloadFile(mfirmnumber, LocalOutPutPath, string.Concat(ImportOption, "Walking"));

                    // A failed download appends its status text on a new line after the success
                    // text and returns the failure table.
                    if (lstr_ProcReturnMessage.Substring(0, DALDARA_Constants.const_StatusLength) != DALDARA_Constants.const_Successful)
                    {
                        ImportMasterErrorMessage = string.Concat(ImportMasterErrorMessage, Environment.NewLine, lstr_ProcReturnMessage);
                        return DALDARA_CommonAppDataAccess.GetInfrastructureDTResult(DALDARA_Constants.cst_failure);
                    }

                    // The format receives the directory and then the option, so the local and
                    // server cases differ only in the directory.
                    lstr_OutputFile = string.Format(DALDARA_Constants.const_OutputFilePathFormat, LocalOutPutPath, ImportOption);
                }
                else
                {
                    lstr_OutputFile = string.Format(DALDARA_Constants.const_OutputFilePathFormat, ServerOutPutPath, ImportOption);
                }

                // When no output file exists, the failure table comes back while
                // ImportMasterErrorMessage still holds the success text and any link messages set
                // above.
                if (File.Exists(lstr_OutputFile))
                {
                    // Each line of the file becomes one result row; an empty file gives a table
                    // with columns and no rows.
                    lstr_FileLines = File.ReadAllLines(lstr_OutputFile);
                }
                else
                {
                    return DALDARA_CommonAppDataAccess.GetInfrastructureDTResult(DALDARA_Constants.cst_failure);
                }

                #endregion

                #region Create the result columns

                // Each branch fixes the column order for one option. The fields of each output
                // line go into these columns by position, so the order here must follow the field
                // order the procedure writes for that option. A line with more fields than columns
                // makes Rows.Add throw, which ends in the catch; a line with fewer leaves the
                // remaining columns as DBNull.
                if (ImportOption == DALDARA_Constants.const_ImportMultipleTrans_IsEPN)
                {
                    // The multiple EPN option reaches this method through the default parameter
                    // set and procedure, yet it has its own 16-column layout.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_InstTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn01);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn02);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn03);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn04);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn05);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn06);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn07);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn08);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn09);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn10);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportBORTransaction)
                {
                    // BOR's layout begins with the same three instruction columns as the multiple
                    // EPN layout, then takes its own result columns.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_InstTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn11);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn12);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn13);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn14);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn15);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportFPTransactions)
                {
                    // FP and the remaining segment layouts start with DpInsTran; only the multiple
                    // EPN, BOR and folio layouts include InstTran.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn17);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn18);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn19);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn20);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn21);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn22);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn23);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportDBTransactions)
                {
                    // The DB, MD and EPN excess layouts share their first eight columns, from
                    // DpInsTran through ResultColumn16, and differ after that.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn24);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn08);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn25);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn26);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn27);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn28);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn29);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportMDTransactions)
                {
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn24);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn08);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn30);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn31);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn21);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn27);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportTransactions_IsEPN)
                {
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn32);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn33);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn34);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn35);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn36);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn22);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportTransactions_IsEPNExcess)
                {
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn24);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn08);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn10);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn37);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportBSETransactions || ImportOption == DALDARA_Constants.const_ImportBSEDBTransactions)
                {
                    // BSE and BSEDB share one layout, matching their shared BSE link segment
                    // above.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn24);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn33);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn30);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn38);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn21);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn39);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn40);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportMFolio || ImportOption == DALDARA_Constants.const_ImportTransactions)
                {
                    // Folio and plain transaction imports share this seven-column layout.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_InstTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn03);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn02);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                }
                else if (ImportOption == DALDARA_Constants.const_ImportBORTransactionClientOid)
                {
                    // The BOR client option has the widest layout, with 21 columns.
                    ldtbl_Result = new DataTable();
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ClientInsTran);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_Delivery);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_DpClientObsolete);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ExportToBrodGrand);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn41);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn42);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn16);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn30);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn38);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn43);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn44);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn45);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn46);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn47);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn09);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn48);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn49);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn50);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn51);
                    ldtbl_Result.Columns.Add(DALDARA_Constants.const_ResultColumn31);
                }

                #endregion

                //Fill the result from the output file
                lstr_FileLines.Select(line => line.Split(new char[] { DALDARA_Constants.const_FileDelimiter })).ToList()
                              .ForEach(row => ldtbl_Result.Rows.Add(row));

                // An option that matched none of the branches above leaves ldtbl_Result null, so
                // filling rows or setting this name throws and the catch returns the failure
                // table. The table name is the option with any cst_Normal text removed, so a value
                // without that text is used unchanged.
                ldtbl_Result.TableName = ImportOption.Replace(DALDARA_Constants.cst_Normal, "");

                // Only this path returns a table of output rows; all others return null or the
                // failure table.
                return ldtbl_Result;
            }
            catch (Exception le_AllEx)
            {
                //Set Error Message

                ImportMasterErrorMessage = BuildErrorMessage(le_AllEx, DALDARA_Constants.const_ImportTransactionsErrorLine, DALDARA_Constants.const_ImportTransactionsErrorSource, DALDARA_Constants.const_ImportTransactionsErrorMethod);

                // BuildErrorMessage turns the exception and this method's error constants into the
                // text the caller receives; the return value is the same failure table used for
                // the other failures.
                return DALDARA_CommonAppDataAccess.GetInfrastructureDTResult(DALDARA_Constants.cst_failure);
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Background task for the BOR option. It reads the firm's link settings and, if linking or
        /// upload is enabled, passes the source file and its date to DALDARA_LDLink.Activate.
        /// </summary>
        private void ActivateLDLink()
        {
            #region local Variable declaration

            StringBuilder lsb_Query;
            string lstr_Error;
            DataTable ldtbl_Settings;
            string lstr_ServerPath;
            string lstr_LinkFlag;
            string lstr_UploadFlag;
            int ln_Option1;
            int ln_Option2;
            System.DateTime ldt_SourceFileDateTime = new DateTime();

            #endregion

            try
            {
                lsb_Query = new StringBuilder();
                lstr_Error = string.Empty;
                ldtbl_Settings = new DataTable();
                lstr_ServerPath = string.Empty;
                // Both flags default to const_No, so a failed settings query leaves link and
                // upload switched off and the method ends without opening the source file.
                lstr_LinkFlag = DALDARA_Constants.const_No;
                lstr_UploadFlag = DALDARA_Constants.const_No;
                ln_Option1 = 0;
                ln_Option2 = 0;

                // The firm number is the only value formatted into the settings query.
                lsb_Query.Append(string.Format(DALDARA_Constants.const_LDLinkSettingsQuery, (object)mfirmnumber));
                // ExecuteQuery reports its status through lstr_Error, which is checked with the
                // same status-prefix rule as the procedure messages.
                ldtbl_Settings = ExecuteQuery(lsb_Query.ToString(), ref lstr_Error);

                if (lstr_Error.Substring(0, DALDARA_Constants.const_StatusLength) == DALDARA_Constants.const_Successful)
                {
                    // Only the first row is read; a successful query with no rows makes Rows[0]
                    // throw, which the catch below logs.
                    lstr_LinkFlag = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_EnableLinkColumn);
                    lstr_UploadFlag = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_EnableUploadColumn);
                    lstr_ServerPath = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_LinkServerPathColumn);
                    // Each option becomes 1 only when its column equals const_Yes; a null from
                    // Field<string> for a DBNull value, or any other text, gives 0.
                    ln_Option1 = (ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_LinkOption1Column) == DALDARA_Constants.const_Yes) ? 1 : 0;
                    ln_Option2 = (ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_LinkOption2Column) == DALDARA_Constants.const_Yes) ? 1 : 0;
                }

                // Either flag set to const_Yes is enough to run the link, and Activate receives
                // both flags as read.
                if (lstr_LinkFlag == DALDARA_Constants.const_Yes || lstr_UploadFlag == DALDARA_Constants.const_Yes)
                {
                    //Read the transaction date from the source file
                    using (StreamReader sourceFile = new StreamReader(mSourceFileName))
                    {
                        // The whole file is read so the year, month and day can be cut from fixed
                        // offsets given by the constants. A file too short for those offsets, text
                        // that is not a number, or numbers that form no valid date make Substring,
                        // Convert or the DateTime constructor throw, ending in the catch.
                        string lstr_Text = sourceFile.ReadToEnd();
                        ldt_SourceFileDateTime = new DateTime(Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileYearIndex, DALDARA_Constants.const_FileYearLength)),
                                                              Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileMonthIndex, DALDARA_Constants.const_FileMonthLength)),
                                                              Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileDayIndex, DALDARA_Constants.const_FileDayLength)));
                        sourceFile.Close();
                    }

                    // This link object is built inside the task, with credentials taken from the
                    // fields set by ImportTransactions; AccountType is an inherited member passed
                    // through.
                    sydaRio.Class.Utility.DALDARA_LDLink lobj_LDLink = new Class.Utility.DALDARA_LDLink();

                    //Set the Parameter
                    lobj_LDLink.SELVOTECFirmNumber = mfirmnumber;
                    lobj_LDLink.LDConnectString = mLDConnectionString;
                    lobj_LDLink.SELVOTECDataString = this.OraDataString;
                    lobj_LDLink.SELVOTECUserName = this.OraUserName;
                    lobj_LDLink.SELVOTECPassword = this.OraPassword;
                    lobj_LDLink.FiredFrom = this.FiredFrom;
                    lobj_LDLink.ServerPath = lstr_ServerPath;

                    // Runs on the task's thread, concurrently with the import procedure, so it
                    // runs whether or not that procedure later succeeds.
                    lobj_LDLink.Activate(lstr_LinkFlag, lstr_UploadFlag, ldt_SourceFileDateTime, mSourceFileName, this.AccountType, ln_Option1, ln_Option2);

                    // Only a non-empty FailureText overwrites mTransForMLErrorFilePath;
                    // ImportTransactions appends that value after the link header once the task
                    // has finished.
                    if (!string.IsNullOrEmpty(lobj_LDLink.FailureText))
                        mTransForMLErrorFilePath = lobj_LDLink.FailureText;
                }
            }
            catch (Exception le_All)
            {
                // Errors are only logged and mTransForMLErrorFilePath is not touched, so the
                // caller's appended link message shows no trace of the exception.
                LogMessage(DateTime.Now.ToString() + DALDARA_Constants.const_LogTitleSuffix + le_All.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Folio and plain transaction counterpart of ActivateLDLink, with the same flow. It reads
        /// const_LDUploadSettingsQuery, takes its options from the upload option columns and calls
        /// UploadLinkRecord. Unlike ActivateLDLink, it logs both the outcome and the skipped case.
        /// </summary>
        private void UploadLDLink()
        {
            #region local Variable declaration

            string lstr_Error;
            DataTable ldtbl_Settings;
            string lstr_ServerPath;
            string lstr_LinkFlag;
            string lstr_UploadFlag;
            int ln_Option1;
            int ln_Option2;
            System.DateTime ldt_SourceFileDateTime = new DateTime();

            #endregion

            try
            {
                lstr_Error = string.Empty;
                ldtbl_Settings = new DataTable();
                lstr_ServerPath = string.Empty;
                // As in ActivateLDLink, a failed settings query leaves both flags at const_No,
                // which leads to the skipped log entry below.
                lstr_LinkFlag = DALDARA_Constants.const_No;
                lstr_UploadFlag = DALDARA_Constants.const_No;
                ln_Option1 = 0;
                ln_Option2 = 0;

                // The status comes back in lstr_Error and is tested by its first
                // const_StatusLength characters; a successful query with no rows makes Rows[0]
                // throw into the catch.
                ldtbl_Settings = ExecuteQuery(string.Format(DALDARA_Constants.const_LDUploadSettingsQuery, (object)mfirmnumber), ref lstr_Error);

                if (lstr_Error.Substring(0, DALDARA_Constants.const_StatusLength) == DALDARA_Constants.const_Successful)
                {
                    lstr_LinkFlag = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_EnableLinkColumn);
                    lstr_UploadFlag = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_EnableUploadColumn);
                    lstr_ServerPath = ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_LinkServerPathColumn);
                    // These option columns differ from ActivateLDLink's; each becomes 1 only for
                    // const_Yes.
                    ln_Option1 = (ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_UploadOption1Column) == DALDARA_Constants.const_Yes) ? 1 : 0;
                    ln_Option2 = (ldtbl_Settings.Rows[0].Field<string>(DALDARA_Constants.const_UploadOption2Column) == DALDARA_Constants.const_Yes) ? 1 : 0;
                }

                if (lstr_LinkFlag == DALDARA_Constants.const_Yes || lstr_UploadFlag == DALDARA_Constants.const_Yes)
                {
                    //Read the transaction date from the source file
                    using (StreamReader sourceFile = new StreamReader(mSourceFileName))
                    {
                        string lstr_Text = sourceFile.ReadToEnd();
                        // The same fixed-offset date read as in ActivateLDLink; a short file or
                        // non-numeric text throws into the catch.
                        ldt_SourceFileDateTime = new DateTime(Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileYearIndex, DALDARA_Constants.const_FileYearLength)),
                                                              Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileMonthIndex, DALDARA_Constants.const_FileMonthLength)),
                                                              Convert.ToInt32(lstr_Text.Substring(DALDARA_Constants.const_FileDayIndex, DALDARA_Constants.const_FileDayLength)));
                        sourceFile.Close();
                    }

                    sydaRio.Class.Utility.DALDARA_LDLink lobj_LDLink = new Class.Utility.DALDARA_LDLink();

                    //Set the Parameter
                    lobj_LDLink.SELVOTECFirmNumber = mfirmnumber;
                    lobj_LDLink.LDConnectString = mLDConnectionString;
                    lobj_LDLink.SELVOTECDataString = this.OraDataString;
                    lobj_LDLink.SELVOTECUserName = this.OraUserName;
                    lobj_LDLink.SELVOTECPassword = this.OraPassword;
                    lobj_LDLink.FiredFrom = this.FiredFrom;
                    lobj_LDLink.ServerPath = lstr_ServerPath;

                    // Receives both flags, the date cut from the source file, its path, the
                    // inherited AccountType and the two options.
                    lobj_LDLink.UploadLinkRecord(lstr_LinkFlag, lstr_UploadFlag, ldt_SourceFileDateTime, mSourceFileName, this.AccountType, ln_Option1, ln_Option2);

                    if (!string.IsNullOrEmpty(lobj_LDLink.FailureText))
                        mTransForMLErrorFilePath = lobj_LDLink.FailureText;

                    // This entry is written after every completed UploadLinkRecord call, with
                    // whatever FailureText holds appended after const_UploadFailedMessage.
                    LogMessage(DateTime.Now.ToString() + DALDARA_Constants.const_UploadLogTitle +
                                             string.Concat(DALDARA_Constants.const_UploadFailedMessage, lobj_LDLink.FailureText, Environment.NewLine));
                }
                else
                {
                    // Reached when neither flag is const_Yes, including when the settings query
                    // failed.
                    LogMessage(DateTime.Now.ToString() + DALDARA_Constants.const_UploadLogTitle + DALDARA_Constants.const_UploadSkippedMessage + Environment.NewLine);
                }
            }
            catch (Exception le_All)
            {
                // As in ActivateLDLink, exceptions are logged and not passed on, so Task.WaitAll
                // in ImportTransactions completes normally.
                LogMessage(DateTime.Now.ToString() + DALDARA_Constants.const_UploadLogTitle + le_All.Message + Environment.NewLine);
            }
        }

        #endregion
    }
}
