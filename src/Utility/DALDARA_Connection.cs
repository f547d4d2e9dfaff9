using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using Support;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        #region variable
        private object oraConnectionHandle;
        private string financialYearValue;
        private string initializeErrorText;
        private string branchOperatorValue;
        private string proxyUrlValue;
        private string proxyUserValue;
        private string proxyPassValue;
        private string oraUserNameValue;
        private string oraPasswordValue;
        private string oraDataStringValue;
        private string userIpAddressValue;

        private int userFirmNumberValue;
        private string dpidValue;
        private string[] userBranchValues;
        private bool isBranchUserValue;
        private bool isViewOnlyValue;
        private int totalBranchLicenseValue;
        private int amcRemainingDayValue;
        private bool isShowSignatureValue;

        private readonly string connectionString;

        #endregion

        #region Constructor
        public DALDARA_Connection()

        {
            try
            {
                // The constructor never throws. Callers must check InitializeError, which stays
                // empty only when the Log folder was found or created.
                InitializeError = string.Empty;
                if (!Directory.Exists((Path.Combine(Directory.GetCurrentDirectory(), "Log"))))
                {
                    System.IO.Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "Log"));
                }

                // This value is the Log folder path and has no trailing separator, so the
                // response check puts a separator before the dated folder name to reach a
                // subfolder inside Log.
                connectionString = Path.Combine(Directory.GetCurrentDirectory(), "Log");
            }
            catch (Exception ex)
            {
                // The message holds the exception text and its stack trace, split by a newline.
                InitializeError = String.Format(EmbeddedStringReader.ReadString(10570), ex.Message, Environment.NewLine, ex.StackTrace);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets OraConnection
        /// </summary>
        public object OraConnection
        {
            get { return oraConnectionHandle; }
            set { oraConnectionHandle = (object)value; }
        }

        /// <summary>
        /// Gets or sets Fiannacial Year
        /// </summary>
        public string FinancialYear
        {
            get
            {
                return financialYearValue;

            }
            set
            {
                financialYearValue = value;

            }
        }

        /// <summary>
        /// Gets InitializeError
        /// </summary>
        public string InitializeError
        {
            get { return initializeErrorText; }
            private set { initializeErrorText = value; }
        }

        /// <summary>
        /// Sets BranchOperator
        /// </summary>
        public string BranchOperator
        {
            private get { return branchOperatorValue; }
            set { branchOperatorValue = value; }
        }

        /// <summary>
        /// Gets or sets ProxyURL
        /// </summary>
        public string ProxyURL
        {
            get { return proxyUrlValue; }
            set { proxyUrlValue = value; }
        }

        /// <summary>
        /// Gets or sets ProxyUser
        /// </summary>
        public string ProxyUser
        {
            get { return proxyUserValue; }
            set { proxyUserValue = value; }
        }

        /// <summary>
        /// Gets or sets ProxPass
        /// </summary>
        public string ProxPass
        {
            get { return proxyPassValue; }
            set { proxyPassValue = value; }
        }


        /// <summary>
        /// Gets or sets OraUserName
        /// </summary>
        internal string OraUserName
        {
            get { return oraUserNameValue; }
            set { oraUserNameValue = value; }
        }

        /// <summary>
        /// Gets or sets OraPassword
        /// </summary>
        internal string OraPassword
        {
            get { return oraPasswordValue; }
            set { oraPasswordValue = value; }
        }


        /// <summary>
        /// Gets or sets OraDataString
        /// </summary>
        internal string OraDataString
        {
            get { return oraDataStringValue; }
            set { oraDataStringValue = value; }
        }


        /// <summary>
        /// Gets or sets UserIPAddress
        /// </summary>
        internal string UserIPAddress
        {
            get { return userIpAddressValue; }
            set { userIpAddressValue = value; }
        }

        /// <summary>
        /// Gets or sets UserFirmnumber
        /// </summary>
        internal int UserFirmnumber
        {
            get { return userFirmNumberValue; }
            set { userFirmNumberValue = value; }
        }

        /// <summary>
        /// Gets or sets DPID
        /// </summary>
        internal string DPID
        {
            get { return dpidValue; }
            set { dpidValue = value; }
        }

        /// <summary>
        /// Gets or sets UserBranch
        /// </summary>
        internal string[] UserBranch
        {
            get { return userBranchValues; }
            set { userBranchValues = value; }
        }

        /// <summary>
        /// Gets or sets IsBranchUser
        /// </summary>
        internal bool IsBranchUser
        {
            get { return isBranchUserValue; }
            set { isBranchUserValue = value; }
        }

        /// <summary>
        /// Gets or sets IsViewOnly
        /// </summary>
        internal bool IsViewOnly
        {
            get { return isViewOnlyValue; }
            set { isViewOnlyValue = value; }
        }

        /// <summary>
        /// Gets or sets TotalBranchLicense
        /// </summary>
        internal int TotalBranchLicense
        {
            get { return totalBranchLicenseValue; }
            set { totalBranchLicenseValue = value; }
        }

        /// <summary>
        /// Gets or sets AMCRemainingDay
        /// </summary>
        internal int AMCRemainingDay
        {
            get { return amcRemainingDayValue; }
            set { amcRemainingDayValue = value; }
        }

        /// <summary>
        /// Gets or sets IsShowSignature
        /// </summary>
        internal bool IsShowSignature
        {
            get { return isShowSignatureValue; }
            set { isShowSignatureValue = value; }
        }

        /// <summary>
        /// Gets CombinedText only read purpose under library
        /// </summary>
        internal string CombinedText
        {
            get
            {
                string path = string.Empty;
                if (ClientLocalFileNames != null)
                {
                    // Only even indexes from 2 upward are read. With 5 names, indexes 2 and 4 are
                    // read, and 4 gets the last-item format. With 6 names, indexes 2 and 4 are
                    // read and index 5 is never reached, so the last-item format is not used. With
                    // fewer than 3 names the result is empty.
                    int i = 2;
                    while (i < ClientLocalFileNames.Count())
                    {
                        if (i == (ClientLocalFileNames.Count() - 1))
                        { path = path + String.Format(EmbeddedStringReader.ReadString(1327), ClientLocalFileNames[i]); }
                        else
                        { path = path + String.Format(EmbeddedStringReader.ReadString(1406), ClientLocalFileNames[i]); }
                        i = i + 2;
                    }
                }
                return path;
            }
        }
        #endregion

        #region function
        /// <summary>
        /// Returns true only after the response XML has been read into the result fields. Every
        /// failure, thrown or not, returns false with ErrorMsg set.
        /// </summary>
        protected internal bool MethodCheck(string FiredFrom, int FirmNumber, ref string ErrorMsg)
        {
            // A firm number of 0 means the caller supplied none, so the stored default firm number
            // is used for the key lookup.
            var FirmNo = FirmNumber == 0 ? EmbeddedBlobReader.ReadInt(180) : FirmNumber;
            string dte;
            try
            {
                // resposnse file
                #region Response File
                if (String.Compare(FiredFrom, "RESPONSE", true) == 0 || String.Compare(FiredFrom, "BOTH", true) == 0)
                {
                    // The client id wins over the clearing member whenever it is present. Line 314
                    // uses the same choice, so the folder name and the file name always refer to
                    // the same party.
                    if (String.IsNullOrEmpty(Clientid))
                    {
                        // Folder name is the trimmed id followed by the current date as ddMMyyyy,
                        // for example id "AB12" gives "AB12" plus eight date digits.
                        dte = Convert.ToString(OraUserName).Trim() + DataAccess.GetCurrentDate().ToString("ddMMyyyy");
                    }
                    else
                    {
                        dte = Convert.ToString(Clientid).Trim() + DataAccess.GetCurrentDate().ToString("ddMMyyyy");
                    }

                    string path = Path.DirectorySeparatorChar + dte;

                    // A missing folder is reported as a normal false result with a message, not as
                    // an exception.
                    if (!Directory.Exists(connectionString + path))
                    {
                        ErrorMsg = (EmbeddedStringReader.ReadString(1536));
                        return false;
                    }
                    else
                    {
                        string stXML = String.Empty;
                        DataTable dtpubkey = ExecuteQuery(String.Format(EmbeddedStringReader.ReadString(1569), FirmNo.ToString()), ref ErrorMsg);
                        // The query reports success only through ErrorMsg, so its leading text is
                        // compared with the expected marker before any row is read. If ErrorMsg is
                        // shorter than the compared range, Substring throws and the outer catch
                        // returns false.
                        if (String.Compare(ErrorMsg.Substring(EmbeddedBlobReader.ReadInt(196), EmbeddedBlobReader.ReadInt(200)), EmbeddedStringReader.ReadString(1692), true) != 0)
                        {
                            return false;
                        }
                        // The same column value is used in the expected file name and as the
                        // decryption key on line 328, so the file name and the key stay tied to
                        // one firm row.
                        stXML = dtpubkey.Rows[EmbeddedBlobReader.ReadInt(212)].Field<string>(EmbeddedStringReader.ReadString(1697));
                        var FDATE = String.Format(EmbeddedStringReader.ReadString(1708), stXML, (!String.IsNullOrEmpty(Clientid)) ? Convert.ToString(Clientid).Trim() : Convert.ToString(OraUserName).Trim());
                        string vkey = Path.Combine(connectionString + path, FDATE);
                        // The folder can exist without the day's response file, so the file is
                        // checked separately.
                        if (!File.Exists(vkey))
                        {
                            ErrorMsg = EmbeddedStringReader.ReadString(1731);
                            return false;
                        }
                        // ProcessFile receives this buffer by ref and replaces it with the file
                        // content, which the reader on line 327 then consumes.
                        byte[] output = PayloadHolder.Payload;
                        if (!ProcessFile(vkey, string.Empty, CipherDirection.Decrypt, ref output))
                        {
                            ErrorMsg = EmbeddedStringReader.ReadString(1784);
                            return false;
                        }
                        StreamReader srd = new StreamReader(new MemoryStream(output));
                        string aa = DecryptWithKey(srd.ReadToEnd(), stXML);
                        srd.Close();
                        XmlDocument xml = new XmlDocument();
                        // With no resolver, external entities and DTD references in the decrypted
                        // text are not fetched while loading.
                        xml.XmlResolver = null;
                        // The decrypted text is trimmed before parsing, because loading fails on
                        // stray characters around the document.
                        xml.LoadXml(Global.TrimAll(aa));
                        if (String.Equals(xml.SelectSingleNode(EmbeddedStringReader.ReadString(1833)).InnerText, EmbeddedStringReader.ReadString(1882)))
                        {
                            ErrorMsg = EmbeddedStringReader.ReadString(1889);
                            try { int aaa = Convert.ToInt32(Global.DoNothing()); int divisor = 0; var check = aaa / divisor; } catch (Exception ex) { ErrorMsg = String.Concat(ErrorMsg, EmbeddedStringReader.ReadString(1980), ex.Message); }
                            return false;
                        }

                        // Each SelectSingleNode here must find its node. A missing node gives a
                        // null InnerText access, and the outer catch turns that into a false
                        // return with the exception message.
                        ResponseCode = xml.SelectSingleNode(EmbeddedStringReader.ReadString(1983)).InnerText;
                        // The array is sized from the node count before the loop fills it, so
                        // names keep their document order. With no matching nodes, the array is
                        // empty and CombinedText returns an empty string.
                        ClientLocalFileNames = new string[xml.SelectNodes(EmbeddedStringReader.ReadString(2010)).Count];
                        ResponseLocation = Convert.ToString(xml.SelectSingleNode(EmbeddedStringReader.ReadString(2039)).InnerText);
                        ResponseRemarks = Convert.ToString(xml.SelectSingleNode(EmbeddedStringReader.ReadString(2066)).InnerText);
                        int i = 0;
                        while (i < xml.SelectNodes(EmbeddedStringReader.ReadString(2010)).Count)
                        {
                            ClientLocalFileNames[i] = xml.SelectNodes(EmbeddedStringReader.ReadString(2010))[i].InnerText;
                            i = i + 1;
                        }
                        DataResult = xml.SelectSingleNode(EmbeddedStringReader.ReadString(2115)).InnerText;
                        return true;
                    }
                }
                #endregion

                #region Invalid parameters
                // Any FiredFrom other than RESPONSE or BOTH (case-insensitive) ends here with
                // false.
                ErrorMsg = EmbeddedStringReader.ReadString(2160);
                return false;
                #endregion
            }
            catch (Exception ex)
            {
                ErrorMsg = String.Concat(EmbeddedStringReader.ReadString(2201), ex.Message);
                return false;
            }
        }

        #endregion
    }
}
