/*
 * Reads and writes a firm's pledgee preference records through the inherited connection helpers.
 * PledgeePreference joins stored query fragments around the formatted firm number, runs the query
 * and returns a named table. AddEditDelete turns an entry mode and the pledgee fields into an
 * ordered list for a stored procedure call. Each method stores the per-call credentials on the
 * base first and reports its result through a ref message string rather than an exception.
 */
namespace sydaRio.Class.Masters
{
    using sydaRio.Class.Utility;
    using Support;
    using System;
    using System.Collections;
    using System.Data;

    public sealed class DALDARA_PledgeePreference : DALDARA_Connection
    {
        /// <summary>
        /// Set from FirmNumber at the start of both methods and read only later in that same call.
        /// </summary>
        private int FirmNo_;

        /// <summary>
        /// Yields the firm's preference rows on success and an empty table on failure; only the ref
        /// message distinguishes the two.
        /// </summary>
        public DataTable PledgeePreference(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string PledgeePreference_ErrorMessage)
        {
            try
            {
                DataTable tempKYC = new DataTable();
                string ErrorText = string.Empty;
                string Query = string.Empty;
                // The credentials are stored on the base before Authorize, which receives this
                // instance, and before ExecuteQuery runs.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                this.FirmNo_ = FirmNumber;
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref PledgeePreference_ErrorMessage))
                {
                    return new DataTable();
                }
                Query = "";
                Query = Query + EmbeddedStringReader.Get(708307);
                Query = Query + EmbeddedStringReader.Get(708437);
                Query = Query + string.Format(EmbeddedStringReader.Get(636441), this.FirmNo_);
                Query = Query + EmbeddedStringReader.Get(707980);
                tempKYC = ExecuteQuery(Query, ref ErrorText);
                // Compares a slice of ErrorText with the stored success text, ignoring case if the
                // looked-up flag is nonzero; any mismatch returns an empty table with ErrorText
                // formatted into the message, and a too-short ErrorText makes Substring throw into
                // the catch block.
                if (string.Compare(ErrorText.Substring(EmbeddedBlobReader.Lookup(21840), EmbeddedBlobReader.Lookup(21844)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(21848) != 0) != 0)
                {
                    PledgeePreference_ErrorMessage = string.Format(EmbeddedStringReader.Get(708508), ErrorText, SingletonHolder96.Current());
                    return new DataTable();
                }
                PledgeePreference_ErrorMessage = EmbeddedStringReader.Get(1692);
                tempKYC.TableName = EmbeddedStringReader.Get(708555);
                return tempKYC;
            }
            catch (Exception exception)
            {
                // Any exception, including one from Substring above, produces an empty table and a
                // message built from the exception and stored context values.
                PledgeePreference_ErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(21852), EmbeddedStringReader.Get(708590), EmbeddedStringReader.Get(708555));
                return new DataTable();
            }
        }


        /// <summary>
        /// Applies one add, edit or delete to a pledgee preference record and returns the message
        /// produced by the procedure call.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string PledgeeDpId, string PledgeeBoId, string PledgeeBoName, int PreferenceCode, ref string PledgeePreference_ErrorMessage)
        {
            try
            {
                string XMLString = string.Empty;
                string ReturnMessage = string.Empty;
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                this.FirmNo_ = FirmNumber;
                System.Collections.ArrayList tempXMLString = new ArrayList();
                // List order is fixed: one constant leading entry, the mode entry picked below,
                // then the firm number and pledgee fields.
                tempXMLString.Add(EmbeddedStringReader.Get(630447));
                if (EntryMode == EmbeddedStringReader.Get(633134))
                {
                    tempXMLString.Add(EmbeddedStringReader.Get(61952));
                }
                else
                {
                    if (EntryMode == EmbeddedStringReader.Get(633141))
                    {
                        tempXMLString.Add(EmbeddedStringReader.Get(706798));
                    }
                    else
                    {
                        if (EntryMode == EmbeddedStringReader.Get(633150))
                        {
                            tempXMLString.Add(EmbeddedStringReader.Get(706823));
                        }
                        else
                        {
                            // Any other EntryMode returns a stored message without calling the
                            // procedure.
                            PledgeePreference_ErrorMessage = EmbeddedStringReader.Get(633232);
                            return PledgeePreference_ErrorMessage;
                        }
                    }
                }
                tempXMLString.Add(EmbeddedStringReader.Get(29695) + this.FirmNo_.ToString());
                tempXMLString.Add(EmbeddedStringReader.Get(708722) + PledgeeDpId);
                tempXMLString.Add(EmbeddedStringReader.Get(708759) + PledgeeBoId);
                tempXMLString.Add(EmbeddedStringReader.Get(708796) + PledgeeBoName);
                // PreferenceCode is an int, so it is appended as digits; code 3 becomes the text 3
                // after its prefix.
                tempXMLString.Add(EmbeddedStringReader.Get(708837) + PreferenceCode.ToString());
                XMLString = ExecuteParameterizedQuery(EmbeddedStringReader.Get(708872), tempXMLString, ref ReturnMessage);
                // The outcome handed back is the message the call leaves in ReturnMessage, both in
                // the ref argument and as the return value.
                PledgeePreference_ErrorMessage = ReturnMessage;
                return PledgeePreference_ErrorMessage;
            }
            catch (Exception exception)
            {
                PledgeePreference_ErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(21856), EmbeddedStringReader.Get(708590), EmbeddedStringReader.Get(634080));
                return PledgeePreference_ErrorMessage;
            }
        }

    }
}
