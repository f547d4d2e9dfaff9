/*
 * Loads a company's FTP server settings from table p4056 through a DALDARA_Connection and caches
 * them on the instance. It then uses them with FtpWebRequest to download one file or to list a
 * remote directory, reporting results as text rather than throwing. Failures are formatted by
 * BuildErrorMessage, which passes the exception text through FilterORAErrors; that method maps
 * Oracle "ORA-" codes to fixed descriptions and, on a match, records the original text in
 * DALDARA_ErrorLog through WriteError. Settings are read only while strFTPPath is empty, so the
 * first successful lookup decides the server for later calls on the same instance. Other helpers
 * release DataTable and DataSet objects, append to a daily text log, and reset fields on Dispose.
 */
using System;
using System.Security.Cryptography;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Net;
using System.IO;
namespace sydaRio.Class.Utility
{
    /// <summary>
    /// Keeps the FTP settings as instance state. An instance reused across calls therefore queries
    /// p4056 once, until Dispose empties the cached path and the next FTP call loads the settings
    /// again.
    /// </summary>
    public class DALDARA_FTPConnect : IDisposable
    {

        #region Global Variable
        /// <summary>
        /// Set by Dispose(bool) so that later Dispose calls return at once. The reflection pass in
        /// Dispose skips it because it only handles strings, numbers, DataTable, DataSet and object
        /// fields, and this is a bool.
        /// </summary>
        private bool disposedValue;
        /// <summary>
        /// An empty value is the signal for DownloadFile and ListFiles to query p4056. After the
        /// first FTP call it holds the normalized root with forward slashes and one trailing slash,
        /// and later calls reuse it as it stands.
        /// </summary>
        private string strFTPPath = string.Empty;
        /// <summary>
        /// A blank value means no credentials are attached to requests. DownloadFile stores it
        /// trimmed and ListFiles stores it untrimmed, so its exact content depends on which method
        /// loaded the settings first.
        /// </summary>
        private string strFTPUserName = string.Empty;
        /// <summary>
        /// Sent only together with a non-blank user name. Like the user name, it is trimmed only
        /// when DownloadFile is the method that loads it.
        /// </summary>
        private string strFTPPassword = string.Empty;
        #endregion

        #region Default Constructor
        /// <summary>
        /// Does no work. The settings are fetched lazily by whichever FTP method runs first.
        /// </summary>
        public DALDARA_FTPConnect()
        {
        }
        #endregion

        #region Static Constructor
        /// <summary>
        /// Static, so one lock object is shared by every instance. It serialises appends to the
        /// daily log file among threads of the process that go through LogMessage.
        /// </summary>
        private static readonly object LockObj_FileError = new object();
        #endregion

