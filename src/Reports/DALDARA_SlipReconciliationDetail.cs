/*
 * Builds one report query as a single text string from embedded fragments, runs it for a firm and
 * a date range, and returns the result as a DataTable. The call first fills the inherited
 * connection members from its arguments and lets MethodCheck decide whether to go on. A common
 * header is then appended, followed by whichever of four near-identical query blocks
 * InstructionType selects, each with its own report parameter value. ExecuteQuery's result is
 * accepted only when the error text it returns starts with the success string. Every outcome is
 * reported back through the ref error message, and no exception leaves the method.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Report class for slip reconciliation detail; connection state (user, password, database
    /// string) is inherited from DALDARA_Connection and set per call.
    /// </summary>
    public sealed class DALDARA_SlipReconciliationDetail : DALDARA_Connection
    {
        /// <summary>
        /// The class declares no state of its own, so nothing is prepared here. Each call to
        /// SlipReconciliationDetail must supply its own credentials and database string.
        /// </summary>
        public DALDARA_SlipReconciliationDetail()
        {
        }

        /// <summary>
        /// Returns the report table on success. On a failed credential or firm check, an empty
        /// query, or a query error, it returns a new empty table and sets the error message. On
        /// an exception it returns the empty table created at entry, with the message built from
        /// the exception.
        /// </summary>
        public DataTable SlipReconciliationDetail(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, int InstructionType, string BranchCode, string FiredFrom, ref string SlipReconciliationDetail_ErrorMessage)
        {
            // Declared before the try so the catch block can reach and return it. ExecuteQuery
            // later replaces this reference, so what the catch hands back depends on how far the
            // method got before the exception.
            DataTable objDT = new DataTable();
            try
            {
                // The three inherited connection members are overwritten on every call, before the
                // check runs. A failed check therefore still leaves them holding this call's
                // values. Because they are set on the instance, a later call on the same instance
                // replaces them.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // MethodCheck receives the caller tag and the firm number, and can write its own
                // text into the ref message. On false the method stops here with a new empty
                // table, and no query text is built or run.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref SlipReconciliationDetail_ErrorMessage))
                    return new DataTable();
                // str collects the whole query text. strQueryError receives the error text from
                // ExecuteQuery, strInstructionClause holds an optional clause, and the four report
                // parameter strings hold the values chosen below, one for each query block.
                String str = String.Empty;
                String strQueryError = String.Empty;
                String strInstructionClause = String.Empty;
                String strReportParameter = String.Empty;
                String strReportParameter1 = String.Empty;
                String strReportParameter2 = String.Empty;
                String strReportParameter3 = String.Empty;

                // strReportParameter gets a default value that is replaced only when
                // InstructionType equals one of two looked-up numbers. If both lookups returned
                // the same number, the else-if means the first match wins. This value is used only
                // by the first query block.
                strReportParameter = EmbeddedStringReader.Get(290816);
                if (InstructionType == EmbeddedBlobReader.Lookup(10072))
                {
                    strReportParameter = EmbeddedStringReader.Get(290831);
                }
                else if (InstructionType == EmbeddedBlobReader.Lookup(10076))
                {
                    strReportParameter = EmbeddedStringReader.Get(290838);
                }
                // These three values do not depend on InstructionType, and each is used by exactly
                // one later block: parameter 1 by the second block, 2 by the third and 3 by the
                // fourth.
                strReportParameter1 = EmbeddedStringReader.Get(290845);
                strReportParameter2 = EmbeddedStringReader.Get(290889);
                strReportParameter3 = EmbeddedStringReader.Get(290896);

                // These header fragments are appended for every InstructionType, before any block,
                // so every query starts with the same text whatever branch runs later. Append's
                // result replaces str each time; a call without the assignment back to str would
                // leave the string unchanged and silently lose that fragment.
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(335921));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(335958));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336120));
                // FirmNumber goes through string.Format here rather than being concatenated as
                // text.
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(336177), (object)FirmNumber));
                // The extra filter on CombinedText is added only when CombinedText is not empty. It
                // is passed through Replace with the same string as both arguments
                // before being built into a parameter.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    // The format string takes one argument, the processed CombinedText.
                    // CombinedText is read from the instance and not from this method's
                    // parameters, so its value comes from whatever set it before the call.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72392))));
                }
                // The remaining header fragments follow the optional CombinedText filter. The
                // filter therefore sits in the middle of the header, not at its end, and moving it
                // changes where it lands in the query text.
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336234));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336243));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336266));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(112057));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(112229));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(112338));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(112397));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(84993));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336327));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(85117));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(85228));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336394));

                // strInstructionClause stays empty unless InstructionType matches this one
                // looked-up number. The clause is then appended after each of the first three
                // blocks below, whether or not that block itself ran.
                if (InstructionType == EmbeddedBlobReader.Lookup(10080))
                {
                    strInstructionClause = EmbeddedStringReader.Get(47160);
                }

                // The first block serves three InstructionType values. All four blocks share most
                // fragments in the same order. They differ in a few inner fragments, in their
                // closing fragments, and in which report parameter they pass to the two format
                // strings that take one. A change to a shared fragment usually has to be made in
                // all four blocks.
                if (InstructionType == EmbeddedBlobReader.Lookup(10084) || InstructionType == EmbeddedBlobReader.Lookup(10088) || InstructionType == EmbeddedBlobReader.Lookup(10092))
                {
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336497));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336610));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336657));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336714));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336761));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336814));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336861));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336916));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336963));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337020));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337120));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337167));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337276));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337416));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337467));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337552));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337716));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337884));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337977));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338199));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338250));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338331));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338402));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338499));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338614));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338713));
                    // FirmNumber is joined here with + and ToString instead of going through
                    // Append or a format string. This join bypasses Append, and the same pattern
                    // repeats at the matching point of every block.
                    str = str + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                    // The same format string is used at this point in all four blocks; only the
                    // argument changes. It is strReportParameter here, then strReportParameter1, 2
                    // and 3 in the later blocks.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338830), strReportParameter));
                    // FromDate and ToDate are passed as objects to string.Format, so any
                    // conversion or formatting of the date happens there, not here.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338889), (object)FromDate));
                    // ToDate follows FromDate in the text. The two dates are never compared, so a
                    // FromDate later than ToDate is passed through unchanged and any effect of
                    // that range shows only in the query result.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338978), (object)ToDate));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(87304));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339144));
                    // This is the block's second use of its report parameter, with a different
                    // format string. Changing which parameter a block uses means changing both of
                    // these format calls.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339229), strReportParameter));
                    // FirmNumber enters the block a second time here, now through a format string.
                    // The earlier join inside the block used ToString, so a block carries the firm
                    // number twice, besides the header's own use.
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339318), (object)FirmNumber));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339389));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339470));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339549));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339713));
                }
                // Appends the instruction clause after the first block. When InstructionType did
                // not match the clause's lookup, the clause is the empty string set at the top.
                str = SharedInstanceHolder90.Append(str, strInstructionClause);

                // The second block serves two further InstructionType values and uses
                // strReportParameter1. It replaces two inner fragments of the first block and ends
                // with two closing fragments where the first block has one.
                if (InstructionType == EmbeddedBlobReader.Lookup(10096) || InstructionType == EmbeddedBlobReader.Lookup(10100))
                {
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336497));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336610));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336657));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336714));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336761));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336814));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336861));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336916));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336963));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337020));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337120));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337167));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337276));
                    // This fragment, together with one a few steps later, is where this block
                    // departs from the first block's inner sequence. The fragments between them
                    // and the firm join repeat the first block unchanged.
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339824));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337467));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337552));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337716));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337884));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339937));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338199));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338250));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338331));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338402));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338499));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338614));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338713));
                    str = str + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338830), strReportParameter1));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338889), (object)FromDate));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338978), (object)ToDate));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(87304));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339144));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339229), strReportParameter1));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339318), (object)FirmNumber));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339389));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339470));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339549));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340161));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340282));
                }
                // The clause is appended again after the second block. A matching InstructionType
                // thus places the same clause after each of the first three blocks.
                str = SharedInstanceHolder90.Append(str, strInstructionClause);

                // The third block uses strReportParameter2. Besides its own inner fragments, it
                // swaps out two fragments that the first two blocks share: one in the middle group
                // and one just before the firm join. It closes with its own pair of fragments.
                if (InstructionType == EmbeddedBlobReader.Lookup(10104) || InstructionType == EmbeddedBlobReader.Lookup(10108))
                {
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336497));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336610));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336657));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336714));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336761));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336814));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336861));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336916));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336963));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337020));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337120));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337167));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340365));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337416));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337467));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337552));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337716));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337884));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340511));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338199));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340747));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338331));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338402));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338499));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338614));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338713));
                    str = str + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338830), strReportParameter2));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338889), (object)FromDate));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338978), (object)ToDate));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(87304));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339144));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339229), strReportParameter2));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339318), (object)FirmNumber));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339389));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339470));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(340834));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(341004));
                }
                // This is the last place the clause is appended; nothing adds it after the fourth
                // block.
                str = SharedInstanceHolder90.Append(str, strInstructionClause);

                // The fourth block uses strReportParameter3. It differs from the first block in
                // one inner fragment pair and in its two closing fragments. Everything else,
                // including the firm and date arguments, is built the same way.
                if (InstructionType == EmbeddedBlobReader.Lookup(10112) || InstructionType == EmbeddedBlobReader.Lookup(10116))
                {
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336497));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336610));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336657));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336714));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336761));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336814));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336861));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336916));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(336963));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337020));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337120));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337167));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337276));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(341113));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337467));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337552));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337716));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(337884));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(341192));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338199));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338250));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338331));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338402));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338499));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338614));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(338713));
                    str = str + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338830), strReportParameter3));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338889), (object)FromDate));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(338978), (object)ToDate));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(87304));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339067));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339144));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339229), strReportParameter3));
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.Get(339318), (object)FirmNumber));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339389));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339470));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(339549));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(341428));
                    str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.Get(341549));
                }

                // Checks the assembled text before running it. When it is empty, the message is
                // built from a looked-up prefix followed by InstructionType's text (for example a
                // value of 7 appends "7"), and a new empty table is returned without calling
                // ExecuteQuery.
                if (string.IsNullOrEmpty(str))
                {
                    SlipReconciliationDetail_ErrorMessage = SharedInstanceHolder90.Append(EmbeddedStringReader.Get(311500), InstructionType.ToString());
                    return new DataTable();
                }
                // ExecuteQuery fills strQueryError through ref, and the check below depends
                // entirely on that text. The returned table is assigned to objDT before the check.
                // If the check throws, the catch returns this table rather than the empty one made
                // at entry.
                objDT = ExecuteQuery(str, ref strQueryError);
                // A fixed-position prefix of strQueryError is compared against the same string
                // (1692) that is later stored as the success message. A non-zero result from
                // string.Compare is treated as failure. Any change to how the success message is defined
                // must keep it matching this prefix check.
                if (string.Compare(strQueryError.Substring(EmbeddedBlobReader.Lookup(10120), EmbeddedBlobReader.Lookup(10124)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(10128) != 0) != 0)
                {
                    // Reached when the compared prefix differs. The third Compare argument, a
                    // lookup tested against zero, turns case-insensitive comparison on or off. If
                    // strQueryError is shorter than the looked-up start plus length, Substring
                    // throws instead and the catch takes over. The message combines the raw query
                    // error with SingletonHolder96.Current(), and the table ExecuteQuery returned
                    // is dropped for a new empty one.
                    SlipReconciliationDetail_ErrorMessage = string.Format(EmbeddedStringReader.Get(311592), strQueryError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // Only the success path names the table. Every failure return gives a table whose
                // name was not set by this method.
                objDT.TableName = EmbeddedStringReader.Get(311641);
                // This overwrites anything MethodCheck wrote into the ref message earlier, so
                // after a successful call the message holds only the success string.
                SlipReconciliationDetail_ErrorMessage = EmbeddedStringReader.Get(1692);
                return objDT;
            }
            catch (Exception ex)
            {
                // Any exception during building, querying or exporting ends up here. The caller
                // gets the table object as it stood when the exception was thrown (the empty one
                // from entry if the query never returned), not a new empty table.
                SlipReconciliationDetail_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(10132), EmbeddedStringReader.Get(341598), EmbeddedStringReader.Get(341754));
                // No exception leaves this method. BuildErrorMessage receives the exception with
                // one looked-up number and two looked-up strings, and its result replaces the
                // message. Callers see failures only through that message and the table they get
                // back.
                return objDT;
            }
        }
    }
}
