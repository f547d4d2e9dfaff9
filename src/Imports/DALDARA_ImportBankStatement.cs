/*
 * Runs a bank statement import and returns the statement lines as a DataTable. It stores the login
 * details and firm number on the instance, checks the caller with MethodCheck, builds a request
 * parameter list and runs the "ImportBankStatement" query. It then reads a pipe-delimited file
 * named DocumentElement, either downloaded to a local folder or already in a server folder. Each
 * line becomes an XML row with nine columns, which a DataSet reads back into a table. Failures
 * from the query, the download or any exception are reported through the ref error message instead
 * of a table.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Support;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Imports
{
    public sealed class DALDARA_ImportBankStatement : DALDARA_Connection
    {
        /// <summary>
        /// Set from the argument on each import call, and later read by DownloadFile, so it holds
        /// the firm of the most recent call.
        /// </summary>
        int FirmNumber = 0;

        public DALDARA_ImportBankStatement()
            : base()
        {
        }

        #region Import Bank Statements

        /// <summary>
        /// Imports a bank statement file and returns
        /// its lines as a table
        /// </summary>
        /// <param name="UserName">Console/Server Login User Name</param>
        /// <param name="Password">Console/Server Login User Password</param>
        /// <param name="DataString">Data String</param>
        /// <param name="BankName">Bank Name</param>
        /// <param name="FileType">Type of File i.e. HDFC/AXIS</param>
        /// <param name="BankCode">Bank Code</param>
        /// <param name="ImportFile">Bank Statement File to import</param>
        /// <param name="BankAccountNumber">Bank Account Number</param>
        /// <param name="FileTime">File Date Time</param>
        /// <param name="FirmNumber">Firm Number</param>
        /// <param name="FiredFrom">Application the import was started from</param>
        /// <param name="ServerOutPutPath">Server Out Put Path</param>
        /// <param name="LocalOutPutPath">Local Out Put Path</param>
        /// <param name="DBServerUserName">Databse Server Login User Name</param>
        /// <param name="DBServerUserPassword">Databse Server Login Password</param>
        /// <param name="ImportBankStatementErrorMessage">Contains Exception</param>
        /// <returns>DataTable</returns>
        public DataTable ImportBankStatement(string UserName,
                                                string Password,
                                                string DataString,
                                                string BankName,
                                                string FileType,
                                                string BankCode,
                                                string ImportFile,
                                                string BankAccountNumber,
                                                string FileTime,
                                                int FirmNumber,
                                                string FiredFrom,
                                                string ServerOutPutPath,
                                                string LocalOutPutPath,
                                                string DBServerUserName,
                                                string DBServerUserPassword,
                                                ref string ImportBankStatementErrorMessage)
        {
            // Any exception in the block is caught below and turned into an error message rather
            // than passed up. This includes a missing file, a null local path or a line with too
            // few fields.
            try
            {
                // Stores the credentials and firm on the instance before any of its own calls run,
                // so those calls act for this request.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                // Stops early with a null table when MethodCheck returns false; MethodCheck may
                // also have filled the error message.
                if (!this.MethodCheck(
                        FiredFrom,
                        FirmNumber,
                        ref ImportBankStatementErrorMessage))
                    return null;

                string HTTP = string.Empty;
                // Each StringParser call passes this same list. The returned ids are never read
                // later; only the list itself is handed to the query.
                ArrayList DALDARA_NSDLXMLRequestParameterArray =
                    NF.INDIRECT.GetNSDLXMLRequestParameterArray();
                int FileReaderFileId =
                        NF.INDIRECT.StringParser(
                            DALDARA_NSDLXMLRequestParameterArray, 29647);
                int OutputXMLStringId =
                        NF.INDIRECT.StringParser(
                            DALDARA_NSDLXMLRequestParameterArray, 722015);
                // Each value goes in as a "Name_value" string. For example, firm 12 gives
                // "Firm_12".
                int FirmNumberId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("Firm_" + this.FirmNumber));
                int BankNameId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("BankName_" + BankName));
                int FileTypeId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("FileType_" + FileType));
                int BankCodeId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("BankCode_" + BankCode));
                int ImportFileId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("ImportFile_" + ImportFile));
                // Sends the header flag as the CE.Encrypt result for "N" rather than the plain
                // letter.
                int IsHeaderPresentId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("IsHeaderPresent_" + CE.Encrypt("N")));
                int BankAccountNumberId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("BankAccountNumber_" + BankAccountNumber));
                int FileDateTimeId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("FileDateTime_" + FileTime));
                int FileTypeTrailerIndexId =
                            NF.INDIRECT.StringParser(
                                DALDARA_NSDLXMLRequestParameterArray,
                                    ("NA"));

                // HTTP is passed by ref and also takes the return value, so the return value is
                // what gets checked for an error.
                HTTP =
                    this.ExecuteParameterizedQuery(
                        "ImportBankStatement",
                        DALDARA_NSDLXMLRequestParameterArray,
                        ref HTTP);
                // When CF.AnyError matches "err" in the result, that text becomes the error
                // message. No file is read.
                if (CF.AnyError("err", HTTP, null))
                {
                    ImportBankStatementErrorMessage = HTTP;
                    // The caller gets whatever NF.INDIRECT.NVL returns for an empty string, not a
                    // filled table.
                    return NF.INDIRECT.NVL(string.Empty);
                }
                else
                {
                    // Clears any earlier error text so a successful call leaves the message empty.
                    ImportBankStatementErrorMessage = string.Empty;
                    DataSet dsXml = new DataSet();
                    StringReader strReader = null;
                    string[] FileReaderLines = null;
                    // A blank or whitespace server path means the file must first be downloaded to
                    // the local path.
                    if (string.IsNullOrWhiteSpace(ServerOutPutPath))
                    {
                        // Makes sure the folder ends in a backslash so the file name joins onto
                        // it. For example, "C:\out" becomes "C:\out\" and the file read is
                        // "C:\out\DocumentElement".
                        if (!LocalOutPutPath.EndsWith(@"\"))
                        {
                            LocalOutPutPath = LocalOutPutPath + @"\";
                        }

                        // Downloads for this.FirmNumber into the local folder. The result is
                        // checked with the same "err" test as the query.
                        HTTP = this.DownloadFile(this.FirmNumber, LocalOutPutPath, "xml");
                        if (CF.AnyError("err", HTTP, null))
                        {
                            ImportBankStatementErrorMessage = HTTP;
                            return NF.INDIRECT.NVL(string.Empty);
                        }
                        else
                        {
                            FileReaderLines = File.ReadAllLines(
                                                string.Format("{0}{1}", LocalOutPutPath, "DocumentElement"));
                        }
                    }
                    else
                    {
                        // The server path is used exactly as given. No separator is added before
                        // "DocumentElement".
                        FileReaderLines = File.ReadAllLines(
                                            string.Format("{0}{1}", ServerOutPutPath, "DocumentElement"));
                    }

                    // Each line is split on '|' and its first nine fields become Column1 to
                    // Column9. For example, "a|b|c|d|e|f|g|h|i|j" keeps a through i and drops j. A
                    // line with fewer than nine fields throws IndexOutOfRangeException, which the
                    // catch handles.
                    strReader = new StringReader(
                                    new XElement("DocumentElement",
                                            from line in FileReaderLines
                                            let values = line.Split('|')
                                            select new XElement("Bank_Files",
                                                new XElement("Column1", values[0]),
                                                new XElement("Column2", values[1]),
                                                new XElement("Column3", values[2]),
                                                new XElement("Column4", values[3]),
                                                new XElement("Column5", values[4]),
                                                new XElement("Column6", values[5]),
                                                new XElement("Column7", values[6]),
                                                new XElement("Column8", values[7]),
                                                new XElement("Column9", values[8])
                                            )
                                        ).ToString());

                    // ReadXml infers a table from the repeated Bank_Files elements, with one row
                    // per input line.
                    XmlReadMode xmlReadMode = dsXml.ReadXml(strReader);
                    // Renames the inferred table from Bank_Files to DocumentElement.
                    dsXml.Tables[0].TableName = "DocumentElement";
                    return dsXml.Tables[0];
                }
            }
            catch (Exception inEx)
            {
                // Builds the error text from the exception, a fixed code and this class's name.
                ImportBankStatementErrorMessage = this.BuildErrorMessage(inEx, 4690101, this.GetType().Name, string.Empty);
                return NF.INDIRECT.NVL(string.Empty);
            }
        }

        #endregion
    }
}