        #region Private Method
        /// <summary>
        /// Downloads FtpFilePath from the company's FTP root to LocalFilePath + FtpFilePath and
        /// reports the outcome as a string instead of throwing. Both paths are joined by plain
        /// concatenation, so LocalFilePath needs its own trailing separator, and any folders named
        /// in FtpFilePath must already exist locally. Example: a root of "root\in" with FtpFilePath
        /// "a.txt" requests "root/in/a.txt" and writes to LocalFilePath followed by "a.txt".
        /// </summary>
        internal string DownloadFile(int Global_Company_Code, string LocalFilePath, string FtpFilePath)
        {
            try
            {
                string strQuery = string.Empty;
                string ErrorMsg = string.Empty;
                FtpWebRequest request;
                FtpWebResponse responce;
                Stream responceStream;
                FileStream writefs;
                byte[] buffer;
                int bytRead;

                // The database is queried only when no path is cached. Once the path is set, a
                // later call with another Global_Company_Code still uses the first company's
                // server and credentials.
                if (string.IsNullOrEmpty(strFTPPath))
                {
                    strQuery = "";
                    strQuery = strQuery + "select * ";
                    strQuery = strQuery + "from p4056 ";
                    // The company code is an int, so only its digits, with a possible minus sign,
                    // are placed in the query text.
                    strQuery = strQuery + "where Company_Code=" + Global_Company_Code.ToString();

                    DataTable dtServerSetting = new DataTable();
                    // With no connection the method stops before any network work and returns a
                    // message that starts with the same "Error: $$" text used on its other paths.
                    DALDARA_Connection objCon = this.DALDARA_GetInstance();
                    if ((objCon == null))
                    {
                        return "Error: $$ Connection Result is Null";
                    }
                    // ExecuteQuery reports its status through ErrorMsg. The returned table is read
                    // only after the prefix check below has passed.
                    dtServerSetting = objCon.ExecuteQuery(strQuery, ref ErrorMsg);
                    // The connection layer reports success with the "Success" prefix, so any
                    // other prefix is passed back unchanged as the failure text. The first seven
                    // characters are read directly, so the message must be at least that long.
                    if (ErrorMsg.Substring(0, 7) != "Success")
                    {
                        return ErrorMsg;
                    }

                    // Only the first row is read. An empty result makes Rows[0] throw, and the
                    // general catch at the end turns that into a BuildErrorMessage string.
                    strFTPPath = dtServerSetting.Rows[0]["FTPServerPath"].ToString();
                    // Name and password are trimmed here, so leading or trailing spaces stored in
                    // p4056 do not reach the NetworkCredential.
                    strFTPUserName = dtServerSetting.Rows[0]["FTPUserName"].ToString().Trim();
                    strFTPPassword = dtServerSetting.Rows[0]["FTPPassword"].ToString().Trim();
                    // The table is released as soon as the three values have been copied into the
                    // fields, which from here on are the only copy of the settings.
                    dtServerSetting.Dispose();
                    objCon = null;
                }

                // Runs on every call, not just after loading. Backslashes become forward slashes
                // and a trailing slash is added if missing, so "root\in" becomes "root/in/" and
                // FtpFilePath can be appended without a leading slash. The result is stored back,
                // so later calls find the path already normalized.
                strFTPPath = strFTPPath.Replace(@"\", "/");
                if (!strFTPPath.EndsWith("/"))
                {
                    strFTPPath = strFTPPath + "/";
                }
                // WebRequest.Create chooses the request type from the URI scheme. The cast
                // succeeds only for an ftp URI; any other scheme raises InvalidCastException,
                // which the general catch turns into a message.
                request = (FtpWebRequest)WebRequest.Create(strFTPPath + FtpFilePath);
                // With a blank user name no NetworkCredential is set, and FtpWebRequest then logs
                // in anonymously. A name made only of spaces counts as blank because of the Trim.
                if (!string.IsNullOrEmpty(strFTPUserName.Trim()))
                {
                    request.Credentials = new NetworkCredential(strFTPUserName, strFTPPassword);
                }
                // Binary mode copies the bytes without line-ending conversion. Passive mode makes
                // the client open the data connection to the server.
                request.UseBinary = true;
                request.UsePassive = true;
                // The FTP retrieve command. It is sent when GetResponse is called below.
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                // If the server refuses the request, GetResponse raises WebException, which the
                // first catch handles by status code.
                responce = (FtpWebResponse)request.GetResponse();
                responceStream = responce.GetResponseStream();
                // FileMode.Create truncates an existing local file of the same name, so a repeated
                // download overwrites the earlier copy instead of appending to it.
                writefs = new FileStream(LocalFilePath + FtpFilePath, FileMode.Create, FileAccess.Write);
                // Each Read returns at most this many bytes.
                buffer = new byte[2048];
                bytRead = 0;
                // Each chunk is written as soon as it is read. The last Read returns 0, so the
                // final Write writes nothing and the condition then ends the loop. For a 5000-byte
                // file the reads might return 2048, 2048, 904 and then 0, although Read may return
                // fewer bytes per call.
                do
                {
                    bytRead = responceStream.Read(buffer, 0, buffer.Length);
                    writefs.Write(buffer, 0, bytRead);
                }
                while (bytRead != 0);
                responceStream.Close();
                // Flush writes any bytes still buffered in the FileStream before Close releases
                // the file handle.
                writefs.Flush();
                writefs.Close();
                responce.Close();
                // After a completed copy the method returns the fixed text "Error: $$", the same
                // text the 550 and 553 branches below return.
                return "Error: $$";
            }
            catch (WebException ex)
            {
                // A WebException carries an FtpWebResponse only when the server answered. Failures
                // that happen before an answer, such as a name lookup or connection error, leave
                // Response null and are formatted by BuildErrorMessage.
                FtpWebResponse errResponse = ex.Response as FtpWebResponse;
                if (errResponse == null)
                {
                    // Passes 1910 and fixed file and member names explicitly. These override the
                    // caller-info attributes of BuildErrorMessage, so the message names "Function
                    // DALDARA_FtpDownloadFile" whatever the actual calling member is.
                    return BuildErrorMessage(ex, 1910, "DALDARA_FTPConnect", "Function DALDARA_FtpDownloadFile");
                }
                // In the FTP reply-code standard, 550 means the requested file is unavailable, for
                // example missing or not accessible, and 553 means the file name is not allowed.
                // Both branches return the bare "Error: $$" text without the server's description.
                if (((int)errResponse.StatusCode == 550))
                {
                    return "Error: $$";
                }
                if (((int)errResponse.StatusCode == 553))
                {
                    return "Error: $$";
                }
                // Any other status returns "##" followed by the server's status description and a
                // newline, so for a refused login the caller sees "##" and the server's own reply
                // text.
                return string.Format("##{0}{1}", errResponse.StatusDescription, Environment.NewLine);
            }
            catch (Exception ex)
            {
                // All other failures are formatted here the same way as a WebException without a
                // response. These include local file errors, a missing p4056 row and an invalid
                // URI.
                return BuildErrorMessage(ex, 1910, "DALDARA_FTPConnect", "Function DALDARA_FtpDownloadFile");
            }
        }

        /// <summary>
        /// Lists the entries of FtpDesPath on the company's FTP server and keeps only names that
        /// contain FileNameFilter. The result is split across two outputs: the array holds the
        /// names, and ErrorMsg receives "Error: $$" after a completed listing or the failure text
        /// otherwise, in which case the array is empty. An empty directory and a failure therefore
        /// both give an empty array, and only ErrorMsg tells them apart.
        /// </summary>
        internal string[] ListFiles(int Global_Company_Code, string FtpDesPath, string FileNameFilter, ref string ErrorMsg)
        {
            try
            {
                FtpWebRequest request;
                FtpWebResponse response;
                StreamReader objReader;
                List<string> filenames;
                string file;

                // Uses the same cached settings as DownloadFile. Whichever of the two methods runs
                // first on this instance loads them for both.
                if (string.IsNullOrEmpty(strFTPPath))
                {
                    string strQuery = string.Empty;
                    string strQueryError = string.Empty;
                    strQuery = "";
                    strQuery = strQuery + "select * ";
                    strQuery = strQuery + "from p4056 ";
                    strQuery = strQuery + "where Company_Code=" + Global_Company_Code.ToString();

                    DataTable dtServerSetting = new DataTable();

                    DALDARA_Connection objCon = this.DALDARA_GetInstance();

                    if ((objCon == null))
                    {
                        // ErrorMsg is set before the empty array is returned, so callers read the
                        // reason from the ref parameter rather than from the array.
                        ErrorMsg = "Error: $$ Connection is null";
                        return new string[0];
                    }

                    // Status goes into a separate local, strQueryError, and is copied to ErrorMsg
                    // only when the query fails.
                    dtServerSetting = objCon.ExecuteQuery(strQuery, ref strQueryError);
                    // The same success-prefix convention applies: anything not starting with
                    // "Success" is handed back through ErrorMsg, and an empty array is returned.
                    if (strQueryError.Substring(0, 7) != "Success")
                    {
                        ErrorMsg = strQueryError;
                        return new string[0];
                    }

                    // Unlike DownloadFile, the user name and password are stored untrimmed. Only
                    // the blank check below trims, so a name of spaces still counts as blank,
                    // while a name with surrounding spaces is sent with those spaces.
                    strFTPPath = dtServerSetting.Rows[0]["FTPServerPath"].ToString();
                    strFTPUserName = dtServerSetting.Rows[0]["FTPUserName"].ToString();
                    strFTPPassword = dtServerSetting.Rows[0]["FTPPassword"].ToString();

                    dtServerSetting.Dispose();
                    objCon = null;
                }

                // Same normalization as DownloadFile: backslashes become forward slashes and a
                // single trailing slash is ensured. The result is stored back into the shared
                // field.
                strFTPPath = strFTPPath.Replace(@"\", "/");
                if (!strFTPPath.EndsWith("/"))
                {
                    strFTPPath = strFTPPath + "/";
                }

                // FtpDesPath is appended to the normalized root, so "out" under "root/" lists
                // "root/out".
                request = (FtpWebRequest)WebRequest.Create(strFTPPath + FtpDesPath);

                // Same credential rule as DownloadFile: a blank name leaves the request anonymous.
                if (!string.IsNullOrEmpty(strFTPUserName.Trim()))
                {
                    request.Credentials = new NetworkCredential(strFTPUserName, strFTPPassword);
                }
                request.UseBinary = true;
                request.UsePassive = true;
                // ListDirectory is the name-only listing (NLST), so each line read below is one
                // entry name rather than a detailed record with sizes and dates.
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                response = (FtpWebResponse)request.GetResponse();
                // The reader decodes the listing with StreamReader's default UTF-8 encoding.
                objReader = new StreamReader(response.GetResponseStream());
                filenames = new List<string>();
                file = string.Empty;
                // ReadLine returns null at the end of the listing, which ends the loop. Every line
                // before that is a candidate entry.
                while ((file = objReader.ReadLine()) != null)
                {
                    // A null or empty filter keeps every entry. Otherwise Contains is a
                    // case-sensitive ordinal substring test anywhere in the name: the filter
                    // ".csv" keeps "a.csv" and "a.csv.bak" but not "A.CSV".
                    if (string.IsNullOrEmpty(FileNameFilter))
                    {
                        filenames.Add(file);
                    }
                    else if (file.Contains(FileNameFilter))
                    {
                        filenames.Add(file);
                    }
                }
                // Closing the reader also closes the underlying response stream before the
                // response itself is closed.
                objReader.Close();
                response.Close();
                // ErrorMsg is set to "Error: $$" only after the reader and response have been
                // closed, so this text always follows a full listing.
                ErrorMsg = "Error: $$";
                // ToArray copies the kept names in the order the server sent them.
                return filenames.ToArray();

            }
            catch (Exception ex)
            {
                // Every exception, including WebException, is formatted through BuildErrorMessage
                // with the fixed value 1636 and fixed member text. Unlike DownloadFile, FTP status
                // codes get no separate handling here.
                ErrorMsg = BuildErrorMessage(ex, 1636, "DALDARA_FTPConnect", "Function DALDARA_FtpGetListFileCollection");
                return new string[0];
            }
        }

        internal string BuildErrorMessage(Exception ex, [CallerLineNumber] int LineNumber = 0, [CallerFilePath] string FilePath = "", [CallerMemberName] string MemberName = "")
        {
            // Only the file-name part of FilePath is kept. A bare name such as
            // "DALDARA_FTPConnect" passes through unchanged, and an empty path leaves strFileName
            // empty.
            string strFileName = string.IsNullOrEmpty(FilePath) ? string.Empty : Path.GetFileName(FilePath);
            // Placeholders 0 to 4 are filled in order from args: the message, a newline, the
            // member name, a newline and the line number.
            string strFormat = "{0}{1}Member Name:{2}{3}Line Number:{4}";
            object[] args = new object[5];
            // The exception text goes through FilterORAErrors first. An Oracle code in the message
            // is therefore replaced by its mapped description, and logged to the database, before
            // the message is assembled.
            args[0] = FilterORAErrors(ex.Message, strFileName, MemberName, LineNumber);
            args[1] = Environment.NewLine;
            args[2] = MemberName;
            args[3] = Environment.NewLine;
            args[4] = LineNumber;
            return string.Format(strFormat, args);
        }

        /// <summary>
        /// Appends Message to a per-day text file in the application base directory, but only when
        /// the ErrorLog app setting is exactly "YES". A missing key, "yes" or any other value
        /// writes nothing.
        /// </summary>
        internal void LogMessage(string Message)
        {
            try
            {
                if (ConfigurationManager.AppSettings["ErrorLog"] != null)
                {
                    if (ConfigurationManager.AppSettings["ErrorLog"] == "YES")
                    {
                        lock (LockObj_FileError)
                        {
                            // The file name uses the current local date in yyyy-MM-dd form, so
                            // each day gets a new file. AppendAllText creates the file when
                            // needed, and each message is followed by a newline. BaseDirectory is
                            // joined to the name with no separator added.
                            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + string.Format("DALDARA_ErrorLog_{0:yyyy-MM-dd}.Txt", (object)DateTime.Now), Message + Environment.NewLine);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging failures, such as a locked file or missing write access, go only to
                // debug output, so LogMessage never throws to its caller.
                Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Maps an error text that contains a known Oracle "ORA-" code to a fixed description from
        /// the table below, which is rebuilt on every call. On a match the original text is written
        /// to DALDARA_ErrorLog through WriteError and the mapped text is returned. An unrecognised
        /// ORA- code gets a generic text, and a message without "ORA-" comes back unchanged.
        /// Descriptions are returned literally, with their %s and "string" placeholders left
        /// unfilled.
        /// </summary>
        public string FilterORAErrors(string ErrString, string FileName, string MemberName, int LineNumber)
        {
            // Entries are added with the indexer. Assigning an existing key with the indexer
            // overwrites it instead of throwing, so a code listed twice keeps its last text.
            Dictionary<string, string> ORAErrors = new Dictionary<string, string>();

            ORAErrors["ORA-00001"] = "Unique constraint (%s.%s) violated.";
            ORAErrors["ORA-00018"] = "Maximum number of sessions exceeded";
            ORAErrors["ORA-00020"] = "Maximum number of processes (string) exceeded";
            ORAErrors["ORA-00060"] = "Deadlock detected while waiting for resource";
            ORAErrors["ORA-00209"] = "Control file blocksize mismatch, control=string, file=string";
            ORAErrors["ORA-00255"] = "Error selecting archive destination string";
            ORAErrors["ORA-00257"] = "Archiver error, connect internal only, until freed";
            ORAErrors["ORA-00258"] = "Manual archiving in NOARCHIVELOG  mode must identify log";
            ORAErrors["ORA-00260"] = "Error archiving log for thread string, sequence string";
            ORAErrors["ORA-00261"] = "Log string of thread string is being archived or modified";
            ORAErrors["ORA-00262"] = "Current log string of thread string cannot be cleared";
            ORAErrors["ORA-00263"] = "There are no logs that need archiving for thread string";
            ORAErrors["ORA-00267"] = "Name, size, or numbers of controlfile do not match file";
            ORAErrors["ORA-00268"] = "Specified controlfile file does not exist";
            ORAErrors["ORA-00269"] = "Specified log does not exist";
            ORAErrors["ORA-00270"] = "Error creating archive log string";
            ORAErrors["ORA-00271"] = "There are no logs that need archiving";
            ORAErrors["ORA-00282"] = "Update ID does not match active RBS segments";
            ORAErrors["ORA-00295"] = "Invalid text found at string";
            ORAErrors["ORA-00304"] = "Requested INSTANCE_NUMBER is busy";
            ORAErrors["ORA-00362"] = "MAXLOGMEMBERS required for Real Application  Clusters Checkpoint";
            ORAErrors["ORA-00371"] = "not enough shared pool memory, should be at  least string";
            ORAErrors["ORA-00373"] = "Online log string Thread string: Insufficient  memory for redo log buffers";
            ORAErrors["ORA-00376"] = "File %s cannot be read at this time";
            ORAErrors["ORA-00379"] = "No free buffers available in buffer pool %s for  block size %s";
            ORAErrors["ORA-00389"] = "cannot obtain control file enqueue for instance %s";
            ORAErrors["ORA-00392"] = "log string of  thread string is being cleared, operation  not allowed";
            ORAErrors["ORA-00470"] = "LGWR process terminated with error";
            ORAErrors["ORA-00474"] = "SMON process terminated with error";
            ORAErrors["ORA-00476"] = "DBWR process terminated with error";
            ORAErrors["ORA-00477"] = "can not restart dispatcher %s";
            ORAErrors["ORA-00482"] = "LMD0 process terminated with error";
            ORAErrors["ORA-00483"] = "LCK0 process terminated with error";
            ORAErrors["ORA-00484"] = "LMON process terminated with error";
            ORAErrors["ORA-00486"] = "ARCH process could not clean-up";
            ORAErrors["ORA-00487"] = "ARCH can not acquire enqueue (database may not  be mounted)";
            ORAErrors["ORA-00493"] = "LNS process terminated with error";
            ORAErrors["ORA-00600"] = "Internal error code, arguments: [string],  [string], [string], [string], [string], [string],  [string]";
            ORAErrors["ORA-00607"] = "Internal error occurred while making a change to a  data block";
            ORAErrors["ORA-00701"] = "Object necessary for warmstarting database cannot  be altered or dropped";
            ORAErrors["ORA-00704"] = "bootstrap process failure";
            ORAErrors["ORA-00705"] = "Inconsistent state during startup; shutdown may be  required";
            ORAErrors["ORA-00942"] = "Table or view %s does not exist";
            ORAErrors["ORA-00955"] = "Object (%s.%s) already exists";
            ORAErrors["ORA-01000"] = "Maximum number of open cursors (%s) has been  reached";
            ORAErrors["ORA-01001"] = "Invalid Cursor";
            ORAErrors["ORA-01002"] = "Fetch O/S Error";
            ORAErrors["ORA-01012"] = "Not connected";
            ORAErrors["ORA-01013"] = "Operation was canceled by the user";
            ORAErrors["ORA-01017"] = "Invalid Username/Password";
            ORAErrors["ORA-01033"] = "Oracle is Initialising/Shutting Down";
            ORAErrors["ORA-01034"] = "Oracle not available";
            ORAErrors["ORA-01040"] = "Invalid password; entry not allowed";
            ORAErrors["ORA-01074"] = "Cannot shut down;\n a process indicates active ORACLE_Global_Company_Code=string";
            ORAErrors["ORA-01090"] = "Shutdown In progress";
            ORAErrors["ORA-01109"] = "Database not open";
            ORAErrors["ORA-01150"] = "Cannot prevent writing on datafile string";
            ORAErrors["ORA-01151"] = "Use media recover to recover block, restore backup  if needed";
            ORAErrors["ORA-01152"] = "File string was not restored from a sufficiently  old backup";
            ORAErrors["ORA-01155"] =
              "Cannot release limbo transactions until database is  recovered";
            ORAErrors["ORA-01156"] = "Recovery or Flashback in progress may need access  to files";
            ORAErrors["ORA-01157"] = "Cannot identify/lock data file stringsee DBWR trace  file";
            ORAErrors["ORA-01172"] = "recover database optionsimmediate, parallel, etc.  must agree";
            ORAErrors["ORA-01173"] = "data dictionary indicates missing data files";
            ORAErrors["ORA-01176"] = "The TEMPORARY ORACLE_Global_Company_Code=string in INITSID.ORA must have a unique name  for each instance running against database %s";
            ORAErrors["ORA-01177"] =
              "Media recovery disables releasing of limbo  transactions";
            ORAErrors["ORA-01178"] =
              "File string created after control file; cannot be   recreated";
            ORAErrors["ORA-01179"] =
              "A data file name in the control file does not exist";
            ORAErrors["ORA-01180"] = "Can not create datafile 1";
            ORAErrors["ORA-01181"] = "Cannot create file %s until file 1 is copied";
            ORAErrors["ORA-01182"] = "Cannot create datafile %s - file larger than  rlimit";
            ORAErrors["ORA-01183"] = "Cannot mount database in exclusive mode, some  files are used for multiple instances";
            ORAErrors["ORA-01184"] = "need to initialize and mount database in  parallel to redo single threaded logs";
            ORAErrors["ORA-01185"] = "Media recovery is not applicable for standby  controlfile";
            ORAErrors["ORA-01186"] =
              "Generation of media recovery script is not supported";
            ORAErrors["ORA-01187"] = "Cannot read from file; file was not created as a  clone";
            ORAErrors["ORA-01188"] = "Media recovery for standby database failed";
            ORAErrors["ORA-01189"] = "Media recovery for current database failed";
            ORAErrors["ORA-01190"] = "controlfile is from before media recovery";
            ORAErrors["ORA-01191"] = "file string already flaggedoffline, use DROP  OPTION to drop it";
            ORAErrors["ORA-01192"] = "active ORACLE_Global_Company_Code=sthis in Real Application Clusters environment";
            ORAErrors["ORA-01194"] =
              "textfile required for Real Application Clusters recovery";
            ORAErrors["ORA-01195"] = "Online backup of file string needs more recovery  to be consistent";
            ORAErrors["ORA-01196"] = "File string is inconsistent due to a failed  media recovery session";
            ORAErrors["ORA-01198"] =
              "Inconsistent datafile; missing required log for  changeSCN string thread %s sequence string";
            ORAErrors["ORA-01204"] =
              "Datafile header is from a different incarnation  of the database than the controlfile";
            ORAErrors["ORA-01213"] =
              "MAXLOGMEMBERS cannot be less than %s in the  controlfile";
            ORAErrors["ORA-01244"] =
              "Unlimited recovery resulted in missing archived  redo log stringMaximum datafile headerSCN is string  datafiles filestring needs to be recovered from change  string new datafile headerSCN is string";
            ORAErrors["ORA-01245"] = "offline file %s Global_Company_Code=string will not be  dropped";
            ORAErrors["ORA-01264"] =
              "ORACLE_Global_Company_Code=stringUnable to delete job class";
            ORAErrors["ORA-01335"] =
              "Fragmentation of initial extent (string bytes) could  result in state tablespace string";
            ORAErrors["ORA-01338"] =
              "EXTENT_MANAGEMENT=LOCAL and TEMPORARY_TABLESPACE  clause are not specified";
            ORAErrors["ORA-01386"] =
              "CLUSTERING clause on a REF column of a nested table  prohibited in this release";
            ORAErrors["ORA-01387"] =
              "Real Application Clusters option prohibits use of  undo files";
            ORAErrors["ORA-01389"] =
              "Illegal ALTER LOGFILE option of %s when %s DB_Global_Company_Code=string";
            ORAErrors["ORA-01399"] =
              "Cannot drop tablespace string with members out of  synch";
            ORAErrors["ORA-01500"] =
              "Failure in getting datafile header information from  LOCK process";
            ORAErrors["ORA-01501"] = "CREATE DATABASE failed";
            ORAErrors["ORA-01502"] = "Index %s.%s or partition of such index is in  unusable state";
            ORAErrors["ORA-01503"] = "Register of file %s failed, Global_Company_Code=string";
            ORAErrors["ORA-01504"] = "database name string does not match  parameter db_name string";
            ORAErrors["ORA-01510"] = "Error in deleting log files";
            ORAErrors["ORA-01511"] = "Error in renaming log/datafiles";
            ORAErrors["ORA-01512"] =
              "Error in renaming log file, cannot find old log  file";
            ORAErrors["ORA-01513"] =
              "Invalid current time returned by operating system";
            ORAErrors["ORA-01514"] =
              "Error in logging end-of-redo for offline datafile";
            ORAErrors["ORA-01516"] =
              "nonexistent log file, datafile, or temporary file  string";
            ORAErrors["ORA-01517"] = "log member Global_Company_Code=string thread string";
            ORAErrors["ORA-01521"] = "Error encountered while attempting to read file  header block information from datafile LOCK process";
            ORAErrors["ORA-01522"] = "file string block On-Disk checksum of blockblock  is bad";
            ORAErrors["ORA-01523"] = "file string block string fails On-Disk BBED  checksum";
            ORAErrors["ORA-01525"] = "Error in re-creating controlfiles";
            ORAErrors["ORA-01526"] = "Error in creating log files";
            ORAErrors["ORA-01527"] = "Error in initializing log/datafiles";
            ORAErrors["ORA-01528"] =
              "Error in adding additional control files";
            ORAErrors["ORA-01529"] = "Error in renaming multiple log/datafiles";
            ORAErrors["ORA-01530"] = "Cannot create multiple controlfiles when MAXLOGS  less than 1";
            ORAErrors["ORA-01540"] =
              "Warning: file add failed; undoing changes to old  files";
            ORAErrors["ORA-01541"] = "System altered database; dbname string name from  controlfile internal name string";
            ORAErrors["ORA-01550"] = "Database file must be created with exclusive  access";
            ORAErrors["ORA-01552"] = "Non-rollback segment, use file other than  string";
            ORAErrors["ORA-01553"] = "MAXEXTENTS cannot be smaller than string which was  the extent number of the first extent created for quorum  file";
            ORAErrors["ORA-01554"] = "dictionary managed temporary tablespaces not  allowed if COMPATIBLE > 8.x";
            ORAErrors["ORA-01555"] = "Snapshot too old: rollback segment number string  with name string too small";
            ORAErrors["ORA-01556"] = "Real Application Clusters option prohibit online  tablespace operation";
            ORAErrors["ORA-01557"] = "Real Application Clusters option does not support  multiple temp tablespaces";
            ORAErrors["ORA-01558"] =
              "Out of transaction headers - add a rollback  segment";
            ORAErrors["ORA-01559"] =
              "Error in rolling back a transaction due to instance  failure";
            ORAErrors["ORA-01560"] = "MAXLOGFILE cannot be less than %s in controlfile";
            ORAErrors["ORA-01561"] = "MAXDATAFILES cannot be less than %s in controlfile";
            ORAErrors["ORA-01562"] = "Failed to extend rollback segment number %s";
            ORAErrors["ORA-01563"] = "setting %s in CONTROL_FILE_Global_Company_Code=string is not valid";
            ORAErrors["ORA-01564"] =
              "term in CONTROL_FILE_Global_Company_Code=string is not a valid device";
            ORAErrors["ORA-01565"] =
              "error in identifying file 'string'see accompanying ORAstring";
            ORAErrors["ORA-01566"] = "parameter LOG_ARCHIVE_DUPLEX_DEST_Global_Company_Code=string cannot contain a LOG_ARCHIVE_DEST_Global_Company_Code=string";
            ORAErrors["ORA-01567"] = "dataset string is too small; needs to be string";
            ORAErrors["ORA-01568"] =
              "current file size string less than minimum file size  of %s";
            ORAErrors["ORA-01569"] = "failed to initialize all-zero file %s";
            ORAErrors["ORA-01570"] =
              "failed to verify zeroing of file %s block count(0) <> expected(%s)";
            ORAErrors["ORA-01571"] =
              "Incarnation: string Complete recovery has been marked  complete identify log";
            ORAErrors["ORA-01575"] = "rollback segment Global_Company_Code=string is already online";
            ORAErrors["ORA-01576"] = "keyword USE is used when database open";
            ORAErrors["ORA-01577"] = "cannot add log file string - file already part of  database";
            ORAErrors["ORA-01578"] = "ORACLE_Global_Company_Code=stringdata block corrupted string";
            ORAErrors["ORA-01580"] =
              "error creating control backup file string";
            ORAErrors["ORA-01581"] = "cannot rename file%s already exists so cannot be  renamed from%s";
            ORAErrors["ORA-01590"] = "Cannot allocate more than %s rollback segments";
            ORAErrors["ORA-01591"] = "lock held by in-doubt distributed transaction";
            ORAErrors["ORA-01592"] = "too many rollback segments";
            ORAErrors["ORA-01593"] =
              "Blocks used for transaction rollback exceeded  allocation";
            ORAErrors["ORA-01594"] =
              "Attempt to wrap into extent being used for  transaction state";
            ORAErrors["ORA-01595"] =
              "Error freeing extent (%s) from rollback segment (%s)";
            ORAErrors["ORA-01596"] = "Cannot specify MAXLOGHISTORY while creating  controlfile";
            ORAErrors["ORA-01598"] =
              "rollback segment string must be brought online to  complete recovery";
            ORAErrors["ORA-01599"] =
              "Unable to use the rollback segment, the controlfile  is old";
            ORAErrors["ORA-01600"] =
              "controlfile in use by Real Application Clusters  cannot be backed up without keyword REUSE";
            ORAErrors["ORA-01601"] =
              "The rollback segment string must be taken offline";
            ORAErrors["ORA-01726"] =
              "Real Application Clusters support canot be dropped  since at least one clustered database instance  mounted";
            ORAErrors["ORA-02067"] = "transaction or savepoint rollback required";
            ORAErrors["ORA-02243"] = "invalid ON UPDATE option";
            ORAErrors["ORA-02374"] =
              "conversion error loading table string.string";
            ORAErrors["ORA-02375"] =
              "datatype conversion error CONVERT_ERROR (at column %s)";
            ORAErrors["ORA-02376"] =
              "field in data file exceeds maximum length";
            ORAErrors["ORA-02380"] =
              "error loading table string.stirngstring skipped";
            ORAErrors["ORA-02396"] = "exceeded maximum idle time, please connect again";
            ORAErrors["ORA-02426"] =
              "Unexpected rowsStringstringWhile executing control file";
            ORAErrors["ORA-03113"] = "Probable Network or Client Error";
            ORAErrors["ORA-03114"] = "Client Not Connected to Oracle";
            ORAErrors["ORA-09925"] = "Unable to create ORACLE_AUDIT_FILE_DEST directory";
            ORAErrors["ORA-09926"] = "Unable to ORACLE_Global_Company_Code=string AUDIT_TRAIL file";
            ORAErrors["ORA-12012"] =
              "error on auto execute of job %s657577664";
            ORAErrors["ORA-12021"] = "insufficient memory for buffer cache parameters";
            ORAErrors["ORA-12028"] = "ORACLE_Global_Company_Code=leteral_string_expression invalid";
            ORAErrors["ORA-12033"] = "cannot use filename and exchange name in one  query";
            ORAErrors["ORA-12035"] =
              "replication of object %s.%s requires primary key";
            ORAErrors["ORA-12050"] =
              "replication Global_Company_Code=string is not enabled at this site";
            ORAErrors["ORA-12088"] =
              "error during %s replication for table %s.%s with index %s";
            ORAErrors["ORA-12090"] =
              "cannot fast refresh Global_Company_Code=string Changes were detected against a  snapshot that has been modified using data manipulation  language";
            ORAErrors["ORA-12091"] = "Global_Company_Code=string is an invalid method";
            ORAErrors["ORA-12093"] = "nested refresh operation";
            ORAErrors["ORA-12096"] =
              "Changes were detected against a snapshot that has  been modified using data manipulation language";
            ORAErrors["ORA-12097"] = "changes were made to master tables during complete  snapshot refresh";
            ORAErrors["ORA-12098"] =
              "snapshot mv.stringstring has been marked for new  fast refresh Global_Company_Code=stringclean up refresh queues first before refresh";
            ORAErrors["ORA-12100"] = "SNAPSHOT_REFRESH_Global_Company_Code=string does not belong to current DB_ORACLE_HOME=string";
            ORAErrors["ORA-12200"] =
              "TNS could not allocate memory in queue buffer";
            ORAErrors["ORA-12201"] =
              "encountered too small a TNS queue while trying to  enqueue packet";
            ORAErrors["ORA-12202"] = "TNS could not find a queue by-id";
            ORAErrors["ORA-12203"] = "TNS could not connect to destination.";
            ORAErrors["ORA-12204"] = "TNS received a typeaheaderattention packet.";
            ORAErrors["ORA-12205"] = "TNS Could not obtain a destination Global_Company_Code=string for";
            ORAErrors["ORA-12206"] = "TNS received a very large request. Larger than";
            ORAErrors["ORA-12207"] = "TNS received at unknown control packet type";
            ORAErrors["ORA-12208"] = "TNS Could not find the wallet location.";
            ORAErrors["ORA-12209"] = "TNS received at unknown control request type";
            ORAErrors["ORA-12210"] = "TNS Error occurred while trying to open a";
            ORAErrors["ORA-12211"] =
              "TNS Needed to use PROTOCOL Adapter resources that are  not available";
            ORAErrors["ORA-12212"] = "TNS incompatible two-task Global_Company_Code=string implementation";
            ORAErrors["ORA-12214"] = "TNS Could not find the adapter specified in the";
            ORAErrors["ORA-12216"] = "TNS protocol adapter Global_Company_Code=string shared driver Global_Company_Code=string dispatcher Global_Company_Code=string ORA files Global_Company_Code=string error %s";
            ORAErrors["ORA-12218"] = "TNS unsupported option received";
            ORAErrors["ORA-12219"] = "TNS unexpected information found in buffer";
            ORAErrors["ORA-12220"] =
              "TNS illegal EPI: no corresponding query block found";
            ORAErrors["ORA-12221"] = "TNS illegal ADDRESS parameters %s %s";
            ORAErrors["ORA-12222"] =
              "TNS protocol adapter not loaded %s Global_Company_Code=string %s";
            ORAErrors["ORA-12223"] = "TNS Operating on Native Data Files is not supported.";
            ORAErrors["ORA-12224"] = "TNS Could not find a listener.";
            ORAErrors["ORA-12225"] =
              "TNS destination host unreachable TNS EBCDIC to ASCII  conversion critical error";
            ORAErrors["ORA-12227"] = "TNS syntax error";
            ORAErrors["ORA-12228"] = "TNS protocol adapter Global_Company_Code=string not loadable";
            ORAErrors["ORA-12229"] = "TNS workspace finalization failure";
            ORAErrors["ORA-12231"] =
              "TNS could not find a link or component in workspace";
            ORAErrors["ORA-12232"] = "TNS cannot build a connect packet";
            ORAErrors["ORA-12233"] =
              "TNS security handshake Critical error during Terminate";
            ORAErrors["ORA-12234"] =
              "TNS Connect request rejected based on current filtering  rules";
            ORAErrors["ORA-12235"] = "TNS CStopNav termination was forced";
            ORAErrors["ORA-12236"] = "TNS CStopNav termination was not forced";
            ORAErrors["ORA-12237"] = "TNS listener already registered";
            ORAErrors["ORA-12238"] = "TNS could not get problem reason";
            ORAErrors["ORA-12239"] = "TNS named pipe server unable to connect";
            ORAErrors["ORA-12241"] =
              "TNS connection closed because of failed connection";
            ORAErrors["ORA-12242"] = "TNS connection Global_Company_Code=string already open";
            ORAErrors["ORA-12502"] =
              "TNS received no data streamend of file on";
            ORAErrors["ORA-12503"] = "TNS listener was not given the SID in CONNECT_DATA";
            ORAErrors["ORA-12504"] = "CONNECT_DATA in the CONNECT command was not";
            ORAErrors["ORA-12505"] =
              "Global_Company_Code=string not listening with the specified SID";
            ORAErrors["ORA-12506"] = "The SID in CONNECT_DATA Did not pass the validity";
            ORAErrors["ORA-12507"] = "SID in connect descriptor has not yet completed";
            ORAErrors["ORA-12508"] = "Global_Company_Code=string could not resolve a service name";
            ORAErrors["ORA-12509"] = "Oracle Corporation XTP listener could not resolve Global_Company_Code=string";
            ORAErrors["ORA-12510"] = "TNS listener unable to allocate a thread to handle";
            ORAErrors["ORA-12511"] =
              "TNS service handler found is not registered as  available";
            ORAErrors["ORA-12512"] = "TNS listener could not find an available";
            ORAErrors["ORA-12514"] = "TNS listener does not currently know of service";
            ORAErrors["ORA-12516"] = "TNS Global_Company_Code=string could not find available service";
            ORAErrors["ORA-12517"] =
              "PMON cannot locate any Dispatcher serving the Global_Company_Code=string or the";
            ORAErrors["ORA-12518"] = "TNS Global_Company_Code=string could not hand off client";
            ORAErrors["ORA-12519"] = "TNS no appropriate service handler found for";
            ORAErrors["ORA-12520"] =
              "TNS no service handler for INSTANCE_NAME=global_name_string found for connect descriptor\r\nCheck your tnsnames.ora file and shared server configurationgenerally the command dispatchers number  is set to 0";
            ORAErrors["ORA-12521"] = "TNS instance Global_Company_Code=string dsitpatcher does not";
            ORAErrors["ORA-12522"] = "TNS listener could not find available listener";
            ORAErrors["ORA-12523"] = "TNS listener could not find an instance with the";
            ORAErrors["ORA-12524"] = "TNS listener could not find available handler";
            ORAErrors["ORA-12525"] = "TNS listener has not recieved client redirect";
            ORAErrors["ORA-12526"] = "TNS listener All appropriate instances are in";
            ORAErrors["ORA-12527"] = "TNS listener could not find Global_Company_Code=string matching";
            ORAErrors["ORA-12528"] =
              "TNS listener all appropriate instances are blocking";
            ORAErrors["ORA-12529"] = "TNS send connect redirect operation would block";
            ORAErrors["ORA-12531"] = "TNS could not allocate memory";
            ORAErrors["ORA-12532"] =
              "TNS Geneva transport could not allocate needed  memory";
            ORAErrors["ORA-12533"] = "TNS Geneva transport Global_Company_Code=string not found";
            ORAErrors["ORA-12534"] = "TNS Geneva transport Illegal operation requested";
            ORAErrors["ORA-12535"] = "TNS operation timed out";
            ORAErrors["ORA-12536"] = "TNS buffer was claimed by unexpected consumer";
            ORAErrors["ORA-12537"] = "TNS connection closed";
            ORAErrors["ORA-12538"] = "TNS two task buffer or file out of synchronization";
            ORAErrors["ORA-12539"] =
              "TNS used only part of buffer because reliable message  service record could not fit buffer";
            ORAErrors["ORA-12540"] = "TNS internal limit restriction exceeded";
            ORAErrors["ORA-12541"] = "TNS no listener";
            ORAErrors["ORA-12542"] = "TNS address already in use";
            ORAErrors["ORA-12543"] = "TNS destination Global_Company_Code=string unreachable";
            ORAErrors["ORA-12544"] =
              "TNS creation operation failed possibly due to  incompatible two tasks driverkernel software";
            ORAErrors["ORA-12545"] = "TNS File or program specified does not exist or";
            ORAErrors["ORA-12546"] = "TNS Global_Company_Code=string permission denied";
            ORAErrors["ORA-12547"] =
              "TNS Two Task driver could not read or write the";
            ORAErrors["ORA-12548"] = "TNS incorrect record Global_Company_Code=string transfer type";
            ORAErrors["ORA-12549"] = "TNS operating system resource quota exceeded";
            ORAErrors["ORA-12550"] =
              "TNS Maximum number of sessions exceeded Call your DBA  or retry the connect later";
            ORAErrors["ORA-12551"] = "Check your environment variables";
            ORAErrors["ORA-12552"] = "TNS Two task Global_Company_Code=string could not find oracle";
            ORAErrors["ORA-12554"] =
              "CID Information is too LONG for the CID Passing  Buffer";
            ORAErrors["ORA-12570"] =
              "TNS packet reader failure Check two task message for cause  of failure";
            ORAErrors["ORA-12571"] = "TNS packet writer failure Check two task message";
            ORAErrors["ORA-12574"] = "TNS Global_Company_Code=string refused";
            ORAErrors["ORA-12582"] =
              "TNS invalid operationstatement exceeded allowable time  limit";
            ORAErrors["ORA-12583"] =
              "TNS no reader on channel Channel could have gone away   or  terminated abnormally";
            ORAErrors["ORA-12589"] =
              "TNS credential retrieval failed error retrieving the   bequeath user's credentials for a bequeath connect see  accompanying message";
            ORAErrors["ORA-12590"] = "TNS Global_Company_Code=string not accessible";
            ORAErrors["ORA-12591"] = "TNS event signal Global_Company_Code=string";
            ORAErrors["ORA-12592"] = "TNS bad packet";
            ORAErrors["ORA-12593"] = "Global_Company_Code=string PING Operation not supported";
            ORAErrors["ORA-12594"] = "Global_Company_Code=string packet writer failure";
            ORAErrors["ORA-12595"] = "TNS name lookup Global_Company_Code=string not supported";
            ORAErrors["ORA-12596"] = "TNS internal inconsistency in the two task   files detected while sending break";
            ORAErrors["ORA-12597"] = "TNS connect descriptor has authorization  error";
            ORAErrors["ORA-12598"] = "TNS authentication service required";
            ORAErrors["ORA-12599"] = "TNS cryptographic checksum mismatch";
            ORAErrors["ORA-12600"] = "TNS string created in error string";
            ORAErrors["ORA-12601"] = "TNS Internal two task error";
            ORAErrors["ORA-12602"] = "TNS native services Data reshipped maximum number";
            ORAErrors["ORA-12603"] =
              "TNS connection cancelled Connect request exceeded";
            ORAErrors["ORA-12606"] =
              "TNS application timed out waiting for services to  complete";
            ORAErrors["ORA-12608"] =
              "TNS error occured in background execution Receive/Send  buffer loop";
            ORAErrors["ORA-12609"] = "Receive timeout occured Timer Global_Company_Code=string stop";
            ORAErrors["ORA-12611"] = "TNS operation is not portable";
            ORAErrors["ORA-12612"] = "TNS connection identifier is not assigned";
            ORAErrors["ORA-12613"] = "TNS connection identifier can not be allocated";
            ORAErrors["ORA-12615"] = "TNS support for some requested protocols is";
            ORAErrors["ORA-12616"] = "TNS Global_Company_Code=string can not find protocol adapter for";
            ORAErrors["ORA-12617"] =
              "TNS client specified BEQ protocol is not listening on";
            ORAErrors["ORA-12618"] =
              "TNS client specified protocols do not match the";
            ORAErrors["ORA-12619"] = "TNS connect request rejected because protocol";
            ORAErrors["ORA-12620"] =
              "TNS requested characteristic Global_Company_Code=string not supported by the protocol";
            ORAErrors["ORA-12632"] =
              "cannot read the password from standard input";
            ORAErrors["ORA-12633"] = "Global_Company_Code=string does not support shared logon";
            ORAErrors["ORA-12637"] = "packet receive failed";
            ORAErrors["ORA-12638"] =
              "credential retrieval failedunable to locate credential";
            ORAErrors["ORA-12639"] =
              "TNS Response Global_Company_Code=string does not exist on given profile";
            ORAErrors["ORA-12645"] =
              "parameter string specified multiple times";
            ORAErrors["ORA-12701"] = "CREATE DATABASE character set is not known";
            ORAErrors["ORA-12704"] = "character set mismatch";
            ORAErrors["ORA-12705"] =
              "Global_Company_Code=string cannot be used with the character set specified";
            ORAErrors["ORA-24005"] = "must use DBMS_AQ or DBMS_AQADM package for queue";
            ORAErrors["ORA-24010"] = "QUEUE Global_Company_Code=string does not exist";
            ORAErrors["ORA-24033"] =
              "no recipients for message Cannot drop non-empty queue";
            ORAErrors["ORA-24039"] = "Global_Company_Code=string is an invalid queue name";
            ORAErrors["ORA-24040"] = "queue Global_Company_Code=string is already enabled for enqueue";
            ORAErrors["ORA-24041"] =
              "cannot drop a queue with a publisher or subscriber";
            ORAErrors["ORA-24042"] = "dequeue not enabled for queue Global_Company_Code=string";
            ORAErrors["ORA-24046"] = "Invalid message payload type";
            ORAErrors["ORA-24050"] = "queue Global_Company_Code=string is not enabled for enqueue";
            ORAErrors["ORA-24051"] =
              "valid only for 8.1 compatible Advanced Queuing";
            ORAErrors["ORA-24061"] = "agent or subscriber Global_Company_Code=string already exists";
            ORAErrors["ORA-24064"] =
              "cannot create or alter the specified queue queue  table mismatch";
            ORAErrors["ORA-24065"] =
              "cannot alter the specified queueSYSTEM queues are  always enabled";
            ORAErrors["ORA-24067"] =
              "queue Global_Company_Code=string is not partitioned by priority";
            ORAErrors["ORA-24068"] =
              "queue must be stopped before creating user queues in QT_CREATE_USER_ QUEUES";
            ORAErrors["ORA-24069"] = "QUEUE_NAME must be NONNULL in QT_DROP_USER_QUEUES";
            ORAErrors["ORA-24080"] =
              "rule string is a duplicate within rule set string";
            ORAErrors["ORA-24081"] = "Rule Global_Company_Code=string does not exist within rule set string";
            ORAErrors["ORA-24082"] =
              "cannot remove the rule set string because it is not  empty";
            ORAErrors["ORA-24083"] =
              "queue table Global_Company_Code=string already exists in a different schema";
            ORAErrors["ORA-24085"] = "rule set Global_Company_Code=string is already associated with a queue";
            ORAErrors["ORA-24086"] =
              "rule set Global_Company_Code=string is not associated with a queue";
            ORAErrors["ORA-24087"] =
              "cannot alter rules in a rule set that does not  exist";
            ORAErrors["ORA-24088"] = "cannot run utility while queues are enabled";
            ORAErrors["ORA-24089"] =
              "queue table is still in use while attempting to  upgrade it";
            ORAErrors["ORA-24090"] = "cannot create subscription for self";
            ORAErrors["ORA-24091"] =
              "cannot drop rule set Global_Company_Code=string because it is referenced by one or  more subscribers";
            ORAErrors["ORA-24092"] = "Subscriber Global_Company_Code=string does not exist";
            ORAErrors["ORA-24100"] = "invalid packagetype specified";
            ORAErrors["ORA-24107"] = "Queue Global_Company_Code=string is not empty";
            ORAErrors["ORA-24120"] =
              "queue table Global_Company_Code=string contains user queues";
            ORAErrors["ORA-24130"] =
              "Agent Global_Company_Code=string ORACLE_Global_Company_Code=string not supported by AQ release";
            ORAErrors["ORA-24131"] =
              "Queue table Global_Company_Code=string ORACLE_Global_Company_Code=string not supported by AQ release";
            ORAErrors["ORA-24132"] =
              "Queue Global_Company_Code=string ORACLE_Global_Company_Code=string not supported by AQ release";
            ORAErrors["ORA-24133"] = "Subscriber Global_Company_Code=string ORACLE_Global_Company_Code=string not supported by AQ release";
            ORAErrors["ORA-24150"] =
              "Evaluation context Global_Company_Code=string does not exist";
            ORAErrors["ORA-24842"] =
              "Logical standby apply doesn't support this data type";
            ORAErrors["ORA-25153"] =
              "Streams FIFO is empty No capture process created";
            ORAErrors["ORA-26027"] =
              "unique index %s.%s initially in unusable state";
            // Substring(0, 9) reads the first nine characters, so ErrString must be at least that
            // long. When those characters are exactly "Error: $$" they are kept and placed in
            // front of the mapped description; any other start gives no prefix.
            string strPrefix = ErrString.Substring(0, 9);
            if (!string.Equals(strPrefix, "Error: $$"))
            {
                strPrefix = string.Empty;
            }

            // Keys are tested in the dictionary's enumeration order, and the first key found
            // anywhere in the upper-cased text wins, so a message with two known codes maps to
            // only one. Example: "Error: $$ ora-00942: ..." upper-cases to contain "ORA-00942",
            // logs that code, and returns "Error: $$Table or view %s does not exist", with no
            // space after the prefix.
            foreach (KeyValuePair<string, string> errIter in ORAErrors)
            {
                // Upper-casing makes the code match whatever its case in the message, while the
                // original, unchanged text is what WriteError stores.
                if (ErrString.ToUpper().Contains(errIter.Key))
                {
                    WriteError(errIter.Key, ErrString, FileName, MemberName, LineNumber);
                    return strPrefix + errIter.Value;
                }
            }

            // Any other Oracle code is still logged, under the key "ORA-", and replaced by a
            // generic text that follows the same prefix rule.
            if (ErrString.ToUpper().Contains("ORA-"))
            {
                WriteError("ORA-", ErrString, FileName, MemberName, LineNumber);
                return strPrefix + "Get Other Error ORA- Error";
            }
            // Messages with no Oracle code, such as FTP or file errors, come back exactly as
            // given, with no prefix handling and no database write.
            return ErrString;
        }

        /// <summary>
        /// Inserts one row into DALDARA_ErrorLog, together with the procedure name and parameters
        /// held on the connection. Any failure is only written to debug output.
        /// </summary>
        private void WriteError(string ErrNumber, string ErrDescription, string FileName,
          string MemberName, int LineNumber)
        {
            try
            {
                // The using block disposes the connection when it ends, even if the insert throws.
                // A null result from DALDARA_GetInstance is allowed, because a using statement
                // skips disposing a null value.
                using (DALDARA_Connection objCon = this.DALDARA_GetInstance())
                {
                    // Without a connection, or when its OraConnection is null, no row is written
                    // and nothing is reported.
                    if (objCon?.OraConnection != null)
                    {
                        if (string.IsNullOrEmpty(objCon.DALDARA_ProcedureName))
                        {
                            // Download is called on the connection only when no procedure name is
                            // set yet, before the procedure fields are read into the insert.
                            objCon.Download();
                        }
                        string strQuery = string.Empty;
                        // Each text value is passed through EscapeSqlText and embedded as a quoted
                        // literal. LineNumber is an int and goes in unquoted, and Log_Date takes
                        // the database's sysdate at insert time.
                        strQuery = strQuery + "insert into DALDARA_ErrorLog (Error_Number, Error_Description, File_Name, Member_Name, Line_Number, Procedure_Name, Procedure_Para, Log_Date) ";
                        strQuery = strQuery + string.Format("values ('{0}', '{1}', '{2}', '{3}', {4}, '{5}', '{6}', sysdate)",
                          EscapeSqlText(ErrNumber), EscapeSqlText(ErrDescription), EscapeSqlText(FileName), EscapeSqlText(MemberName),
                          LineNumber,
                          EscapeSqlText(objCon.DALDARA_ProcedureName), EscapeSqlText(objCon.DALDARA_ProcedureParameterValues));
                        // Uses the single-argument ExecuteQuery. Its result is not read, and any
                        // exception is caught below.
                        objCon.ExecuteQuery(strQuery);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while logging go only to debug output, so a failed insert never hides the
                // message that FilterORAErrors returns.
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted SQL literal: "it's"
        /// becomes "it''s". A null value stays null, which string.Format renders as empty text,
        /// giving '' in the insert.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Releases a DataTable and sets the caller's variable to null through ref, even when it
        /// was already null. The primary key is removed before the columns are cleared, so no key
        /// still refers to the columns being removed.
        /// </summary>
        public void DisposeDataTable(ref DataTable oDataTable)
        {
            if (oDataTable != null)
            {
                if (oDataTable.PrimaryKey.Length != 0)
                {
                    oDataTable.PrimaryKey = null;
                }
                oDataTable.Columns.Clear();
                oDataTable.Rows.Clear();
                oDataTable.Dispose();
            }
            oDataTable = null;
        }


        /// <summary>
        /// Empties and disposes a DataSet. The rows of every table after the first are removed, the
        /// tables collection is cleared, and the set is cleared and disposed. Unlike
        /// DisposeDataTable, the caller's variable is not set to null and still refers to the
        /// disposed set.
        /// </summary>
        public void DisposeDataSet(ref DataSet oDataSet)
        {
            if (!(oDataSet == null))
            {
                // With zero or one table, the row and table removal block is skipped and only the
                // clearing below runs.
                if ((oDataSet.Tables.Count > 1))
                {
                    int T;
                    DataTable oTableString;
                    int i;
                    //--- Clear Data from selected Table
                    for (T = (oDataSet.Tables.Count - 1); T >= 1; T += -1)
                    {
                        oTableString = oDataSet.Tables[T];

                        //--- Clear Table Rows ---
                        for (i = (oTableString.Rows.Count - 1); i >= 0; i += -1)
                        {
                            if (oTableString.Rows.IndexOf(oTableString.Rows[i]) >= 0)
                            {
                                oTableString.Rows.Remove(oTableString.Rows[i]);
                            }
                        }
                    }


                    //--- Clear Tables ---
                    int j = 1;
                    while ((j < oDataSet.Tables.Count))
                    {
                        oDataSet.Tables.Remove(oDataSet.Tables[j]);
                        j += 1;
                    }
                    // Tables.Clear empties the collection whatever the loop above has removed, so
                    // no table remains after this line.
                    oDataSet.Tables.Clear();
                }
                oDataSet.Tables.Clear();
                //--- Release Dataset Memory ---
                oDataSet.Clear();
                oDataSet.Dispose();
            }

        }

        /// <summary>
        /// Runs the managed cleanup once through Dispose(true) and tells the garbage collector not
        /// to call a finalizer for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by disposedValue, so only the first call does any work. With disposing true,
        /// every instance field of the runtime type is read through reflection and reset by kind:
        /// strings to empty, numeric fields to zero, DataTable and DataSet fields processed and
        /// nulled, object fields nulled. For this class that empties the three FTP settings and
        /// leaves disposedValue untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
                return;
            if (disposing)
            {
                FieldInfo[] ListOfObj;
                // Public and non-public instance fields of the runtime type are included, while
                // the static lock object is excluded by the binding flags.
                ListOfObj = this.GetType()
                        .GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                int i = 0;
                while ((i < ListOfObj.Length))
                {
                    FieldInfo mm = ListOfObj[i];
                    if ((mm.FieldType == typeof(string)) || (mm.FieldType == typeof(decimal))
                    || (mm.FieldType == typeof(double)) || (mm.FieldType == typeof(int))
                    || (mm.FieldType == typeof(long)))
                    {
                        if (mm.FieldType == typeof(string))
                        {
                            // Strings are reset to empty rather than null, so a later FTP call
                            // finds strFTPPath empty and reloads the settings from p4056.
                            mm.SetValue(this, string.Empty);
                        }

                        else
                        {
                            mm.SetValue(this, (object)0);
                        }

                    }
                    else if ((mm.FieldType == typeof(DataTable)) || (mm.FieldType == typeof(DataSet)))
                    {
                        // Only fields that currently hold a value are processed; a null DataTable
                        // or DataSet field is left as it is.
                        if (mm.GetValue(this) != null)
                        {
                            object objCon = mm.FieldType
                              .GetMethod("DALDARA_ODPNET_ConnObject")
                              .Invoke(mm.GetValue(this), null);
                            mm.SetValue(this, null);
                        }
                    }
                    else if (mm.FieldType == typeof(object))
                    {
                        mm.SetValue(this, null);
                    }
                    i += 1;
                }
            }

            // Set even when disposing is false, so a later Dispose() call after that path returns
            // without resetting any fields.
            disposedValue = true;
        }
        #endregion
    }
}
