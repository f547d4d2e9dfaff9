/*
 * Reads and writes the general ledger account master through the shared connection base class.
 * GeneralAccounts checks the login and builds an XML request. The request holds a column schema, a
 * connection part and a SQL query in a CDATA block. The base class then adds paging and turns the
 * reply into a DataTable. AddEditDelete instead collects an ordered list of parameter strings and
 * passes them to ExecuteParameterizedQuery. Both methods first copy the credentials and firm
 * number onto the instance, and both report errors through a ref string.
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
    #region GeneralAccounts
    public sealed class DALDARA_GeneralAccounts : DALDARA_Connection
    {
        /// <summary>
        /// Firm number from the latest call. AddEditDelete reads it back when it builds the firm
        /// parameter.
        /// </summary>
        int FirmNumber;
        public DALDARA_GeneralAccounts()
        {
        }

        #region Select
        public DataTable GeneralAccounts(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string GeneralAccounts_ErrorMessge)
        {
            try
            {
                DataTable ldrecords = new DataTable();
                string xmlErr = string.Empty, wsRsXml = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                // Login is checked before any query is built. On failure the caller gets an empty
                // table, and the error text is whatever MethodCheck put in the ref argument.
                if (base.MethodCheck(FiredFrom, FirmNumber, ref GeneralAccounts_ErrorMessge) == false)
                {
                    return ldrecords; 
                }

                wsRsXml = "";
                // Each rschema entry gives one returned column and its type, and the names match
                // the query's output columns apart from case.
                wsRsXml = wsRsXml + "<rschema>";
                wsRsXml = wsRsXml + "<field name='ac_code'      xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='ac_name'      xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='parent'             xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='br_code'              xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='Branch_Name'        xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='gst_no'         xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='pan_no'             xtype='string'/>";
                wsRsXml = wsRsXml + "<field name='Register_type'        xtype='string'/>";
                // FirmNumber is passed by ref, so any value this call leaves in it is the one that
                // paging and the error labels below use.
                wsRsXml = wsRsXml + wsGeneralFunction.CreateMsSqlOleDbForwordOnlyConnection("MAgc_ledger", ref FirmNumber);
                wsRsXml = wsRsXml + "<FilterString>";

                wsRsXml = wsRsXml + "<![CDATA[ ";
                wsRsXml = wsRsXml + " select ac_code,Ac_name,parent,br_code,Branch_Name,Gst_no,Pan_No,Register_Type,Tot_Record from(" ;
                wsRsXml = wsRsXml + " select mg.ac_code,mg.ac_name,isnull(mg.parent,'') as parent,isnull(mg.br_code,'') as br_code,isnull(b.branch_name,'') as Branch_Name, "  ;
                // isnull turns missing values into empty strings. count over () puts the total
                // number of matching rows on every row as tot_record.
                wsRsXml = wsRsXml + " isnull(gst_no,'') as Gst_no,isnull(pan_no,'') as Pan_No,mg.Register_type as Register_type, tot_record=count(mg.ac_code) over ()"  ;
                wsRsXml = wsRsXml + " from magc_ledger as mg " ;
                // The left join keeps accounts that have no matching branch, and their Branch_Name
                // becomes an empty string.
                wsRsXml = wsRsXml + " left outer join mabranch as b on ";
                wsRsXml = wsRsXml + " mg.br_code=b.br_code ";
                // Rows whose ac_type is null are dropped as well, because a comparison with null
                // is never true in SQL.
                wsRsXml = wsRsXml + " where mg.ac_type<>'I' and  mg.ac_type<>'P' ";
                wsRsXml = wsRsXml + " ) as tmptable ";
                wsRsXml = wsRsXml + " ]]>";



                wsRsXml = wsRsXml + "</FilterString>";

                // HandlePaging returns the reworked request and writes a record count into
                // intnoofrec through its ref argument.
                wsRsXml = base.HandlePaging(wsRsXml, FirmNumber, ref this.intnoofrec);

                ldrecords = base.wsRsXmlToDataTable(wsRsXml, ref xmlErr);

                // Any text in xmlErr counts as an error, unless it equals the firm number joined
                // to '-wsRsXmlToDataTable()' (ignoring case) and fnCheckError gives a non-zero
                // number. For firm 5 the excused text is '5-wsRsXmlToDataTable()'.
                if (!(LCase(TrimAll(fnNull(xmlErr))) == LCase(TrimAll(FirmNumber + "-" + "wsRsXmlToDataTable()")) && (Val(fnNull(fnCheckError(xmlErr)))) != 0) && (LCase(Trim(fnNull(xmlErr))) != ""))
                {
                    GeneralAccounts_ErrorMessge = errormsg(217, xmlErr, TrimAll(FirmNumber + "-" + "GLAccountsMaster_Select"));
                    return new DataTable(); 
                }
                else
                {
                    GeneralAccounts_ErrorMessge = "";
                }

                // AcceptChanges marks every loaded row as unchanged, and grecords keeps a
                // reference to this table in base-class state.
                ldrecords.AcceptChanges();
                grecords = ldrecords;

                return ldrecords;
            }
            catch (Exception ex)
            {
                GeneralAccounts_ErrorMessge = BuildErrorMessage(ex, 217, "DALDARA_GeneralAccounts.cs-GLAccountsMaster_Select", "");
                return new DataTable();
            }
        }
        #endregion

        #region Add/Update/Delete
        /// <summary>
        /// Sends one add, edit or delete of a ledger account. It returns the error text from
        /// ExecuteParameterizedQuery, which is also written to the ref argument.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string AccountCode, string AccountName, string GroupCode, string BranchCode, string GSTNumber, string Ldaccountcode, ref string GeneralAccounts_ErrorMessge)
        {
            try
            {
                string xmlErr = string.Empty, xmlErrRSRecords = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.FirmNumber = FirmNumber;

                ArrayList paramValue = new ArrayList();
                // Entries go in a fixed order: a constant entry first, then one chosen by
                // EntryMode, then each field value appended to its own stored prefix.
                int pmindex = paramValue.Add(EmbeddedStringReader.ReadString(630447));
                // EntryMode must be exactly A, E or D, and the test is case-sensitive, so 'a'
                // falls to the invalid branch.
                if (EntryMode == "A")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(713563));
                }
                else if (EntryMode == "E")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(711189));
                }
                else if (EntryMode == "D")
                {
                    pmindex = paramValue.Add(EmbeddedStringReader.ReadString(713588));
                }
                else
                {
                    // An unknown mode stops before any query runs, and the same text goes to both
                    // the ref argument and the return value.
                    GeneralAccounts_ErrorMessge = "Invalid entry mode";
                    return GeneralAccounts_ErrorMessge; 
                }
                // A null value adds nothing after its prefix, because string concatenation treats
                // null as empty.
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(29695) + this.FirmNumber.ToString());
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718739) + AccountCode);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718776) + AccountName);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718813) + GroupCode);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718846) + BranchCode);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718881) + GSTNumber);
                pmindex = paramValue.Add(EmbeddedStringReader.ReadString(718914) + Ldaccountcode);

                string wsXml = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(718955), paramValue, ref xmlErrRSRecords);
                GeneralAccounts_ErrorMessge = xmlErrRSRecords;

                return GeneralAccounts_ErrorMessge; 

            }
            catch (Exception ex)
            {
                GeneralAccounts_ErrorMessge = BuildErrorMessage(ex, 217, EmbeddedStringReader.ReadString(718581), EmbeddedStringReader.ReadString(634080));
                return GeneralAccounts_ErrorMessge;
            }

        }
        #endregion
    }
    #endregion
}
