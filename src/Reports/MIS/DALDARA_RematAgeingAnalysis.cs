/*
 * Builds and runs one report query for one firm and date range, and returns the rows as a
 * DataTable with a status message passed back through a ref string. The query text is put together
 * by appending stored fragments in a fixed order. The firm number, the two dates, optional code
 * and name bounds, a day threshold and a request-type choice are spliced in between those
 * fragments, while the account type and ShowValuation choose between alternative fragments. The
 * credentials are written onto the connection members before the access check and the query run,
 * because both of them are given this instance. The method leaves by one of four exits: access
 * denied, query error, success or a caught exception.
 */
namespace sydaRio.Class.Reports.MIS
{
    #region Using Directives

    using System;
    using System.Data;
    using sydaRio.Class.Utility;
    using Support;

    #endregion

    /// <summary>
    /// Declares no fields of its own. The credential properties and ExecuteQuery are reached
    /// through this, and the query text is the only state built per call.
    /// </summary>
    public sealed class DALDARA_RematAgeingAnalysis : sydaRio.Class.Utility.DALDARA_Connection
    {
        /// <summary>
        /// Chooses which extra fragment the switch near the end of RematAgeingAnalysis appends. All
        /// has no case there, so it adds no request-type fragment, while the other three each add
        /// their own.
        /// </summary>
        public enum RematRequestType
        {
            /// <summary>
            /// All is the first member, so its value is 0, which is also default(RematRequestType).
            /// A default value therefore appends nothing in the switch either.
            /// </summary>
            All,
            Pending,
            Rejected,
            Accepted
        }
        /// <summary>
        /// Takes no credentials, because each call of RematAgeingAnalysis writes them onto the
        /// instance. One instance can be reused with different logins, and each call overwrites the
        /// previous values.
        /// </summary>
        public DALDARA_RematAgeingAnalysis()
        {
        }

        #region "Function - Report ReMat Ageing Analysis "


