/*
 * Builds and runs a slip reconciliation query for one firm and an issue-date window, and saves a
 * reconciliation file record, through the query helpers inherited from DALDARA_Connection.
 * SlipReconciliation copies the caller's credentials onto the instance and lets MethodCheck gate
 * the call. It then concatenates SQL text from up to five blocks chosen by InstructionType, with a
 * shared suffix after each of the first four, and runs it with ExecuteQuery.
 * SaveSlipReconciliation copies the same credentials and hands five prefixed values to
 * ExecuteParameterizedQuery. Both methods catch exceptions and report their outcome through a ref
 * message string, and the credentials reach the helpers only through the instance properties set
 * at the start of each call.
 */
using System;
using System.Text;
using System.Collections;
using System.Data;
using System.Globalization;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reconcile
{
    /// <summary>
    /// Sealed, so reconciliation work is reached only through its two public methods, while the
    /// connection properties and query helpers come from DALDARA_Connection; every call overwrites
    /// those properties with its own credentials.
    /// </summary>
    public sealed class DALDARA_SlipReconciliation : DALDARA_Connection
    {
        /// <summary>
        /// No setup happens here; each public method sets the connection credentials itself before
        /// querying, so a freshly built instance needs nothing else before a method is called.
        /// </summary>
        public DALDARA_SlipReconciliation()
        {
        }

        /// <summary>
        /// Returns the query result for the given firm, issue-date range and filters. It returns an
        /// empty table when MethodCheck rejects the call, when no SQL text was built, or when the
        /// query message fails the success check. Otherwise it returns the named result table, with
        /// the ref message set to the success string. On an exception it returns whatever objDSet
        /// holds at that point, with the message from BuildErrorMessage. Callers should judge
        /// success by the ref message, since a failed call also returns an empty table.
        /// </summary>
        public DataTable SlipReconciliation(string UserName,
                string Password, string DataString, int FirmNumber,
                DateTime FromIssueDate, DateTime ToIssueDate,
                int InstructionType, int Status, int InstructionMode,
                string BranchCode, string FiredFrom, ref string SlipReconciliation_ErrorMessage)
        {
            // Starts as an empty table so the catch block returns a table, not null, when the
            // failure comes before the query; if the failure comes after ExecuteQuery, for example
            // in the message check, the catch returns the table the query produced instead.
            DataTable objDSet = new DataTable();
            try
            {
                // The three credential values are written onto the inherited properties before
                // MethodCheck and before any query, because they are not passed to ExecuteQuery as
                // arguments.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // On rejection the method returns at once with a fresh empty table; the ref
                // message is left as MethodCheck set it, since it is passed through by reference
                // and not overwritten here.
                if (!MethodCheck(FiredFrom, FirmNumber, ref SlipReconciliation_ErrorMessage))
                {
                    return new DataTable();
                }
                // Holds the whole SQL text; every block below appends to this one builder, so the
                // final text joins all blocks whose InstructionType test passed, in source order,
                // with the suffix copies between them.
                StringBuilder sbQry = new StringBuilder();
                // Filled by ExecuteQuery and read by the success check right after it.
                string strQueryMessage = string.Empty;
                string strQrySuffix = string.Empty;
                // Non-empty only when Status differs from the int read for key 19792; it is
                // spliced between fixed fragments in four status clauses of every block, so when
                // Status equals that value those clauses close with nothing between their
                // fragments.
                string strStatusCondition = Status != EmbeddedBlobReader.ReadInt(19792) ? EmbeddedStringReader.ReadString(617765) : string.Empty;
                string strIssueDate = string.Empty;
                string strInstructionDate = string.Empty;
                string strExecutionDate = string.Empty;
                string strQtyOrValue = string.Empty;
                string strSlipNo = string.Empty;
                // These five fragments fill the same slot in different blocks, the slot opened by
                // key 620983 and closed by key 286375: the first block uses strInstructionDate,
                // the second strExecutionDate, the third strQtyOrValue, the fourth strSlipNo and
                // the fifth strIssueDate.
                strIssueDate = EmbeddedStringReader.ReadString(341803);
                strInstructionDate = EmbeddedStringReader.ReadString(290816);
                // Two InstructionType values replace the default instruction-date fragment; the
                // override only has an effect when the same type also selects the first block, the
                // only one that reads strInstructionDate.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19796))
                {
                    strInstructionDate = EmbeddedStringReader.ReadString(290831);
                }
                else if (InstructionType == EmbeddedBlobReader.ReadInt(19800))
                {
                    strInstructionDate = EmbeddedStringReader.ReadString(290838);
                }
                strExecutionDate = EmbeddedStringReader.ReadString(290845);
                strQtyOrValue = EmbeddedStringReader.ReadString(290889);
                strSlipNo = EmbeddedStringReader.ReadString(290896);
                // Set for one InstructionType only and otherwise empty. It is appended after each
                // of the first four blocks whether or not that block ran, so when set it appears
                // four times in the final text. A type that selects none of the blocks then still
                // yields non-empty text made of those four copies.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19804))
                {
                    strQrySuffix = EmbeddedStringReader.ReadString(47160);
                }
                // Doubles each single quote so the branch code fits inside a quoted literal, so
                // A'B becomes A''B; null and empty pass through unchanged, and in that case every
                // block skips its branch filter because it tests BranchCode itself.
                string strBranchCode = string.IsNullOrEmpty(BranchCode) ? BranchCode : BranchCode.Replace("'", "''");

                // First block, for three InstructionType values. Like the other blocks it is a
                // fixed run of fragments followed, in order, by the firm number, the from and to
                // issue dates, the block's date or value fragment, four status clauses and finally
                // the optional status, mode and branch filters.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19808) ||
                     InstructionType == EmbeddedBlobReader.ReadInt(19812) ||
                     InstructionType == EmbeddedBlobReader.ReadInt(19816))
                {
                    // Many of these fragments are read for the same keys in the later blocks, so
                    // changing the string behind a shared key changes every block that uses it.
                    sbQry.Append(EmbeddedStringReader.ReadString(617772));
                    sbQry.Append(EmbeddedStringReader.ReadString(617902));
                    sbQry.Append(EmbeddedStringReader.ReadString(618025));
                    sbQry.Append(EmbeddedStringReader.ReadString(618092));
                    sbQry.Append(EmbeddedStringReader.ReadString(618175));
                    sbQry.Append(EmbeddedStringReader.ReadString(618298));
                    sbQry.Append(EmbeddedStringReader.ReadString(618377));
                    sbQry.Append(EmbeddedStringReader.ReadString(618468));
                    sbQry.Append(EmbeddedStringReader.ReadString(618608));
                    sbQry.Append(EmbeddedStringReader.ReadString(618725));
                    sbQry.Append(EmbeddedStringReader.ReadString(618855));
                    sbQry.Append(EmbeddedStringReader.ReadString(618962));
                    sbQry.Append(EmbeddedStringReader.ReadString(619035));
                    sbQry.Append(EmbeddedStringReader.ReadString(619078));
                    sbQry.Append(EmbeddedStringReader.ReadString(619246));
                    sbQry.Append(EmbeddedStringReader.ReadString(619355));
                    sbQry.Append(EmbeddedStringReader.ReadString(529695));
                    sbQry.Append(EmbeddedStringReader.ReadString(619416));
                    sbQry.Append(EmbeddedStringReader.ReadString(529793));
                    sbQry.Append(EmbeddedStringReader.ReadString(619481));
                    sbQry.Append(EmbeddedStringReader.ReadString(529999));
                    sbQry.Append(EmbeddedStringReader.ReadString(530042));
                    sbQry.Append(EmbeddedStringReader.ReadString(530099));
                    sbQry.Append(EmbeddedStringReader.ReadString(619572));
                    sbQry.Append(EmbeddedStringReader.ReadString(529893));
                    sbQry.Append(EmbeddedStringReader.ReadString(619629));
                    sbQry.Append(EmbeddedStringReader.ReadString(619791));
                    sbQry.Append(EmbeddedStringReader.ReadString(619886));
                    sbQry.Append(EmbeddedStringReader.ReadString(620050));
                    sbQry.Append(EmbeddedStringReader.ReadString(294520));
                    sbQry.Append(EmbeddedStringReader.ReadString(620400));
                    // The firm number is appended as plain digits with no quotes; the first block
                    // reads its prefix from key 620730, while the other four use key 624157.
                    sbQry.Append(EmbeddedStringReader.ReadString(620730) + FirmNumber);
                    sbQry.Append(EmbeddedStringReader.ReadString(620789));
                    // Both dates are written with the invariant culture as yyyy-MM-dd'T'HH:mm:ss,
                    // so the text does not depend on the machine's regional settings. Fractional
                    // seconds and any time-zone information are dropped, so a ToIssueDate with a
                    // sub-second part is cut to the whole second.
                    sbQry.Append(EmbeddedStringReader.ReadString(620894) + FromIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(343117) + ToIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    // Here the slot holds strInstructionDate, which may already carry one of the
                    // two InstructionType overrides chosen above.
                    sbQry.Append(EmbeddedStringReader.ReadString(620983) + strInstructionDate + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(621032));
                    sbQry.Append(EmbeddedStringReader.ReadString(621117));
                    // The status condition goes into three clauses closed by key 1980 and a
                    // fourth, further down, closed by key 286375; all four get the same text,
                    // empty or not.
                    sbQry.Append(EmbeddedStringReader.ReadString(621178) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621253) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621320) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621401));
                    sbQry.Append(EmbeddedStringReader.ReadString(621480));
                    // The fourth status clause closes with key 286375, the same closing text used
                    // after the date slot.
                    sbQry.Append(EmbeddedStringReader.ReadString(621559) + strStatusCondition + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(621638));
                    sbQry.Append(EmbeddedStringReader.ReadString(621717));
                    sbQry.Append(EmbeddedStringReader.ReadString(621802));
                    sbQry.Append(EmbeddedStringReader.ReadString(621885));
                    sbQry.Append(EmbeddedStringReader.ReadString(621968));
                    // The three trailing filters are independent. The Status fragment is added
                    // when Status equals the int for key 19820. The mode fragment, with the
                    // numeric InstructionMode appended, is added only when the mode exceeds the
                    // int for key 19824. The branch fragment is added only for a non-empty
                    // BranchCode, wrapped between the prefix for key 622147 and the closing text
                    // for key 8258.
                    if (Status == EmbeddedBlobReader.ReadInt(19820))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622023));
                    }
                    if (InstructionMode > EmbeddedBlobReader.ReadInt(19824))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622080) + InstructionMode);
                    }
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622147) + strBranchCode + EmbeddedStringReader.ReadString(8258));
                    }
                }
                // Runs whether or not the first block was appended; see strQrySuffix.
                sbQry.Append(strQrySuffix);

                // Second block, for two InstructionType values; it shares most fragments with the
                // first but puts strExecutionDate in the date slot and ends with a different
                // closing run, which the fourth block repeats exactly.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19828) || InstructionType == EmbeddedBlobReader.ReadInt(19832))
                {
                    sbQry.Append(EmbeddedStringReader.ReadString(622198));
                    sbQry.Append(EmbeddedStringReader.ReadString(618025));
                    sbQry.Append(EmbeddedStringReader.ReadString(618092));
                    sbQry.Append(EmbeddedStringReader.ReadString(618175));
                    sbQry.Append(EmbeddedStringReader.ReadString(618298));
                    sbQry.Append(EmbeddedStringReader.ReadString(618377));
                    sbQry.Append(EmbeddedStringReader.ReadString(618468));
                    sbQry.Append(EmbeddedStringReader.ReadString(618608));
                    sbQry.Append(EmbeddedStringReader.ReadString(618725));
                    sbQry.Append(EmbeddedStringReader.ReadString(622354));
                    sbQry.Append(EmbeddedStringReader.ReadString(618962));
                    sbQry.Append(EmbeddedStringReader.ReadString(619035));
                    sbQry.Append(EmbeddedStringReader.ReadString(619078));
                    sbQry.Append(EmbeddedStringReader.ReadString(622484));
                    sbQry.Append(EmbeddedStringReader.ReadString(622571));
                    sbQry.Append(EmbeddedStringReader.ReadString(619355));
                    sbQry.Append(EmbeddedStringReader.ReadString(529695));
                    sbQry.Append(EmbeddedStringReader.ReadString(619416));
                    sbQry.Append(EmbeddedStringReader.ReadString(529793));
                    sbQry.Append(EmbeddedStringReader.ReadString(619481));
                    sbQry.Append(EmbeddedStringReader.ReadString(529999));
                    sbQry.Append(EmbeddedStringReader.ReadString(530042));
                    sbQry.Append(EmbeddedStringReader.ReadString(530099));
                    sbQry.Append(EmbeddedStringReader.ReadString(619572));
                    sbQry.Append(EmbeddedStringReader.ReadString(529893));
                    sbQry.Append(EmbeddedStringReader.ReadString(619629));
                    sbQry.Append(EmbeddedStringReader.ReadString(619791));
                    sbQry.Append(EmbeddedStringReader.ReadString(622664));
                    sbQry.Append(EmbeddedStringReader.ReadString(622711));
                    sbQry.Append(EmbeddedStringReader.ReadString(622808));
                    sbQry.Append(EmbeddedStringReader.ReadString(622857));
                    sbQry.Append(EmbeddedStringReader.ReadString(622944));
                    sbQry.Append(EmbeddedStringReader.ReadString(433606));
                    sbQry.Append(EmbeddedStringReader.ReadString(623092));
                    sbQry.Append(EmbeddedStringReader.ReadString(623147));
                    sbQry.Append(EmbeddedStringReader.ReadString(623210));
                    sbQry.Append(EmbeddedStringReader.ReadString(623333));
                    sbQry.Append(EmbeddedStringReader.ReadString(297846));
                    sbQry.Append(EmbeddedStringReader.ReadString(623661));
                    // From this block on, the firm prefix comes from key 624157 instead of key
                    // 620730.
                    sbQry.Append(EmbeddedStringReader.ReadString(624157) + FirmNumber);
                    sbQry.Append(EmbeddedStringReader.ReadString(343014));
                    sbQry.Append(EmbeddedStringReader.ReadString(620894) + FromIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(343117) + ToIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(620983) + strExecutionDate + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(343265));
                    sbQry.Append(EmbeddedStringReader.ReadString(343348));
                    sbQry.Append(EmbeddedStringReader.ReadString(621178) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621253) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621320) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(343654));
                    sbQry.Append(EmbeddedStringReader.ReadString(343731));
                    sbQry.Append(EmbeddedStringReader.ReadString(624214) + strStatusCondition + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(452548));
                    sbQry.Append(EmbeddedStringReader.ReadString(624315));
                    sbQry.Append(EmbeddedStringReader.ReadString(624398));
                    sbQry.Append(EmbeddedStringReader.ReadString(624479));
                    sbQry.Append(EmbeddedStringReader.ReadString(624560));
                    sbQry.Append(EmbeddedStringReader.ReadString(624629));
                    sbQry.Append(EmbeddedStringReader.ReadString(624738));
                    sbQry.Append(EmbeddedStringReader.ReadString(624813));
                    sbQry.Append(EmbeddedStringReader.ReadString(625053));
                    sbQry.Append(EmbeddedStringReader.ReadString(625138));
                    // Same trailing Status, mode and branch fragments as the first block; only the
                    // ints they are compared against are read from their own keys.
                    if (Status == EmbeddedBlobReader.ReadInt(19836))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622023));
                    }
                    if (InstructionMode > EmbeddedBlobReader.ReadInt(19840))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622080) + InstructionMode);
                    }
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622147) + strBranchCode + EmbeddedStringReader.ReadString(8258));
                    }
                }
                // Appended even when the second block did not run.
                sbQry.Append(strQrySuffix);

                // Third block, for two InstructionType values; it puts strQtyOrValue in the date
                // slot and, unlike the first two blocks, uses the status clause keys 627158,
                // 627233, 627300 and 627381.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19844) || InstructionType == EmbeddedBlobReader.ReadInt(19848))
                {
                    sbQry.Append(EmbeddedStringReader.ReadString(625191));
                    sbQry.Append(EmbeddedStringReader.ReadString(618025));
                    sbQry.Append(EmbeddedStringReader.ReadString(625345));
                    sbQry.Append(EmbeddedStringReader.ReadString(625428));
                    sbQry.Append(EmbeddedStringReader.ReadString(625505));
                    sbQry.Append(EmbeddedStringReader.ReadString(618377));
                    sbQry.Append(EmbeddedStringReader.ReadString(625637));
                    sbQry.Append(EmbeddedStringReader.ReadString(625720));
                    sbQry.Append(EmbeddedStringReader.ReadString(625803));
                    sbQry.Append(EmbeddedStringReader.ReadString(625878));
                    sbQry.Append(EmbeddedStringReader.ReadString(625995));
                    sbQry.Append(EmbeddedStringReader.ReadString(626125));
                    sbQry.Append(EmbeddedStringReader.ReadString(618962));
                    sbQry.Append(EmbeddedStringReader.ReadString(619035));
                    sbQry.Append(EmbeddedStringReader.ReadString(619078));
                    sbQry.Append(EmbeddedStringReader.ReadString(619246));
                    sbQry.Append(EmbeddedStringReader.ReadString(619355));
                    sbQry.Append(EmbeddedStringReader.ReadString(529695));
                    sbQry.Append(EmbeddedStringReader.ReadString(619416));
                    sbQry.Append(EmbeddedStringReader.ReadString(529793));
                    sbQry.Append(EmbeddedStringReader.ReadString(619481));
                    sbQry.Append(EmbeddedStringReader.ReadString(529999));
                    sbQry.Append(EmbeddedStringReader.ReadString(530042));
                    sbQry.Append(EmbeddedStringReader.ReadString(530099));
                    sbQry.Append(EmbeddedStringReader.ReadString(619572));
                    sbQry.Append(EmbeddedStringReader.ReadString(529893));
                    sbQry.Append(EmbeddedStringReader.ReadString(626234));
                    sbQry.Append(EmbeddedStringReader.ReadString(619791));
                    sbQry.Append(EmbeddedStringReader.ReadString(619886));
                    sbQry.Append(EmbeddedStringReader.ReadString(620050));
                    sbQry.Append(EmbeddedStringReader.ReadString(294520));
                    sbQry.Append(EmbeddedStringReader.ReadString(626396));
                    sbQry.Append(EmbeddedStringReader.ReadString(626624));
                    sbQry.Append(EmbeddedStringReader.ReadString(624157) + FirmNumber);
                    sbQry.Append(EmbeddedStringReader.ReadString(626808));
                    sbQry.Append(EmbeddedStringReader.ReadString(620894) + FromIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(343117) + ToIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    // strQtyOrValue fills the slot where the other blocks put a date or slip
                    // fragment.
                    sbQry.Append(EmbeddedStringReader.ReadString(620983) + strQtyOrValue + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(626911));
                    sbQry.Append(EmbeddedStringReader.ReadString(343348));
                    sbQry.Append(EmbeddedStringReader.ReadString(627002));
                    sbQry.Append(EmbeddedStringReader.ReadString(627089));
                    sbQry.Append(EmbeddedStringReader.ReadString(627158) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(627233) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(627300) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(345692));
                    sbQry.Append(EmbeddedStringReader.ReadString(343731));
                    sbQry.Append(EmbeddedStringReader.ReadString(627381) + strStatusCondition + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(627462));
                    sbQry.Append(EmbeddedStringReader.ReadString(627539));
                    sbQry.Append(EmbeddedStringReader.ReadString(627622));
                    sbQry.Append(EmbeddedStringReader.ReadString(627703));
                    sbQry.Append(EmbeddedStringReader.ReadString(625138));
                    // The Status fragment here comes from key 627784 rather than key 622023, and
                    // the mode prefix from key 627841 rather than 622080; the branch filter is the
                    // same as in every other block.
                    if (Status == EmbeddedBlobReader.ReadInt(19852))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(627784));
                    }
                    if (InstructionMode > EmbeddedBlobReader.ReadInt(19856))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(627841) + InstructionMode);
                    }
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622147) + strBranchCode + EmbeddedStringReader.ReadString(8258));
                    }
                }
                // Last suffix copy; none follows the fifth block.
                sbQry.Append(strQrySuffix);

                // Fourth block, for two InstructionType values; apart from a few fragments near
                // the start and strSlipNo in the date slot, it follows the same sequence as the
                // second block, including the same closing run and trailing filters.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19860) || InstructionType == EmbeddedBlobReader.ReadInt(19864))
                {
                    sbQry.Append(EmbeddedStringReader.ReadString(627906));
                    sbQry.Append(EmbeddedStringReader.ReadString(618025));
                    sbQry.Append(EmbeddedStringReader.ReadString(618092));
                    sbQry.Append(EmbeddedStringReader.ReadString(625428));
                    sbQry.Append(EmbeddedStringReader.ReadString(628060));
                    sbQry.Append(EmbeddedStringReader.ReadString(618377));
                    sbQry.Append(EmbeddedStringReader.ReadString(618468));
                    sbQry.Append(EmbeddedStringReader.ReadString(618608));
                    sbQry.Append(EmbeddedStringReader.ReadString(618725));
                    sbQry.Append(EmbeddedStringReader.ReadString(622354));
                    sbQry.Append(EmbeddedStringReader.ReadString(618962));
                    sbQry.Append(EmbeddedStringReader.ReadString(619035));
                    sbQry.Append(EmbeddedStringReader.ReadString(619078));
                    sbQry.Append(EmbeddedStringReader.ReadString(628185));
                    sbQry.Append(EmbeddedStringReader.ReadString(628310));
                    sbQry.Append(EmbeddedStringReader.ReadString(619355));
                    sbQry.Append(EmbeddedStringReader.ReadString(529695));
                    sbQry.Append(EmbeddedStringReader.ReadString(619416));
                    sbQry.Append(EmbeddedStringReader.ReadString(529793));
                    sbQry.Append(EmbeddedStringReader.ReadString(619481));
                    sbQry.Append(EmbeddedStringReader.ReadString(529999));
                    sbQry.Append(EmbeddedStringReader.ReadString(530042));
                    sbQry.Append(EmbeddedStringReader.ReadString(530099));
                    sbQry.Append(EmbeddedStringReader.ReadString(619572));
                    sbQry.Append(EmbeddedStringReader.ReadString(529893));
                    sbQry.Append(EmbeddedStringReader.ReadString(619629));
                    sbQry.Append(EmbeddedStringReader.ReadString(619791));
                    sbQry.Append(EmbeddedStringReader.ReadString(628427));
                    sbQry.Append(EmbeddedStringReader.ReadString(622711));
                    sbQry.Append(EmbeddedStringReader.ReadString(622808));
                    sbQry.Append(EmbeddedStringReader.ReadString(622857));
                    sbQry.Append(EmbeddedStringReader.ReadString(622944));
                    sbQry.Append(EmbeddedStringReader.ReadString(433606));
                    sbQry.Append(EmbeddedStringReader.ReadString(623092));
                    sbQry.Append(EmbeddedStringReader.ReadString(623147));
                    sbQry.Append(EmbeddedStringReader.ReadString(628472));
                    sbQry.Append(EmbeddedStringReader.ReadString(623333));
                    sbQry.Append(EmbeddedStringReader.ReadString(297846));
                    sbQry.Append(EmbeddedStringReader.ReadString(628549));
                    sbQry.Append(EmbeddedStringReader.ReadString(624157) + FirmNumber);
                    sbQry.Append(EmbeddedStringReader.ReadString(343014));
                    sbQry.Append(EmbeddedStringReader.ReadString(620894) + FromIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(343117) + ToIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    // The slip-number fragment fills the slot the second block fills with
                    // strExecutionDate.
                    sbQry.Append(EmbeddedStringReader.ReadString(620983) + strSlipNo + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(343265));
                    sbQry.Append(EmbeddedStringReader.ReadString(343348));
                    sbQry.Append(EmbeddedStringReader.ReadString(621178) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621253) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(621320) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(343654));
                    sbQry.Append(EmbeddedStringReader.ReadString(343731));
                    sbQry.Append(EmbeddedStringReader.ReadString(624214) + strStatusCondition + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(452548));
                    sbQry.Append(EmbeddedStringReader.ReadString(624315));
                    sbQry.Append(EmbeddedStringReader.ReadString(624398));
                    sbQry.Append(EmbeddedStringReader.ReadString(624479));
                    sbQry.Append(EmbeddedStringReader.ReadString(624560));
                    sbQry.Append(EmbeddedStringReader.ReadString(624629));
                    sbQry.Append(EmbeddedStringReader.ReadString(624738));
                    sbQry.Append(EmbeddedStringReader.ReadString(624813));
                    sbQry.Append(EmbeddedStringReader.ReadString(625053));
                    sbQry.Append(EmbeddedStringReader.ReadString(625138));
                    if (Status == EmbeddedBlobReader.ReadInt(19868))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622023));
                    }
                    if (InstructionMode > EmbeddedBlobReader.ReadInt(19872))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622080) + InstructionMode);
                    }
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622147) + strBranchCode + EmbeddedStringReader.ReadString(8258));
                    }
                }
                sbQry.Append(strQrySuffix);

                // Fifth block, for two InstructionType values; its status clauses follow the third
                // block's keys, and its Status check appends key 627784, but its mode filter uses
                // the 622080 prefix shared with the first, second and fourth blocks.
                if (InstructionType == EmbeddedBlobReader.ReadInt(19876) || InstructionType == EmbeddedBlobReader.ReadInt(19880))
                {
                    sbQry.Append(EmbeddedStringReader.ReadString(629057));
                    sbQry.Append(EmbeddedStringReader.ReadString(618025));
                    sbQry.Append(EmbeddedStringReader.ReadString(625345));
                    sbQry.Append(EmbeddedStringReader.ReadString(618175));
                    sbQry.Append(EmbeddedStringReader.ReadString(618298));
                    sbQry.Append(EmbeddedStringReader.ReadString(618377));
                    sbQry.Append(EmbeddedStringReader.ReadString(629211));
                    sbQry.Append(EmbeddedStringReader.ReadString(629286));
                    sbQry.Append(EmbeddedStringReader.ReadString(629377));
                    sbQry.Append(EmbeddedStringReader.ReadString(625878));
                    sbQry.Append(EmbeddedStringReader.ReadString(625995));
                    sbQry.Append(EmbeddedStringReader.ReadString(629458));
                    sbQry.Append(EmbeddedStringReader.ReadString(618962));
                    sbQry.Append(EmbeddedStringReader.ReadString(619035));
                    sbQry.Append(EmbeddedStringReader.ReadString(619078));
                    sbQry.Append(EmbeddedStringReader.ReadString(619246));
                    sbQry.Append(EmbeddedStringReader.ReadString(619355));
                    sbQry.Append(EmbeddedStringReader.ReadString(529695));
                    sbQry.Append(EmbeddedStringReader.ReadString(619416));
                    sbQry.Append(EmbeddedStringReader.ReadString(529793));
                    sbQry.Append(EmbeddedStringReader.ReadString(619481));
                    sbQry.Append(EmbeddedStringReader.ReadString(529999));
                    sbQry.Append(EmbeddedStringReader.ReadString(530042));
                    sbQry.Append(EmbeddedStringReader.ReadString(530099));
                    sbQry.Append(EmbeddedStringReader.ReadString(619572));
                    sbQry.Append(EmbeddedStringReader.ReadString(529893));
                    sbQry.Append(EmbeddedStringReader.ReadString(626234));
                    sbQry.Append(EmbeddedStringReader.ReadString(619791));
                    sbQry.Append(EmbeddedStringReader.ReadString(619886));
                    sbQry.Append(EmbeddedStringReader.ReadString(629567));
                    sbQry.Append(EmbeddedStringReader.ReadString(294520));
                    sbQry.Append(EmbeddedStringReader.ReadString(629917));
                    sbQry.Append(EmbeddedStringReader.ReadString(626624));
                    sbQry.Append(EmbeddedStringReader.ReadString(624157) + FirmNumber);
                    sbQry.Append(EmbeddedStringReader.ReadString(626808));
                    sbQry.Append(EmbeddedStringReader.ReadString(620894) + FromIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    sbQry.Append(EmbeddedStringReader.ReadString(343117) + ToIssueDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                    // The only place strIssueDate is used.
                    sbQry.Append(EmbeddedStringReader.ReadString(620983) + strIssueDate + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(343265));
                    sbQry.Append(EmbeddedStringReader.ReadString(343348));
                    sbQry.Append(EmbeddedStringReader.ReadString(630135));
                    sbQry.Append(EmbeddedStringReader.ReadString(627089));
                    sbQry.Append(EmbeddedStringReader.ReadString(627158) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(627233) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(627300) + strStatusCondition + EmbeddedStringReader.ReadString(1980));
                    sbQry.Append(EmbeddedStringReader.ReadString(343654));
                    sbQry.Append(EmbeddedStringReader.ReadString(343731));
                    sbQry.Append(EmbeddedStringReader.ReadString(630228) + strStatusCondition + EmbeddedStringReader.ReadString(286375));
                    sbQry.Append(EmbeddedStringReader.ReadString(627462));
                    sbQry.Append(EmbeddedStringReader.ReadString(627539));
                    sbQry.Append(EmbeddedStringReader.ReadString(627622));
                    sbQry.Append(EmbeddedStringReader.ReadString(627703));
                    sbQry.Append(EmbeddedStringReader.ReadString(625138));
                    if (Status == EmbeddedBlobReader.ReadInt(19884))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(627784));
                    }
                    if (InstructionMode > EmbeddedBlobReader.ReadInt(19888))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622080) + InstructionMode);
                    }
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        sbQry.Append(EmbeddedStringReader.ReadString(622147) + strBranchCode + EmbeddedStringReader.ReadString(8258));
                    }
                }

                // Empty only when no block ran and strQrySuffix is empty. The message is then the
                // prefix for key 311500 followed by the InstructionType number, so for such a type
                // of 7 it ends in 7, and an empty table is returned without calling ExecuteQuery.
                if (string.IsNullOrEmpty(sbQry.ToString()))
                {
                    SlipReconciliation_ErrorMessage = EmbeddedStringReader.ReadString(311500) + InstructionType.ToString();
                    return new DataTable();
                }
                // ExecuteQuery returns the table and writes its status text into strQueryMessage,
                // which is checked before the table is returned.
                objDSet = ExecuteQuery(sbQry.ToString(), ref strQueryMessage);
                // Takes a substring of the query message at the start index and length read for
                // keys 19892 and 19896 and compares it with the string for key 1692, ignoring case
                // when the int for key 19900 is non-zero; any difference counts as failure. If the
                // message is shorter than start plus length, Substring throws
                // ArgumentOutOfRangeException, and the catch below returns the table the query
                // already produced.
                if (string.Compare(strQueryMessage.Substring(EmbeddedBlobReader.ReadInt(19892), EmbeddedBlobReader.ReadInt(19896)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19900) != 0) != 0)
                {
                    // The failure message is formatted from the template for key 311592 with the
                    // raw query message and the value of SingletonHolder96.Current(), and the
                    // query's table is dropped in favour of a new empty one.
                    SlipReconciliation_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(311592), strQueryMessage, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table is named with the string for key 311641, the same key passed to
                // BuildErrorMessage in the catch.
                objDSet.TableName = EmbeddedStringReader.ReadString(311641);
                // On success the ref message is set to the same string the check above compared
                // against, so callers can test for success by comparing with it.
                SlipReconciliation_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return objDSet;
            }
            catch (Exception ex)
            {
                // Turns any exception into the ref message using the int for key 19904 and the
                // strings for keys 630309 and 311641.
                SlipReconciliation_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19904), EmbeddedStringReader.ReadString(630309), EmbeddedStringReader.ReadString(311641));
                // Returns the initial empty table or, if the exception came after the query, the
                // query's table.
                return objDSet;
            }
        }
        /// <summary>
        /// Records a reconciliation file entry by passing remarks, firm number, file name and
        /// directory to ExecuteParameterizedQuery, and returns the message that call produced. The
        /// same string is also written to the ref parameter, so both carry the outcome. Unlike
        /// SlipReconciliation, it does not call MethodCheck first.
        /// </summary>
        public string SaveSlipReconciliation(string UserName, string Password, string DataString, int FirmNumber,
               string Remarks, string FileName, string FileDirectory, ref string SlipReconciliation_ErrorMessage)
        {
            try
            {
                // Receives the message ExecuteParameterizedQuery writes; it starts empty, so if
                // nothing is written the method returns an empty string.
                string ErrorMsg = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // Each entry is one string: a fixed first entry, then four entries that each join
                // a prefix read by key with the caller's value. The list is passed in this order.
                // A null Remarks, FileName or FileDirectory joins as empty, leaving only the
                // prefix.
                ArrayList aryParams = new System.Collections.ArrayList();
                aryParams.Add(EmbeddedStringReader.ReadString(630447));
                aryParams.Add(EmbeddedStringReader.ReadString(29672) + Remarks);
                // FirmNumber is turned into decimal digits before joining.
                aryParams.Add(EmbeddedStringReader.ReadString(29695) + FirmNumber.ToString());
                aryParams.Add(EmbeddedStringReader.ReadString(62076) + FileName);
                aryParams.Add(EmbeddedStringReader.ReadString(62107) + FileDirectory);
                // The command text comes from key 630470; only the message written to ErrorMsg is
                // kept from this call.
                ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(630470), aryParams, ref ErrorMsg);
                SlipReconciliation_ErrorMessage = ErrorMsg;
                return SlipReconciliation_ErrorMessage;
            }
            catch (Exception ex)
            {
                // Any exception becomes the ref message via BuildErrorMessage with the int for key
                // 19908, the same label key 630309 as the other method, and the string for key
                // 630527; that message is also the return value.
                SlipReconciliation_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19908), EmbeddedStringReader.ReadString(630309), EmbeddedStringReader.ReadString(630527));
                return SlipReconciliation_ErrorMessage;
            }
        }
    }
}
