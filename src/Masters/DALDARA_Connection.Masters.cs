using System;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Xml;
using sydaRio.Class.Masters;

namespace sydaRio.Class.Utility
{
    // Members of the connection that the plain master files call on their base.
    public partial class DALDARA_Connection
    {
        /// <summary>
        /// Gets or sets the record count HandlePaging reads from a wsRs request, and the rows a
        /// wsRs list returned last
        /// </summary>
        internal int intnoofrec;
        internal DataTable grecords;

        /// <summary>
        /// The coded message of the error file for Code, followed by the failure text.
        /// </summary>
        internal string GetErrorMessage(string Code, string Message, ErrorFile File)
        {
            return File.Lookup(Code) + Message;
        }

        internal string GetCurrectMethodName()
        {
            return new StackFrame(1).GetMethod().Name;
        }

        /// <summary>
        /// A wsRs request asks for no page of its own: the whole result is one page, and
        /// intnoofrec holds no count until the rows come back.
        /// </summary>
        internal string HandlePaging(string wsRsXml, int FirmNumber, ref int NoOfRecords)
        {
            NoOfRecords = 0;
            return wsRsXml;
        }

        /// <summary>
        /// Runs the query in the FilterString of a wsRs request and returns its rows under the
        /// field names of its rschema. ErrorMsg stays empty on success.
        /// </summary>
        internal DataTable wsRsXmlToDataTable(string wsRsXml, ref string ErrorMsg)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(wsRsXml);
            string strStatus = string.Empty;
            DataTable dtRows = ExecuteQuery(xml.SelectSingleNode("/rschema/FilterString").InnerText, ref strStatus);
            if (!strStatus.StartsWith("Success"))
            {
                ErrorMsg = strStatus;
                return new DataTable();
            }
            XmlNodeList fields = xml.SelectNodes("/rschema/field");
            for (int i = 0; i < fields.Count && i < dtRows.Columns.Count; i++)
            {
                dtRows.Columns[i].ColumnName = fields[i].Attributes["name"].Value;
            }
            intnoofrec = dtRows.Rows.Count;
            ErrorMsg = string.Empty;
            return dtRows;
        }

        internal static string fnNull(object Value)
        {
            return Value == null || Value == DBNull.Value ? string.Empty : Convert.ToString(Value);
        }

        /// <summary>
        /// The error number a failure text starts with, empty when it starts with none.
        /// </summary>
        internal static string fnCheckError(string ErrorText)
        {
            return Regex.Match(fnNull(ErrorText), @"^\s*\d+").Value;
        }

        internal string errormsg(int ErrorCode, string ErrorText, string Location)
        {
            return string.Format("{0} : {1} ({2})", Location, ErrorText, ErrorCode);
        }
    }
}
