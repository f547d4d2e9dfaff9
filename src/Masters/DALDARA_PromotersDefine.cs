/*
 * Lists a firm's promoters and adds, modifies or deletes one promoter record through the inherited
 * connection class. The list call first checks the caller with MethodCheck. It then builds a
 * single delimited request string holding the login name, password, firm number and the
 * LIST-PROMOTERS action, runs it with ExecuteQuery and looks for a nonzero ERROR_COLUMN in the
 * returned status text. The write call instead builds an ArrayList of "name=value" entries headed
 * by Variables.PROCEDURE and hands it to ExecuteParameterizedQuery. Both methods store the
 * credentials and firm number on the instance first, report problems through the ref message
 * string, and turn every exception into BuildErrorMessage text.
 */
using System;
using System.Web;
using Microsoft.VisualBasic;
using System.Data;
using sydaRio.Class.Utility;
using System.Collections;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_PromotersDefine : DALDARA_Connection
    {
        #region CLASS VARIABLES DECLARATION
        /// <summary>
        /// Copied from FirmNumber at the start of each call and read later in that same call; a
        /// later call on this instance overwrites it.
        /// </summary>
        private int FIRM_NUMBER;
        #endregion

        #region Constructor
        public DALDARA_PromotersDefine()
        { }
        #endregion

        #region Methods
        /// <summary>
        /// Will Give list Of Promoters.
        /// </summary>
        public DataTable PromotersDefine(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string PromotersDefine_ErrorMessage)
        {
            // Returns the promoter table named PROMOTERS_DEFINE. It returns null when MethodCheck
            // fails, when the service reports an error or when an exception is thrown, and in each
            // null case the ref message says why.
            try
            {
                DataTable dtList = new DataTable();
                string strTemp = string.Empty;
                string strInput = string.Empty;
                // The inherited Ora* members are set before any check or query runs, which
                // replaces whatever a previous call on this instance left there.
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                // MethodCheck gets the message by ref, so on a false result the caller sees
                // whatever MethodCheck wrote.
                if (!MethodCheck(FiredFrom, FirmNumber, ref PromotersDefine_ErrorMessage))
                {
                    return (DataTable)null;
                }
                #region LOGIN SECTION
                strInput = ""; // Initialize
                // Each field is written as DQ, name, DQ, a colon, then DQ, value, DQ, followed by
                // a comma and a space; the ACTION field closes the string without the trailing
                // separator, and DATA is always sent empty.
                strInput = strInput + Variables.DQ + "LOGIN_NAME" + Variables.DQ + ":" + Variables.DQ + UserName + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "PASSWORD" + Variables.DQ + ":" + Variables.DQ + Password + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "DATA" + Variables.DQ + ":" + Variables.DQ + "" + Variables.DQ + ", ";
                // For an int, ToString() and the "0" format used in AddEditDelete give the same
                // digits, so 12 becomes "12" in both.
                strInput = strInput + Variables.DQ + "FIRM_NO" + Variables.DQ + ":" + Variables.DQ + FIRM_NUMBER.ToString() + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "ACTION" + Variables.DQ + ":" + Variables.DQ + "LIST-PROMOTERS" + Variables.DQ + "";
                #endregion

                #region PROMOTERS DEFINE SECTION
                // ExecuteQuery fills strTemp with the status text checked below, and the table it
                // returns replaces the empty one created above.
                dtList = this.ExecuteQuery(strInput, ref strTemp);
                // Conversion.Val reads the leading number of ERROR_COLUMN, so an empty or
                // non-numeric value gives 0 and counts as success, while "3" gives 3 and takes the
                // error branch.
                if (Conversion.Val(DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<ERROR_COLUMN>", "</ERROR_COLUMN>")) != 0)
                {
                    // The MESSAGE text is passed through Extension.MessageLog together with the
                    // user and firm, and its result becomes the caller's message.
                    PromotersDefine_ErrorMessage = Extension.MessageLog(this, DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<MESSAGE>", "</MESSAGE>"), UserName, FIRM_NUMBER);
                    return (DataTable)null;
                }
                #endregion

                PromotersDefine_ErrorMessage = Variables.EMPTY;
                // If ExecuteQuery returned null, setting the name would throw here, and the catch
                // block below would report it.
                dtList.TableName = "PROMOTERS_DEFINE";
                return (dtList);

            }
            #region Exception
            catch (Exception ex)
            {
                // The label is read by reflection from the running method, so it is
                // PromotersDefine.
                PromotersDefine_ErrorMessage = BuildErrorMessage(ex, 0, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "PROMOTERS_DEFINE");
                return (DataTable)null;
            }
            #endregion
        }
        /// <summary>
        ///  AddEditDelete
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string ClientCode, string ServerOutput, string FileName, ref string PromotersDefine_ErrorMessage)
        {
            // Returns one string that is also written to the ref message: "Invalid Entry Mode."
            // for an unknown mode, the procedure's output otherwise, or BuildErrorMessage text
            // after an exception.
            try
            {
                string strOutput = string.Empty;
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                ArrayList collection = new ArrayList();
                // Variables.PROCEDURE goes in first, ahead of the mode entry and the data
                // parameters.
                collection.Add(Variables.PROCEDURE);

                #region ARRAY DECLARATION SECTION
                // All three modes name the same procedure, which is told the chosen mode; unknown
                // values are filtered out here.
                if ((EntryMode == Variables.ADD))
                {
                    collection.Add("IUP_PROMOTERS_DEFINE_PK=" + Variables.ADD);
                }
                else if ((EntryMode == Variables.MODIFY))
                {
                    collection.Add("IUP_PROMOTERS_DEFINE_PK=" + Variables.MODIFY);
                }
                else if ((EntryMode == Variables.DELETE))
                {
                    collection.Add("IUP_PROMOTERS_DEFINE_PK=" + Variables.DELETE);
                }
                else
                {
                    // Returns before anything reaches the database; EntryMode must match one of
                    // the three Variables constants exactly, because string == is case-sensitive.
                    PromotersDefine_ErrorMessage = "Invalid Entry Mode.";
                    return PromotersDefine_ErrorMessage;
                }

                // Each entry is "parameter=value".
                collection.Add("PI_FIRM_NO" + "=" + FIRM_NUMBER.ToString("0"));
                // Values are appended as given, and a null one concatenates as empty, giving
                // "PI_CLIENT_CODE=".
                collection.Add("PI_CLIENT_CODE" + "=" + ClientCode);
                collection.Add("PT_SERVICE_OUTPUT" + "=" + ServerOutput);
                collection.Add("PI_DATA_FILE_NAME" + "=" + FileName);
                // Variables.ADD_CLIENT_PROMOTERS goes in alongside the list, and strOutput
                // receives whatever the procedure returns.
                ExecuteParameterizedQuery(Variables.ADD_CLIENT_PROMOTERS, collection, ref strOutput);
                #endregion

                // The output is passed on without inspection, so success and failure differ only
                // in the returned text.
                PromotersDefine_ErrorMessage = strOutput;
                return PromotersDefine_ErrorMessage;
            }

            #region Exception
            catch (Exception ex)
            {
                // Fixed labels are used here instead of reflection, so the message is tagged
                // PromotersDefine and the procedure key.
                PromotersDefine_ErrorMessage = BuildErrorMessage(ex, 0, "PromotersDefine", "IUP_PROMOTERS_DEFINE_PK");
                return PromotersDefine_ErrorMessage;
            }
            #endregion
        }
        #endregion
    }
}
