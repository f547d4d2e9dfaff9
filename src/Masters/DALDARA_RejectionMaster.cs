/*
 * Reads the list of rejection reasons for a firm and adds, modifies or deletes a single rejection
 * code and reason. The list method validates the caller with MethodCheck, sends one delimited
 * request carrying the credentials, firm and LIST-REJECTION action through ExecuteQuery, and
 * treats a nonzero ERROR_COLUMN in the reply text as failure. The write method collects
 * "name=value" entries, starting with Variables.PROCEDURE and the mode, and runs them with
 * ExecuteParameterizedQuery. Each method sets the inherited Ora* credentials and the firm field
 * before any work and reports through its ref message argument.
 */
using System;
using System.Web;
using Microsoft.VisualBasic;
using System.Data;
using sydaRio.Class.Utility;
using System.Collections;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_RejectionMaster : DALDARA_Connection
    {
        #region CLASS VARIABLES DECLARATION
        /// <summary>
        /// Set from FirmNumber on every call and read later within that call, so its value from an
        /// earlier call does not carry over.
        /// </summary>
        private int FIRM_NUMBER;
        #endregion

        #region Constructor
        public DALDARA_RejectionMaster()
        { }
        #endregion

        #region Methods

        #region list method
        /// <summary>
        /// To Get the Rejection 
        /// </summary>
        public DataTable RejectionMaster(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string RejectionMaster_ErrorMessage)
        {
            // Yields a table named REJECTION_MASTER on success. The result is null, with the ref
            // message set, after a failed MethodCheck, a service-reported error or any exception.
            try
            {
                DataTable dtList = new DataTable();
                string strTemp = string.Empty;
                string strInput = string.Empty;
                // These assignments come before MethodCheck and ExecuteQuery so that every later
                // step in this call runs with this call's credentials.
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                // On failure the message is left as MethodCheck set it through the ref argument.
                if (!MethodCheck(FiredFrom, FirmNumber, ref RejectionMaster_ErrorMessage))
                {
                    return (DataTable)null;
                }

                #region LOGIN SECTION
                strInput = ""; // Initialize
                // Fields follow the pattern DQ, key, DQ, a colon, DQ, value, DQ, separated by a
                // comma and a space, with no separator after the final ACTION field; DATA carries
                // an empty value.
                strInput = strInput + Variables.DQ + "LOGIN_NAME" + Variables.DQ + ":" + Variables.DQ + UserName + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "PASSWORD" + Variables.DQ + ":" + Variables.DQ + Password + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "DATA" + Variables.DQ + ":" + Variables.DQ + "" + Variables.DQ + ", ";
                // Plain ToString() on the int gives, for firm 7, "7", the same text as the "0"
                // format used in AddEditDelete.
                strInput = strInput + Variables.DQ + "FIRM_NO" + Variables.DQ + ":" + Variables.DQ + FIRM_NUMBER.ToString() + Variables.DQ + ", ";
                strInput = strInput + Variables.DQ + "ACTION" + Variables.DQ + ":" + Variables.DQ + "LIST-REJECTION" + Variables.DQ + "";
                #endregion

                #region REJECTIONMASTER SECTION
                // strTemp is filled by ExecuteQuery with the status text parsed next, and the
                // returned table replaces the initial empty one.
                dtList = this.ExecuteQuery(strInput, ref strTemp);
                // Conversion.Val turns a blank or non-numeric ERROR_COLUMN into 0, which counts as
                // success; "1" or "12abc" give 1 or 12 and fail the call.
                if (Conversion.Val(DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<ERROR_COLUMN>", "</ERROR_COLUMN>")) != 0)
                {
                    // The reply's MESSAGE value goes through Extension.MessageLog with the user
                    // name and firm, and the result is what the caller receives.
                    RejectionMaster_ErrorMessage = Extension.MessageLog(this, DALDARA_Global.getNodeValue_FromAsciiXML(strTemp, "<MESSAGE>", "</MESSAGE>"), UserName, FIRM_NUMBER);
                    return (DataTable)null;
                }
                #endregion

                RejectionMaster_ErrorMessage = Variables.EMPTY;
                // A null table from ExecuteQuery would throw at this assignment and be handled by
                // the catch block.
                dtList.TableName = "REJECTION_MASTER";
                return (dtList);

            }
            #region Exception
            catch (Exception ex)
            {
                // The label is taken from the running method by reflection, so it is
                // RejectionMaster.
                RejectionMaster_ErrorMessage = BuildErrorMessage(ex, 0, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "REJECTION_MASTER");
                return (DataTable)null;
            }
            #endregion
        }
        #endregion
        /// <summary>
        ///   AddEditDelete method 
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string RejectionCode, string RejectionReason, ref string RejectionMaster_ErrorMessage)
        {
            // The returned string and the ref message always hold the same text: "Invalid Entry
            // Mode.", the procedure output, or the BuildErrorMessage result.
            try
            {
                string strOutput = string.Empty;
                this.OraUserName = UserName; this.OraPassword = Password; this.OraDataString = DataString; FIRM_NUMBER = FirmNumber;
                ArrayList collection = new ArrayList();
                // The procedure marker must come first, followed by the mode and then the data
                // fields.
                collection.Add(Variables.PROCEDURE);

                #region ARRAY DECLARATION SECTION
                // Add, modify and delete share one procedure, which is told the mode; only an
                // unknown mode is rejected here.
                if ((EntryMode == Variables.ADD))
                {
                    collection.Add("IUP_REJECTION_MASTER_PK=" + Variables.ADD);
                }
                else if ((EntryMode == Variables.MODIFY))
                {
                    collection.Add("IUP_REJECTION_MASTER_PK=" + Variables.MODIFY);
                }
                else if ((EntryMode == Variables.DELETE))
                {
                    collection.Add("IUP_REJECTION_MASTER_PK=" + Variables.DELETE);
                }
                else
                {
                    // Exits before any database call; EntryMode is compared case-sensitively
                    // against the three Variables constants.
                    RejectionMaster_ErrorMessage = "Invalid Entry Mode.";
                    return RejectionMaster_ErrorMessage;
                }

                collection.Add("PI_FIRM_NO" + "=" + FIRM_NUMBER.ToString("0"));
                // The code and reason are added unchecked, and a null value becomes an empty
                // right-hand side such as "PI_REJECTION_CODE=".
                collection.Add("PI_REJECTION_CODE" + "=" + RejectionCode);
                collection.Add("PI_REJECTION_RSN" + "=" + RejectionReason);
                // Variables.ADD_REJECTION is passed with the entry list, and the procedure's reply
                // lands in strOutput.
                ExecuteParameterizedQuery(Variables.ADD_REJECTION, collection, ref strOutput);
                #endregion

                // Success and failure are not separated here; the caller must read the returned
                // text.
                RejectionMaster_ErrorMessage = strOutput;
                return RejectionMaster_ErrorMessage;
            }

            #region Exception
            catch (Exception ex)
            {
                // Uses the fixed labels RejectionMaster and the procedure key in place of this
                // method's own name.
                RejectionMaster_ErrorMessage = BuildErrorMessage(ex, 0, "RejectionMaster", "IUP_REJECTION_MASTER_PK");
                return RejectionMaster_ErrorMessage;
            }
            #endregion
        }
        #endregion
    }
}
