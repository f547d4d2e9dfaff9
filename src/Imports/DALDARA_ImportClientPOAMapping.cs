/*
 * Runs the client POA mapping import as a stored procedure, then returns a table listing the
 * output files. ClientPOAMapping sets the inherited connection settings, checks the caller with
 * MethodCheck, builds the parameter list and runs the procedure. If the reply's status code
 * matches the error number, it returns an empty table along with the message. Otherwise it lists
 * files either from the server output path or, when that path is blank, from a local path after
 * downloading CSV output. It turns each file path into a record with del_GenerateFileInXML and
 * reads the combined XML into a DataSet. Any exception is turned into the ref message and an empty
 * table.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Imports
{
    sealed public class DALDARA_ImportClientPOAMapping : DALDARA_Connection
    {
        #region private
        /// <summary>
        /// Holds the firm number for later steps such as DownloadFile, which reads it through this
        /// field rather than the parameter.
        /// </summary>
        int FirmNumber;
        #endregion
        #region Constructor
        #endregion
        #region Import Client POA  

        public System.Data.DataTable ClientPOAMapping(string UserName, string Password, string DataString, int FirmNumber, string DPID, string Filename, string SourceFileDateTime, string SourceFileDirectory, string SourceFileName, string ServerOutPutPath, string LocalOutPutPath, string FiredFrom, string DBServerUserName, string DBServerUserPassword, ref string ClientPoaMappingErrorMessage)
        {
            try
            {
                // These inherited members are set first, so MethodCheck and the procedure call run
                // against the caller's credentials.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                // A failed check returns null, while every other failure returns an empty table,
                // so callers must handle both.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientPoaMappingErrorMessage))
                {
                    return null;
                }

                string sErrorMessage = string.Empty;

                ArrayList arrPara = new ArrayList();

                // Each entry is a name, an underscore and a value; the firm number and application
                // server name entries carry the name only. Entries are passed in the order they
                // are added.
                int colInd_Para_FirmNumber = arrPara.Add(Constants.strFirmNumber);
                int colInd_Para_InitiatedBy = arrPara.Add(Constants.strInitiatedBy + "_" + DPID);
                int colInd_Para_FileName = arrPara.Add("FILE_NAME" + "_" + Filename);
                int colInd_Para_SourceFileDateTime = arrPara.Add(Constants.strSourceFileDateTime + "_" + SourceFileDateTime);
                int colInd_Para_Version = arrPara.Add(Constants.strVersion + "_" + Helper.CurrentDate);
                int colInd_Para_SourceFileName = arrPara.Add(Constants.strSourceFileName + "_" + SourceFileName);
                int colInd_Para_File_Date_Time = arrPara.Add(Constants.strFile_Date_Time + "_" + SourceFileDateTime);
                int colInd_Para_ApplicationServerName = arrPara.Add(Constants.strApplicationServerName);
                int colInd_Para_SourceFileDirectoy = arrPara.Add(Constants.strSourceFileDirectory + "_" + SourceFileDirectory);

                // The returned string replaces whatever the ref argument held.
                sErrorMessage = ExecuteParameterizedQuery(Constants.DALDARA_CLIENT_POA_MAPPING_PROCEDURE, arrPara, ref sErrorMessage);

                // The status is read as a fixed-position substring. A reply shorter than start
                // plus length throws, and the catch below turns that into an error message.
                if (sErrorMessage.Substring(Constants.intErrorCodeStart, Constants.intErrorCodeLength) == Constants.strErrorNumber)
                {
                    ClientPoaMappingErrorMessage = sErrorMessage;
                    return new System.Data.DataTable(Constants.strROOT);
                }
                else
                {
                    // On success the caller still gets a message: the procedure's reply, with its
                    // own status code.
                    ClientPoaMappingErrorMessage = sErrorMessage;
                }

                System.Data.DataSet dsOutPut = new System.Data.DataSet();
                System.IO.StringReader xmlSR = null;
                string[] arrFileNames = null;

                // A null server path throws on Trim and ends in the catch; an empty or whitespace
                // path selects the local download branch.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    // The local path must end with a directory separator before DownloadFile and the
                    // directory listing use it.
                    if (!LocalOutPutPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        LocalOutPutPath = LocalOutPutPath + Path.DirectorySeparatorChar.ToString();
                    }

                    sErrorMessage = DownloadFile(this.FirmNumber, LocalOutPutPath, Constants.strcsv);

                    if (sErrorMessage.Substring(Constants.intErrorCodeStart, Constants.intErrorCodeLength) == Constants.strErrorNumber)
                    {
                        ClientPoaMappingErrorMessage = sErrorMessage;
                        return new System.Data.DataTable(Constants.strROOT);
                    }

                    arrFileNames = System.IO.Directory.GetFiles(Constants.strBackSlashBackSlash + LocalOutPutPath + Constants.strROOT);
                }
                else
                {
                    arrFileNames = System.IO.Directory.GetFiles(Constants.strBackSlashBackSlash + ServerOutPutPath + Constants.strROOT);
                }

                // Each path is split on backslashes and its segments are read by fixed index. A
                // path with too few segments throws an IndexOutOfRangeException, which the catch
                // handles.
                xmlSR = new System.IO.StringReader(
                    new XElement(Constants.strROOT,
                        arrFileNames.Select(ij_Filenames => del_GenerateFileInXML(ij_Filenames.Split(new Char[] { '\\' })))
                    ).ToString()
                );

                // The DataSet schema is inferred from the XML. If no table is inferred, for
                // example when no files were found, Tables[0] throws and the catch returns an
                // empty table.
                System.Data.XmlReadMode dXmlReadMode = dsOutPut.ReadXml(xmlSR);
                // The table is renamed to the root name with the filter text removed.
                dsOutPut.Tables[0].TableName = Constants.strROOT.Replace(Constants.strTableNameFilter, "");

                return dsOutPut.Tables[0];
            }
            catch (Exception ex)
            {
                ClientPoaMappingErrorMessage = BuildErrorMessage(ex, Constants.intExceptionErrorCode, Constants.BUSINESS_RULE_LOG_PREFIX, Constants.IMPORT_CLIENT_POA_MAPPING_FILE);
                return new System.Data.DataTable(Constants.strROOT);
            }
        }


        /// <summary>
        /// Builds one record element whose seven children are taken from path segments at fixed
        /// indexes, always in the same order.
        /// </summary>
        private XElement del_GenerateFileInXML(string[] arrTokens)
        {
            return new XElement(Constants.strRECORD,
                new XElement(Constants.strFileName, arrTokens[Constants.intFileNameIndex]),
                new XElement(Constants.strFilePath, arrTokens[Constants.intFilePathIndex]),
                new XElement(Constants.strFileDate, arrTokens[Constants.intFileDateIndex]),
                new XElement(Constants.strFileSize, arrTokens[Constants.intFileSizeIndex]),
                new XElement(Constants.strRowCount, arrTokens[Constants.intRowCountIndex]),
                new XElement(Constants.strSourceFileName, arrTokens[Constants.intSourceFileNameIndex]),
                new XElement(Constants.strOldestRecords, arrTokens[Constants.intOldestRecordsIndex]));
        }
    }
    #endregion
}
