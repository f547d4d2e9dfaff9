/*
 * Runs two cross-verification queries over the link connection and returns their rows as
 * DataTables. Each method copies the SELVOTEC credentials into the Ora fields, passes MethodCheck,
 * calls TryRunQuery on LDConnectString, then builds statement text from embedded strings and firm
 * numbers and hands it to ExecuteQuery. Exceptions thrown inside either method are caught, and
 * every early exit returns a new empty DataTable with the reason in ErrorMsg. Both methods write
 * the same instance fields, the Ora credentials and lastErrorMessage, so each call overwrites what
 * the previous call set.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using Support;
namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        /// <summary>
        /// Builds one fixed statement whose only varying parts are SELVOTECFirmNumber and
        /// LDFirmNumber, so two calls with the same instance settings send the same text. Each
        /// early exit here returns a table with no rows or columns, so callers must read ErrorMsg
        /// to tell a failure from an empty result.
        /// </summary>
        public DataTable PANCrossVerification(ref string ErrorMsg)
        {
            try
            {
                // The link's credentials are set before the licence check.
                this.OraUserName = this.SELVOTECUserName;
                this.OraDataString = this.SELVOTECDataString;
                this.OraPassword = this.SELVOTECPassword;
                // A failed check returns a new empty table and skips the query. In that
                // case ErrorMsg holds whatever MethodCheck wrote into it.
                if (!this.MethodCheck(this.FiredFrom, this.SELVOTECFirmNumber, ref ErrorMsg))
                    return new DataTable();
                else if (this.TryRunQuery(this.LDConnectString, ref lastErrorMessage))
                {
                    String strCVDSmsg = String.Empty;
                    System.Data.DataTable _dtCVD = new System.Data.DataTable();

                    strCVDSmsg = strCVDSmsg ?? String.Empty;
                    // The pieces are joined in a fixed order, and moving any piece changes the
                    // statement text. ClientId is spliced straight into the text, while AccountId
                    // goes through string.Format.
                    strCVDSmsg += EmbeddedStringReader.ReadString(34390) +
                                  EmbeddedStringReader.ReadString(34509) +
                                  EmbeddedStringReader.ReadString(34602) +
                                  EmbeddedStringReader.ReadString(34699) +
                                  EmbeddedStringReader.ReadString(33889) +
                                  EmbeddedStringReader.ReadString(34788) +
                                  EmbeddedStringReader.ReadString(34909) +
                                  EmbeddedStringReader.ReadString(34046) +
                                  EmbeddedStringReader.ReadString(34011) +
                                  EmbeddedStringReader.ReadString(34944) +
                                  EmbeddedStringReader.ReadString(35003) +
                                  EmbeddedStringReader.ReadString(35171) +
                                  EmbeddedStringReader.ReadString(35248) +
                                  EmbeddedStringReader.ReadString(35325) +
                                  EmbeddedStringReader.ReadString(35400) + this.SELVOTECFirmNumber.ToString() +
                                  EmbeddedStringReader.ReadString(35449) +
                                  string.Format(EmbeddedStringReader.ReadString(35534), this.LDFirmNumber) +
                                  EmbeddedStringReader.ReadString(35593) +
                                  EmbeddedStringReader.ReadString(35646);
                    String Final_ReuestXML =  strCVDSmsg;

                    // ExecuteQuery gets the caller's ErrorMsg by reference, so whatever it writes
                    // reaches the caller, and its table is returned unchanged.
                    _dtCVD = ExecuteQuery(Final_ReuestXML, ref ErrorMsg);
                    return _dtCVD;
                }
                // Reached only when TryRunQuery returns false. It was given the lastErrorMessage
                // field by reference rather than ErrorMsg, so that value is copied across here.
                ErrorMsg = this.lastErrorMessage;
                return new DataTable();
            }
            catch (Exception err)
            {
                // The exception message is appended to a fixed embedded prefix and replaces
                // anything earlier steps put in ErrorMsg.
                ErrorMsg = EmbeddedStringReader.ReadString(9923) + err.Message;
                return new DataTable();
            }
        }


        /// <summary>
        /// Works like PANCrossVerification but also adds AccountType and an optional date-range
        /// filter chosen by datetype. FromAccountOpeningDate and ToAccountOpeningDate are used only
        /// when datetype equals one of two embedded strings.
        /// </summary>
        public DataTable POACrossVerification(string datetype, DateTime FromAccountOpeningDate, DateTime ToAccountOpeningDate, ref string ErrorMsg)
        {
            try
            {

                this.OraUserName = this.SELVOTECUserName;
                this.OraDataString = this.SELVOTECDataString;
                this.OraPassword = this.SELVOTECPassword;
                // A false MethodCheck returns an empty table with ErrorMsg as MethodCheck left it.
                // A false TryRunQuery falls through to the copy from lastErrorMessage below.
                if (!this.MethodCheck(this.FiredFrom, this.SELVOTECFirmNumber, ref ErrorMsg))
                    return new DataTable();
                else if (this.TryRunQuery(this.LDConnectString, ref lastErrorMessage))
                {
                    String strCVDSmsg = String.Empty;
                    System.Data.DataTable _dtCVD = new System.Data.DataTable();

                    // The text starts empty and BuildSummary's output goes first. Its flag is true
                    // when the integer read from the embedded blob is non-zero, so that stored
                    // value decides what BuildSummary receives.
                    strCVDSmsg = "";
                    strCVDSmsg += BuildSummary(EmbeddedBlobReader.ReadInt(3600) != 0);
                    // The fixed body reuses several pieces that PANCrossVerification also uses,
                    // some of them more than once. LDFirmNumber and AccountType each go through
                    // string.Format into their own embedded template, while SELVOTECFirmNumber is
                    // appended through ToString.
                    strCVDSmsg += EmbeddedStringReader.ReadString(35673) +
                                  EmbeddedStringReader.ReadString(35827) +
                                  EmbeddedStringReader.ReadString(36005) +
                                  EmbeddedStringReader.ReadString(33889) +
                                  EmbeddedStringReader.ReadString(36179) +
                                  EmbeddedStringReader.ReadString(34909) +
                                  EmbeddedStringReader.ReadString(36389) +
                                  EmbeddedStringReader.ReadString(34909) +
                                  EmbeddedStringReader.ReadString(36599) +
                                  EmbeddedStringReader.ReadString(34909) +
                                  EmbeddedStringReader.ReadString(36765) +
                                  EmbeddedStringReader.ReadString(34909) +
                                  EmbeddedStringReader.ReadString(34046) +
                                  EmbeddedStringReader.ReadString(34011) +
                                  EmbeddedStringReader.ReadString(34944) +
                                  EmbeddedStringReader.ReadString(36931) +
                                  EmbeddedStringReader.ReadString(37149) +
                                  EmbeddedStringReader.ReadString(37228) +
                                  EmbeddedStringReader.ReadString(37305) +
                                  EmbeddedStringReader.ReadString(37362) +
                                  EmbeddedStringReader.ReadString(37439) +
                                  EmbeddedStringReader.ReadString(37516) +
                                  EmbeddedStringReader.ReadString(37593) +
                                  EmbeddedStringReader.ReadString(37678) +
                                  EmbeddedStringReader.ReadString(37753) +
                                  EmbeddedStringReader.ReadString(37826) +
                                  EmbeddedStringReader.ReadString(37899) +
                                  EmbeddedStringReader.ReadString(37964) +
                                  string.Format(EmbeddedStringReader.ReadString(38029), this.LDFirmNumber) +
                                  string.Format(EmbeddedStringReader.ReadString(38088), this.AccountType) +
                                  EmbeddedStringReader.ReadString(38153) +
                                  EmbeddedStringReader.ReadString(38226) +
                                  EmbeddedStringReader.ReadString(38283) +
                                  EmbeddedStringReader.ReadString(38340) +
                                  EmbeddedStringReader.ReadString(38411) + this.SELVOTECFirmNumber.ToString() +
                                  EmbeddedStringReader.ReadString(38460) +
                                  EmbeddedStringReader.ReadString(38513);
                    // The == test is an exact, case-sensitive ordinal comparison. If datetype
                    // matches neither embedded value, null included, no date clause is added and
                    // both dates are ignored.
                    if (datetype == EmbeddedStringReader.ReadString(38586))
                    {
                        // This branch adds SELVOTECFirmNumber a second time along with both dates.
                        strCVDSmsg += EmbeddedStringReader.ReadString(38601) +
                                      EmbeddedStringReader.ReadString(38743) + this.SELVOTECFirmNumber.ToString() +
                                      string.Format(EmbeddedStringReader.ReadString(38854), (object)FromAccountOpeningDate) +
                                      string.Format(EmbeddedStringReader.ReadString(39016), (object)ToAccountOpeningDate);
                    }
                    else if (datetype == EmbeddedStringReader.ReadString(39180))
                    {
                        // Only the two dates are added here, each through its own template.
                        // Because string.Format is called without a provider, a DateTime is
                        // rendered in the current culture unless the template's format item sets a
                        // pattern.
                        strCVDSmsg += string.Format(EmbeddedStringReader.ReadString(39195), (object)FromAccountOpeningDate) +
                                      string.Format(EmbeddedStringReader.ReadString(39300), (object)ToAccountOpeningDate);
                    }
                    // This closing piece is the same one PANCrossVerification ends with. It is
                    // appended after whichever branch ran, so every variant ends the same way.
                    strCVDSmsg += EmbeddedStringReader.ReadString(35646);

                    String Final_ReuestXML =  strCVDSmsg;


                    // As in PANCrossVerification, ErrorMsg is passed through to ExecuteQuery and
                    // its table is returned directly.
                    _dtCVD = ExecuteQuery(Final_ReuestXML, ref ErrorMsg);
                    return _dtCVD;
                }
                ErrorMsg = this.lastErrorMessage;
                return new DataTable();
            }
            catch (Exception err)
            {
                // Uses the same embedded prefix as PANCrossVerification, so both methods report
                // exceptions in one format.
                ErrorMsg = EmbeddedStringReader.ReadString(9923) + err.Message;
                return new DataTable();
            }
        }
    }
}
