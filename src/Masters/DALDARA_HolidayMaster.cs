/*
 * Reads and writes the holiday list of one firm and financial year through the shared connection
 * base class. HolidayMaster checks the login and builds an XML request with a column schema, a
 * connection part and a SQL query. The base class then adds paging and converts the reply to a
 * DataTable. AddEditDelete collects an ordered list of parameter strings for an add, edit or
 * delete and passes them to ExecuteParameterizedQuery. Errors come back through a ref string,
 * which is set empty after a clean read.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections;
using sydaRio.Class.Utility;
using Support;
using static Microsoft.VisualBasic.Strings;
using static Microsoft.VisualBasic.Conversion;
using static sydaRio.Class.Utility.Global;

namespace sydaRio.Class.Masters
{
    #region HolidayMaster
    public sealed class DALDARA_HolidayMaster : DALDARA_Connection
    {
        int FirmNumber;
        public DALDARA_HolidayMaster()
        {
        }

        #region Select
        /// <summary>
        /// Returns the holidays stored for this firm and financial year. A failure gives an empty
        /// table and a filled ref message.
        /// </summary>
        public DataTable HolidayMaster(string UserName, string Password, string DataString, int FirmNumber, string FinancialYear, string FiredFrom, ref string HolidayMaster_ErrorMessage)
        {
            try
            {
                DataTable ldrecords = new DataTable();
                string xmlErr = string.Empty, wsRsXml = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                // Login is checked first. If it fails, the caller gets an empty table and the
                // error text set by MethodCheck.
                if (base.MethodCheck(FiredFrom, FirmNumber, ref HolidayMaster_ErrorMessage) == false)
                {
                    return ldrecords; 
                }

                wsRsXml = "";
                wsRsXml = wsRsXml + "<rschema>";
                wsRsXml = wsRsXml + "<field name='fcyear'            xtype='string'/>";
                // hday is declared datetime to match the converted column in the query.
                wsRsXml = wsRsXml + "<field name='hday'              xtype='datetime'/>";
                wsRsXml = wsRsXml + "<field name='hdesc'             xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='co_code'           xtype='string'/>";              
                wsRsXml = wsRsXml + wsGeneralFunction.CreateMsSqlOleDbForwordOnlyConnection("MAHOLIDAY", ref FirmNumber);
                wsRsXml = wsRsXml + "<FilterString>";
                wsRsXml = wsRsXml + "<![CDATA[ ";
                // Style 105 in convert reads text hday values as dd-mm-yyyy. count over () repeats
                // the total number of matching rows on every row as tot_record.
                wsRsXml = wsRsXml + " select fcyear,convert(datetime, hday, 105) as hday, hdesc,co_code ";
                wsRsXml = wsRsXml + " ,tot_record=count(hday) over () ";
                wsRsXml = wsRsXml + " from maholiday ";
                // FirmNumber is an int, so it is joined without quotes.
                wsRsXml = wsRsXml + " where co_code=" + FirmNumber;
                // The year is quoted, each single quote in it is doubled, and a null year is read
                // as empty.
                wsRsXml = wsRsXml + " and fcyear='" + (FinancialYear ?? string.Empty).Replace("'", "''") + "'";               
                wsRsXml = wsRsXml + " ]]>";
                wsRsXml = wsRsXml + "</FilterString>";

                // HandlePaging returns the reworked request and sets intnoofrec through its ref
                // argument.
                wsRsXml = base.HandlePaging(wsRsXml, FirmNumber, ref this.intnoofrec);

                ldrecords = base.wsRsXmlToDataTable(wsRsXml, ref xmlErr);

                // Any text in xmlErr counts as an error, unless it matches the firm number plus
                // '-wsRsXmlToDataTable()' and fnCheckError gives a non-zero number.
                if (!(LCase(TrimAll(fnNull(xmlErr))) == LCase(TrimAll(FirmNumber + "-" + "wsRsXmlToDataTable()")) && (Val(fnNull(fnCheckError(xmlErr)))) != 0) && (LCase(Trim(fnNull(xmlErr))) != ""))
                {
                    HolidayMaster_ErrorMessage = errormsg(2154, xmlErr, TrimAll(FirmNumber + "-" + "GLAccountsMaster_Select"));
                    return new DataTable(); 
                }
                else
                {
                    HolidayMaster_ErrorMessage = "";
                }             

                // AcceptChanges leaves all rows unchanged, and grecords keeps a reference to the
                // table on the base class.
                ldrecords.AcceptChanges();
                grecords = ldrecords;

                return ldrecords;
            }
            catch (Exception ex)
            {
                HolidayMaster_ErrorMessage = BuildErrorMessage(ex, 2154, "DALDARA_HolidayMaster.cs-HolidayMaster", "");
                return new DataTable();
            }
        }
        #endregion

        #region Add/Update/Delete
        /// <summary>
        /// Sends one add, edit or delete of a holiday. It returns ExecuteParameterizedQuery's error
        /// text, which is also written to the ref argument.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string FinancialYear, string HolidayDate, string HolidayDescription, ref string HolidayMaster_ErrorMessage)
        {
            try
            {
                string xmlErr = string.Empty, xmlErrRSRecords = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                ArrayList paramValue = new ArrayList();
                // Order is fixed: a constant entry, one entry picked by the case-sensitive mode A,
                // E or D, then firm, year, date and description, each appended to its own stored
                // prefix.
                int pmindex = paramValue.Add(EmbeddedStringReader.ReadString(630447));
                if (EntryMode == "A")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(61952));
                }
                else if (EntryMode == "E")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(706798));
                }
                else if (EntryMode == "D")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(706823));
                }
                else
                {
                    // Any other mode returns before a query is built.
                    HolidayMaster_ErrorMessage = "Invalid entry mode";
                    return HolidayMaster_ErrorMessage;
                }
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(29695) + this.FirmNumber.ToString());
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(29832) + FinancialYear);
                // HolidayDate is passed on as the given text, and its format is not checked here.
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(719473) + HolidayDate);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(719510) + HolidayDescription);                

                string wsXml = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(719561), paramValue, ref xmlErrRSRecords);
                HolidayMaster_ErrorMessage = xmlErrRSRecords;

                return HolidayMaster_ErrorMessage;

            }
            catch (Exception ex)
            {
                // An exception puts a built message in both the ref argument and the return value.
                HolidayMaster_ErrorMessage = BuildErrorMessage(ex, 217, EmbeddedStringReader.ReadString(719350), EmbeddedStringReader.ReadString(634080));
                return HolidayMaster_ErrorMessage;
            }
        }
        #endregion
    }
    #endregion
}
