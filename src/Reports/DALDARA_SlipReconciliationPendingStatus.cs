/*
 * Assembles query text for one firm and issue date from stored text pieces, runs it, and returns
 * the rows as a DataTable with a status message passed back through a ref string. The public
 * method stores the connection settings, checks firm access, then uses the instruction type to
 * choose which of five query blocks to build. AppendInstructionBlock builds each block in a fixed
 * order from text ids, the date, the firm number, a slip-type condition, an optional inherited
 * CombinedText filter and an optional branch filter. The inherited ExecuteQuery runs the result,
 * and the start of its returned message decides between success and failure.
 */
namespace sydaRio.Class.Reports
{
    using System;
    using System.Data;
    using System.IO;
    using sydaRio.Class.Utility;
    using Support;

    /// <summary>
    /// Adds no state of its own; it relies on the inherited connection fields, CombinedText,
    /// ExecuteQuery and BuildErrorMessage.
    /// </summary>
    public sealed class DALDARA_SlipReconciliationPendingStatus : DALDARA_Connection
    {
        public DALDARA_SlipReconciliationPendingStatus()
        {
        }

        /// <summary>
        /// Returns an empty table whenever authorization fails, no block is built or the query
        /// message signals failure, and sets the ref message in each of those cases.
        /// </summary>
        public DataTable SlipReconciliationPendingStatus(string UserName, string Password, string DataString, int FirmNumber, DateTime AsonIssueDate, int InstructionType, string BranchCode, string FiredFrom, ref string SlipReconciliationPendingStatus_ErrorMessage)
        {
            DataTable retDT = new DataTable();

            try
            {
                // These are stored on the inherited connection fields before this instance is
                // handed to Authorize and later used for ExecuteQuery.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref SlipReconciliationPendingStatus_ErrorMessage))
                {
                    // The error message is left as Authorize set it through its ref parameter.
                    return new DataTable();
                }

                string sqlString = string.Empty;
                string Query_ErrorMessage = string.Empty;
                string Condition = string.Empty;
                string Fifth_SlipType_Condition = string.Empty;
                string SlipType_Condition = string.Empty;
                string Second_SlipType_Condition = string.Empty;
                string Third_SlipType_Condition = string.Empty;
                string Fourth_SlipType_Condition = string.Empty;

                Fifth_SlipType_Condition = EmbeddedStringReader.Get(341803);
                // This default slip-type condition is used only by the first block, and two
                // instruction types replace it below.
                SlipType_Condition = EmbeddedStringReader.Get(290816);

                if (InstructionType == EmbeddedBlobReader.Lookup(10136))
                {
                    SlipType_Condition = EmbeddedStringReader.Get(290831);
                }
                else if (InstructionType == EmbeddedBlobReader.Lookup(10140))
                {
                    SlipType_Condition = EmbeddedStringReader.Get(290838);
                }

                // The second to fourth blocks use these fixed conditions in place of
                // SlipType_Condition, and the fifth block uses the one read above.
                Second_SlipType_Condition = EmbeddedStringReader.Get(290845);
                Third_SlipType_Condition = EmbeddedStringReader.Get(290889);
                Fourth_SlipType_Condition = EmbeddedStringReader.Get(290896);

                if (InstructionType == EmbeddedBlobReader.Lookup(10144))
                {
                    // Condition stays empty for every other type; when set, it is appended four
                    // times, once after each of the first four block checks, whether or not that
                    // block was built.
                    Condition = EmbeddedStringReader.Get(47160);
                }

                // Doubling single quotes keeps a quote inside the branch code within a quoted
                // literal; a null code stays null and AppendInstructionBlock then skips the branch
                // filter.
                string EscapedBranchCode = BranchCode == null ? null : BranchCode.Replace("'", "''");

                // The five checks are independent ifs rather than else-ifs, so each one whose
                // lookups match appends its block to the same string, in order.
                if (InstructionType == EmbeddedBlobReader.Lookup(10148) || InstructionType == EmbeddedBlobReader.Lookup(10152) || InstructionType == EmbeddedBlobReader.Lookup(10156))
                {
                    sqlString = AppendInstructionBlock(sqlString,
                        new[] { 341826, 341907, 342049, 342134, 342235, 342377 },
                        AsonIssueDate,
                        new[] { 342624, 342697 },
                        FirmNumber,
                        SlipType_Condition,
                        new[] { 343265, 343348, 343407, 343490, 343565, 343654, 343731, 343808 },
                        EscapedBranchCode);
                }
                sqlString = SharedInstanceHolder90.Append(sqlString, Condition);

                if (InstructionType == EmbeddedBlobReader.Lookup(10160) || InstructionType == EmbeddedBlobReader.Lookup(10164))
                {
                    sqlString = AppendInstructionBlock(sqlString,
                        new[] { 343897, 342049, 342134, 342235, 342377 },
                        AsonIssueDate,
                        new[] { 344004, 344099 },
                        FirmNumber,
                        Second_SlipType_Condition,
                        new[] { 343265, 343348, 343407, 343490, 343565, 343654, 343731, 344369 },
                        EscapedBranchCode);
                }
                sqlString = SharedInstanceHolder90.Append(sqlString, Condition);

                if (InstructionType == EmbeddedBlobReader.Lookup(10168) || InstructionType == EmbeddedBlobReader.Lookup(10172))
                {
                    sqlString = AppendInstructionBlock(sqlString,
                        new[] { 344480, 342049, 342134, 344585, 344680 },
                        AsonIssueDate,
                        new[] { 344818, 344893, 345169 },
                        FirmNumber,
                        Third_SlipType_Condition,
                        new[] { 345290, 345407, 345492, 345601, 343407, 343490, 343565, 345692, 343731, 345775 },
                        EscapedBranchCode);
                }
                sqlString = SharedInstanceHolder90.Append(sqlString, Condition);

                if (InstructionType == EmbeddedBlobReader.Lookup(10176) || InstructionType == EmbeddedBlobReader.Lookup(10180))
                {
                    sqlString = AppendInstructionBlock(sqlString,
                        new[] { 345866, 342049, 342134, 344585, 345971 },
                        AsonIssueDate,
                        new[] { 344004, 346103 },
                        FirmNumber,
                        Fourth_SlipType_Condition,
                        new[] { 343265, 343348, 343407, 343490, 343565, 343654, 343731, 344369 },
                        EscapedBranchCode);
                }
                sqlString = SharedInstanceHolder90.Append(sqlString, Condition);

                if (InstructionType == EmbeddedBlobReader.Lookup(10184) || InstructionType == EmbeddedBlobReader.Lookup(10188))
                {
                    sqlString = AppendInstructionBlock(sqlString,
                        new[] { 346385, 342049, 342134, 342235, 342377 },
                        AsonIssueDate,
                        new[] { 346490, 346565, 345169 },
                        FirmNumber,
                        Fifth_SlipType_Condition,
                        new[] { 346831, 345407, 346940, 345601, 343407, 343490, 343565, 343654, 343731, 347055 },
                        EscapedBranchCode);
                }

                // The string stays empty when no block matched and the Condition appends added
                // nothing; the message then ends with the numeric instruction type.
                if (string.IsNullOrEmpty(sqlString))
                {
                    SlipReconciliationPendingStatus_ErrorMessage = SharedInstanceHolder90.Append(EmbeddedStringReader.Get(311500), InstructionType.ToString());
                    return new DataTable();
                }

                retDT = ExecuteQuery(sqlString, ref Query_ErrorMessage);

                // Only a fixed slice at the start of the query message is compared, with its start
                // and length taken from stored lookups.
                string errorPrefix = Query_ErrorMessage.Substring(EmbeddedBlobReader.Lookup(10192), EmbeddedBlobReader.Lookup(10196));
                // The boolean third argument of string.Compare selects ignoreCase, so case
                // sensitivity depends on whether the lookup is non-zero.
                if (string.Compare(errorPrefix, EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(10200) != 0) != 0)
                {
                    SlipReconciliationPendingStatus_ErrorMessage = string.Format(EmbeddedStringReader.Get(347146), Query_ErrorMessage, SingletonHolder96.Current());
                    return new DataTable();
                }

                retDT.TableName = EmbeddedStringReader.Get(347221);

                // Success reports the same text that the query message prefix was compared
                // against.
                SlipReconciliationPendingStatus_ErrorMessage = EmbeddedStringReader.Get(1692);

                return retDT;
            }
            catch (Exception ex)
            {
                // retDT may still hold the table returned by ExecuteQuery if the exception came
                // after the query ran; otherwise it is the empty table created at the start.
                SlipReconciliationPendingStatus_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(10204), EmbeddedStringReader.Get(347284), EmbeddedStringReader.Get(347221));
                return retDT;
            }
        }

