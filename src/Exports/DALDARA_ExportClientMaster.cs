/*
 * Builds client-master exports from a database that is reached through connection details held on
 * the base class. GetClientMasterToExport puts together a SQL query from stored text fragments,
 * picked by category, and returns the rows as a DataTable. ExportClientMaster has a parameterized
 * database call produce export files, then collects them either through ListFiles/DownloadFile or
 * from a server folder. It then writes record counts into three files on one path, packs the files
 * into an archive through a reflectively loaded assembly, and may upload that archive. Both public
 * methods store the credentials and firm number and pass MethodCheck before any other work, and
 * they report failures through a ref message.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Exports
{
    /// <summary>
    /// Calls on one instance share state. Each public method overwrites OraUserName, OraPassword,
    /// OraDataString and FirNumber, and the later steps of that same call read FirNumber back when
    /// building SQL and when calling ListFiles and DownloadFile.
    /// </summary>
    public sealed class DALDARA_ExportClientMaster : DALDARA_Connection
    {
        // Fields
        private int FirNumber;
        /// <summary>
        /// Holds the value behind CallApi. As a bool field it starts false, so uploading stays off
        /// until the property is set.
        /// </summary>
        private bool FCallApi;

        // Methods
        public DALDARA_ExportClientMaster()
        {
        }

        /// <summary>
        /// When true, ExportClientMaster also submits the packed archive through DALDARA_SELVOTECApi
        /// after building it. When false, it only reports the local archive name.
        /// </summary>
        public bool CallApi
        {
            get
            {
                return FCallApi;
            }
            set
            {
                FCallApi = value;
            }
        }

        /// <summary>
        /// Returns the query result, or an empty table on any failure, with the reason in
        /// ExportMasterErrorMessage. A MethodCheck failure returns an unnamed table. An unknown
        /// category or an exception returns a table carrying the same name that a successful result
        /// gets, so only the message tells them apart.
        /// </summary>
        public DataTable GetClientMasterToExport(string UserName, string Password, string DataString, int BOCategory, int FirmNumber, string FiredFrom, ref string ExportMasterErrorMessage)
        {
            StringBuilder StrSql = new StringBuilder();
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirNumber = FirmNumber;
                // The credentials must be stored on this instance before authenticating, because
                // MethodCheck and ExecuteQuery read them from the base class.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ExportMasterErrorMessage))
                {
                    return new DataTable();
                }
                // Categories 0, 1 and 2 all start with the same three fragments and share the same
                // three fragments after the firm filter. Category 0 uses its own firm-filter
                // format and closing fragment. Categories 1 and 2 share the firm-filter format and
                // differ only in the closing fragment.
                switch (BOCategory)
                {
                    case 0:
                        StrSql.Append(EmbeddedStringReader.ReadString(739109));
                        StrSql.Append(EmbeddedStringReader.ReadString(739339));
                        StrSql.Append(EmbeddedStringReader.ReadString(739406));
                        // The firm number is the only caller value placed into the SQL text. For
                        // example, FirmNumber 12 is formatted into the placeholder of this
                        // fragment, so the query covers firm 12 only.
                        StrSql.Append(string.Format(EmbeddedStringReader.ReadString(739495), (object)FirNumber));
                        StrSql.Append(EmbeddedStringReader.ReadString(739582));
                        StrSql.Append(EmbeddedStringReader.ReadString(739629));
                        StrSql.Append(EmbeddedStringReader.ReadString(739767));
                        StrSql.Append(EmbeddedStringReader.ReadString(739905));
                        break;
                    case 1:
                        StrSql.Append(EmbeddedStringReader.ReadString(739109));
                        StrSql.Append(EmbeddedStringReader.ReadString(739339));
                        StrSql.Append(EmbeddedStringReader.ReadString(739406));
                        // This firm-filter format is the same one used by category 2, so
                        // categories 1 and 2 select the same firm and differ only in how the query
                        // ends.
                        StrSql.Append(string.Format(EmbeddedStringReader.ReadString(740002), (object)FirNumber));
                        StrSql.Append(EmbeddedStringReader.ReadString(739582));
                        StrSql.Append(EmbeddedStringReader.ReadString(739629));
                        StrSql.Append(EmbeddedStringReader.ReadString(739767));
                        StrSql.Append(EmbeddedStringReader.ReadString(740087));
                        break;
                    case 2:
                        StrSql.Append(EmbeddedStringReader.ReadString(739109));
                        StrSql.Append(EmbeddedStringReader.ReadString(739339));
                        StrSql.Append(EmbeddedStringReader.ReadString(739406));
                        StrSql.Append(string.Format(EmbeddedStringReader.ReadString(740002), (object)FirNumber));
                        StrSql.Append(EmbeddedStringReader.ReadString(739582));
                        StrSql.Append(EmbeddedStringReader.ReadString(739629));
                        StrSql.Append(EmbeddedStringReader.ReadString(739767));
                        StrSql.Append(EmbeddedStringReader.ReadString(740285));
                        break;
                    default:
                        // Any category outside 0 to 2 stops here without touching the database.
                        ExportMasterErrorMessage = EmbeddedStringReader.ReadString(740423);
                        return new DataTable(EmbeddedStringReader.ReadString(740480));
                }
                // ExecuteQuery gets the caller's message by reference, so it can write its own
                // error text there as well.
                DataTable dtb = ExecuteQuery(StrSql.ToString(), ref ExportMasterErrorMessage);
                // The table is renamed after the query, so every returned table carries this one
                // name whatever ExecuteQuery called it.
                dtb.TableName = EmbeddedStringReader.ReadString(740480);
                StrSql.Clear();
                return dtb;
            }
            catch (Exception ex)
            {
                // Any exception, including one from ExecuteQuery or from reading the stored
                // fragments, ends up here. The exception is turned into the message through
                // BuildErrorMessage with this method's stored identifiers.
                ExportMasterErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(22964), EmbeddedStringReader.ReadString(740517), EmbeddedStringReader.ReadString(740651));
                return new DataTable(EmbeddedStringReader.ReadString(740480));
            }
        }

        /// <summary>
        /// Returns a status string. It returns the stored marker that the success paths end with,
        /// or otherwise the error text, which is usually also copied into ExportMasterErrorMessage.
        /// IsStandardization picks one of two paths: a path that renames companion files and packs
        /// through RunLoaderChain, or a path that writes record counts into files and runs the
        /// packing chain inline. On success, ExportMasterErrorMessage holds a stored prefix plus
        /// the archive name, or the upload result.
        /// </summary>
        public string ExportClientMaster(
          string UserName,
          string Password,
          string DataString,
          int BOCategory,
          string DPID,
          string FileName,
          int FirmNumber,
          string FiredFrom,
          string ServerOutPutPath,
          string LocalOutPutPath,
          string DBServerUserName,
          string DBServerUserPassword,
          bool IsStandardization,
          string ClientId,
          ref string ExportMasterErrorMessage)
        {
            try
            {
                Console.WriteLine(DBServerUserName);
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirNumber = FirmNumber;
                // If authentication fails, the return value comes from TextStore rather than the
                // ref message that MethodCheck filled in.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ExportMasterErrorMessage))
                    return TextStore.Text;
                string cErrorMessage = string.Empty;
                // Each entry is a stored prefix joined to one value: the standardization choice,
                // firm number, category, file name, current date, DPID and client id. The first
                // entry is a stored string with no value added.
                ArrayList MyParameterList = new ArrayList();
                MyParameterList.Add(EmbeddedStringReader.ReadString(29647));
                MyParameterList.Add(EmbeddedStringReader.ReadString(29672) + (IsStandardization ? EmbeddedStringReader.ReadString(724071) : EmbeddedStringReader.ReadString(1980)));
                MyParameterList.Add(EmbeddedStringReader.ReadString(29695) + FirNumber.ToString());
                MyParameterList.Add(EmbeddedStringReader.ReadString(740698) + BOCategory.ToString());
                MyParameterList.Add(EmbeddedStringReader.ReadString(722482) + FileName);
                MyParameterList.Add(EmbeddedStringReader.ReadString(62107) + CurrentDateProvider.CurrentDate);
                MyParameterList.Add(EmbeddedStringReader.ReadString(29927) + DPID);
                MyParameterList.Add(EmbeddedStringReader.ReadString(740725) + ClientId);
                // The reply carries both a status and a payload. It is kept in cErrorMessage, and
                // every later branch parses it from there.
                cErrorMessage = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(740756), MyParameterList, ref cErrorMessage);
                // A slice of the reply, with bounds taken from stored values, must equal a stored
                // marker. Otherwise the whole reply is returned as the error. A reply shorter than
                // the slice makes Substring throw, which the outer catch reports.
                if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(22968), EmbeddedBlobReader.ReadInt(22972)) != EmbeddedStringReader.ReadString(3563))
                {
                    ExportMasterErrorMessage = cErrorMessage;
                    return ExportMasterErrorMessage;
                }
                // Drops the status part, so the rest of the method sees only the payload.
                cErrorMessage = cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(22976));

                if (IsStandardization)
                {
                    string[] separator = new string[EmbeddedBlobReader.ReadInt(22980)];
                    separator[EmbeddedBlobReader.ReadInt(22984)] = EmbeddedStringReader.ReadString(29794);
                    // The payload is split twice on the same separator. One element becomes the
                    // counter and another becomes the main export file name. Text that is not a
                    // number makes Convert.ToInt64 throw into the outer catch.
                    long counter = Convert.ToInt64(cErrorMessage.Split(separator, (StringSplitOptions)EmbeddedBlobReader.ReadInt(22988))[EmbeddedBlobReader.ReadInt(22992)]);
                    string[] separator1 = new string[EmbeddedBlobReader.ReadInt(22996)];
                    separator1[EmbeddedBlobReader.ReadInt(23000)] = EmbeddedStringReader.ReadString(29794);
                    string exportFileName = Convert.ToString(cErrorMessage.Split(separator1, (StringSplitOptions)EmbeddedBlobReader.ReadInt(23004))[EmbeddedBlobReader.ReadInt(23008)]);
                    // The pattern joins the current time, DPID and counter. It matches companion
                    // files by prefix here, and it is used as a search pattern and rename source
                    // further down.
                    string pattern = string.Format(EmbeddedStringReader.ReadString(740801), (object)DateTime.Now, DPID, (object)counter);

                    // A blank or whitespace-only server path means files are fetched through
                    // ListFiles and DownloadFile. Any other value means they are copied from that
                    // folder. A null ServerOutPutPath throws on Trim and is reported by the outer
                    // catch.
                    if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                    {
                        // The separator must be on the end, because later paths are built by
                        // joining LocalOutPutPath and a file name directly.
                        if (!LocalOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                            LocalOutPutPath = LocalOutPutPath + EmbeddedStringReader.ReadString(10245);
                        // ListFiles reports its status in cErrorMessage, and that status is
                        // checked before remoteFiles is used.
                        string[] remoteFiles = ListFiles(FirNumber, "", "", ref cErrorMessage);
                        if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23012), EmbeddedBlobReader.ReadInt(23016)) == EmbeddedStringReader.ReadString(1692))
                        {
                            int index = EmbeddedBlobReader.ReadInt(23020);
                            // Both prefix tests run for each name, so a name that starts with both
                            // the export file name and the pattern is downloaded twice.
                            while (index < remoteFiles.Length)
                            {
                                string remoteFile = remoteFiles[index];
                                if (remoteFile.StartsWith(exportFileName))
                                {
                                    // The first failed download ends the whole export, returning
                                    // the error plus the file name. Files downloaded before it
                                    // stay in the local folder.
                                    cErrorMessage = DownloadFile(FirNumber, LocalOutPutPath, remoteFile);
                                    if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23024), EmbeddedBlobReader.ReadInt(23028)) != EmbeddedStringReader.ReadString(1692))
                                    {
                                        ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + remoteFile;
                                        return ExportMasterErrorMessage;
                                    }
                                }
                                if (remoteFile.StartsWith(pattern))
                                {
                                    cErrorMessage = DownloadFile(FirNumber, LocalOutPutPath, remoteFile);
                                    if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23032), EmbeddedBlobReader.ReadInt(23036)) != EmbeddedStringReader.ReadString(1692))
                                    {
                                        ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + remoteFile;
                                        return ExportMasterErrorMessage;
                                    }
                                }
                                index += EmbeddedBlobReader.ReadInt(23040);
                            }
                        }
                        else
                        {
                            // A failed listing is reported with the expected export file name
                            // added, so the message shows which export was being fetched.
                            ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + exportFileName;
                            return ExportMasterErrorMessage;
                        }
                    }
                    else
                    {
                        if (!LocalOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                            LocalOutPutPath = LocalOutPutPath + EmbeddedStringReader.ReadString(10245);
                        if (!ServerOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                            ServerOutPutPath = ServerOutPutPath + EmbeddedStringReader.ReadString(10245);
                        // This File.Copy overload does not overwrite. If the main export file
                        // already exists locally, it throws and the outer catch ends the export.
                        File.Copy(Path.Combine(ServerOutPutPath, exportFileName), Path.Combine(LocalOutPutPath, exportFileName));
                        // Companion files are found in the server folder by the time-DPID-counter
                        // pattern plus a stored search suffix. The overwrite flag on their copy
                        // comes from a stored value.
                        string[] serverFiles = Directory.GetFiles(ServerOutPutPath, pattern + EmbeddedStringReader.ReadString(740852));
                        if (serverFiles != null && serverFiles.Length != 0)
                            Array.ForEach<string>(serverFiles, new Action<string>(file => File.Copy(file, LocalOutPutPath + Path.GetFileName(file), EmbeddedBlobReader.ReadInt(25320) != 0)));
                        // Server cleanup has its own try. A failed delete is only written to the
                        // console, and the export continues with the local copies.
                        try
                        {
                            if (serverFiles != null && serverFiles.Length != 0)
                                Array.ForEach<string>(serverFiles, new Action<string>(file => File.Delete(file)));
                            File.Delete(Path.Combine(ServerOutPutPath, exportFileName));
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }

                    // Each matching local file is renamed by replacing the pattern with a
                    // DPID-and-counter format. Replace works on the full path, so the directory
                    // part changes too if it contains the same text. File.Move throws if the new
                    // name already exists.
                    string[] localFiles = Directory.GetFiles(LocalOutPutPath, pattern + EmbeddedStringReader.ReadString(740852));
                    if (localFiles != null && localFiles.Length != 0)
                        localFiles = Array.ConvertAll<string, string>(localFiles, file =>
                        {
                            string renamedFile = file.Replace(pattern, string.Format(EmbeddedStringReader.ReadString(751456), DPID, (object)counter));
                            File.Move(file, renamedFile);
                            return renamedFile;
                        });
                    // The archive takes the main export file's name without its extension, plus a
                    // stored extension.
                    string archiveName = Path.GetFileNameWithoutExtension(exportFileName) + EmbeddedStringReader.ReadString(10236);
                    // localFiles holds the renamed paths. The main export file is appended so the
                    // archive always contains at least that file.
                    if (localFiles != null && localFiles.Length != 0)
                    {
                        // The array grows by a stored count, and the main export file's path goes
                        // into a slot counted back from the new end. This places it after the
                        // renamed companion files.
                        Array.Resize<string>(ref localFiles, localFiles.Length + EmbeddedBlobReader.ReadInt(23044));
                        localFiles[localFiles.Length - EmbeddedBlobReader.ReadInt(23048)] = Path.Combine(LocalOutPutPath, exportFileName);
                    }
                    else
                    {
                        // With no companion files, the archive input is built from the main export
                        // file alone.
                        localFiles = new string[EmbeddedBlobReader.ReadInt(23052)];
                        localFiles[EmbeddedBlobReader.ReadInt(23056)] = Path.Combine(LocalOutPutPath, exportFileName);
                    }
                    // A non-empty result is a packing failure. It is returned as-is, without being
                    // copied into ExportMasterErrorMessage.
                    cErrorMessage = RunLoaderChain(Path.Combine(LocalOutPutPath, archiveName), localFiles);
                    if (!string.IsNullOrEmpty(cErrorMessage))
                        return cErrorMessage;
                    // The standardized path ends here and never reads CallApi, so it never
                    // uploads.
                    ExportMasterErrorMessage = EmbeddedStringReader.ReadString(740863) + archiveName;
                    return EmbeddedStringReader.ReadString(1692);
                }

                // The non-standardized payload holds three counts and a file-name template, each
                // marked off by its own separator. For example, if the start offsets are zero and
                // each skip equals its separator's length, a payload of 12, separator, 7,
                // separator, 3, separator, template yields counts 12, 7 and 3 and leaves the
                // template. A separator that is missing makes IndexOf return -1, and Substring
                // then throws into the outer catch.
                int firstRecordCount = Convert.ToInt32(cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23060), cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(29794))));
                cErrorMessage = cErrorMessage.Substring(cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(29794)) + EmbeddedBlobReader.ReadInt(23064));
                int secondRecordCount = Convert.ToInt32(cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23068), cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(740876))));
                cErrorMessage = cErrorMessage.Substring(cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(740876)) + EmbeddedBlobReader.ReadInt(23072));
                int thirdRecordCount = Convert.ToInt32(cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23076), cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(740879))));
                string fileNameTemplate = cErrorMessage.Substring(cErrorMessage.IndexOf(EmbeddedStringReader.ReadString(740879)) + EmbeddedBlobReader.ReadInt(23080));
                // All three file names come from one template by swapping the same placeholder for
                // three different stored strings. The placeholder is removed entirely when the
                // template is used as a remote prefix and replaced again for folder searches.
                string firstFileName = fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740891));
                string secondFileName = fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740900));
                string thirdFileName = fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740909));
                // The batch file name is the part of the template from a stored offset up to a
                // stored marker. The marker position is found in the already-cut string and used
                // as the length. It is then left-padded to a stored width with a stored character
                // and given a stored suffix.
                string batchFileName = fileNameTemplate.Substring(EmbeddedBlobReader.ReadInt(23084));
                batchFileName = batchFileName.Substring(EmbeddedBlobReader.ReadInt(23088), batchFileName.IndexOf(EmbeddedStringReader.ReadString(740927)));
                batchFileName = batchFileName.PadLeft(EmbeddedBlobReader.ReadInt(23092), (char)EmbeddedBlobReader.ReadInt(23096)) + EmbeddedStringReader.ReadString(740930);
                // The remote batch pattern is cut and padded the same way, then formatted together
                // with DPID so it can be found inside remote file names.
                string remoteBatchPattern = fileNameTemplate.Substring(EmbeddedBlobReader.ReadInt(23100));
                remoteBatchPattern = remoteBatchPattern.Substring(EmbeddedBlobReader.ReadInt(23104), remoteBatchPattern.IndexOf(EmbeddedStringReader.ReadString(740927)));
                remoteBatchPattern = string.Format(EmbeddedStringReader.ReadString(740941), DPID, remoteBatchPattern.PadLeft(EmbeddedBlobReader.ReadInt(23108), (char)EmbeddedBlobReader.ReadInt(23112)));
                string[] archiveFiles;
                string[] dataFiles;

                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    if (!LocalOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                        LocalOutPutPath = LocalOutPutPath + EmbeddedStringReader.ReadString(10245);
                    string[] remoteFiles = ListFiles(FirNumber, "", "", ref cErrorMessage);
                    if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23116), EmbeddedBlobReader.ReadInt(23120)) == EmbeddedStringReader.ReadString(1692))
                    {
                        int index = EmbeddedBlobReader.ReadInt(23124);
                        while (index < remoteFiles.Length)
                        {
                            string remoteFile = remoteFiles[index];
                            // A remote name qualifies as a data file when it starts with the
                            // template once the placeholder is removed.
                            if (remoteFile.StartsWith(fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), "")))
                            {
                                cErrorMessage = DownloadFile(FirNumber, LocalOutPutPath, remoteFile);
                                if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23128), EmbeddedBlobReader.ReadInt(23132)) != EmbeddedStringReader.ReadString(1692))
                                {
                                    ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + remoteFile;
                                    return ExportMasterErrorMessage;
                                }
                            }
                            // A remote name qualifies as a batch file when the position of the
                            // batch pattern in it differs from a stored value. A name can match
                            // both tests and is then downloaded twice.
                            if (remoteFile.IndexOf(remoteBatchPattern) != EmbeddedBlobReader.ReadInt(23136))
                            {
                                cErrorMessage = DownloadFile(FirNumber, LocalOutPutPath, remoteFile);
                                if (cErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23140), EmbeddedBlobReader.ReadInt(23144)) != EmbeddedStringReader.ReadString(1692))
                                {
                                    ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + remoteFile;
                                    return ExportMasterErrorMessage;
                                }
                            }
                            index += EmbeddedBlobReader.ReadInt(23148);
                        }
                    }
                    else
                    {
                        ExportMasterErrorMessage = cErrorMessage + Environment.NewLine + fileNameTemplate;
                        return ExportMasterErrorMessage;
                    }
                }
                else
                {
                    if (!LocalOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                        LocalOutPutPath = LocalOutPutPath + EmbeddedStringReader.ReadString(10245);
                    if (!ServerOutPutPath.EndsWith(EmbeddedStringReader.ReadString(10245)))
                        ServerOutPutPath = ServerOutPutPath + EmbeddedStringReader.ReadString(10245);
                    // Data files are found by turning the template into a search pattern. They are
                    // copied with an overwrite flag read from a stored value.
                    dataFiles = Directory.GetFiles(ServerOutPutPath, fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740958)));
                    int index = EmbeddedBlobReader.ReadInt(23152);
                    while (index < dataFiles.Length)
                    {
                        string path = dataFiles[index];
                        File.Copy(path, LocalOutPutPath + Path.GetFileName(path), EmbeddedBlobReader.ReadInt(23156) != 0);
                        index += EmbeddedBlobReader.ReadInt(23160);
                    }
                    // Batch files on the server are matched by a stored prefix plus the padded
                    // batch file name.
                    archiveFiles = Directory.GetFiles(ServerOutPutPath, EmbeddedStringReader.ReadString(4540) + batchFileName);
                    // Each destination name is the text after the last separator in the source
                    // path, moved on by a stored offset.
                    Array.ForEach<string>(archiveFiles, new Action<string>(file => File.Copy(file, LocalOutPutPath + file.Substring(file.LastIndexOf(EmbeddedStringReader.ReadString(10245)) + EmbeddedBlobReader.ReadInt(25324)), EmbeddedBlobReader.ReadInt(25328) != 0)));
                    try
                    {
                        // The folder is listed again before deleting, so files that appeared after
                        // the copy are deleted as well.
                        dataFiles = Directory.GetFiles(ServerOutPutPath, fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740958)));
                        int index2 = EmbeddedBlobReader.ReadInt(23164);
                        while (index2 < dataFiles.Length)
                        {
                            File.Delete(dataFiles[index2]);
                            index2 += EmbeddedBlobReader.ReadInt(23168);
                        }
                        Array.ForEach<string>(archiveFiles, new Action<string>(file => File.Delete(file)));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }

                // The same patch is made to each of the three files. The text before a stored
                // position is kept, a slice is replaced by the matching record count padded to a
                // stored width with a stored character, and the text from a later stored position
                // is kept. For example, if the width were 6 and the pad character '0', a count of
                // 7 would be written as 000007. Each file is closed after reading and before being
                // rewritten with the new text.
                StreamReader streamReader1 = new StreamReader(LocalOutPutPath + firstFileName);
                string content = streamReader1.ReadToEnd();
                content = content.Substring(EmbeddedBlobReader.ReadInt(23172), EmbeddedBlobReader.ReadInt(23176)) + firstRecordCount.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23180), (char)EmbeddedBlobReader.ReadInt(23184)) + content.Substring(EmbeddedBlobReader.ReadInt(23188));
                streamReader1.Close();
                StreamWriter streamWriter1 = new StreamWriter(LocalOutPutPath + firstFileName);
                streamWriter1.Write(content);
                streamWriter1.Close();
                StreamReader streamReader2 = new StreamReader(LocalOutPutPath + secondFileName);
                content = streamReader2.ReadToEnd();
                content = content.Substring(EmbeddedBlobReader.ReadInt(23192), EmbeddedBlobReader.ReadInt(23196)) + secondRecordCount.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23200), (char)EmbeddedBlobReader.ReadInt(23204)) + content.Substring(EmbeddedBlobReader.ReadInt(23208));
                streamReader2.Close();
                StreamWriter streamWriter2 = new StreamWriter(LocalOutPutPath + secondFileName);
                streamWriter2.Write(content);
                streamWriter2.Close();
                StreamReader streamReader3 = new StreamReader(LocalOutPutPath + thirdFileName);
                content = streamReader3.ReadToEnd();
                content = content.Substring(EmbeddedBlobReader.ReadInt(23212), EmbeddedBlobReader.ReadInt(23216)) + thirdRecordCount.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23220), (char)EmbeddedBlobReader.ReadInt(23224)) + content.Substring(EmbeddedBlobReader.ReadInt(23228));
                streamReader3.Close();
                StreamWriter streamWriter3 = new StreamWriter(LocalOutPutPath + thirdFileName);
                streamWriter3.Write(content);
                streamWriter3.Close();

                // This runs the same reflective packing sequence as RunLoaderChain, inline, with
                // the same assembly and type names. Here every step that returns false gives the
                // same stored message, while RunLoaderChain gives a different message per step.
                Assembly loaderAssembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + EmbeddedStringReader.ReadString(740963));
                object loader = loaderAssembly.CreateInstance(EmbeddedStringReader.ReadString(723053));
                Type loaderType = loader.GetType();
                MethodInfo method = loaderType.GetMethod(EmbeddedStringReader.ReadString(723076));
                string[] loaderArguments = new string[EmbeddedBlobReader.ReadInt(23232)];
                loaderArguments[EmbeddedBlobReader.ReadInt(23236)] = EmbeddedStringReader.ReadString(723107);
                if (!(bool)method.Invoke(loader, loaderArguments))
                    return EmbeddedStringReader.ReadString(741000);
                // The archive path is the batch file name with its stored suffix swapped for the
                // archive extension.
                string archivePath = LocalOutPutPath + batchFileName.Replace(EmbeddedStringReader.ReadString(740930), EmbeddedStringReader.ReadString(10236));
                // The batch-file list is rebuilt from the local folder, so the archive takes the
                // local copies rather than the server paths found earlier.
                archiveFiles = Directory.GetFiles(LocalOutPutPath, EmbeddedStringReader.ReadString(4540) + batchFileName);
                method = loaderType.GetMethod(EmbeddedStringReader.ReadString(741023));
                loaderArguments = new string[EmbeddedBlobReader.ReadInt(23240)];
                loaderArguments[EmbeddedBlobReader.ReadInt(23244)] = archivePath;
                if (!(bool)method.Invoke(loader, loaderArguments))
                    return EmbeddedStringReader.ReadString(741000);
                object target = loaderAssembly.CreateInstance(EmbeddedStringReader.ReadString(741036));
                Type targetType = target.GetType();
                method = targetType.GetMethod(EmbeddedStringReader.ReadString(741075));
                // Data files are listed again in the local folder and handed to the target object
                // one at a time, before the batch files. This gives the order in which they are
                // added.
                dataFiles = Directory.GetFiles(LocalOutPutPath, fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740958)));
                int index3 = EmbeddedBlobReader.ReadInt(23248);
                while (index3 < dataFiles.Length)
                {
                    string dataFile = dataFiles[index3];
                    string[] fileArguments = new string[EmbeddedBlobReader.ReadInt(23252)];
                    fileArguments[EmbeddedBlobReader.ReadInt(23256)] = dataFile;
                    method.Invoke(target, fileArguments);
                    index3 += EmbeddedBlobReader.ReadInt(23260);
                }
                Array.ForEach<string>(archiveFiles, new Action<string>(file =>
                {
                    string[] archiveArguments = new string[EmbeddedBlobReader.ReadInt(25332)];
                    archiveArguments[EmbeddedBlobReader.ReadInt(25336)] = file;
                    method.Invoke(target, archiveArguments);
                }));
                // The add method takes the target object plus a flag read from a stored value.
                // This step runs only after every file has been handed to the target.
                MethodInfo addMethod = loaderType.GetMethod(EmbeddedStringReader.ReadString(741088));
                object[] addArguments = new object[EmbeddedBlobReader.ReadInt(23264)];
                addArguments[EmbeddedBlobReader.ReadInt(23268)] = target;
                addArguments[EmbeddedBlobReader.ReadInt(23272)] = EmbeddedBlobReader.ReadInt(23276) != 0;
                if (!(bool)addMethod.Invoke(loader, addArguments))
                    return EmbeddedStringReader.ReadString(741000);
                method = loaderType.GetMethod(EmbeddedStringReader.ReadString(741117));
                // The final call gets an argument array of stored length whose elements are all
                // null.
                if (!(bool)method.Invoke(loader, new string[EmbeddedBlobReader.ReadInt(23280)]))
                    return EmbeddedStringReader.ReadString(741000);

                // Local source files are deleted only after the archive has been built. A failed
                // delete is only written to the console and does not change the result.
                try
                {
                    dataFiles = Directory.GetFiles(LocalOutPutPath, fileNameTemplate.Replace(EmbeddedStringReader.ReadString(740882), EmbeddedStringReader.ReadString(740958)));
                    int index4 = EmbeddedBlobReader.ReadInt(23284);
                    while (index4 < dataFiles.Length)
                    {
                        File.Delete(dataFiles[index4]);
                        index4 += EmbeddedBlobReader.ReadInt(23288);
                    }
                    Array.ForEach<string>(archiveFiles, new Action<string>(file => File.Delete(file)));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                if (this.CallApi)
                {
                    // The batch number is the upper-cased batch file name with a stored string
                    // removed. If what remains is not numeric, Convert.ToInt64 throws into the
                    // outer catch after the archive already exists.
                    long batchNumber = Convert.ToInt64(batchFileName.ToUpper().Replace(EmbeddedStringReader.ReadString(740852), ""));
                    // The API client is built from a stored type value cast to SELVOTECApiTypes,
                    // the firm, DPID and the batch number above.
                    DALDARA_SELVOTECApi daldaraSelvotecApi = new DALDARA_SELVOTECApi((SELVOTECApiTypes)EmbeddedBlobReader.ReadInt(23292), FirmNumber, DPID, batchNumber);
                    try
                    {
                        InstanceHolder020.InvokeStubVirtual(daldaraSelvotecApi, InstanceHolder093.InvokeStub(this));
                        // The upload client uses this instance's database credentials, copied
                        // across before UploadFile runs.
                        daldaraSelvotecApi.OraDataString = this.OraDataString;
                        daldaraSelvotecApi.OraPassword = this.OraPassword;
                        daldaraSelvotecApi.OraUserName = this.OraUserName;
                        // The upload result changes only the message. The method returns the same
                        // success marker whether or not the upload worked, and a failed upload
                        // leaves the same local-archive message as the no-upload branch.
                        if (daldaraSelvotecApi.UploadFile(archivePath))
                            ExportMasterErrorMessage = string.Format(EmbeddedStringReader.ReadString(741150), (object)batchNumber);
                        else
                            ExportMasterErrorMessage = EmbeddedStringReader.ReadString(740863) + batchFileName.Replace(EmbeddedStringReader.ReadString(740930), EmbeddedStringReader.ReadString(10236));
                    }
                    finally
                    {
                        // The finally block disposes the client whether UploadFile returns or
                        // throws. An exception thrown here still reaches the outer catch.
                        if (daldaraSelvotecApi != null)
                            daldaraSelvotecApi.Dispose();
                    }
                }
                else
                    ExportMasterErrorMessage = EmbeddedStringReader.ReadString(740863) + batchFileName.Replace(EmbeddedStringReader.ReadString(740930), EmbeddedStringReader.ReadString(10236));

                return EmbeddedStringReader.ReadString(1692);
            }
            catch (Exception ex)
            {
                // Any exception on either path, including file, parsing and reflection errors,
                // lands here. Files already copied, renamed or deleted are not restored, and the
                // method returns the built message.
                ExportMasterErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(23296), EmbeddedStringReader.ReadString(740517), EmbeddedStringReader.ReadString(740480));
            }
            return ExportMasterErrorMessage;
        }

        /// <summary>
        /// Packs the given files into an archive at archivePath through the loader assembly in the
        /// application's base directory. Returns an empty string on success or a stored message
        /// naming the step that failed. The steps run in a fixed order: an initial call with a
        /// stored argument, opening the archive path, handing each file to a target object, adding
        /// that object with a stored flag, and a final call. It is static and uses no instance
        /// state.
        /// </summary>
        internal static string RunLoaderChain(string archivePath, string[] files)
        {
            Assembly loaderAssembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + EmbeddedStringReader.ReadString(740963));
            object loader = loaderAssembly.CreateInstance(EmbeddedStringReader.ReadString(723053));
            Type loaderType = loader.GetType();
            MethodInfo method = loaderType.GetMethod(EmbeddedStringReader.ReadString(723076));
            string[] loaderArguments = new string[EmbeddedBlobReader.ReadInt(23300)];
            loaderArguments[EmbeddedBlobReader.ReadInt(23304)] = EmbeddedStringReader.ReadString(723107);
            if (!(bool)method.Invoke(loader, loaderArguments))
                return EmbeddedStringReader.ReadString(741000);
            method = loaderType.GetMethod(EmbeddedStringReader.ReadString(741023));
            loaderArguments = new string[EmbeddedBlobReader.ReadInt(23308)];
            loaderArguments[EmbeddedBlobReader.ReadInt(23312)] = archivePath;
            // From here on, each step that returns false gives its own stored message. Only the
            // first failure shares its text with ExportClientMaster's inline chain.
            if (!(bool)method.Invoke(loader, loaderArguments))
                return EmbeddedStringReader.ReadString(741269);
            object target = loaderAssembly.CreateInstance(EmbeddedStringReader.ReadString(741036));
            Type targetType = target.GetType();
            method = targetType.GetMethod(EmbeddedStringReader.ReadString(741075));
            // Files are handed over in array order, and the return value of each call is ignored.
            // MethodInfo.Invoke wraps any exception in TargetInvocationException and passes it up
            // to the caller, which in this class is ExportClientMaster's outer catch.
            Array.ForEach<string>(files, new Action<string>(file =>
            {
                string[] fileArguments = new string[EmbeddedBlobReader.ReadInt(25340)];
                fileArguments[EmbeddedBlobReader.ReadInt(25344)] = file;
                method.Invoke(target, fileArguments);
            }));
            MethodInfo addMethod = loaderType.GetMethod(EmbeddedStringReader.ReadString(741088));
            object[] addArguments = new object[EmbeddedBlobReader.ReadInt(23316)];
            addArguments[EmbeddedBlobReader.ReadInt(23320)] = target;
            addArguments[EmbeddedBlobReader.ReadInt(23324)] = EmbeddedBlobReader.ReadInt(23328) != 0;
            if (!(bool)addMethod.Invoke(loader, addArguments))
                return EmbeddedStringReader.ReadString(741292);
            method = loaderType.GetMethod(EmbeddedStringReader.ReadString(741117));
            // As in the inline chain, the final method gets an argument array of stored length
            // whose elements are all null.
            if (!(bool)method.Invoke(loader, new string[EmbeddedBlobReader.ReadInt(23332)]))
                return EmbeddedStringReader.ReadString(741315);
            return string.Empty;
        }
    }
}
