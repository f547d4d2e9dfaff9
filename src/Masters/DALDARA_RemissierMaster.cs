/*
 * Lists remissiers for a firm and adds, modifies or deletes a remissier's code, name and three
 * address lines. The list method checks the caller with MethodCheck and builds one delimited
 * request with the credentials, firm and LIST-REMISSIER action. That request also carries a
 * PI_FIRM_NO field and an empty PI_COMPANY_CD field, and goes to ExecuteQuery; a nonzero
 * ERROR_COLUMN in the reply text means failure. The write method assembles "name=value" entries
 * led by Variables.PROCEDURE and the mode and runs them through ExecuteParameterizedQuery. Both
 * methods first load the inherited Ora* credentials and the firm field, then report through the
 * ref message argument.
 */
using System;
using System.Web;
using Microsoft.VisualBasic;
using System.Data;
using sydaRio.Class.Utility;
using System.Collections;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_RemissierMaster : DALDARA_Connection
    {
        #region CLASS VARIABLES DECLARATION
        /// <summary>
        /// Overwritten from FirmNumber at the start of each call and used only within that call.
        /// </summary>
        private int FIRM_NUMBER;
        #endregion

        #region Constructor
        public DALDARA_RemissierMaster()
        { }
        #endregion

        #region Methods

        #region list method
        /// <summary>
        /// To Get the Remissier 
        /// </summary>
        public DataTable RemissierMaster(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string RemissierMaster_ErrorMessage)
        {
            // Returns the remissier table named REMISSIER_MASTER, or null when MethodCheck fails,
            // the reply carries an error or an exception occurs, with the ref message explaining
            // which.
            try
            {
                DataTable dtList = new DataTable();
                string strTemp = string.Empty;
                string strInput = string.Empty;
                // The credentials and firm are stored before the check and the query, so those
                // steps see this call's values.
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                // A false result leaves the ref message exactly as MethodCheck wrote it.
                if (!MethodCheck(FiredFrom, FirmNumber, ref RemissierMaster_ErrorMessage))
                {
                    return (DataTable)null;
                }

                #region LOGIN SECTION
                strInput = ""; // Initialize
                // Each field is DQ, name, DQ, a colon, then DQ, value, DQ, joined by a comma and a
                // space; only PI_COMPANY_CD, the last one, ends without a separator.
                strInput = strInput + Variables.DQ + "LOGIN_NAME" + Variables.DQ + ":" + Variables.DQ + UserName + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "PASSWORD" + Variables.DQ + ":" + Variables.DQ + Password + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "DATA" + Variables.DQ + ":" + Variables.DQ + "" + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "FIRM_NO" + Variables.DQ + ":" + Variables.DQ + FIRM_NUMBER.ToString() + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "ACTION" + Variables.DQ + ":" + Variables.DQ + "LIST-REMISSIER" + Variables.DQ + ", ";
                // The firm goes out twice, as FIRM_NO and PI_FIRM_NO, and for an int both
                // conversions give identical digits; firm 25 yields "25" in each.
                strInput = strInput + Variables.DQ + "PI_FIRM_NO" + Variables.DQ + ":" + Variables.DQ + FIRM_NUMBER.ToString("0") + Variables.DQ + ", ";
                // PI_COMPANY_CD is always sent with an empty value.
                strInput = strInput + Variables.DQ + "PI_COMPANY_CD" + Variables.DQ + ":" + Variables.DQ + "" + Variables.DQ + "";
                #endregion

                #region REMISSIERMASTER SECTION
                // ExecuteQuery writes the status text into strTemp, and its table replaces the
                // empty one made above.
                dtList = this.ExecuteQuery(strInput, ref strTemp);
                // Conversion.Val gives 0 for a blank or non-numeric ERROR_COLUMN, which means
                // success; a leading number such as "2" makes the call fail.
                if (Conversion.Val(DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<ERROR_COLUMN>", "</ERROR_COLUMN>")) != 0)
                {
                    // The reply's MESSAGE is routed through Extension.MessageLog with the user and
                    // firm to form the caller's message.
                    RemissierMaster_ErrorMessage = Extension.MessageLog(this, DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<MESSAGE>", "</MESSAGE>"), UserName, FIRM_NUMBER);
                    return (DataTable)null;
                }
                #endregion

                RemissierMaster_ErrorMessage = Variables.EMPTY;
                // A null result from ExecuteQuery would fail at this line, and the catch block
                // would report it.
                dtList.TableName = "REMISSIER_MASTER";
                return (dtList);

            }
            #region Exception
            catch (Exception ex)
            {
                // Reflection supplies the label RemissierMaster from the running method.
                RemissierMaster_ErrorMessage = BuildErrorMessage(ex, 0, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "REMISSIER_MASTER");
                return (DataTable)null;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// AddEditDelete method
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string RemissierCode, string RemissierName, string RemissierAddress1, string RemissierAddress2, string RemissierAddress3, ref string RemissierMaster_ErrorMessage)
        {
            // Gives back the same text it stores in the ref message: "Invalid Entry Mode.", the
            // procedure's output, or BuildErrorMessage text after an exception.
            try
            {
                string strOutput = string.Empty;
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                ArrayList collection = new ArrayList();
                // The procedure marker heads the list, then the mode, then the firm and remissier
                // fields.
                collection.Add(Variables.PROCEDURE);

                #region ARRAY DECLARATION SECTION
                // All three modes target one procedure and differ only in the value sent with it.
                if ((EntryMode == Variables.ADD))
                {
                    collection.Add("IUP_REMISSIER_MASTER_PK=" + Variables.ADD);
                }
                else if ((EntryMode == Variables.MODIFY))
                {
                    collection.Add("IUP_REMISSIER_MASTER_PK=" + Variables.MODIFY);
                }
                else if ((EntryMode == Variables.DELETE))
                {
                    collection.Add("IUP_REMISSIER_MASTER_PK=" + Variables.DELETE);
                }
                else
                {
                    // Returns before any database work when EntryMode does not exactly match ADD,
                    // MODIFY or DELETE, since the comparison is case-sensitive.
                    RemissierMaster_ErrorMessage = "Invalid Entry Mode.";
                    return RemissierMaster_ErrorMessage;
                }

                collection.Add("PI_FIRM_NO" + "=" + FIRM_NUMBER.ToString("0"));
                // The code, name and address lines are appended unvalidated, and a null one
                // becomes an empty value such as "PI_REM_ADDRESS3=".
                collection.Add("PI_REM_CD" + "=" + RemissierCode);
                collection.Add("PI_REM_NAME" + "=" + RemissierName);
                collection.Add("PI_REM_ADDRESS1" + "=" + RemissierAddress1);
                collection.Add("PI_REM_ADDRESS2" + "=" + RemissierAddress2);
                collection.Add("PI_REM_ADDRESS3" + "=" + RemissierAddress3);
                // Variables.ADD_REMISSIER is passed with the collection, and the procedure's reply
                // is written to strOutput.
                ExecuteParameterizedQuery(Variables.ADD_REMISSIER, collection, ref strOutput);
                #endregion

                // The reply is returned unchanged, so the caller decides from its text whether the
                // write succeeded.
                RemissierMaster_ErrorMessage = strOutput;
                return RemissierMaster_ErrorMessage;
            }

            #region Exception
            catch (Exception ex)
            {
                // Tags the message with RemissierMaster and the procedure key rather than this
                // method's own name.
                RemissierMaster_ErrorMessage = BuildErrorMessage(ex, 0, "RemissierMaster", "IUP_REMISSIER_MASTER_PK");
                return RemissierMaster_ErrorMessage;
            }
            #endregion
        }
        #endregion
    }
}