        /// <summary>
        /// On the query-error, success and exception paths the ref message is assigned before
        /// returning. On the denied path it keeps whatever Authorize left in it. ShowValuation
        /// defaults to false, so callers that leave it out get the non-valuation fragments.
        /// </summary>
        public System.Data.DataTable RematAgeingAnalysis(string UserName, string Password, string DataString, int FirmNumber,
                                                    DateTime FromDate, DateTime ToDate, RematRequestType TypeofRematRequest, int PreviousDays,
                                                    string FromRTACode, string ToRTACode, string FromRTAName, string ToRTAName, string FiredFrom,
                                                    ref string RematAgeingAnalysis_ErrorMessage, bool ShowValuation = false)
        {

            // Created up front so the catch block has a table to return when an exception happens
            // before ExecuteQuery has produced one.
            System.Data.DataTable tblReportResult = new DataTable();
            string strSQL = string.Empty;
            // Filled by ExecuteQuery through ref and then inspected to decide between the error
            // exit and the success exit.
            string sErrMsg = string.Empty;
            try
            {
                // These three assignments must come before Authorize and ExecuteQuery, since both
                // receive this instance and run after them.
                this.OraUserName = UserName;

                this.OraPassword = Password;

                this.OraDataString = DataString;

                // A denied firm returns a new empty table rather than tblReportResult, so this
                // path returns a different object from every other exit. The error text here comes
                // only from Authorize through the shared ref parameter.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref RematAgeingAnalysis_ErrorMessage))
                {
                    return new DataTable();
                }

                // This is the first of three similar blocks. Each block appends a run of fixed
                // fragments, then 440989 and 580071, then one block-specific fragment, the firm
                // number, FromDate and an end-date part. The ids differ between blocks in places,
                // so each block has to be edited on its own.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440304));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440337));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(112057));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(112229));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(112338));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(112397));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(84993));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440410));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(85117));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(85228));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440535));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(441564));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(441603));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(441785));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(441919));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(442121));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440989));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580071));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580148));
                // The firm number is joined after fragment 441133 with plain concatenation rather
                // than through Append. The next two blocks use the same pairing, while the
                // firm-number join further down uses fragment 581695 instead.
                strSQL = strSQL + EmbeddedStringReader.ReadString(441133) + FirmNumber.ToString();
                // FromDate and ToDate go through string.Format rather than being concatenated
                // directly. Keep any new date condition on the same path so every block formats
                // dates the same way.
                strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(516112), FromDate));
                // In this first block the end date is always applied whatever the account type,
                // whereas the next two blocks make it depend on the account type.
                strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(580286), ToDate));
                // The second block starts here and follows the first block's pattern up to the
                // end-date part.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(442731));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(442768));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(442950));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(443104));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440989));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580071));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580383));
                strSQL = strSQL + EmbeddedStringReader.ReadString(441133) + FirmNumber.ToString();
                strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(516112), FromDate));
                // The account type for this instance is fetched and tested against two stored
                // values. A match on either formats ToDate into fragment 580506. Otherwise the
                // fixed fragment 580599 is appended and ToDate plays no part in this block.
                // Because || short-circuits, GetAccountType runs once when the first test matches
                // and twice when it does not.
                if (SharedInstanceHolder162.Matches(AccountTypeProvider.GetAccountType(this), EmbeddedStringReader.ReadString(7358)) || SharedInstanceHolder162.Matches(AccountTypeProvider.GetAccountType(this), EmbeddedStringReader.ReadString(7103)))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(580506), ToDate));
                }
                else
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580599));
                }
                // The third block starts here and repeats the second block's shape with its own
                // leading fragments and 580690 before the firm number.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444006));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444212));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444249));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444431));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444585));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(444769));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(440989));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580071));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580690));
                strSQL = strSQL + EmbeddedStringReader.ReadString(441133) + FirmNumber.ToString();
                strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(516112), FromDate));
                // The same account-type test is run again rather than reusing the earlier result,
                // so across both tests GetAccountType can run up to four times per call.
                if (SharedInstanceHolder162.Matches(AccountTypeProvider.GetAccountType(this), EmbeddedStringReader.ReadString(7358)) || SharedInstanceHolder162.Matches(AccountTypeProvider.GetAccountType(this), EmbeddedStringReader.ReadString(7103)))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(580506), ToDate));
                }
                else
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580599));
                }
                // From here on the fragments carry no dates. The firm number appears once more
                // below.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(445378));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(445582));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580850));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(580887));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581047));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581277));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581501));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581604));
                // The firm number is joined after fragment 581695 with plain concatenation, like
                // the three earlier joins after 441133.
                strSQL = strSQL + EmbeddedStringReader.ReadString(581695) + FirmNumber.ToString();
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581748));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581803));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(446868));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(447050));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(581866));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582038));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582220));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582307));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582434));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(33889));
                // The nine fragments from 582596 through 448775 are the same ids, in the same
                // order, that the Pending case appends later. Because the two runs are written out
                // separately, an edit to one does not reach the other. Fragment 33889 recurs four
                // times in this stretch and 449091 twice.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582596));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(282683));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448522));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582770));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(282981));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448700));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(283113));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(34046));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448775));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448812));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449006));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(33889));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449091));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449168));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449231));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(33889));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449091));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449298));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449361));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(33889));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582596));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449424));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(34046));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(449625));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582845));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583027));
                // ShowValuation is tested at three points. Here it chooses between 450411 and
                // 450609, and the two later tests only add fragments when it is true. So with
                // false, 450609 is the only valuation-related fragment the query gets.
                if (ShowValuation)
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(450411));
                }
                else
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(450609));
                }
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583110));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583354));
                // This is the second valuation point: it adds one fragment when true and nothing
                // when false.
                if (ShowValuation)
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451181));
                }
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451248));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451355));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451462));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451575));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451717));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(451851));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(452033));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(452175));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583536));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583615));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(452702));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583698));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(452548));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583775));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(452856));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583852));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(453395));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(583990));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(584122));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(584181));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(584294));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(584426));
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(584539));
                // This is the third valuation point: it adds two fragments when true and nothing
                // when false.
                if (ShowValuation)
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(453858));
                    strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(454006));
                }
                // CombinedText is appended through string.Format after a text replacement has
                // been applied to it, and only when that text is not empty.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // string.Replace returns a new string, so the stored value of CombinedText is
                    // left unchanged. Only the copy formatted into fragment 72369 has one stored
                    // string swapped for another.
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
                }
                // The day limit is added only when PreviousDays is greater than a stored integer
                // threshold, so a value equal to the threshold adds nothing. Like the firm number,
                // the limit is joined by concatenation rather than through Append.
                if (PreviousDays > EmbeddedBlobReader.ReadInt(19548))
                {
                    strSQL = strSQL + EmbeddedStringReader.ReadString(454180) + PreviousDays.ToString();
                }
                // The four code and name bounds are independent of each other. Each is added only
                // when it is non-null and non-empty, so any mix of them can be given, and four
                // empty values add no bound.
                if (!string.IsNullOrEmpty(FromRTACode))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(584644), FromRTACode));
                }
                if (!string.IsNullOrEmpty(ToRTACode))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(584695), ToRTACode));
                }
                if (!string.IsNullOrEmpty(FromRTAName))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(584746), FromRTAName));
                }
                if (!string.IsNullOrEmpty(ToRTAName))
                {
                    strSQL = SharedInstanceHolder90.Append(strSQL, string.Format(EmbeddedStringReader.ReadString(584797), ToRTAName));
                }

                // Any value with no case here appends nothing. That includes All and any
                // out-of-range integer cast to the enum.
                switch (TypeofRematRequest)
                {
                    // Pending is the only case that appends more than one fragment. It appends
                    // eleven, opened by 455033 and closed by 455060.
                    case RematRequestType.Pending:
                        {
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(455033));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582596));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(282683));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448522));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(582770));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(282981));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448700));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(283113));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(34046));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(448775));
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(455060));
                            break;
                        }
                    // Rejected and Accepted each append a single fragment of their own.
                    case RematRequestType.Rejected:
                        {
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(455101));
                            break;
                        }
                    case RematRequestType.Accepted:
                        {
                            strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(455166));
                            break;
                        }
                }
                // This closing fragment is appended for every request type and after all optional
                // parts, so anything new added to the query must go before it.
                strSQL = SharedInstanceHolder90.Append(strSQL, EmbeddedStringReader.ReadString(455231));
                // Runs the assembled text on the connection configured above. The returned table
                // replaces the empty one made at the start, and sErrMsg receives the status that
                // is checked next.
                tblReportResult = this.ExecuteQuery(strSQL, ref sErrMsg);

                // Success is judged by comparing a slice of sErrMsg, whose start and length come
                // from stored integers, with stored string 1692. The third argument turns on
                // case-insensitive comparison when its stored integer is non-zero. If sErrMsg is
                // shorter than the slice, Substring throws ArgumentOutOfRangeException and the
                // catch block below handles it.
                if (string.Compare(sErrMsg.Substring(EmbeddedBlobReader.ReadInt(19552), EmbeddedBlobReader.ReadInt(19556)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19560) != 0) != 0)
                {
                    // When the comparison does not match, the message combines sErrMsg with
                    // SingletonHolder96.Current(). The table from ExecuteQuery is then returned
                    // without its TableName being set.
                    RematAgeingAnalysis_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(584848), sErrMsg, SingletonHolder96.Current());
                    return tblReportResult;
                }

                // TableName is set only on success, and it uses the same stored string that the
                // catch block passes to BuildErrorMessage.
                tblReportResult.TableName = EmbeddedStringReader.ReadString(584899);
                // On success the message is set to the same stored string the check above compares
                // against, so a caller can test the message the same way.
                RematAgeingAnalysis_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return tblReportResult;
            }
            catch (Exception ex)
            {
                // Any exception raised from the credential assignments through the status check
                // ends up here. BuildErrorMessage receives the exception, a stored integer and two
                // stored strings, and its result replaces the ref message.
                RematAgeingAnalysis_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19564), EmbeddedStringReader.ReadString(584938), EmbeddedStringReader.ReadString(584899));
                // The returned table is the empty one from the start if the failure came before
                // ExecuteQuery returned. Otherwise it is the table ExecuteQuery produced.
                return tblReportResult;
            }
        }
        #endregion
    }
}
