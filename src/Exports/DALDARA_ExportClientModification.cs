/*
 * Exports a client's modification data through the base class's Oracle connection, using
 * credentials the caller passes in. ExportClientModification stores the DB server and Oracle
 * credentials and checks the caller with MethodCheck. It then runs the export procedure and reads
 * a file name from the procedure's result. Next it brings the produced files into a local folder,
 * either through ListFiles and DownloadFile or by moving them from a server folder on disk. When
 * CallApi is set, it also builds JSON through a reflected generator and sends the modification to
 * the API. GetClientModificationToExport is a separate path that runs one query and returns its
 * rows as a table.
 */
using sydaRio.Class.Utility;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace sydaRio.Class.Exports
{
    public sealed class DALDARA_ExportClientModification : DALDARA_Connection
    {
        /// <summary>
        /// Set by both public methods from their FirmNumber argument; in this class it is read only
        /// when writing the firm into the preprocess log text.
        /// </summary>
        int _iFirmNumber;
        private bool _blCallApi;

        public DALDARA_ExportClientModification()
        {
        }

        /// <summary>
        /// Read only in the non-standardization branch of ExportClientModification, after the files
        /// are local, to decide whether the API step runs.
        /// </summary>
        public bool CallApi
        {
            get
            {
                return this._blCallApi;
            }
            set
            {
                this._blCallApi = value;
            }
        }

        /// <summary>
        /// Sets the connection credentials and firm, checks the caller, and returns the query
        /// result as a table named "ClientModification"; on any failure it returns an empty table
        /// and reports through the ref message.
        /// </summary>
        public DataTable GetClientModificationToExport(string UserName, string Password, string DataString, 
                                                       int FirmNumber, string FiredFrom, ref string ExportModificationErrorMessage)
        {
            StringBuilder sbLogFileBuilder = new StringBuilder();
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this._iFirmNumber = FirmNumber;

                // If the check fails, an unnamed empty table is returned; the error message is
                // whatever MethodCheck leaves in the ref argument.
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref ExportModificationErrorMessage))
                {
                    return (new DataTable());
                }

                sbLogFileBuilder.Append("Start of the Modification Export Preprocess Data Log \n");
                sbLogFileBuilder.Append("\n");
                sbLogFileBuilder.Append("----End of the Modification Export Preprocess Data Log ---- \n");
                sbLogFileBuilder.Append("FirmNumber-->" + this._iFirmNumber);
                sbLogFileBuilder.Append("\n");
                sbLogFileBuilder.Append("Start of the Modification Export Data Log \n");
                sbLogFileBuilder.Append("\n");

                // The text built in the log builder above is the string handed to ExecuteQuery,
                // which also gets the ref error message.
                DataTable dtClientModificationData = ExecuteQuery(sbLogFileBuilder.ToString(), ref ExportModificationErrorMessage);

                dtClientModificationData.TableName = "ClientModification";
                sbLogFileBuilder.Clear();
                sbLogFileBuilder = null;

                return dtClientModificationData;
            }
            catch (Exception ex)
            {
                // Error code 7 plus the class and method names go into the message; the returned
                // empty table keeps the "ClientModification" name, as on success.
                ExportModificationErrorMessage = base.BuildErrorMessage(ex, 7, "ExportClientModification", "GetClientModificationToExport");
                return (new DataTable("ClientModification"));
            }
        }

        /// <summary>
        /// Returns text in every case: an error message, a file name or download message, the slash
        /// constant, or an API status; ExportModificationErrorMessage is set on most return paths.
        /// </summary>
        public string ExportClientModification(string UserName, string Password, string DataString, string FileName, 
                                               int FirmNumber, string UserRemarks, string FiredFrom, string ServerOutPutPath,
                                               string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword,
                                               bool IsStandardization, string TransactionNo, ref string ExportModificationErrorMessage)
        {
            try
            {
                // The DB server user details are stored in encrypted form before the caller check,
                // so they are set even when the check then fails.
                cls_Connection.SetDBServerUserDetails(EncryptionDecryption.EncryptText(DBServerUserName, DBServerUserPassword));

                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this._iFirmNumber = FirmNumber;                

                //** Authenticate User for Authorized Use of DALDARA API **//
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref ExportModificationErrorMessage))
                {
                    return ExportModificationErrorMessage;
                }

                // Passed by ref to ExecuteParameterizedQuery and also overwritten by its return
                // value.
                string sFileName = string.Empty;

                ArrayList alInputParameters = new ArrayList();
                alInputParameters.Add("p_userName");
                // Each parameter name is joined to its value by "=", so a "p_firmnumber" entry
                // for firm 12 reads "p_firmnumber=12".
                alInputParameters.Add("p_userRemarks=" + UserRemarks);
                alInputParameters.Add("p_firmnumber=" + FirmNumber.ToString());
                alInputParameters.Add("p_filename=" + FileName);
                alInputParameters.Add("p_standerdization=" + (IsStandardization ? "1" : "0"));
                alInputParameters.Add("p_transactionno=" + TransactionNo);

                //** Generating Log For Modification Export **// 
                sFileName = base.ExecuteParameterizedQuery("PROCEDURE_CLIENTMODIFICATIONEXPORT", alInputParameters, ref sFileName);

                // The procedure result is comma separated: a first field of "0" means failure and
                // the whole text becomes the message. Otherwise the name is the second field up to
                // any '^'. For example, "1,CLIENT_12.xml^x" gives "CLIENT_12.xml".
                if (Convert.ToString(sFileName.Split(',')[0]).Equals("0"))
                {
                    ExportModificationErrorMessage = sFileName;
                    return ExportModificationErrorMessage;
                }
                else
                {
                    sFileName = (sFileName.Split(',')[1]).Split('^')[0];
                }

                // Standardization exports look for the exact returned name, while other exports
                // match on the base name or look for ".xml" files.
                if(IsStandardization)
                { 
                    var extFilter = new string[] { ".json" };

                    var jsonFile = sFileName;

                    // The result is used only as the GetFiles search pattern in the server-folder
                    // branch below.
                    var extFileName = UtilityFunctions.appendCharToString(jsonFile, ".");

                    // With no server path, files are fetched through ListFiles and DownloadFile
                    // into the local path; otherwise they are moved from the server folder on
                    // disk.
                    if(UtilityFunctions.isEmptyorNull(ServerOutPutPath))
                    {
                        // A trailing slash is added because later steps build destination paths by
                        // plain concatenation, as in LocalOutPutPath + name.
                        if(!UtilityFunctions.checkForEnd(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH))
                        {
                            LocalOutPutPath = UtilityFunctions.appendPaths(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH);
                        }

                        string outputMsg = String.Empty;

                        // Empty second and third arguments are passed; the firm number selects
                        // what is listed.
                        String[] fileList = ListFiles(FirmNumber, "", "", ref outputMsg);

                        // ListFiles and DownloadFile report success with their own marker,
                        // "Error: $$"; any other first field marks failure.
                        if(outputMsg.Split('~')[0] != "Error: $$")
                        {
                            ExportModificationErrorMessage = outputMsg;
                            return ExportModificationErrorMessage;
                        }


                        // Only a list entry equal to the returned file name is downloaded in this
                        // branch.
                        foreach(String sPathString in fileList)
                        {
                            if(sPathString == jsonFile)
                            {
                                outputMsg = DownloadFile(FirmNumber, LocalOutPutPath, sPathString);

                                // On a failed download the message is formatted with the server
                                // path and file name, and the export returns it.
                                if(outputMsg.Split('~')[0] != "Error: $$")
                                {
                                    ExportModificationErrorMessage = String.Format(outputMsg, ServerOutPutPath, sPathString);
                                    return ExportModificationErrorMessage;
                                }

                                // After a successful download, the copy under the common working
                                // directory's firm subfolder is deleted.
                                UtilityFunctions.DeleteLogFiles(
                                    UtilityFunctions.appendPaths(
                                        UtilityFunctions.appendPaths(cls_Connection.GetCommonWorkingDirectory(), FirmNumber.ToString()),
                                        sPathString));

                                if (extFilter == null)
                                {
                                    extFilter = new string[1];
                                }
                                else
                                {
                                    Array.Resize(ref extFilter, extFilter.Length + 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        if(!UtilityFunctions.checkForEnd(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH))
                        {
                            LocalOutPutPath = UtilityFunctions.appendPaths(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH);
                        }

                        // Each match is moved into the local folder; File.Move throws if the
                        // destination already exists, and the outer catch turns that into the
                        // error message.
                        string[] servLogFiles = System.IO.Directory.GetFiles(ServerOutPutPath, extFileName);

                        System.IO.FileInfo servLogFileInfo = null;

                        foreach(string server_Logs in servLogFiles)
                        {
                            servLogFileInfo = new System.IO.FileInfo(server_Logs);
                            System.IO.File.Move(server_Logs, (LocalOutPutPath + servLogFileInfo.Name));

                            if (extFilter == null)
                            {
                                extFilter = new string[1];
                            }
                            else
                            { 
                                Array.Resize(ref extFilter, extFilter.Length + 1);
                            }
                            // Each moved file's local path is appended to extFilter after the
                            // ".json" entry it starts with.
                            extFilter[extFilter.Length - 1] = LocalOutPutPath + servLogFileInfo.Name;                          
                        }

                        // A failed delete is only written to the event log and does not stop the
                        // export.
                        try
                        {
                            System.IO.Directory.Delete(UtilityFunctions.appendPaths(ServerOutPutPath, jsonFile));
                        }
                        catch(Exception ex)
                        {
                            WriteEventLog(ex.ToString());
                        }
                    }

                    // In this branch the return value is the slash constant, while the ref message
                    // carries the slash joined with the JSON file name.
                    ExportModificationErrorMessage = UtilityFunctions.appendPaths(UtilityFunctions.WINDOWS_SLASH, jsonFile);
                    return UtilityFunctions.WINDOWS_SLASH;
                }
                else
                {                    
                    if (UtilityFunctions.isEmptyorNull(ServerOutPutPath))
                    {
                        if (!UtilityFunctions.checkForEnd(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH))
                        {
                            LocalOutPutPath = UtilityFunctions.appendPaths(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH);
                        }

                        string outputMsg = String.Empty;

                        String[] fileList = ListFiles(FirmNumber, "", "", ref outputMsg);

                        if (outputMsg.Split('~')[0] != "Error: $$")
                        {
                            ExportModificationErrorMessage = outputMsg;
                            return ExportModificationErrorMessage;
                        }

                        // The loop stops at the first entry whose outcome lacks the success
                        // marker, and sFileName then holds that download message. Because the
                        // check runs for every entry, a non-matching entry is tested against the
                        // ListFiles message, or against the latest download message.
                        foreach (String sPathString in fileList)
                        {
                            // Files match when the text before the first dot equals the returned
                            // name's, so every extension of the same base name is downloaded.
                            if (sPathString.Split('.').First() == sFileName.Split('.').First())
                            {
                                outputMsg = DownloadFile(FirmNumber, LocalOutPutPath, sPathString);
                            }

                            if (outputMsg.Split('~')[0] != "Error: $$")
                            { 
                                sFileName = outputMsg;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (!UtilityFunctions.checkForEnd(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH))
                        {
                            LocalOutPutPath = UtilityFunctions.appendPaths(LocalOutPutPath, UtilityFunctions.WINDOWS_SLASH);
                        }

                        // The search pattern is the text before the first dot joined with ".xml"
                        // through appendPaths.
                        var extFileName = UtilityFunctions.appendPaths(sFileName.Split('.').First(), ".xml");

                        string[] servLogFiles = System.IO.Directory.GetFiles(ServerOutPutPath, extFileName);

                        System.IO.FileInfo servLogFileInfo = null;

                        foreach (string server_Logs in servLogFiles)
                        {
                            servLogFileInfo = new System.IO.FileInfo(server_Logs);
                            System.IO.File.Move(server_Logs, (LocalOutPutPath + servLogFileInfo.Name));
                        }

                        try
                        {               
                            // As above, a delete failure is logged and the export goes on.
                            System.IO.Directory.Delete(UtilityFunctions.appendPaths(ServerOutPutPath, sFileName));
                        }
                        catch (Exception ex)
                        {
                            WriteEventLog(ex.ToString());
                        }
                    }

                    // The JSON name comes from sFileName by swapping the XML extension constant
                    // for the JSON one.
                    if (CallApi)
                    { 
                        //Generate a JSON file 
                        string sJSONFileName = UtilityFunctions.extReplace(sFileName, UtilityFunctions.GENERIC_XML, UtilityFunctions.GENERIC_JSON);

                        // The generator is loaded by reflection from a DLL beside the executing
                        // assembly.
                        var gJsonGenerator = cls_GenerateObject.GetClassObject_("DALDARA_JSONGenerator," + System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DALDARA_JSONGenerator.DLL"));

                        System.Type typeGJsonGenerator = gJsonGenerator.GetType();                                               

                        // Looked up by the one-string-parameter signature; if the method is
                        // missing, Invoke on null throws and the outer catch reports it.
                        System.Reflection.MethodInfo convertListObjectsAsJSON = typeGJsonGenerator.GetMethod("convertListObjectsAsJSON", new Type[] { typeof(string) });

                        // These early returns give the literal text without setting
                        // ExportModificationErrorMessage.
                        if (!(bool)convertListObjectsAsJSON.Invoke(gJsonGenerator, new object[] { "DALDARA_ExportClientModification" }))
                            return "Please check input parameters";


                        System.Reflection.MethodInfo addFilePathJSON_File = typeGJsonGenerator.GetMethod("addFilePathJSON_File", new Type[] { typeof(string) });

                        if (!(bool)addFilePathJSON_File.Invoke(gJsonGenerator, new object[] { UtilityFunctions.appendPaths(LocalOutPutPath, sJSONFileName) }))
                            return "Please check input parameters";

                        var gJsonData = gJsonGenerator.GetType().GetMethod("getJSONData").Invoke(null, System.Type.EmptyTypes);

                        // From here LocalOutPutPath is the full JSON file path that
                        // SetModificationData reads.
                        LocalOutPutPath = UtilityFunctions.appendPaths(LocalOutPutPath, sJSONFileName);
                        string outErr = String.Empty;

                        DALDARA_SELVOTECApi oLDApi = null;

                        System.Reflection.MethodInfo invokeoLDApiFunction = gJsonData.GetType().GetMethod("getFunctionName");

                        object OutPutFunction = invokeoLDApiFunction.Invoke(gJsonData, null);

                        // The reflected result is unboxed as long, which throws if it holds
                        // another type; zero stops the call. The same number is then used both as
                        // the API type and as a plain value.
                        if (((long)OutPutFunction) == 0) return "Invalid API Call";

                        oLDApi = new DALDARA_SELVOTECApi((SELVOTECApiTypes)(long)OutPutFunction, FirmNumber, this.GetDebugFlag(),
                                                    (long)OutPutFunction);

                        // The API object is disposed in finally, whether SetModificationData
                        // succeeds, fails or throws.
                        try
                        {
                            // The call id, save data, user name, password and remarks are all set
                            // before SetModificationData runs.
                            oLDApi.EFS_DALDARA_Call_ID = this.EFS_DALDARA_Call_ID;

                            oLDApi.AssignSaveData(this.GetClientModification(oLDApi));

                            oLDApi.SetDALDARAUserName(this.OraUserName);

                            oLDApi.SetDALDARAUserPassword(this.OraPassword);

                            oLDApi.SetDALDARAUserRemarks(this.DALDARAUserRemarks);

                            // On success the message names the function number; a value of 5 gives
                            // "Set Values in API about Modification -> 5". On failure it is the
                            // API's out error.
                            if(oLDApi.SetModificationData(LocalOutPutPath,out outErr))
                            { 
                                ExportModificationErrorMessage = String.Format("Set Values in API about Modification -> {0}", ((long)OutPutFunction));
                            } else
                            {
                                ExportModificationErrorMessage = outErr;
                            }

                            return ExportModificationErrorMessage;
                        }
                        finally
                        {
                            if (oLDApi != null)
                            {
                                oLDApi.Dispose();
                            }
                        }
                    }

                    // Without the API step, the result is the file name, or the failing download
                    // message from the loop above.
                    ExportModificationErrorMessage = sFileName;
                    return sFileName;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the export becomes a code 7 message, which is both stored and
                // returned.
                ExportModificationErrorMessage = base.BuildErrorMessage(ex, 7, "ExportClientModification", "ExportClientModification");
                return ExportModificationErrorMessage;
            }
        }

        /// <summary>
        /// Gets or sets the call id the API logs its calls under
        /// </summary>
        internal string EFS_DALDARA_Call_ID { get; set; }

        /// <summary>
        /// Gets or sets the remarks the API sends with the modification
        /// </summary>
        internal string DALDARAUserRemarks { get; set; }

        /// <summary>
        /// Whether a debugger runs this process, as text
        /// </summary>
        private string GetDebugFlag()
        {
            // Gives "True" or "False", as produced by Boolean.ToString.
            return Convert.ToString(System.Diagnostics.Debugger.IsAttached);
        }

        /// <summary>
        /// The modification data the API saves; nothing in this source shows what it gathers.
        /// </summary>
        private object GetClientModification(DALDARA_SELVOTECApi Api)
        {
            throw Support.HiddenData.Missing("member", 0);
        }

        /// <summary>
        /// Routes messages to the base class's LogMessage; it is used when server-folder deletes
        /// fail.
        /// </summary>
        private void WriteEventLog(string Message)
        {
            LogMessage(Message);
        }
    }
}
