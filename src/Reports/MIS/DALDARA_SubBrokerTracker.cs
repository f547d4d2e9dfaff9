/*
 * Runs three report queries for one firm over a date range and returns each result as a DataTable.
 * The first applies optional branch, family-code, family-name and further family-code filters, the
 * second narrows to one client code, and the third narrows to a client code plus counter id,
 * counter account and a debit/credit value. Every method follows the same sequence: store the
 * caller's credentials on the inherited connection fields, check firm access, build SQL text from
 * stored fragments and caller values, run it through ExecuteQuery, then test the returned error
 * text. Failures come back as an empty table plus a message in the ref string.
 */
using System;
using System.Linq;
using System.Data;
using sydaRio.Class.Utility;
using Support;
namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Inherits its connection fields, ExecuteQuery and BuildErrorMessage from DALDARA_Connection.
    /// It keeps no state of its own, but each public method overwrites the inherited credential
    /// fields, so the last caller's credentials stay on the instance.
    /// </summary>
    public sealed class DALDARA_SubBrokerTracker : DALDARA_Connection
    {
        public DALDARA_SubBrokerTracker()
        {
        }

        /// <summary>
        /// The ref message is an output. It holds the success marker text when rows come back, and
        /// the authorization text, the query error or the exception text otherwise. Callers should
        /// check it rather than the row count, because a valid query can also return zero rows.
        /// </summary>
        public DataTable SubBrokerTracker(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string BranchCode,
                                                   string FromFamilyName, string ToFamilyName, string FromFamilyCode, string ToFamilyCode, string UDSFamilyCode, string FiredFrom, ref string SubBrokerTracker_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();
            try
            {
                // The credentials are assigned before Authorize because Authorize receives this
                // instance, so anything it does through the connection runs with the caller's
                // credentials rather than those left by an earlier call.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // On refusal the method returns at once with no query built. The message is
                // whatever Authorize left in the ref parameter.
                if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref SubBrokerTracker_ErrorMessage) == false)
                {
                    return new DataTable();
                }
                string strQuery = string.Empty;
                string strError = string.Empty;
                // The query is built by appending fragments strictly in order. Moving or dropping
                // a line changes the SQL text itself, and several fragment ids, such as 385926 and
                // 362241, are appended more than once.
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598109));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598178));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(362241));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598320));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598373));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(362241));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598513));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598564));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598718));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598823));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(152323));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(598950));
                // FirmNumber is appended through int.ToString with no formatting fragment, so the
                // firm is always part of the query whatever other filters are supplied.
                strQuery = strQuery + EmbeddedStringReader.ReadString(152590) + FirmNumber.ToString();
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599045));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599160));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599275));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599386));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599518));
                // Both dates are inserted with string.Format into their own fragments, so the text
                // produced for each DateTime depends on the placeholder inside the fragment and
                // the current culture.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(599670), FromDate));
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(599785), ToDate));
                // CombinedText is not a parameter of this method. Its filter is added only when it
                // is non-empty, after one stored substring in it is replaced with another.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
                }
                // Each optional filter below is skipped when its argument is null or empty. For
                // example, a BranchCode of "" adds no branch clause rather than matching an empty
                // branch.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(389463), BranchCode));
                }
                // The From and To family codes are checked independently, so passing only
                // FromFamilyCode yields a one-sided range.
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(407198), FromFamilyCode));
                }
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(407261), ToFamilyCode));
                }
                // Family names pass through ProcessString before insertion. The family codes and
                // UDSFamilyCode are inserted exactly as given.
                if (!string.IsNullOrEmpty(FromFamilyName))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(124269), InstanceHolder006.ProcessString(FromFamilyName)));
                }
                if (!string.IsNullOrEmpty(ToFamilyName))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(124433), InstanceHolder006.ProcessString(ToFamilyName)));
                }
                if (!string.IsNullOrEmpty(UDSFamilyCode))
                {
                    strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(599900), UDSFamilyCode));
                }
                // These trailing fragments are appended after all optional filters, so any new
                // filter has to be added above this point to land in the same part of the query.
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(599957));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600119));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600190));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600263));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600433));

                // ExecuteQuery fills strError instead of throwing for query failures, and the
                // result is tested in the next step.
                objDataTable = ExecuteQuery(strQuery, ref strError);
                // The check compares a fixed-position slice of strError with the same text that is
                // later stored as the success message. The case-sensitivity flag comes from a
                // stored integer compared with zero. A nonzero Compare result means failure. If
                // strError is shorter than the slice, Substring throws
                // ArgumentOutOfRangeException, and control passes to the catch block.
                if (string.Compare(strError.Substring(EmbeddedBlobReader.ReadInt(19680), EmbeddedBlobReader.ReadInt(19684)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19688) != 0) != 0)
                {
                    // The failure message combines the raw query error with the value of
                    // SingletonHolder96.Current(). The rows are discarded, and an empty table is
                    // returned.
                    SubBrokerTracker_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(600595), strError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table is named only on success, and the same name text is passed to
                // BuildErrorMessage in the catch block.
                objDataTable.TableName = EmbeddedStringReader.ReadString(600640);
                // Setting the message to the success marker overwrites any text Authorize may have
                // placed in the ref parameter.
                SubBrokerTracker_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return objDataTable;
            }
            catch (Exception ex)
            {
                // Returns objDataTable, not a new table. If the exception happens after
                // ExecuteQuery, such as in the Substring check, the rows already fetched are
                // returned alongside the error message.
                SubBrokerTracker_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19692), EmbeddedStringReader.ReadString(600673), EmbeddedStringReader.ReadString(600640));
                return objDataTable;
            }

        }
        /// <summary>
        /// Shares the credential, authorization, execution and error-handling sequence of
        /// SubBrokerTracker. Its filters are fixed instead of optional, and ClientCode is always
        /// applied.
        /// </summary>
        public DataTable SubBrokerTrackerZoom(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string ClientCode,  string FiredFrom, ref string SubBrokerTrackerZoom_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref SubBrokerTrackerZoom_ErrorMessage) == false)
                {
                    return new DataTable();
                }
                string strQuery = string.Empty;
                string strError = string.Empty;
                // The query is assembled from four blocks of similar shape. Each block reuses the
                // fragments 385926, 31754, 601054 and 589017, two blocks use 573020 and two use
                // 573229, so changing a shared fragment affects all blocks that use it.
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600811));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(573020));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(31754));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(600918));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601054));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(589017));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601107));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(573020));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(31754));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601180));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601054));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(589017));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601281));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(573229));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(31754));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601352));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601054));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(589017));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601490));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(385926));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(573229));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(31754));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601563));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601054));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(589017));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601664));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(122277));
                // FirmNumber is appended here with a different leading fragment from
                // SubBrokerTracker, so the two queries cannot share this piece.
                strQuery = strQuery + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601733));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601931));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(601980));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602085));
                // The date fragments 150896 and 150989 and the client fragment 602210 are shared
                // with SubBrokerTrackerCounterIdZoom. Editing one changes both queries.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(150896), FromDate));
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(150989), ToDate));
                // ClientCode is inserted with no empty check. With string.Format, a null argument
                // formats as an empty string, so the clause is still added.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(602210), ClientCode));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602269));

                objDataTable = ExecuteQuery(strQuery, ref strError);
                // This is the same success-marker comparison as in SubBrokerTracker, but the slice
                // bounds and case flag are read from their own stored integers.
                if (string.Compare(strError.Substring(EmbeddedBlobReader.ReadInt(19696), EmbeddedBlobReader.ReadInt(19700)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19704) != 0) != 0)
                {
                    // Uses the failure format 602348, which SubBrokerTrackerCounterIdZoom also
                    // uses.
                    SubBrokerTrackerZoom_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(602348), strError, SingletonHolder96.Current());
                    return new DataTable();
                }
                objDataTable.TableName = EmbeddedStringReader.ReadString(602401);
                SubBrokerTrackerZoom_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return objDataTable;
            }
            catch (Exception ex)
            {
                SubBrokerTrackerZoom_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19708), EmbeddedStringReader.ReadString(600673), EmbeddedStringReader.ReadString(602401));
                return objDataTable;
            }

        }
        /// <summary>
        /// Adds CounterId, CounterAccount and Debit_Credit to the client and date filters. All of
        /// them are applied unconditionally, so empty or null values still produce their clauses.
        /// Its ref parameter has the same name as the one in SubBrokerTrackerZoom, and so does its
        /// success table name.
        /// </summary>
        public DataTable SubBrokerTrackerCounterIdZoom(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string ClientCode, string CounterId, string CounterAccount,string Debit_Credit, string FiredFrom, ref string SubBrokerTrackerZoom_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref SubBrokerTrackerZoom_ErrorMessage) == false)
                {
                    return new DataTable();
                }
                string strQuery = string.Empty;
                string strError = string.Empty;
                // Fragment order matters here as well. 602442 opens the statement, and the column
                // and join fragments follow before FirmNumber is appended.
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602442));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(33889));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602557));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602687));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602819));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602872));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(602993));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(603118));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(34046));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(71226));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(603181));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(603264));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(109575));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(603369));
                strQuery = String.Concat(strQuery, EmbeddedStringReader.ReadString(603567));
                strQuery = strQuery + EmbeddedStringReader.ReadString(44707) + FirmNumber.ToString();
                // Debit_Credit comes right after the firm clause and before the dates, and is
                // inserted as given.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(603616), Debit_Credit));
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(150896), FromDate));
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(150989), ToDate));
                // CounterId and CounterAccount are each formatted into their own fragment. Passing
                // "" still adds both clauses with empty values.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(603665), CounterId));
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(603722), CounterAccount));
                // ClientCode is appended last, and no closing fragment follows it. The statement
                // ends with the client clause.
                strQuery = String.Concat(strQuery, string.Format(EmbeddedStringReader.ReadString(602210), ClientCode));

                objDataTable = ExecuteQuery(strQuery, ref strError);
                // The success test matches the other methods, with its own slice bounds and case
                // flag read from stored integers.
                if (string.Compare(strError.Substring(EmbeddedBlobReader.ReadInt(19712), EmbeddedBlobReader.ReadInt(19716)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19720) != 0) != 0)
                {
                    SubBrokerTrackerZoom_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(602348), strError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // On success the table gets the same name as the result of SubBrokerTrackerZoom.
                objDataTable.TableName = EmbeddedStringReader.ReadString(602401);
                SubBrokerTrackerZoom_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return objDataTable;
            }
            catch (Exception ex)
            {
                // The name text passed here comes from fragment 603785, not 602401, which the
                // success path uses for the table name.
                SubBrokerTrackerZoom_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19724), EmbeddedStringReader.ReadString(600673), EmbeddedStringReader.ReadString(603785));
                return objDataTable;
            }

        }
   }
}
