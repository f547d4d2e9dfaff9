/*
 * Reads and writes a firm's ISIN rate exclusion records through the inherited connection helpers.
 * ISINRateExclude builds a query from stored text fragments, formats the firm number into one of
 * them, runs it and returns the rows as a named table. AddEditDelete packs an entry mode and the
 * record fields into a list for a stored procedure call. Both methods write the per-call
 * credentials to the base class first and report the outcome through a ref message string instead
 * of throwing.
 */
namespace sydaRio.Class.Masters
{
    using sydaRio.Class.Utility;
    using Support;
    using System;
    using System.Collections;
    using System.Data;

    public sealed class DALDARA_ISINRateExclude : DALDARA_Connection
    {
        /// <summary>
        /// Firm number from the most recent call; each public method overwrites it before use, so
        /// it carries nothing between calls.
        /// </summary>
        private int FirmNo_;

        /// <summary>
        /// Returns the firm's exclusion rows, or an empty table on any failure; the ref message
        /// tells the caller which case happened.
        /// </summary>
        public DataTable ISINRateExclude(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ISINRateExclude_ErrorMessage)
        {
            try
            {
                DataTable tempKYC = new DataTable();
                string ErrorText = string.Empty;
                string Query = string.Empty;
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                this.FirmNo_ = FirmNumber;
                // A failed check returns an empty table; the message is whatever Authorize left in
                // the ref argument.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ISINRateExclude_ErrorMessage))
                {
                    return new DataTable();
                }
                Query = "";
                Query = Query + EmbeddedStringReader.Get(707680);
                Query = Query + EmbeddedStringReader.Get(707866);
                Query = Query + EmbeddedStringReader.Get(707925);
                // Only this fragment varies per call; the firm number is an int, so it goes in as
                // plain digits (firm 12 adds the text 12).
                Query = Query + string.Format(EmbeddedStringReader.Get(636441), this.FirmNo_);
                Query = Query + EmbeddedStringReader.Get(707980);
                tempKYC = ExecuteQuery(Query, ref ErrorText);
                // Success is judged by comparing a slice of ErrorText with the stored success
                // text, ignoring case when the looked-up flag is nonzero; if ErrorText is shorter
                // than the slice, Substring throws and the catch block builds the message instead.
                if (string.Compare(ErrorText.Substring(EmbeddedBlobReader.Lookup(21820), EmbeddedBlobReader.Lookup(21824)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(21828) != 0) != 0)
                {
                    ISINRateExclude_ErrorMessage = string.Format(EmbeddedStringReader.Get(708005), ErrorText, SingletonHolder96.Current());
                    return new DataTable();
                }
                // On success the ref message is set to the same stored text the check compared
                // against.
                ISINRateExclude_ErrorMessage = EmbeddedStringReader.Get(1692);
                tempKYC.TableName = EmbeddedStringReader.Get(708048);
                return tempKYC;
            }
            catch (Exception exception)
            {
                ISINRateExclude_ErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(21832), EmbeddedStringReader.Get(708079), EmbeddedStringReader.Get(708048));
                return new DataTable();
            }
        }

        /// <summary>
        /// Sends one record change in one of three recognized entry modes and returns the resulting
        /// message, which is also written to the ref argument.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, int TranNo, string IsinCode, DateTime Startdate, DateTime Enddate, ref string ISINRateExclude_ErrorMessage)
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
                            // An unrecognized EntryMode stops here with a stored message and never
                            // reaches the procedure call.
                            ISINRateExclude_ErrorMessage = EmbeddedStringReader.Get(633232);
                            return ISINRateExclude_ErrorMessage;
                        }
                    }
                }
                tempXMLString.Add(EmbeddedStringReader.Get(29695) + this.FirmNo_.ToString());
                tempXMLString.Add(EmbeddedStringReader.Get(708206) + TranNo.ToString());
                tempXMLString.Add(EmbeddedStringReader.Get(708233) + IsinCode);
                // Both dates use the same stored format string, so start and end reach the
                // procedure in one layout.
                tempXMLString.Add(EmbeddedStringReader.Get(707156) + Startdate.ToString(EmbeddedStringReader.Get(31213)));
                tempXMLString.Add(EmbeddedStringReader.Get(707189) + Enddate.ToString(EmbeddedStringReader.Get(31213)));
                XMLString = ExecuteParameterizedQuery(EmbeddedStringReader.Get(708264), tempXMLString, ref ReturnMessage);
                ISINRateExclude_ErrorMessage = ReturnMessage;
                return ISINRateExclude_ErrorMessage;
            }
            catch (Exception exception)
            {
                ISINRateExclude_ErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.Lookup(21836), EmbeddedStringReader.Get(708079), EmbeddedStringReader.Get(634080));
                return ISINRateExclude_ErrorMessage;
            }
        }
    }
}