        /// <summary>
        /// Returns sqlString with one block appended: opening texts, a date-formatted text, firm
        /// texts, the firm number, two fixed pieces including a second date-formatted text, the
        /// slip-type condition, closing texts, then the optional filters.
        /// </summary>
        private string AppendInstructionBlock(string sqlString, int[] openingTextIds, DateTime asonIssueDate, int[] firmTextIds, int firmNumber, string slipTypeCondition, int[] closingTextIds, string branchCode)
        {
            sqlString = AppendTexts(sqlString, openingTextIds);
            sqlString = SharedInstanceHolder90.Append(sqlString, string.Format(EmbeddedStringReader.Get(342462), (object)asonIssueDate));
            sqlString = AppendTexts(sqlString, firmTextIds);
            // The firm number is joined directly with + instead of SharedInstanceHolder90.Append,
            // so it directly follows the stored text.
            sqlString = sqlString + EmbeddedStringReader.Get(342965) + firmNumber.ToString();
            sqlString = SharedInstanceHolder90.Append(sqlString, EmbeddedStringReader.Get(343014));
            sqlString = SharedInstanceHolder90.Append(sqlString, string.Format(EmbeddedStringReader.Get(343117), (object)asonIssueDate));
            sqlString = SharedInstanceHolder90.Append(sqlString, string.Format(EmbeddedStringReader.Get(343206), slipTypeCondition));
            sqlString = AppendTexts(sqlString, closingTextIds);

            // CombinedText is inherited and shared by every block built in one call, so a
            // non-empty value adds the same filter to each of them.
            if (!string.IsNullOrEmpty(CombinedText))
            {
                string combined = CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453));
                sqlString = SharedInstanceHolder90.Append(sqlString, string.Format(EmbeddedStringReader.Get(72369), combined));
            }
            // Empty and null codes both skip the filter, so no branch filter is added in those
            // cases.
            if (!string.IsNullOrEmpty(branchCode))
            {
                sqlString = SharedInstanceHolder90.Append(sqlString, string.Format(EmbeddedStringReader.Get(101711), branchCode));
            }

            return sqlString;
        }

        /// <summary>
        /// Appends each text in array order; an empty array returns sqlString unchanged.
        /// </summary>
        private static string AppendTexts(string sqlString, int[] textIds)
        {
            foreach (int textId in textIds)
            {
                sqlString = SharedInstanceHolder90.Append(sqlString, EmbeddedStringReader.Get(textId));
            }
            return sqlString;
        }
    }
}
