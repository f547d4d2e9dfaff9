/*
 * Imports a global-instructions response file for one firm and returns its rows as a DataTable
 * named "Root", passing status and errors back through a ref message. The method first sets the
 * connection credentials, then runs a firm check and registers the import through a stored
 * procedure. It then reads the comma-separated file from a server path or a local download and
 * turns the chosen fields into XML, which a DataSet loads.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Imports
{
    public sealed class DALDARA_ImportGlobalInstructionsResponse : DALDARA_Connection
    {
        int _iFirmNumber;

        public DALDARA_ImportGlobalInstructionsResponse()
        {

        }

        /// <summary>
        /// Returns null when MethodCheck fails, but an empty "Root" table for every other failure.
        /// </summary>
        public DataTable ImportGlobalInstructionsResponse(
            string UserName,
            string Password,
            string DataString,
            string FileName,
            string ServerOutPutPath,
            int FirmNumber,
            string FiredFrom,
            string LocalOutPutPath,
            string DBServerUserName,
            string DBServerUserPassword,
            ref string ImportMasterErrorMessage)
        {

            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                _iFirmNumber = FirmNumber;

                // MethodCheck receives the firm number, so _iFirmNumber and the credentials must
                // be set before it runs.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ImportMasterErrorMessage))
                {
                    return null;
                }


                string sResult = string.Empty;
                ArrayList prm = new ArrayList();


                prm.Add("P_RESULT");
                prm.Add("P_DESCRIPTION");

                prm.Add("P_FIRMNUMBER=" + _iFirmNumber.ToString());
                // DateTime.Now.ToString() uses the current culture, so the date text sent to the
                // procedure depends on the machine's regional settings.
                prm.Add("P_IMPORTDATE=" + DateTime.Now.ToString());
                prm.Add("P_FILENAME=" + FileName);
                prm.Add("P_FIRMFILEID");

                sResult = ExecuteParameterizedQuery("NSDLDPM.Pkg_Acs_Set_Importprocess.p_InsrtImportFile_RTA", prm, ref sResult);

                // A result not starting with "Success" marks failure. The import stops before any
                // file is read and returns an empty "Root" table. A shorter sResult makes
                // Substring throw.
                if (sResult.Substring(0, 7) != "Success")
                {
                    ImportMasterErrorMessage = sResult;
                    return new DataTable("Root");
                }
                else
                {
                    // "1" in the ref message marks a successful registration and is kept unless a
                    // later step overwrites it.
                    ImportMasterErrorMessage = "1";
                }

                DataSet myDataSet = new DataSet();
                StringReader thecurrentpage;
                string[] Instructions;

                // A blank server path selects the local download route; a null path throws on Trim
                // and ends in the catch block.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {

                    // A trailing backslash is added because the file name is appended directly to
                    // this path.
                    if (!LocalOutPutPath.EndsWith(@"\"))
                    {
                        LocalOutPutPath = LocalOutPutPath + @"\";
                    }

                    sResult = DownloadFile(_iFirmNumber, LocalOutPutPath, "GlobalInstructionsResponse.txt");

                    if (sResult.Substring(0, 9) != "Error: $$")
                    {
                        ImportMasterErrorMessage = sResult;
                        return new DataTable("Root");
                    }

                    Instructions = File.ReadAllLines(LocalOutPutPath + "GlobalInstructionsResponse.txt");
                }
                else
                {
                    Instructions = File.ReadAllLines(string.Format(@"{0}\GlobalInstructionsResponse.txt", ServerOutPutPath));
                }

                // Each line is split on commas and fields 0, 2, 3, 6, 10 and 80 are kept. A line
                // with fewer than 81 fields throws, so the whole import fails.
                thecurrentpage = new StringReader(
                new XElement("Root",
                from line in Instructions
                let ss = line.Split(',')
                select
                    new XElement("Details",
                            new XElement("Status", ss[0]),
                            new XElement("StatusDescription", ss[2]),
                            new XElement("ReasonCode", ss[3]),
                            new XElement("ReasonDescription", ss[6]),
                            new XElement("InstructionNumber", ss[10]),
                            new XElement("BranchCode", ss[80])
                            ))
                .ToString());



                myDataSet.ReadXml(thecurrentpage);

                // ReadXml names the inferred table after the repeated "Details" element, so it is
                // renamed to match the other return paths.
                myDataSet.Tables[0].TableName = "Root";
                return myDataSet.Tables[0];
            }
            catch (Exception e)
            {
                // Any exception becomes a message built by BuildErrorMessage, and the caller
                // receives an empty table instead.
                ImportMasterErrorMessage = BuildErrorMessage(e, 0, "DALDARA_ImportGlobalInstructionsResponse", "ImportGlobalInstructionsResponse");
                return new DataTable("Root");
            }

        }
    }
}
