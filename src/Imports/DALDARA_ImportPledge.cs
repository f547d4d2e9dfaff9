/*
 * Runs two pledge import steps against the database connection inherited from DALDARA_Connection,
 * and each public method first sets that connection's credentials. Both methods pass MethodCheck,
 * run a parameterized command through ExecuteParameterizedQuery, and treat a fixed slice of the
 * returned string matching an embedded marker as failure. ImportPledgeInstructions then reads a
 * delimited text file, turns each line into an XML row through SplitLine and BuildRowElement, and
 * loads the document into a DataSet. ImportPledgeStatus instead builds SQL text and returns the
 * rows from ExecuteQuery. Exceptions raised inside either method are caught and returned as an
 * error message plus a table from CreateTable.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace sydaRio.Class.Imports
{
    public sealed class DALDARA_ImportPledge : DALDARA_Connection
    {
        /// <summary>
        /// Embedded-string keys for the attribute names of a row element, in column order;
        /// BuildRowElement writes one attribute per key, so there are 23 columns.
        /// </summary>
        private static readonly int[] RowFieldNameKeys =
        {
            750866, 750887, 737635, 750912, 750943, 750974, 750997, 751020,
            751051, 751074, 751099, 630780, 737173, 737890, 751134, 751155,
            751176, 751211, 751260, 751283, 751324, 751365, 751406
        };

        /// <summary>
        /// First embedded-blob key of the per-column lookup pairs that BuildRowElement reads.
        /// </summary>
        private const int RowSlotKeyStart = 25052;

        /// <summary>
        /// Each column uses two ints, 4 bytes apart, so the next pair starts 8 keys on: column 0
        /// reads keys 25052 and 25056, and column 2 reads 25068 and 25072.
        /// </summary>
        private const int RowSlotKeyStep = 8;

        public DALDARA_ImportPledge()
        {
        }

        /// <summary>
        /// Returns the rows of the pledge instruction file as a DataTable; on failure,
        /// ImportPledgeInstructionsErrorMessage carries the reason. On success the message holds
        /// whatever the command returned.
        /// </summary>
        public DataTable ImportPledgeInstructions(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, string FileName, string ServerOutPutPath, string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword, ref string ImportPledgeInstructionsErrorMessage)
        {
            try
            {
                this.OraUserName = UserName;

                this.OraPassword = Password;

                this.OraDataString = DataString;

                // When the check fails it has already filled the message, and the caller gets an
                // empty, unnamed table.
                bool flag1 = MethodCheck(FiredFrom, FirmNumber, ref ImportPledgeInstructionsErrorMessage);
                if (!flag1)
                {
                    return new DataTable();
                }

                string strReturnResult = string.Empty;

                ArrayList objSqlCommandDetailsArrayList = StaticHolder090.CreateList();

                // Each add returns the entry's index, which is not used later; only the order in
                // which entries are added to the list matters.
                int intFirstKeyDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, EmbeddedStringReader.ReadString(29647));
                int intSecondKeyDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, EmbeddedStringReader.ReadString(722015));

                int intFirmNumberDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29695), FirmNumber.ToString()));

                int intFileNameDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(62076), FileName));

                int intCurrentDateDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(62107), CurrentDateProvider.Today));

                int intReturnResultDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, EmbeddedStringReader.ReadString(724549));

                // The result is also passed by ref, but the return value overwrites it. A result
                // shorter than the slice read below makes Substring throw, and the catch block
                // handles that.
                strReturnResult = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(724622), objSqlCommandDetailsArrayList, ref strReturnResult);

                if (SingletonHolder049.AreEqual(strReturnResult.Substring(EmbeddedBlobReader.ReadInt(22456), EmbeddedBlobReader.ReadInt(22460)), EmbeddedStringReader.ReadString(1692)))
                {
                    ImportPledgeInstructionsErrorMessage = strReturnResult;
                    return SharedInstanceHolder125.CreateTable(EmbeddedStringReader.ReadString(724661));
                }

                // Set on the success path too, so the caller sees the command's own result text.
                ImportPledgeInstructionsErrorMessage = strReturnResult;

                DataSet objDs = InstanceHolder8.CreateDataSet();

                StringReader objStreamReader = StaticHolder055.Reader;

                string[] SelectedFileList = EmptyArray.Value;

                // A blank server path means the file has to be fetched into the local folder
                // first; otherwise it is read from the server folder directly.
                if (string.IsNullOrEmpty(InstanceHolder006.Trim(ServerOutPutPath)))
                {
                    // Appends the embedded suffix only when it is missing, so DownloadFile and the
                    // later format call both get the path in the same form.
                    if (!ProtectedInstanceHolder009.EndsWith(LocalOutPutPath, EmbeddedStringReader.ReadString(10245)))
                    {
                        LocalOutPutPath = SharedInstanceHolder90.Append(LocalOutPutPath, EmbeddedStringReader.ReadString(10245));
                    }

                    // The same embedded name (key 724710) is used as the downloaded file name, the
                    // file read below, the XML root name and the result table name.
                    strReturnResult = DownloadFile(FirmNumber, LocalOutPutPath, EmbeddedStringReader.ReadString(724710));

                    if (SingletonHolder049.AreEqual(strReturnResult.Substring(EmbeddedBlobReader.ReadInt(22464), EmbeddedBlobReader.ReadInt(22468)), EmbeddedStringReader.ReadString(1692)))
                    {
                        ImportPledgeInstructionsErrorMessage = strReturnResult;
                        return SharedInstanceHolder125.CreateTable(EmbeddedStringReader.ReadString(722305));
                    }

                    SelectedFileList = InstanceHolder0042.ReadAllLines(string.Format(EmbeddedStringReader.ReadString(10533), LocalOutPutPath, EmbeddedStringReader.ReadString(724710)));
                }
                else
                {
                    SelectedFileList = InstanceHolder0042.ReadAllLines(string.Format(EmbeddedStringReader.ReadString(10533), ServerOutPutPath, EmbeddedStringReader.ReadString(724710)));
                }

                // This query is lazy, so SplitLine and BuildRowElement run only when the document
                // is serialized below. A line with too few fields then throws there, and the catch
                // block handles it.
                IEnumerable<XElement> objRowElements = from Name in SelectedFileList
                                                       let Fields = SplitLine(Name)
                                                       select BuildRowElement(Fields);

                // Wraps every row element in one root element, serializes it, and reads the text
                // back so that DataSet.ReadXml can infer a table whose columns come from the row
                // attributes.
                objStreamReader = StaticHolder25.CreateReader(ProtectedInstanceHolder092.Serialize(XAttributeFactory.Create(SingletonHolder1032.GetName(EmbeddedStringReader.ReadString(724710)), objRowElements)));

                StaticHolder084.ReadXml(objDs, objStreamReader);

                // Names the table at the embedded index, so callers can find it under the same
                // name as the file.
                SharedInstanceHolder29.GetTable(StaticHolder123.GetTables(objDs), EmbeddedBlobReader.ReadInt(22472)).TableName = EmbeddedStringReader.ReadString(724710);

                return SharedInstanceHolder29.GetTable(StaticHolder123.GetTables(objDs), EmbeddedBlobReader.ReadInt(22476));
            }
            catch (Exception Exp)
            {
                // BuildErrorMessage gets the exception, an embedded code and two embedded strings;
                // the table returned below has the same name as on the command-failure path.
                ImportPledgeInstructionsErrorMessage = BuildErrorMessage(Exp, EmbeddedBlobReader.ReadInt(22480), EmbeddedStringReader.ReadString(724755), EmbeddedStringReader.ReadString(724661));
                return SharedInstanceHolder125.CreateTable(EmbeddedStringReader.ReadString(724661));
            }
        }

        /// <summary>
        /// Records the import for FileName and then returns the pledge status rows from a query.
        /// ClientRole is optional, and an empty value is replaced by an embedded default.
        /// </summary>
        public DataTable ImportPledgeStatus(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, string FileName, string ClientRole, string ServerOutPutPath, string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword, ref string ImportPledgeStatusErrorMessage)
        {
            try
            {
                this.OraUserName = UserName;

                this.OraPassword = Password;

                this.OraDataString = DataString;

                // Same gate as in ImportPledgeInstructions: on failure the method returns an
                // empty, unnamed table.
                bool flag1 = MethodCheck(FiredFrom, FirmNumber, ref ImportPledgeStatusErrorMessage);
                if (!flag1)
                {
                    return new DataTable();
                }

                StringBuilder objSqlBuilder = StaticHolder10.CreateBuilder();
                string ExceptionErrorMessage = string.Empty;
                DataTable objPledgeDetailsStatusDataTable = new DataTable();
                ArrayList objSqlCommandDetailsArrayList = StaticHolder090.CreateList();

                int intFirstKeyDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, EmbeddedStringReader.ReadString(29647));

                int intSourceFileNameDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29672), FileName));

                int intFirmNumberDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29695), FirmNumber.ToString()));

                int intCurrentDateDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(724876), CurrentDateProvider.Today));

                int intClientRoleDetailsArrayListIndex = SingletonHolder50.Add(objSqlCommandDetailsArrayList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(724917), (string.IsNullOrEmpty(ClientRole) ? EmbeddedStringReader.ReadString(724952) : ClientRole)));

                // The command's result replaces the message variable, which ExecuteQuery later
                // reuses for its own errors.
                ExceptionErrorMessage = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(724967), objSqlCommandDetailsArrayList, ref ExceptionErrorMessage);

                // Same slice-and-compare test as in ImportPledgeInstructions, but with its own
                // embedded offsets.
                if (SingletonHolder049.AreEqual(ExceptionErrorMessage.Substring(EmbeddedBlobReader.ReadInt(22484), EmbeddedBlobReader.ReadInt(22488)), EmbeddedStringReader.ReadString(1692)))
                {
                    ImportPledgeStatusErrorMessage = ExceptionErrorMessage;
                    return SharedInstanceHolder125.CreateTable(EmbeddedStringReader.ReadString(725018));
                }

                // On success the outgoing message is set to the embedded marker string itself, not
                // to the command result.
                ImportPledgeStatusErrorMessage = EmbeddedStringReader.ReadString(1692);

                // The builder is prepared before the SQL fragments are appended in a fixed order,
                // which forms the query text.
                BuilderFinalizer.Prepare(objSqlBuilder);
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725055), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22492)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725245), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22496)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725441), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22500)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725611), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22504)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725791), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22508)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(725953), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22512)));
                // Only this fragment embeds a caller value: FirmNumber is formatted into the text
                // before AppendFormat runs.
                SingletonHolder79.AppendFormat(objSqlBuilder, string.Format(EmbeddedStringReader.ReadString(726004), FirmNumber), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22516)));
                SingletonHolder79.AppendFormat(objSqlBuilder, EmbeddedStringReader.ReadString(726055), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(22520)));

                // Errors from ExecuteQuery go only to the local variable, so they do not reach
                // ImportPledgeStatusErrorMessage.
                objPledgeDetailsStatusDataTable = ExecuteQuery(objSqlBuilder.ToString(), ref ExceptionErrorMessage);
                objPledgeDetailsStatusDataTable.TableName = EmbeddedStringReader.ReadString(725018);

                return objPledgeDetailsStatusDataTable;
            }
            catch (Exception Exp)
            {
                // Built the same way as in ImportPledgeInstructions, with a different embedded
                // code and table name.
                ImportPledgeStatusErrorMessage = BuildErrorMessage(Exp, EmbeddedBlobReader.ReadInt(22524), EmbeddedStringReader.ReadString(724755), EmbeddedStringReader.ReadString(725018));
                return SharedInstanceHolder125.CreateTable(EmbeddedStringReader.ReadString(725018));
            }
        }

        /// <summary>
        /// Splits one file line into fields on a single separator character that is read from the
        /// blob store.
        /// </summary>
        private static string[] SplitLine(string Line)
        {
            // The array length and the position of the separator are both embedded values, and
            // only that one position is set.
            char[] objSeparator = CharArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(25036));
            objSeparator[EmbeddedBlobReader.ReadInt(25040)] = (char)EmbeddedBlobReader.ReadInt(25044);
            return SingletonHolder134.Split(Line, objSeparator);
        }

        /// <summary>
        /// Builds one row element whose attributes are the named fields of a split line.
        /// </summary>
        private static XElement BuildRowElement(string[] Fields)
        {
            XName objRowName = SingletonHolder1032.GetName(EmbeddedStringReader.ReadString(750385));
            // The slot count is embedded and independent of RowFieldNameKeys.Length; each column
            // writes to the slot that its lookup pair gives.
            object[] objColumns = ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(25048));

            for (int intIndex = 0; intIndex < RowFieldNameKeys.Length; intIndex++)
            {
                // For column 1 this gives 25052 + 1 × 8 = 25060: the slot is read at 25060 and the
                // field index at 25064.
                int intSlotKey = RowSlotKeyStart + intIndex * RowSlotKeyStep;
                // The attribute name comes from RowFieldNameKeys and the value from the mapped
                // field, so the column order in the file can differ from the attribute order.
                objColumns[EmbeddedBlobReader.ReadInt(intSlotKey)] = XAttributeFactory.Create(SingletonHolder1032.GetName(EmbeddedStringReader.ReadString(RowFieldNameKeys[intIndex])), Fields[EmbeddedBlobReader.ReadInt(intSlotKey + 4)]);
            }

            return InstanceHolder136.CreateElement(objRowName, objColumns);
        }
    }
}
