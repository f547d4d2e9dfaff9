/*
 * Calls a database procedure for digital instruction import data for one firm and date range, with
 * an optional instruction type, and returns its rows as a DataTable. The supplied credentials are
 * copied onto the inherited Ora* properties before MethodCheck gates the call and ExecuteQuery
 * runs the built CALL text. The outcome goes back through the ref message: "100" on success,
 * otherwise descriptive text. A table is returned on every path, and it is empty when the check
 * fails.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
   public sealed partial class DALDARA_DigitalInstructionsImportDetails : DALDARA_Connection
    {
       public DataTable DigitalInstructionsImportDetails(string UserName, string Password, string DataString, int FirmNumber, 
                                                DateTime FromDate, DateTime ToDate, string InstructionType, string FiredFrom,
                                                ref string DigitalInstructionsImportDetails_ErrorMessage)
       {
           // Created before the try so that every return path, the catch included, hands back a
           // non-null table.
           DataTable dtsAEImportFile = new DataTable();
           string strsAEImportFile = string.Empty;
           try
           {
               this.OraUserName = UserName;
               this.OraPassword = Password;
               this.OraDataString = DataString;
               
               
               // On a failed check the ref message stays as MethodCheck left it, and no query is
               // built or run.
               if (!this.MethodCheck(FiredFrom, FirmNumber, ref DigitalInstructionsImportDetails_ErrorMessage))
               {
                   return dtsAEImportFile;
               }



               StringBuilder stbAEImportFile = new StringBuilder();
               stbAEImportFile.Append("CALL PKG_DIGINST2.PR_SELECTDATA(");
               stbAEImportFile.Append(" '" + c_s_daldara_admin + "'");
               stbAEImportFile.Append(",'" + c_s_PKGDIGINST + "'");
               stbAEImportFile.AppendFormat(",{0}", FirmNumber);
               // Invariant-culture formatting keeps the literal in the 24-hour yyyy-MM-dd HH:mm:ss
               // shape that the TO_DATE mask expects, whatever the current culture is.
               stbAEImportFile.Append(",to_date('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')");
               stbAEImportFile.Append(",to_date('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')");
               // The type argument is appended only when non-empty, so the call carries five or
               // six arguments. Doubling single quotes keeps the value inside its literal, so A'B
               // becomes 'A''B'.
               if (!string.IsNullOrEmpty(InstructionType))
               {
                   stbAEImportFile.Append(",'" + InstructionType.Replace("'", "''") + "'");
               }
               stbAEImportFile.Append(")");

               dtsAEImportFile = this.ExecuteQuery(stbAEImportFile.ToString(), ref strsAEImportFile);

               // ExecuteQuery reports its status through the ref string, and anything not starting
               // with "Success" counts as failure. The message then ends with the current method's
               // signature, taken from stack frame 0.
               if (!strsAEImportFile.StartsWith("Success"))
               {

                    DigitalInstructionsImportDetails_ErrorMessage = "Could not generate ExcecutionStatus filtered report due some error. Error ==>" + strsAEImportFile + Environment.NewLine + new StackTrace(true).GetFrame(0).GetMethod().ToString();
                   return dtsAEImportFile;
               }
               // The table is named only on success, so a failed result keeps whatever name
               // ExecuteQuery gave it.
               dtsAEImportFile.TableName = "SIGN053";

               DigitalInstructionsImportDetails_ErrorMessage = "100";
               return dtsAEImportFile;
           }
           catch (Exception eSIGN000)
           {
               // Any exception is turned into the ref message by BuildErrorMessage, which receives
               // the exception, a fixed header-style text block and the report code. The table as
               // it stood is returned.
               DigitalInstructionsImportDetails_ErrorMessage = BuildErrorMessage(eSIGN000, 0, "Http/2.0 200 OK" + System.Environment.NewLine + "Content-Type: text/html; charset=utf-8" + System.Environment.NewLine + "Vary: Accept-Encoding" + System.Environment.NewLine + "Server: Microsoft-IIS/7.5" + System.Environment.NewLine + "" + "" + System.Environment.NewLine + "" + System.Environment.NewLine + "" + System.Environment.NewLine + "", "SIGN053");
               return dtsAEImportFile;
           }
       }
    }
}
