/*
 * Builds one SQL text for a client's global bill by joining text fragments read from
 * EmbeddedStringReader with the escaped client code, the record count and a start/end date pair,
 * then runs it through ExecuteQuery. The includeTax flag picks one of two layouts, each made of
 * six repeated sections and a closing block. The includeDetails flag decides whether each section
 * adds its extra fragment. The method reads includeTax, includeDetails, recordCount, startDate and
 * endDate from the class state, so these must be set before the call. It writes its result to
 * reportTable on success and writes to billingCycle only on failure.
 */
using System;
using Support;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        /// <summary>
        /// Returns nothing; the outcome is read from the fields afterwards. reportTable holds the
        /// named result table on success, and billingCycle holds error text on failure. On success
        /// billingCycle is not touched, so it keeps whatever value it had before the call.
        /// </summary>
        private void BuildGlobalBill(string clientCode)
        {
            // Starts empty and is filled by ExecuteQuery through its ref parameter. The check
            // below reads it only after the query has run.
            string errorMessage = string.Empty;
            // The query grows only by appending, so the order of the calls below is the order of
            // the SQL text. Moving a single append changes the statement the database receives.
            string SQLQuery = string.Empty;
            try
            {
                // Both layouts share this same two-fragment prefix and client code, so an edit
                // here changes the tax and non-tax queries alike.
                SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155110);
                SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155163);
                // A null client code becomes an empty string, and each single quote is doubled
                // before it goes into the text. For example, O'Neil is appended as O''Neil, which
                // keeps the surrounding quoted literal in the fragments intact. Text from the
                // fragment that follows is appended straight after the code with no separator
                // added here.
                SQLQuery = SQLQuery + (clientCode ?? string.Empty).Replace("'", "''");
                SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155172);
                // The two branches differ in their section fragments and in where the shared
                // pieces sit. Tax sections append fragment 155959 after the dates and use a
                // different optional fragment per section. Non-tax sections skip 155959 and always
                // use 161313 as the optional fragment.
                if (includeTax)
                {
                    // Each section opens with 155179 and ends with 47160. Between them come one to
                    // three section-specific fragments, then the shared tail: 155676, the record
                    // count, 133380, the date pair, and 155959 plus the optional fragment. Keeping
                    // this shape intact in every section matters because the sections are appended
                    // back to back.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155252);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155476);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    // recordCount is appended through ToString with nothing added in between. A
                    // count of 50, for example, puts the characters 50 directly after fragment
                    // 43976. The same fragment-plus-count pair repeats in every section of both
                    // branches.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    // The dates go through string.Format in a pair, start then end, in every
                    // section. Both repeats need the same pair in the same order.
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    // string.Format with no provider formats endDate under the current culture,
                    // using whatever placeholder and format the fragment holds. The text produced
                    // can therefore change with the machine's culture settings.
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    // When details are wanted, nothing is added here, and the section runs
                    // straight from 155959 to its closing fragment.
                    if (!includeDetails)
                    {
                        // Each tax section has its own optional fragment: 156032, 156535, 157077,
                        // 157605, 158139 and 158630 in order. Unlike the non-tax branch, they
                        // cannot be swapped with one another.
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156032);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Second tax section. It repeats the opening, shared tail and close of the
                    // first; only the two fragments after the opener and the optional fragment
                    // differ.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156087);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156299);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156535);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Third tax section, with three specific fragments. Its first one, 156594,
                    // also opens the third non-tax section, so both branches pick up any change to
                    // it.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156594);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156754);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156978);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157077);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Fourth tax section. Fragment 157138 is shared with the fourth non-tax
                    // section.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157138);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157276);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157506);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157605);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Fifth tax section. Fragment 157672 is shared with the fifth non-tax section.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157672);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157810);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158040);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158139);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Sixth and last repeated tax section, with two specific fragments, before the
                    // closing block.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158206);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158430);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155959);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158630);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // The closing block differs in shape from the sections. It opens with fifteen
                    // fragments and uses 149638, not 43976, in front of the record count. It then
                    // appends the date pair before 160330, whereas the non-tax closing block
                    // places 160330 before its dates.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158693);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158770);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158900);
                    // The closing blocks of the two branches share 158693 through 159164 and
                    // 159545 through 160085. Only the two fragments after 159164 differ, so these
                    // shared runs must be edited in both places together.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158935);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159040);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159121);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159164);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159243);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159383);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159545);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159761);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159830);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159915);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160000);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160085);
                    // This is the second place the record count enters the tax query's closing
                    // block, with the same direct ToString append used in every section.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(149638) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160243);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160330);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160498);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160628);
                    // Without details, seven fragments are added here. The non-tax closing block
                    // adds only 161313 at its matching point.
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160675);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160694);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160717);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160792);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160841);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160854);
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160901);
                    }
                    // This ends the tax query. Nothing more is appended before ExecuteQuery runs.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160924);
                }
                else
                {
                    // The non-tax layout has six sections like the tax one. Each section goes
                    // straight from the date pair to the optional fragment, with no 155959 in
                    // between.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160957);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161161);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    // Same record-count append as in the tax sections. A different recordCount
                    // changes every section's text in the same way.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    // Every non-tax section and the non-tax closing block use the same optional
                    // fragment, 161313. Changing it affects all seven places at once.
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Second non-tax section, with two specific fragments, followed by the shared
                    // tail.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161370);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161572);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Third non-tax section. It starts with 156594, the same first fragment as the
                    // third tax section, followed by two fragments of its own.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(156594);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161750);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161922);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Fourth non-tax section, sharing 157138 with the fourth tax section.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157138);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162005);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162183);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Fifth non-tax section, sharing 157672 with the fifth tax section.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(157672);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162266);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162444);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    // Sixth non-tax section, with two specific fragments, before the closing
                    // block.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155179);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162527);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162731);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(155676);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(133380);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(47160);

                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158693);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158770);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158900);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(158935);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159040);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159121);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159164);
                    // These two fragments are the only part of the opening run that differs from
                    // the tax closing block.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(162883);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(163004);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159545);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159761);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159830);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(159915);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160000);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160085);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(149638) + recordCount.ToString();
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160243);
                    // In the tax closing block this fragment comes after the dates; here it comes
                    // before them. Keeping each order matters if the fragments are ever merged.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160330);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                    SQLQuery = SQLQuery + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                    if (!includeDetails)
                    {
                        SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(161313);
                    }
                    // Here 160498 follows the optional fragment, whereas in the tax closing block
                    // it precedes it. The three fragments after it end the non-tax query.
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(160498);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(163142);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(163247);
                    SQLQuery = SQLQuery + EmbeddedStringReader.ReadString(163364);
                }

                // Both branches reach this single call with the whole statement. The table it
                // returns is stored before any error check, so reportTable is replaced even when
                // the check below then reports a failure.
                reportTable = ExecuteQuery(SQLQuery, ref errorMessage);
                // Compares a fixed slice of errorMessage, whose start and length come from
                // EmbeddedBlobReader, against a stored string. Whether the comparison ignores case
                // depends on whether a third blob value is non-zero. Any mismatch counts as a
                // failure, so if ExecuteQuery changes its message format, these values must change
                // with it.
                if (string.Compare(errorMessage.Substring(EmbeddedBlobReader.ReadInt(6364), EmbeddedBlobReader.ReadInt(6368)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6372) != 0) != 0)
                {
                    // The error text combines the message from ExecuteQuery with the value of
                    // SingletonHolder96.Current(). The early return skips naming the table, so a
                    // failed run leaves reportTable unnamed.
                    billingCycle = string.Format(EmbeddedStringReader.ReadString(140236), errorMessage, SingletonHolder96.Current());
                    return;
                }
                // The table is named only after the error check passes. A table that has this name
                // therefore came from a run that passed the check.
                reportTable.TableName = EmbeddedStringReader.ReadString(134328);
            }
            catch (Exception ex)
            {
                // Any exception raised while building, running or exporting the query ends here.
                // That includes a failed string lookup, an error from string.Format or the
                // Substring overflow above. The exception is turned into billingCycle text, and
                // the method returns normally without rethrowing.
                billingCycle = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6376), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(140271));
            }
        }
    }
}
