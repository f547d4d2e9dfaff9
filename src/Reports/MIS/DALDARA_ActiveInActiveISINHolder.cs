/*
 * Builds one query text from embedded fragments, the firm number, the as-on date, the holder type
 * and the caller's optional filters, runs it through the inherited ExecuteQuery, and returns the
 * resulting DataTable. Control passes in a fixed order: store the credentials on the instance,
 * authorize the firm, assemble the text, execute it, compare the start of the returned status text
 * with an expected prefix, then name the table. Outcomes are reported through the ref
 * error-message string. Failure paths return a new empty table, or from the catch whatever ds
 * holds at that point.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Sealed report class whose only query work is the ActiveInActiveISINHolder method; connection
    /// credentials, ExecuteQuery, BuildErrorMessage and CombinedText come from the
    /// DALDARA_Connection base.
    /// </summary>
    public sealed class DALDARA_ActiveInActiveISINHolder : DALDARA_Connection
    {
        public DALDARA_ActiveInActiveISINHolder()
        {
        }

        #region "ActiveInActiveISINHolder"
        /// <summary>
        /// Holder type that picks which extra fragment the method adds after the first block of the
        /// query text; the two members are 0 and 1.
        /// </summary>
        public enum ActiveInActive
        {
            InActive = 0,//In Active
            Partial_InActive = 1,//Partial In Active
        }

        /// <summary>
        /// Returns the report table, and sets the ref message to the success text or to an error
        /// description. Callers supply the firm number, the as-on date, the holder type and
        /// optional range filters; empty or null filters are left out of the query entirely.
        /// </summary>
        public DataTable ActiveInActiveISINHolder(string UserName, string Password, string DataString,
            int FirmNumber, DateTime AsonDate, ActiveInActive ActiveInActiveType, string BranchCode, System.String FromFamilyCode, System.String ToFamilyCode,
            System.String GroupCode, System.String UDSClientId, System.String FromClientName, System.String ToClientName,
            System.String FromClientCode, System.String ToClientCode, string FiredFrom, ref string ActiveInActiveISINHolder_ErrorMessage)
        {
            // Starts as an empty table so the catch block always has a non-null object to return
            // if a failure comes before ExecuteQuery assigns ds.
            DataTable ds = new DataTable();
            try
            {
                // Credentials are stored on this instance before Authorize runs, because Authorize
                // receives the instance itself. Each call overwrites them for any later use of the
                // same object.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // If the firm check fails, the method stops before building or running any query
                // and hands back an empty table; it leaves the message as Authorize set it.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ActiveInActiveISINHolder_ErrorMessage))
                {
                    return new DataTable();
                }

                // The query text is built up by successive Append calls, so the order of the lines
                // below is the order of the fragments in the final text.
                string ActiveInActiveISINHolder_SP_ParameterList = string.Empty;
                string ActiveInActiveISINHolder_SP_ErrorMessageOut = string.Empty;
                // Each ReadString index picks a stored fragment. Several indexes recur later
                // (362093, the 362241 to 362331 run, and the 363110 to 363156 run), so the same
                // fragments appear more than once in the text.
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(361987));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362042));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362093));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362132));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362241));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362284));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362331));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362374));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362093));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362441));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362241));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362284));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362331));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362548));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362609));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362716));
                // This line joins with plain + instead of Append, so nothing that Append adds
                // between pieces is inserted here; the embedded fragment and the firm number
                // follow the existing text directly. The same pattern repeats at the other two
                // firm-number points.
                ActiveInActiveISINHolder_SP_ParameterList = ActiveInActiveISINHolder_SP_ParameterList + EmbeddedStringReader.ReadString(362789) + FirmNumber.ToString();
                // The as-on date is formatted into the fragment read from 362842; the same format
                // string is reused later for the third block, so both blocks receive the same
                // date.
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(362842), AsonDate));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362933));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(362984));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363023));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363110));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363131));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363156));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363177));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363228));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363110));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363131));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363156));
                // The holder type adds exactly one of two fragments here. InActive (0) takes the
                // first; otherwise the numeric value is compared with an integer read from
                // embedded data.
                if (ActiveInActiveType == ActiveInActive.InActive)
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363313));
                }
                else if ((int)ActiveInActiveType == EmbeddedBlobReader.ReadInt(10368))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363340));
                }
                // The second block begins here and repeats the firm-number and as-on-date pattern
                // used in the first block, with different fragment indexes.
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363369));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363398));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363570));
                ActiveInActiveISINHolder_SP_ParameterList = ActiveInActiveISINHolder_SP_ParameterList + EmbeddedStringReader.ReadString(363633) + FirmNumber.ToString();
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(363686), AsonDate));
                // This fragment is formatted with a value that InstanceHolder083.Read obtains from
                // this instance, which lets per-instance state enter the query text.
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(363777), InstanceHolder083.Read(this)));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363848));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(363905));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364026));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364172));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364348));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364457));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364512));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364573));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364618));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364739));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(364987));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365225));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365316));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365632));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365709));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365786));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365855));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(365948));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(366045));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(366126));
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(366203));
                // The third block again joins the firm number with + and reuses the 362842 date
                // format, so the firm and date appear in all three blocks.
                ActiveInActiveISINHolder_SP_ParameterList = ActiveInActiveISINHolder_SP_ParameterList + EmbeddedStringReader.ReadString(366288) + FirmNumber.ToString();
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(362842), AsonDate));
                // CombinedText is an inherited member, not a parameter. It is only added when it
                // is non-empty, after one embedded substring in it is replaced by another, and the
                // result is formatted into a filter fragment.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(80186))));
                }
                // Each optional filter below follows the same rule: null or empty means the clause
                // is omitted, and any other value is formatted verbatim into its own fragment in
                // the fixed order branch, family range, group, UDS client id, client name range,
                // client code range.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(252319), BranchCode));
                }
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(252374), FromFamilyCode));
                }
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(252431), ToFamilyCode));
                }
                if (!string.IsNullOrEmpty(GroupCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(252488), GroupCode));
                }
                if (!string.IsNullOrEmpty(UDSClientId))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(252602), UDSClientId));
                }
                // The From and To bounds are independent, so passing only FromClientName adds a
                // lower bound with no upper bound; the family and client-code ranges behave the
                // same way.
                if (!string.IsNullOrEmpty(FromClientName))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(366337), FromClientName));
                }
                if (!string.IsNullOrEmpty(ToClientName))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(366394), ToClientName));
                }
                if (!string.IsNullOrEmpty(FromClientCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(366451), FromClientCode));
                }
                if (!string.IsNullOrEmpty(ToClientCode))
                {
                    ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, string.Format(EmbeddedStringReader.ReadString(366508), ToClientCode));
                }
                // The closing fragment is always appended last, after whatever optional filters
                // were included.
                ActiveInActiveISINHolder_SP_ParameterList = SharedInstanceHolder90.Append(ActiveInActiveISINHolder_SP_ParameterList, EmbeddedStringReader.ReadString(366565));
                // The assembled text goes to the inherited ExecuteQuery. Its status text comes
                // back through the separate SP error string, not through the caller's message.
                ds = ExecuteQuery(ActiveInActiveISINHolder_SP_ParameterList, ref ActiveInActiveISINHolder_SP_ErrorMessageOut);
                // Only a leading substring of the status text is compared with the success text,
                // using start and length values read from embedded data and a case flag taken from
                // whether another embedded integer is non-zero. A status string shorter than that
                // range makes Substring throw, which lands in the catch.
                if (string.Compare(ActiveInActiveISINHolder_SP_ErrorMessageOut.Substring(EmbeddedBlobReader.ReadInt(10372), EmbeddedBlobReader.ReadInt(10376)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10380) != 0) != 0)
                {
                    // On a status mismatch the caller gets a formatted message combining the raw
                    // status text and the value of SingletonHolder96.Current(), plus an empty
                    // table rather than any rows the query returned.
                    ActiveInActiveISINHolder_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(366598), ActiveInActiveISINHolder_SP_ErrorMessageOut, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table is named only on success, so tables returned from the catch after a
                // successful query keep their unnamed state.
                ds.TableName = EmbeddedStringReader.ReadString(366659);
                // The success message is the same embedded text (1692) that the status prefix was
                // compared against.
                ActiveInActiveISINHolder_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return ds;
            }
            catch (Exception ActiveInActiveISINHolder_Err)
            {
                ActiveInActiveISINHolder_ErrorMessage = BuildErrorMessage(ActiveInActiveISINHolder_Err, EmbeddedBlobReader.ReadInt(10384), EmbeddedStringReader.ReadString(366708), EmbeddedStringReader.ReadString(366659));
                return ds;
            }
        }
        #endregion
    }
}
