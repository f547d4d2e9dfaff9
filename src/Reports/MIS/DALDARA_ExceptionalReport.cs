/*
 * Builds one SQL query text for a report over a firm's records, runs it through the inherited
 * connection layer, and hands back the resulting table. The caller passes credentials, a category
 * number and a set of optional filters. The category picks one of several query shapes, and the
 * filters are appended as extra clauses. Every fragment of SQL is fetched from
 * EmbeddedStringReader by numeric key, and every compared number comes from EmbeddedBlobReader.
 * Success or failure reaches the caller through the ref message, while the return value is a table
 * in both cases. The order of calls is fixed: set the connection values, run MethodCheck, build
 * the text, then execute.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// A sealed subclass of DALDARA_Connection. It has no fields of its own, so all state it
    /// touches lives on inherited members: OraUserName, OraPassword, OraDataString and
    /// CombinedText.
    /// </summary>
    public sealed class DALDARA_ExceptionalReport : DALDARA_Connection
    {
        /// <summary>
        /// Nothing is prepared here. Connection values arrive on each call to ExceptionalReport
        /// instead of through the constructor.
        /// </summary>
        public DALDARA_ExceptionalReport()
        {
        }

        /// <summary>
        /// Returns the query result, or an empty DataTable when the category is unknown,
        /// MethodCheck refuses, or the query reports an error. ExceptionalReport_ErrorMessage is
        /// overwritten on every path past a successful MethodCheck. On success it holds the same
        /// text that ErrorMsg is compared against at the end. The string filters are optional: null
        /// or empty means no clause. ClientType only adds a clause when it matches one of two
        /// looked-up values, and case 14 also adds one for any other value.
        /// </summary>
        public DataTable ExceptionalReport(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, bool IsAccountOpenDate, DateTime AccountOpenDate, int Category, double Amount, int ClientType, string BranchCode, string FromFamilyCode, string ToFamilyCode, string FinancialYear, string FiredFrom, ref string ExceptionalReport_ErrorMessage)
        {
            // Created before the try block so the catch handler can return it. If the failure
            // happens before ExecuteQuery, this is still the empty table created here.
            DataTable dtbl = new DataTable();
            try
            {
                // The credentials and data string go onto inherited fields before MethodCheck and
                // ExecuteQuery run. Any use of them by those inherited calls therefore sees this
                // request's values. The values remain on the instance after the call returns.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                // A false result stops the method before any SQL is built. The ref message is
                // passed straight through, so whatever MethodCheck wrote is what the caller
                // receives.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ExceptionalReport_ErrorMessage))
                    return new DataTable();

                // Each case below resets this to empty and then appends fragments in order. The
                // fragment order is the SQL order, so moving a line changes the query.
                string CommandText = string.Empty;
                // Filled by ExecuteQuery and inspected afterwards. It starts empty so it is never
                // null when the check after execution reads it.
                string ErrorMsg = string.Empty;
                // Category chooses the query shape. Cases 3, 6 and 7 share one body, and any value
                // outside 0 to 14 ends in the default branch without touching the database.
                switch (Category)
                {
                    // Case 0 and case 1 build almost the same text. They differ only in the fifth
                    // and sixth head fragments and in the fragment used to format Amount.
                    case 0:
                        CommandText = "";
                        // These unconditional fragments form the fixed head of the query. The same
                        // keys recur across cases, so editing one fragment's key here affects only
                        // this case.
                        CommandText += EmbeddedStringReader.Get(50346);
                        CommandText += EmbeddedStringReader.Get(496087);
                        CommandText += EmbeddedStringReader.Get(496297);
                        CommandText += EmbeddedStringReader.Get(496471);
                        CommandText += EmbeddedStringReader.Get(496645);
                        CommandText += EmbeddedStringReader.Get(496710);
                        CommandText += EmbeddedStringReader.Get(496858);
                        // FirmNumber is appended as its plain integer text. For example, firm 12
                        // becomes the characters "12" directly after fragment 58284, with no
                        // quoting.
                        CommandText += EmbeddedStringReader.Get(58284) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(497098);
                        CommandText += EmbeddedStringReader.Get(497171);
                        CommandText += EmbeddedStringReader.Get(497246);
                        CommandText += EmbeddedStringReader.Get(497319);
                        CommandText += EmbeddedStringReader.Get(497392);
                        CommandText += EmbeddedStringReader.Get(497465);
                        CommandText += EmbeddedStringReader.Get(497542);
                        CommandText += EmbeddedStringReader.Get(497615);
                        // The dates go through string.Format with no format provider, so their
                        // rendering follows the current culture unless the fragment carries its
                        // own format specifier.
                        CommandText += string.Format(EmbeddedStringReader.Get(497666), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(497749), ToDate);
                        // FinancialYear has its single quotes doubled before insertion. A null
                        // year comes back null from EscapeSqlText, and string.Format renders a
                        // null argument as an empty string.
                        CommandText += string.Format(EmbeddedStringReader.Get(497832), EscapeSqlText(FinancialYear));
                        // Only two ClientType values add a clause here, and they are mutually
                        // exclusive through the else-if. Any other value leaves the query
                        // unfiltered by client type. Each case reads its two comparison values
                        // from its own lookup keys.
                        if (ClientType == EmbeddedBlobReader.Lookup(18724))
                        {
                            CommandText += EmbeddedStringReader.Get(497895);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18728))
                        {
                            CommandText += EmbeddedStringReader.Get(497946);
                        }
                        // The account-open-date clause is appended only when the flag is set.
                        // AccountOpenDate is ignored otherwise, whatever it holds.
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498015), AccountOpenDate);
                        }
                        // A null or empty branch code adds no clause. Otherwise the code is quoted
                        // through EscapeSqlText, so a code such as A'1 reaches the SQL as A''1.
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498112), EscapeSqlText(BranchCode));
                        }
                        // The two family-code bounds are independent. Supplying only
                        // FromFamilyCode gives a one-sided range, and supplying neither gives no
                        // family filter at all.
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498169), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498228), EscapeSqlText(ToFamilyCode));
                        }
                        // CombinedText is an inherited member and is not set anywhere in this
                        // method. Its current value on the instance decides whether this clause
                        // appears.
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            // Before CombinedText is formatted into the clause, every occurrence
                            // of one fixed fragment in it is replaced by a case-specific fragment.
                            // Cases 0 and 1 substitute 498287, while other cases use 72453 or
                            // 80186, so the replacement depends on which query shape it lands in.
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(498287)));
                        }
                        // Fragment 498316 comes after all the optional filters. It must stay below
                        // them, or the filters would land past it in the statement.
                        CommandText += EmbeddedStringReader.Get(498316);
                        // Amount is formatted with the current culture. A value like 1500.5
                        // therefore appears with whatever decimal separator that culture uses.
                        CommandText += string.Format(EmbeddedStringReader.Get(498600), Amount);
                        // Fragment 498730 closes the text. Every case except case 9 ends with it.
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 1 repeats case 0 with different fifth and sixth head fragments and a
                    // different Amount fragment. Its ClientType comparisons use separate lookup
                    // keys, but they append the same two clauses as case 0.
                    case 1:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(50346);
                        CommandText += EmbeddedStringReader.Get(496087);
                        CommandText += EmbeddedStringReader.Get(496297);
                        CommandText += EmbeddedStringReader.Get(496471);
                        // These two keys are where case 1's head departs from case 0. Fragment
                        // 498775 also appears in cases 3, 6, 7 and 8.
                        CommandText += EmbeddedStringReader.Get(498775);
                        CommandText += EmbeddedStringReader.Get(498840);
                        CommandText += EmbeddedStringReader.Get(496858);
                        CommandText += EmbeddedStringReader.Get(58284) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(497098);
                        CommandText += EmbeddedStringReader.Get(497171);
                        CommandText += EmbeddedStringReader.Get(497246);
                        CommandText += EmbeddedStringReader.Get(497319);
                        CommandText += EmbeddedStringReader.Get(497392);
                        CommandText += EmbeddedStringReader.Get(497465);
                        CommandText += EmbeddedStringReader.Get(497542);
                        CommandText += EmbeddedStringReader.Get(497615);
                        CommandText += string.Format(EmbeddedStringReader.Get(497666), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(497749), ToDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(497832), EscapeSqlText(FinancialYear));
                        if (ClientType == EmbeddedBlobReader.Lookup(18732))
                        {
                            CommandText += EmbeddedStringReader.Get(497895);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18736))
                        {
                            CommandText += EmbeddedStringReader.Get(497946);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498015), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498112), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498169), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(498228), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(498287)));
                        }
                        CommandText += EmbeddedStringReader.Get(498316);
                        // Fragment 498988 replaces case 0's 498600. This makes the Amount
                        // condition the second place where cases 0 and 1 differ.
                        CommandText += string.Format(EmbeddedStringReader.Get(498988), Amount);
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 2 starts a different head that cases 4, 5, 12, 13 and 14 reuse in part.
                    // It has no Amount condition and no trailing fragment before the close.
                    case 2:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(499749);
                        CommandText += EmbeddedStringReader.Get(499850);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(500075);
                        CommandText += EmbeddedStringReader.Get(500148);
                        // FirmNumber is inserted twice in this case, once here and once further
                        // down. Both places take the same value, so the two parts of the query are
                        // bound to one firm.
                        CommandText += EmbeddedStringReader.Get(500221) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(500266);
                        CommandText += EmbeddedStringReader.Get(500301);
                        CommandText += EmbeddedStringReader.Get(500330);
                        CommandText += EmbeddedStringReader.Get(500393) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(500446);
                        CommandText += EmbeddedStringReader.Get(500525);
                        // Case 2 puts the financial year before the dates, while cases 0 and 1 put
                        // it after them. Each case keeps its own order because the fragments
                        // belong to different query shapes.
                        CommandText += string.Format(EmbeddedStringReader.Get(500602), EscapeSqlText(FinancialYear));
                        CommandText += string.Format(EmbeddedStringReader.Get(500669), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(500756), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18740))
                        {
                            // Cases 2 through 14 use fragments 500845 and 500896 for the two
                            // client-type clauses, in place of case 0's 497895 and 497946. The
                            // exception is case 9, which has its own pair.
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18744))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(500965), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            // The CombinedText substitution fragment here is 72453, the one shared
                            // by cases 2, 4, 5, 9, 11, 12, 13 and 14.
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        // Without an Amount condition, the query goes straight from the filters to
                        // the closing fragment.
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Three categories share one body. They differ only in the value formatted
                    // into fragment 502484 a few lines down.
                    case 3:
                    case 6:
                    case 7:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(501180);
                        CommandText += EmbeddedStringReader.Get(501257);
                        CommandText += EmbeddedStringReader.Get(501467);
                        CommandText += EmbeddedStringReader.Get(501639);
                        CommandText += EmbeddedStringReader.Get(498775);
                        CommandText += EmbeddedStringReader.Get(501811);
                        CommandText += EmbeddedStringReader.Get(501934);
                        CommandText += EmbeddedStringReader.Get(101181);
                        CommandText += EmbeddedStringReader.Get(79946);
                        CommandText += EmbeddedStringReader.Get(502184);
                        CommandText += EmbeddedStringReader.Get(502261);
                        CommandText += EmbeddedStringReader.Get(502338);
                        CommandText += EmbeddedStringReader.Get(502415);
                        // Key 35400 precedes the firm number in cases 3 through 8 and in cases 10
                        // through 13. Case 2's own head uses 500221 and 500393 instead.
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        // This body filters on ToDate only and never reads FromDate. For these
                        // categories the caller's FromDate has no effect.
                        CommandText += string.Format(EmbeddedStringReader.Get(394503), ToDate);
                        // The nested conditional maps Category to one looked-up value. Suppose
                        // Category equals the value stored at 18748: the argument becomes the
                        // value at 18764. If it equals the value at 18752, the argument is the
                        // value at 18760. Anything else, including the third category reaching
                        // this body, yields the value at 18756. The comparisons are against
                        // looked-up values, not the literal case labels.
                        CommandText += string.Format(EmbeddedStringReader.Get(502484), (Category == EmbeddedBlobReader.Lookup(18748) ? EmbeddedBlobReader.Lookup(18764) : (Category == EmbeddedBlobReader.Lookup(18752) ? EmbeddedBlobReader.Lookup(18760) : EmbeddedBlobReader.Lookup(18756))));
                        CommandText += EmbeddedStringReader.Get(502543);
                        CommandText += EmbeddedStringReader.Get(502600);
                        CommandText += EmbeddedStringReader.Get(502675);
                        // ToDate is formatted a second time into another part of the query. A
                        // caller therefore cannot give the two parts different end dates.
                        CommandText += string.Format(EmbeddedStringReader.Get(502740), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18768))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18772))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            // This body uses its own account-date fragment, 502849, together with
                            // the 5029xx/5030xx filter fragments. Cases 8 and 10 share the same
                            // set.
                            CommandText += string.Format(EmbeddedStringReader.Get(502849), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(502946), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503003), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503062), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            // Cases 3, 6, 7, 8 and 10 substitute fragment 80186 inside
                            // CombinedText.
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(80186)));
                        }
                        // Fragment 503121 and the Amount fragment 503403 follow the filters. Case
                        // 8 repeats this pair exactly.
                        CommandText += EmbeddedStringReader.Get(503121);
                        CommandText += string.Format(EmbeddedStringReader.Get(503403), Amount);
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 4 shares the first seven head fragments of case 2, then moves on to the
                    // 35400 firm join. Its only date condition is ToDate.
                    case 4:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(499749);
                        CommandText += EmbeddedStringReader.Get(499850);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(116994);
                        CommandText += EmbeddedStringReader.Get(503506);
                        // The firm number is inserted after 35400 and again after 503846. The same
                        // shape appears in cases 5, 9 and 12.
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(87304);
                        CommandText += EmbeddedStringReader.Get(503583);
                        CommandText += EmbeddedStringReader.Get(503660);
                        CommandText += EmbeddedStringReader.Get(503753);
                        CommandText += EmbeddedStringReader.Get(503846) + FirmNumber.ToString();
                        // ToDate alone bounds this case. FromDate is accepted but unused when
                        // Category is 4.
                        CommandText += string.Format(EmbeddedStringReader.Get(503911), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18776))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18780))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(500965), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 5 takes case 4's shape but swaps 87304 and 503583 for 504016 and
                    // 504095. It also filters on both FromDate and ToDate through fragments 504176
                    // and 504275.
                    case 5:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(499749);
                        CommandText += EmbeddedStringReader.Get(499850);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(116994);
                        CommandText += EmbeddedStringReader.Get(503506);
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(504016);
                        CommandText += EmbeddedStringReader.Get(504095);
                        CommandText += EmbeddedStringReader.Get(503660);
                        CommandText += EmbeddedStringReader.Get(503753);
                        CommandText += EmbeddedStringReader.Get(503846) + FirmNumber.ToString();
                        // The date range is written as two separate fragments. Either bound can be
                        // edited without touching the other.
                        CommandText += string.Format(EmbeddedStringReader.Get(504176), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(504275), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18784))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18788))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(500965), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 8 is the 3/6/7 body with one change. The formatted category value at
                    // 502484 is replaced by two fixed fragments, 504376 and 504463.
                    case 8:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(501180);
                        CommandText += EmbeddedStringReader.Get(501257);
                        CommandText += EmbeddedStringReader.Get(501467);
                        CommandText += EmbeddedStringReader.Get(501639);
                        CommandText += EmbeddedStringReader.Get(498775);
                        CommandText += EmbeddedStringReader.Get(501811);
                        CommandText += EmbeddedStringReader.Get(501934);
                        CommandText += EmbeddedStringReader.Get(101181);
                        CommandText += EmbeddedStringReader.Get(79946);
                        CommandText += EmbeddedStringReader.Get(502184);
                        CommandText += EmbeddedStringReader.Get(502261);
                        CommandText += EmbeddedStringReader.Get(502338);
                        CommandText += EmbeddedStringReader.Get(502415);
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(394503), ToDate);
                        // These two fixed fragments occupy the position where cases 3, 6 and 7
                        // insert their looked-up value.
                        CommandText += EmbeddedStringReader.Get(504376);
                        CommandText += EmbeddedStringReader.Get(504463);
                        CommandText += EmbeddedStringReader.Get(502543);
                        CommandText += EmbeddedStringReader.Get(502600);
                        CommandText += EmbeddedStringReader.Get(502675);
                        CommandText += string.Format(EmbeddedStringReader.Get(502740), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18792))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18796))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(502849), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(502946), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503003), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503062), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(80186)));
                        }
                        CommandText += EmbeddedStringReader.Get(503121);
                        CommandText += string.Format(EmbeddedStringReader.Get(503403), Amount);
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 9 has its own head and its own client-type and filter fragments. It
                    // skips the account-open-date filter entirely and ends with two fragments of
                    // its own instead of 498730.
                    case 9:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(504520);
                        CommandText += EmbeddedStringReader.Get(504595);
                        CommandText += EmbeddedStringReader.Get(504765);
                        CommandText += EmbeddedStringReader.Get(504945);
                        CommandText += EmbeddedStringReader.Get(505123);
                        CommandText += EmbeddedStringReader.Get(505303);
                        CommandText += EmbeddedStringReader.Get(505479);
                        CommandText += EmbeddedStringReader.Get(505645);
                        CommandText += EmbeddedStringReader.Get(505811);
                        CommandText += EmbeddedStringReader.Get(506015);
                        CommandText += EmbeddedStringReader.Get(506145);
                        // Key 43976 precedes the first firm number here. The second firm
                        // insertion, after 503846, matches cases 4, 5 and 12.
                        CommandText += EmbeddedStringReader.Get(43976) + FirmNumber.ToString();
                        CommandText += EmbeddedStringReader.Get(504016);
                        CommandText += EmbeddedStringReader.Get(503583);
                        CommandText += EmbeddedStringReader.Get(506204);
                        CommandText += EmbeddedStringReader.Get(506297);
                        CommandText += EmbeddedStringReader.Get(503846) + FirmNumber.ToString();
                        // FromDate and ToDate bound one range, and ToDate is then formatted again
                        // into fragment 68106. The end date therefore appears twice in this query.
                        CommandText += string.Format(EmbeddedStringReader.Get(506392), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(506497), ToDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(68106), ToDate);
                        CommandText += EmbeddedStringReader.Get(506604);
                        // The financial year comes after the dates in this case and is quoted
                        // through EscapeSqlText, like every other string parameter.
                        CommandText += string.Format(EmbeddedStringReader.Get(53399), EscapeSqlText(FinancialYear));
                        // Case 9 uses client-type fragments 506746 and 506916, which no other case
                        // uses.
                        if (ClientType == EmbeddedBlobReader.Lookup(18800))
                        {
                            CommandText += EmbeddedStringReader.Get(506746);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18804))
                        {
                            CommandText += EmbeddedStringReader.Get(506916);
                        }
                        // IsAccountOpenDate and AccountOpenDate have no effect for this category,
                        // because no account-date clause is appended.
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(507104), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(507157), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(507319), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        // The two closing fragments 507481 and 507556 stand in for the 498730 that
                        // other cases end with.
                        CommandText += EmbeddedStringReader.Get(507481);
                        CommandText += EmbeddedStringReader.Get(507556);
                        break;

                    // Case 10 opens with the four head fragments of case 3 and then builds a
                    // separate block. That block is bound to FirmNumber, FinancialYear and ToDate
                    // before the 3/6/7-style body follows.
                    case 10:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(501180);
                        CommandText += EmbeddedStringReader.Get(501257);
                        CommandText += EmbeddedStringReader.Get(501467);
                        CommandText += EmbeddedStringReader.Get(501639);
                        CommandText += EmbeddedStringReader.Get(507663);
                        CommandText += EmbeddedStringReader.Get(507793);
                        CommandText += EmbeddedStringReader.Get(508045);
                        CommandText += EmbeddedStringReader.Get(105483);
                        // Key 88280 precedes the first firm number in this case. FinancialYear and
                        // ToDate come right after it, in that order.
                        CommandText += EmbeddedStringReader.Get(88280) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(105556), EscapeSqlText(FinancialYear));
                        CommandText += string.Format(EmbeddedStringReader.Get(508225), ToDate);
                        CommandText += EmbeddedStringReader.Get(508326);
                        CommandText += EmbeddedStringReader.Get(101181);
                        CommandText += EmbeddedStringReader.Get(79946);
                        CommandText += EmbeddedStringReader.Get(502184);
                        CommandText += EmbeddedStringReader.Get(502261);
                        CommandText += EmbeddedStringReader.Get(502338);
                        CommandText += EmbeddedStringReader.Get(508411);
                        CommandText += EmbeddedStringReader.Get(502415);
                        // From here on the text mirrors the 3/6/7 body, with fragment 508411
                        // inserted just before 502415.
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(394503), ToDate);
                        CommandText += EmbeddedStringReader.Get(502543);
                        CommandText += EmbeddedStringReader.Get(502600);
                        CommandText += EmbeddedStringReader.Get(502675);
                        CommandText += string.Format(EmbeddedStringReader.Get(502740), ToDate);
                        // Fragment 508508 sits between the fixed body and the optional filters.
                        // The filters therefore follow it rather than 502740's clause directly.
                        CommandText += EmbeddedStringReader.Get(508508);
                        if (ClientType == EmbeddedBlobReader.Lookup(18808))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18812))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(502849), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(502946), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503003), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(503062), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(80186)));
                        }
                        // The tail here is three fragments: 508563, 508847 and the Amount fragment
                        // 508902. Cases 3 and 8 use two fragments at this point.
                        CommandText += EmbeddedStringReader.Get(508563);
                        CommandText += EmbeddedStringReader.Get(508847);
                        CommandText += string.Format(EmbeddedStringReader.Get(508902), Amount);
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 11 has neither a date-range nor an account-date filter. Dates enter
                    // only through the single two-argument format below.
                    case 11:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(509082);
                        CommandText += EmbeddedStringReader.Get(509203);
                        CommandText += EmbeddedStringReader.Get(509310);
                        // One fragment takes two placeholders, firm number first and ToDate
                        // second. A firm of 12 with ToDate in March fills the first placeholder
                        // with "12" and the second with that date in current-culture form,
                        // assuming the fragment numbers its placeholders in that order.
                        CommandText += string.Format(EmbeddedStringReader.Get(509470), FirmNumber, ToDate);
                        CommandText += EmbeddedStringReader.Get(509658);
                        CommandText += EmbeddedStringReader.Get(509715);
                        CommandText += EmbeddedStringReader.Get(503506);
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        // The client-type clauses follow the firm join directly, because this case
                        // has no date fragments in between.
                        if (ClientType == EmbeddedBlobReader.Lookup(18816))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18820))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        // The branch and family filters use the same fragments as cases 2, 4, 5,
                        // 12, 13 and 14.
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 12 matches case 5 fragment for fragment except for one key. Fragment
                    // 509792 stands where case 5 has 504016.
                    case 12:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(499749);
                        CommandText += EmbeddedStringReader.Get(499850);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(116994);
                        CommandText += EmbeddedStringReader.Get(503506);
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        // This single key is the only difference between categories 5 and 12.
                        CommandText += EmbeddedStringReader.Get(509792);
                        CommandText += EmbeddedStringReader.Get(504095);
                        CommandText += EmbeddedStringReader.Get(503660);
                        CommandText += EmbeddedStringReader.Get(503753);
                        CommandText += EmbeddedStringReader.Get(503846) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(504176), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(504275), ToDate);
                        if (ClientType == EmbeddedBlobReader.Lookup(18824))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18828))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(500965), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 13 builds two blocks. The first has its own head bound to the firm and
                    // both dates, and the second reuses case 2's head, so the query text carries
                    // the firm number three times.
                    case 13:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(509863);
                        CommandText += EmbeddedStringReader.Get(509934);
                        CommandText += EmbeddedStringReader.Get(456555);
                        // Key 363633 precedes the firm number, and FromDate and ToDate follow
                        // through fragments 456624 and 456711.
                        CommandText += EmbeddedStringReader.Get(363633) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(456624), FromDate);
                        CommandText += string.Format(EmbeddedStringReader.Get(456711), ToDate);
                        CommandText += EmbeddedStringReader.Get(510001);
                        CommandText += EmbeddedStringReader.Get(510064);
                        CommandText += EmbeddedStringReader.Get(510145);
                        CommandText += EmbeddedStringReader.Get(510242);
                        // The middle block is bound to the firm again, with ToDate alone through
                        // fragment 510408.
                        CommandText += EmbeddedStringReader.Get(510339) + FirmNumber.ToString();
                        CommandText += string.Format(EmbeddedStringReader.Get(510408), ToDate);
                        // From here the text repeats the head of case 2, with 510519 in place of
                        // 499850 and with 510721 added before the 35400 firm join.
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(499749);
                        CommandText += EmbeddedStringReader.Get(510519);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(116994);
                        CommandText += EmbeddedStringReader.Get(503506);
                        // Fragment 510721 is the only extra piece between the shared head and the
                        // firm join in this case.
                        CommandText += EmbeddedStringReader.Get(510721);
                        CommandText += EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                        if (ClientType == EmbeddedBlobReader.Lookup(18832))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18836))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(500965), AccountOpenDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // Case 14 reuses case 2's head up to the first firm number, with 510846 in
                    // place of 499749. Unlike every other case, it always appends both a
                    // client-type clause and a date clause.
                    case 14:
                        CommandText = "";
                        CommandText += EmbeddedStringReader.Get(499118);
                        CommandText += EmbeddedStringReader.Get(499195);
                        CommandText += EmbeddedStringReader.Get(499405);
                        CommandText += EmbeddedStringReader.Get(499577);
                        CommandText += EmbeddedStringReader.Get(510846);
                        CommandText += EmbeddedStringReader.Get(499850);
                        CommandText += EmbeddedStringReader.Get(499998);
                        CommandText += EmbeddedStringReader.Get(500075);
                        CommandText += EmbeddedStringReader.Get(500148);
                        CommandText += EmbeddedStringReader.Get(500221) + FirmNumber.ToString();
                        // Here the else branch appends fragment 510953 for any ClientType other
                        // than the two matched values. No client-type value leaves this case
                        // without a clause.
                        if (ClientType == EmbeddedBlobReader.Lookup(18840))
                        {
                            CommandText += EmbeddedStringReader.Get(500845);
                        }
                        else if (ClientType == EmbeddedBlobReader.Lookup(18844))
                        {
                            CommandText += EmbeddedStringReader.Get(500896);
                        }
                        else
                        {
                            CommandText += EmbeddedStringReader.Get(510953);
                        }
                        // Fragment 511006 is appended in both branches. When IsAccountOpenDate is
                        // false, ToDate takes the place of AccountOpenDate, so the same clause is
                        // bounded by the end date.
                        if (IsAccountOpenDate)
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(511006), AccountOpenDate);
                        }
                        else
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(511006), ToDate);
                        }
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(458129), EscapeSqlText(BranchCode));
                        }
                        if (!string.IsNullOrEmpty(FromFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501062), EscapeSqlText(FromFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(ToFamilyCode))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(501121), EscapeSqlText(ToFamilyCode));
                        }
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            CommandText += string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453)));
                        }
                        CommandText += EmbeddedStringReader.Get(498730);
                        break;

                    // An unknown category sets a fixed message and returns an empty table before
                    // ExecuteQuery. For example, Category 15 or -1 never reaches the database.
                    default:
                        ExceptionalReport_ErrorMessage = EmbeddedStringReader.Get(511105);
                        return new DataTable();
                }

                // ExecuteQuery runs the finished text and reports problems through ErrorMsg. The
                // table it returns replaces the one created at the top.
                dtbl = ExecuteQuery(CommandText, ref ErrorMsg);
                // A fixed slice of ErrorMsg is compared with fragment 1692, the same text written
                // to the caller on success below. The third argument makes the comparison
                // case-insensitive when lookup 18856 is nonzero. If ErrorMsg is shorter than the
                // slice requires, Substring throws, and control passes to the catch block.
                if (string.Compare(ErrorMsg.Substring(EmbeddedBlobReader.Lookup(18848), EmbeddedBlobReader.Lookup(18852)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(18856) != 0) != 0)
                {
                    // The caller's message carries ErrorMsg and a newline, combined through
                    // fragment 511158. An empty table is returned rather than whatever
                    // ExecuteQuery produced.
                    ExceptionalReport_ErrorMessage = string.Format(EmbeddedStringReader.Get(511158), ErrorMsg, Environment.NewLine);
                    return new DataTable();
                }
                // The table name is set only after the check passes. The same fragment, 511205, is
                // handed to BuildErrorMessage in the catch block.
                dtbl.TableName = EmbeddedStringReader.Get(511205);
                // On success the caller receives fragment 1692, which is the text that ErrorMsg
                // was compared against above.
                ExceptionalReport_ErrorMessage = EmbeddedStringReader.Get(1692);
                return dtbl;
            }
            catch (Exception ex)
            {
                // BuildErrorMessage composes the caller's message from the exception, a looked-up
                // number and two fixed fragments. The second fragment is the table name set on
                // success.
                ExceptionalReport_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(18860), EmbeddedStringReader.Get(511240), EmbeddedStringReader.Get(511205));
                // This returns dtbl as it stands. It is the starting empty table if the exception
                // came before ExecuteQuery, and the query's table if it came after.
                return dtbl;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal. For
        /// example, O'Neil becomes O''Neil. Null is returned as null rather than converted to an
        /// empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Only the single quote character is replaced. All other characters pass through
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
