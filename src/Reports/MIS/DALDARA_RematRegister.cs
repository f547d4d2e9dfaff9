/*
 * Builds and runs the rematerialisation register query for one firm and date range, and returns
 * the rows as a DataTable with a status text in a ref string. The method stores the caller's
 * credentials on the instance and checks firm access. It then concatenates embedded query
 * fragments with the firm number and dates, adds an optional CombinedText clause and a status
 * filter chosen by RematRequestType, and runs the text through ExecuteQuery. The text that
 * ExecuteQuery writes into QueryError decides the outcome: a matching prefix returns the named
 * table, anything else returns an empty table with a formatted message. Exceptions are turned into
 * a message by BuildErrorMessage.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Queries run through ExecuteQuery and the shared helpers, and errors are reported through
    /// BuildErrorMessage from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_RematRegister : DALDARA_Connection
    {
        #region " Public Members "

        /// <summary> 
        /// This function Returns status wise Rematerialisation Report.
        /// </summary>
        /// <param name="UserName">  Username of Login user</param>
        /// <param name="Password">  Password of Login user</param>
        /// <param name="DataString"> Connection String to Connect with Server</param>
        /// <param name="FirmNumber"> Firm Number of Login user</param>
        /// <param name="FromDate"> Date from which Report is to be generate</param>
        /// <param name="ToDate"> Date upto which Report is to be generate</param>
        /// <param name="TypeofRematRequest">Enum. Status Wise Report to be return</param>
        /// <param name="FiredFrom">Source from where function is Fired</param>
        /// <param name="RematRegister_ErrorMessage">Error Message to be return on Error Condition</param> 
        /// <returns>Returns DataTable</returns>
        public DataTable RematRegister(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, RematRequestType TypeofRematRequest
            , string FiredFrom, ref string RematRegister_ErrorMessage)
        {

            // Starting with an empty table means the catch block always has a non-null table to
            // return, even when the exception comes before ExecuteQuery runs.
            DataTable dtResult = new DataTable();

            // The try block also covers the firm check, so an exception thrown by Authorize ends
            // in the catch block rather than reaching the caller.
            try
            {

                // The credentials are assigned first, so they are already on this instance when it
                // is passed to FirmAccessChecker.Authorize and when ExecuteQuery runs. Because
                // they are instance fields, a second call on the same object overwrites them.
                this.OraUserName = UserName;

                this.OraPassword = Password;

                this.OraDataString = DataString;

                // A caller that fails the firm check gets a new empty table with the reason in
                // RematRegister_ErrorMessage. No query is built or run for that caller.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref RematRegister_ErrorMessage)) { return new DataTable(); }

                // sSp grows step by step. Each fragment is added in a fixed order, so moving or
                // removing a line changes the query text itself.
                string sSp = string.Empty;
                // QueryError starts empty and is filled by ExecuteQuery through its ref parameter.
                // The check after the query reads it.
                string QueryError = string.Empty;

                // Each step passes the current text and one embedded fragment to
                // SharedInstanceHolder90.Append and keeps its result, so sSp always holds the
                // query built so far.
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440304));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440337));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(112057));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(112229));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(112338));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(112397));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(84993));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440410));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(85117));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(85228));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440535));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(441564));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(441603));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(441785));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(441919));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(442121));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440989));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585082));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585145));
                // The firm number is joined with plain concatenation rather than Append. The same
                // fragment-plus-firm-number pattern appears again at the second and third segment,
                // so the firm filter occurs three times in the query.
                sSp = sSp + EmbeddedStringReader.Get(441133) + FirmNumber.ToString();
                // FromDate and ToDate are bound through string.Format, so their format is
                // left to the provider and not to string conversion.
                sSp = SharedInstanceHolder90.Append(sSp, string.Format(EmbeddedStringReader.Get(516112), (object)FromDate));
                // ToDate is used only here, while FromDate is formatted into all three segments.
                // string.Format without a provider renders the date with the current culture's
                // default DateTime format.
                sSp = SharedInstanceHolder90.Append(sSp, string.Format(EmbeddedStringReader.Get(580286), (object)ToDate));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(442731));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(442768));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(442950));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585240));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440989));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585082));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585412));
                sSp = sSp + EmbeddedStringReader.Get(441133) + FirmNumber.ToString();
                // The second segment repeats the firm number and FromDate but adds no ToDate
                // bound.
                sSp = SharedInstanceHolder90.Append(sSp, string.Format(EmbeddedStringReader.Get(516112), (object)FromDate));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585507));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(444212));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(444249));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(444431));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585602));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(444769));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(440989));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585082));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585776));
                sSp = sSp + EmbeddedStringReader.Get(441133) + FirmNumber.ToString();
                // The third segment has the same shape as the second: the firm number, FromDate,
                // then its own fragments.
                sSp = SharedInstanceHolder90.Append(sSp, string.Format(EmbeddedStringReader.Get(516112), (object)FromDate));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585879));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(446868));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(447050));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(585972));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(33889));
                // This run of nine fragments, from 582596 through 448775, is repeated later when
                // the Pending status filter is added.
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(582596));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(282683));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448522));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(582770));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(282981));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448700));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(283113));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(34046));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448775));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448812));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449006));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(33889));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449091));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449168));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449231));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(33889));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(582596));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449424));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(34046));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(449625));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(309963));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(586057));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451248));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451355));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451462));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451575));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451717));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(451851));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(452033));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(452175));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(452856));
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(583852));
                // The fixed part of the query ends here. Only the optional CombinedText clause,
                // the status filter and the closing fragment follow.
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(584122));

                // The CombinedText clause is added only when it is not empty. Its text
                // passes through Replace before it is bound as a parameter, so the value is never
                // placed in the query unchanged.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // CombinedText is not set in this method, so its value comes from the
                    // instance's state at call time. Every occurrence of one embedded string is
                    // replaced by another before the result is formatted into the clause fragment.
                    sSp = SharedInstanceHolder90.Append(sSp, string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(83910))));
                }

                // An enum value outside the four declared cases matches no case and adds nothing,
                // just like All. For example, (RematRequestType)7 returns the same rows as All.
                switch (TypeofRematRequest)
                {
                    // Pending adds its opening fragment, the same nine-fragment run used earlier
                    // in the query, and a closing fragment of its own.
                    case RematRequestType.Pending:
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(455033));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(582596));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(282683));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448522));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(582770));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(282981));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448700));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(283113));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(34046));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(448775));
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(455060));
                        break;
                    // Rejected and Accepted each add a single filter fragment.
                    case RematRequestType.Rejected:
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(455101));
                        break;
                    case RematRequestType.Accepted:
                        sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(455166));
                        break;
                    case RematRequestType.All:
                        break;
                }

                // The closing fragment is appended after whichever status filter was chosen, so it
                // ends the query for every request type.
                sSp = SharedInstanceHolder90.Append(sSp, EmbeddedStringReader.Get(455231));

                // ExecuteQuery reports problems through QueryError rather than by throwing, which
                // is why the next check is needed before the rows are used.
                dtResult = ExecuteQuery(sSp, ref QueryError);

                if (string.Compare(QueryError.Substring(EmbeddedBlobReader.Lookup(19568), EmbeddedBlobReader.Lookup(19572)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(19576) != 0) != 0)
                {
                    // The message combines the query's error text with the value from
                    // SingletonHolder96.Current(). The caller then gets a new empty table, and any
                    // rows in dtResult are dropped.
                    RematRegister_ErrorMessage = string.Format(EmbeddedStringReader.Get(586263), QueryError, SingletonHolder96.Current());
                    return new DataTable();
                }

                // The table is named only on the success path. The same name text is passed to
                // BuildErrorMessage in the catch block.
                dtResult.TableName = EmbeddedStringReader.Get(586302);

                // On success the ref message holds the same text that the check at 175 treats as
                // its success marker.
                RematRegister_ErrorMessage = EmbeddedStringReader.Get(1692);

                return dtResult;
            }
            catch (Exception ex)
            {
                // dtResult is returned as it stands. If the exception comes after ExecuteQuery,
                // for example from Substring, the caller gets the fetched rows together with an
                // error message.
                RematRegister_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(19580), EmbeddedStringReader.Get(586329), EmbeddedStringReader.Get(586302));

                return dtResult;
            }
        }
        /// <summary>
        /// The enum is nested in the class, so callers write
        /// DALDARA_RematRegister.RematRequestType. The switch in RematRegister handles each of its
        /// four values.
        /// </summary>
        public enum RematRequestType
        {
            /// <summary>
            /// The values are explicit, so an int cast from 0 to 3 maps to the same status.
            /// Renumbering these changes what stored or passed integers mean.
            /// </summary>
            All = 0, Pending = 1, Rejected = 2, Accepted = 3
        }
        #endregion
    }

}
