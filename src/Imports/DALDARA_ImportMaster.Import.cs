/*
 * Runs one server-side import, chosen by an import option, and returns its result as a DataTable.
 * The method first stores the connection credentials and the firm number on the instance and
 * validates the call. It then builds a list of name-and-value parameter strings for the option,
 * runs the matching parameterized query and checks a status slice of the returned message.
 * Depending on the outcome and flags, it refreshes linked data, runs a standardization query, or
 * reads an output file line by line into a table whose columns depend on the option. Every literal
 * string, offset and length is looked up by integer id through Text and Number. Errors come back
 * through the ref message.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Imports
{
    public sealed partial class DALDARA_ImportMaster : DALDARA_Connection
    {
        /// <summary>
        /// Returns null only when MethodCheck fails. Every other path returns a DataTable, which
        /// may be empty and only named, and sets ImportMasterErrorMessage. Callers therefore have
        /// to treat null, an empty named table and a filled table as distinct outcomes.
        /// </summary>
        public DataTable ImportMaster(string UserName, string Password, string DataString, string ImportOption, string FileName, string SourceFileName, string SourceFileDateTime, string SourceFileDirectory, string AddChqInward, int FirmNumber, string FiredFrom, string ServerOutPutPath, string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword, string LDConnectionString, bool IsStandardization, ref string ImportMasterErrorMessage)
        {
            try
            {
                // The table returned at the end lives in writer.Table. Each standardization or
                // column branch replaces it with a new DataTable.
                RowWriter writer = new RowWriter();
                // The user name and password are concatenated into a single string before being
                // handed on.
                SetDBServerCredential(DBServerUserName + DBServerUserPassword);
                // These instance fields are assigned before MethodCheck and before any query, so
                // every later call on this object sees them.
                OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // The firm number is kept in pendingCount. It is reused as a parameter value, as
                // the DownloadFile argument and as the linked-data firm number.
                pendingCount = FirmNumber;

                // MethodCheck fills the error message itself, so nothing is added here before
                // returning null.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ImportMasterErrorMessage))
                {
                    return null;
                }
                string message = string.Empty;
                // Holds plain strings: a fixed leading text, then one entry per AddParameter call,
                // each a parameter name text joined directly to its value.
                ArrayList parameters = new ArrayList();

                #region Select Options
                // The first matching option wins. The final else covers every option not listed
                // here, including several that still get their own query or columns further down.
                if (ImportOption == Text(726522))
                {
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 630599, FileName);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 722482, SourceFileName);
                    AddParameter(parameters, 726710, ImportOption);
                }
                else if (ImportOption == Text(726585))
                {
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 29672, ImportOption);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 726739, SourceFileName);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 726710, ImportOption);
                    AddParameter(parameters, 722558, SourceFileDirectory);
                }
                else if (ImportOption == Text(726604) || ImportOption == Text(726543))
                {
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 29672, FileName);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 722482, SourceFileName);
                    AddParameter(parameters, 726710, ImportOption);
                }
                else if (ImportOption == Text(726629))
                {
                    parameters.Add(Text(29647));
                    // This option sends FileName under name 726768, while the cheque option below
                    // sends AddChqInward under that same name.
                    AddParameter(parameters, 726768, FileName);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 722482, SourceFileName);
                    AddParameter(parameters, 726710, ImportOption);
                }
                else if (ImportOption == Text(726564))
                {
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 726768, AddChqInward);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 726710, ImportOption);
                }
                else if (ImportOption == Text(726660))
                {
                    parameters.Add(Text(29647));
                    // The standardization flag picks which of two texts becomes the value for name
                    // 29672. Text 1980 is also the text later stripped from table names.
                    AddParameter(parameters, 29672, IsStandardization ? Text(724071) : Text(1980));
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 726791, ImportOption);
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 641644, LDConnectionString);
                    AddParameter(parameters, 722482, SourceFileName);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 726710, ImportOption);
                    AddParameter(parameters, 722558, SourceFileDirectory);
                }
                else if (ImportOption == Text(726687))
                {
                    // This option sends only five entries, and its file and date use different
                    // name ids from every other branch.
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 29672, ImportOption);
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 726818, FileName);
                    AddParameter(parameters, 724876, CurrentDateProvider.Today);
                }
                else
                {
                    parameters.Add(Text(29647));
                    AddParameter(parameters, 29672, IsStandardization ? Text(724071) : Text(1980));
                    AddParameter(parameters, 29695, pendingCount.ToString());
                    AddParameter(parameters, 726791, ImportOption);
                    AddParameter(parameters, 62076, FileName);
                    AddParameter(parameters, 62107, CurrentDateProvider.Today);
                    AddParameter(parameters, 722482, SourceFileName);
                    AddParameter(parameters, 641644, LDConnectionString);
                    AddParameter(parameters, 722102, SourceFileDateTime);
                    AddParameter(parameters, 726710, ImportOption);
                    AddParameter(parameters, 722558, SourceFileDirectory);
                }
                #endregion Select Options

                #region Run Import
                // This option returns right after its query. It skips the status check, linked
                // data, standardization and file reading. The raw query message becomes the error
                // message, and the table carries the same fixed name as the exception path.
                if (ImportOption == Text(726921))
                {
                    // message is passed by ref and also assigned from the return value; the
                    // returned value is what the rest of the method reads.
                    message = ExecuteParameterizedQuery(Text(727042), parameters, ref message);
                    ImportMasterErrorMessage = message;
                    return new DataTable(Text(727097));
                }
                else if (ImportOption == Text(726660))
                {
                    message = ExecuteParameterizedQuery(Text(726954), parameters, ref message);
                }
                else if (ImportOption == Text(726861) || ImportOption == Text(726884))
                {
                    message = ExecuteParameterizedQuery(Text(726995), parameters, ref message);
                }
                else if (ImportOption == Text(726522))
                {
                    message = ExecuteParameterizedQuery(Text(727122), parameters, ref message);
                }
                else if (ImportOption == Text(726585))
                {
                    message = ExecuteParameterizedQuery(Text(727167), parameters, ref message);
                }
                else if (ImportOption == Text(726604))
                {
                    message = ExecuteParameterizedQuery(Text(727212), parameters, ref message);
                }
                else if (ImportOption == Text(726543))
                {
                    message = ExecuteParameterizedQuery(Text(727261), parameters, ref message);
                }
                else if (ImportOption == Text(726629))
                {
                    message = ExecuteParameterizedQuery(Text(727306), parameters, ref message);
                }
                else if (ImportOption == Text(726564))
                {
                    message = ExecuteParameterizedQuery(Text(727361), parameters, ref message);
                }
                else if (ImportOption == Text(726687))
                {
                    message = ExecuteParameterizedQuery(Text(727406), parameters, ref message);
                }
                else
                {
                    // Every option not matched above, including those with their own column sets
                    // later, runs this default query.
                    message = ExecuteParameterizedQuery(Text(727449), parameters, ref message);
                }

                // Set on every outcome, success included. It is a fixed prefix text followed by
                // the message from offset Number(22600). A message shorter than that offset makes
                // Substring throw, which leads to the catch block.
                ImportMasterErrorMessage = Text(1692) + message.Substring(Number(22600));
                #endregion

                #region Linked Data
                // The same prefix text at 174 is what IsSuccess expects inside the status slice.
                // Linked data is refreshed only when the import succeeded and only for one option.
                if (IsSuccess(message, 22604, 22608))
                {
                    if (ImportOption == Text(727492))
                    {
                        // All connection values and the firm number are set on the link object
                        // before GetSELVOTECShareData and RefreshLinkState run. The share data
                        // passed in comes from this class's GetSELVOTECShareByCustID.
                        DALDARA_LDLink obj = new DALDARA_LDLink();
                        obj.SELVOTECFirmNumber = pendingCount;
                        obj.LDConnectString = LDConnectionString;
                        obj.SELVOTECDataString = DataString;
                        obj.SELVOTECUserName = UserName;
                        obj.SELVOTECPassword = Password;
                        obj.GetSELVOTECShareData(GetSELVOTECShareByCustID());
                        obj.RefreshLinkState();
                        // A non-empty FailureText replaces the error message set at 174 with a
                        // fixed text followed by that failure text.
                        if (!string.IsNullOrEmpty(obj.FailureText))
                        {
                            ImportMasterErrorMessage = Text(727515) + obj.FailureText;
                        }
                    }
                }
                #endregion

                #region Standardization
                // When standardization is requested, the method always returns inside this block
                // and the output file is never read. For an option matching none of the five
                // branches, the fresh empty table created next is what gets named and returned.
                if (IsStandardization)
                {
                    writer.Table = new DataTable();
                    // Each query is built by concatenating looked-up fragments in the order given.
                    // Several fragment ids, such as 727557, 33889 and 34046, repeat across
                    // branches, so those queries share leading pieces.
                    StringBuilder sql = new StringBuilder();
                    if (ImportOption == Text(727536))
                    {
                        AppendText(sql, 727557, 33889, 727668, 727751, 34046, 727840, 727927, 728075, 728233, 728391, 728543, 728624, 728691, 728770, 728851, 728956, 729029, 729124, 729235, 729354);
                        message = string.Empty;
                        using (writer.Table = ExecuteQuery(sql.ToString(), ref message))
                        {
                            // Each branch checks its own pair of offset and length ids. On failure
                            // it returns an empty table named after the option, with the database
                            // message as the error.
                            if (!IsSuccess(message, 22612, 22616))
                            {
                                ImportMasterErrorMessage = message;
                                // Replace removes every occurrence of text 1980 from the option to
                                // form the table name. The same rule names the tables at 269 and
                                // 404.
                                return new DataTable(ImportOption.Replace(Text(1980), ""));
                            }
                        }
                    }
                    else if (ImportOption == Text(727492))
                    {
                        AppendText(sql, 727557, 33889, 727668, 727751, 34046, 727840, 729425, 729601, 729755, 729842, 729897, 729968, 729354);
                        message = string.Empty;
                        using (writer.Table = ExecuteQuery(sql.ToString(), ref message))
                        {
                            if (!IsSuccess(message, 22620, 22624))
                            {
                                ImportMasterErrorMessage = message;
                                return new DataTable(ImportOption.Replace(Text(1980), ""));
                            }
                        }
                    }
                    else if (ImportOption == Text(730061))
                    {
                        AppendText(sql, 730080, 33889, 727668, 730183, 34046, 730266, 730347, 730551, 730697, 730867, 730978, 731029, 731104, 731234, 731307, 731344, 731417, 731454, 731527, 731564, 731637, 731674, 731747, 731784, 731857, 34046, 731894, 731931, 731960, 732033, 732090, 729354);
                        message = string.Empty;
                        using (writer.Table = ExecuteQuery(sql.ToString(), ref message))
                        {
                            if (!IsSuccess(message, 22628, 22632))
                            {
                                ImportMasterErrorMessage = message;
                                return new DataTable(ImportOption.Replace(Text(1980), ""));
                            }
                        }
                    }
                    else if (ImportOption == Text(732155))
                    {
                        AppendText(sql, 727557, 33889, 727668, 727751, 34046, 727840, 732176, 732348, 732506, 732601, 732654, 732735, 732842, 729354);
                        message = string.Empty;
                        using (writer.Table = ExecuteQuery(sql.ToString(), ref message))
                        {
                            if (!IsSuccess(message, 22636, 22640))
                            {
                                ImportMasterErrorMessage = message;
                                return new DataTable(ImportOption.Replace(Text(1980), ""));
                            }
                        }
                    }
                    else if (ImportOption == Text(726660))
                    {
                        AppendText(sql, 732988, 733180, 733330, 733470, 733533, 733598);
                        message = string.Empty;
                        using (writer.Table = ExecuteQuery(sql.ToString(), ref message))
                        {
                            if (!IsSuccess(message, 22644, 22648))
                            {
                                ImportMasterErrorMessage = message;
                                return new DataTable(ImportOption.Replace(Text(1980), ""));
                            }
                        }
                    }

                    writer.Table.TableName = ImportOption.Replace(Text(1980), "");
                    return writer.Table;
                }
                #endregion

                #region Read Output File
                string[] lines;
                // A blank or whitespace server path means the file is downloaded into
                // LocalOutPutPath. Trim is called on ServerOutPutPath directly, so a null value
                // throws and goes to the catch block.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    // Appends text 10245 at most once, so the path formatted at 288 is joined the
                    // same way whether or not the caller supplied it.
                    if (!LocalOutPutPath.EndsWith(Text(10245)))
                    {
                        LocalOutPutPath = LocalOutPutPath + Text(10245);
                    }
                    // The download file name is the option plus a fixed suffix text. Reading then
                    // formats the path and option through text 630750, so both must refer to the
                    // same file.
                    message = DownloadFile(pendingCount, LocalOutPutPath, ImportOption + Text(630741));
                    if (!IsSuccess(message, 22652, 22656))
                    {
                        ImportMasterErrorMessage = message;
                        return new DataTable(Text(722305));
                    }
                    lines = File.ReadAllLines(string.Format(Text(630750), LocalOutPutPath, ImportOption));
                }
                else if (File.Exists(string.Format(Text(630750), ServerOutPutPath, ImportOption)))
                {
                    lines = File.ReadAllLines(string.Format(Text(630750), ServerOutPutPath, ImportOption));
                }
                else
                {
                    return new DataTable(Text(722305));
                }
                #endregion

                #region Set Datatable
                // The column set, and so the column count each row is filled against, depends on
                // the option. The two options at 368 and 373 share identical columns.
                if (ImportOption == Text(730061))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 733702, 733711, 733724, 733745, 733766, 733787, 733808, 733823, 733838, 733849);
                }
                else if (ImportOption == Text(727536))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 733860, 733869, 733882, 733899, 733924, 733945, 733970, 733995, 734016);
                }
                else if (ImportOption == Text(726861))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734039, 734056, 734071, 63617, 63710, 734084, 734093, 734104);
                }
                else if (ImportOption == Text(734119))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734142, 734153, 734172, 734195, 734218, 63710, 734243, 734268, 734287);
                }
                else if (ImportOption == Text(734302))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734142, 734325, 734153, 63710, 734243, 734268);
                }
                else if (ImportOption == Text(732155))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734340, 734357, 734374, 734393, 734414);
                }
                else if (ImportOption == Text(726660))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734443, 630780, 734452, 734475);
                }
                else if (ImportOption == Text(726921))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734498, 734519, 734542, 734565);
                }
                else if (ImportOption == Text(726884))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734498, 734153, 63617);
                }
                else if (ImportOption == Text(727492))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 630780, 734153, 734586, 734452, 734609);
                }
                else if (ImportOption == Text(734634))
                {
                    writer.Table = new DataTable();
                    // AddTextColumns sets the type to string explicitly. DataColumns added by name
                    // alone also default to string, so both helpers produce string columns.
                    AddTextColumns(writer.Table, 733663, 733676, 733689, 734661, 63617, 734682, 734703, 734720, 734737, 734754, 733808, 734763, 734774, 734781, 734808, 734847, 734874, 734913, 734942, 734965, 734994, 735023, 735046, 700737, 735079, 735096, 735121, 735146, 735171, 735188, 735211, 735236, 735253, 735284, 735303, 735322, 735341, 735372, 735433, 735494, 735555, 735608, 735667, 735726, 735781, 735802, 735823, 735846, 735879, 735912, 735947, 735980, 736013);
                }
                else if (ImportOption == Text(726522))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 733702, 736048, 736057, 736072, 736099, 736122, 736147, 736172, 734754, 736197, 733838, 736212, 734774, 736231);
                }
                else if (ImportOption == Text(726585))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 733676, 733689, 734340, 736242, 736048, 736247);
                }
                else if (ImportOption == Text(726604))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 736274, 736291, 736308, 736333, 734287);
                }
                else if (ImportOption == Text(726543))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 736274, 736291, 736308, 736333, 734287);
                }
                else if (ImportOption == Text(726629))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 736350, 736373, 63574, 63593, 736291, 734172);
                }
                else if (ImportOption == Text(726564))
                {
                    writer.Table = new DataTable();
                    // Unlike the other sets, this one does not start with column 733663, and
                    // 733689 comes last.
                    AddColumns(writer.Table, 734661, 63617, 736392, 736413, 63710, 733689);
                }
                else if (ImportOption == Text(726687))
                {
                    writer.Table = new DataTable();
                    AddColumns(writer.Table, 733663, 736434, 735079, 736447, 736468, 736485, 734703, 734720, 734737, 736502, 733808, 63710);
                }
                #endregion

                #region Fill Rows
                // These five options are exactly those given their own short parameter lists at
                // the top. Their lines are split on the first delimiter and added with AddRow. All
                // other options split on the second delimiter and use AppendRow.
                if (ImportOption == Text(726564) || ImportOption == Text(726522) || ImportOption == Text(726604) || ImportOption == Text(726543) || ImportOption == Text(726629))
                {
                    // ToList splits every line before any row is written, so the whole file is
                    // tokenized first. An empty file yields a table with columns and no rows.
                    lines.Select(new Func<string, string[]>(Tokenizer.Instance.SplitOnFirstDelimiter)).ToList().ForEach(writer.AddRow);
                }
                else
                {
                    lines.Select(new Func<string, string[]>(Tokenizer.Instance.SplitOnSecondDelimiter)).ToList().ForEach(writer.AppendRow);
                }
                #endregion

                // The file-based table is named the same way as the standardization tables.
                writer.Table.TableName = ImportOption.Replace(Text(1980), "");
                return writer.Table;
            }
            catch (Exception ex)
            {
                // Any exception, including a Substring offset past the end of a message or a
                // failed file read, is turned into an error message. The returned table carries
                // the same fixed name as the early return for option 726921.
                ImportMasterErrorMessage = BuildErrorMessage(ex, Number(22660), Text(736519), Text(736640));
                return new DataTable(Text(727097));
            }
        }

        /// <summary>
        /// Every literal string in this class is resolved here from an embedded store keyed by the
        /// integer id. The same id always yields the same text.
        /// </summary>
        private static string Text(int id)
        {
            return EmbeddedStringReader.ReadString(id);
        }

        /// <summary>
        /// Supplies the integer offsets and lengths used to slice status messages.
        /// </summary>
        private static int Number(int id)
        {
            return EmbeddedBlobReader.ReadInt(id);
        }

        /// <summary>
        /// Compares the slice of message starting at Number(startId) with length Number(lengthId)
        /// against text 1692. For example, if the ids resolve to 3 and 2, characters 3 and 4 are
        /// compared. A message too short for the slice throws ArgumentOutOfRangeException, and a
        /// null message throws NullReferenceException.
        /// </summary>
        private static bool IsSuccess(string message, int startId, int lengthId)
        {
            return message.Substring(Number(startId), Number(lengthId)) == Text(1692);
        }

        /// <summary>
        /// The name text and value are joined by string concatenation, with no separator. A null
        /// value contributes nothing, leaving only the name in the entry.
        /// </summary>
        private static void AddParameter(ArrayList parameters, int nameId, object value)
        {
            parameters.Add(Text(nameId) + value);
        }

        /// <summary>
        /// Fragments are appended in argument order with nothing between them, so any spacing must
        /// already be inside the looked-up texts.
        /// </summary>
        private static void AppendText(StringBuilder sql, params int[] partIds)
        {
            foreach (int partId in partIds)
            {
                sql.Append(Text(partId));
            }
        }

        /// <summary>
        /// Columns are added in argument order, which sets the position each split token fills. A
        /// repeated name would make Columns.Add throw DuplicateNameException.
        /// </summary>
        private static void AddColumns(DataTable table, params int[] nameIds)
        {
            foreach (int nameId in nameIds)
            {
                table.Columns.Add(Text(nameId));
            }
        }

        /// <summary>
        /// Same as AddColumns, but each column's type is given as string.
        /// </summary>
        private static void AddTextColumns(DataTable table, params int[] nameIds)
        {
            foreach (int nameId in nameIds)
            {
                table.Columns.Add(Text(nameId), typeof(string));
            }
        }
    }
}
