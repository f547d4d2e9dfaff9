/*
 * Builds one SQL query for a maker-checker report from stored text fragments, runs it on the
 * inherited connection and returns the result with a status message passed back by reference.
 * MakerCheckerReport sets the connection credentials and passes a gate check. It then appends
 * blocks in a fixed order, each guarded by comparing the requested instruction type with an
 * integer read from EmbeddedBlobReader. AppendSummaryBlock and AppendInstructionBlock build each
 * block from fragment ids through AppendLines and Text, so the query is simply the selected blocks
 * joined together. A status taken from the query message decides between the filled table and an
 * empty one.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using Support;
namespace sydaRio.Class.Reports.MIS {
    public sealed class DALDARA_MakerCheckerReport : DALDARA_Connection {
        /// <summary>
        /// Members run from 0 to 21 and are compared as integers by IsType, so renumbering one
        /// changes which blocks are appended; AllInstructionSummary (0) is also tested directly and
        /// switches on every summary block.
        /// </summary>
        public enum InstructionType {
            AllInstructionSummary = 0,
            OnMarket = 1,
            OffMarket = 2,
            InterSettlement = 3,
            InterDepository = 4,
            PooltoPool = 5,
            Dematerailisation = 6,
            AccountOpening = 7,
            PledgeRequest = 8,
            PledgeConfirmation_Rejection = 9,
            PledgeClosureRequest = 10,
            PledgeClosureConfirmation = 11,
            PledgeInvocationRequest = 12,
            PledgeInvocationConfirmation = 13,
            DISIssue = 14,
            DISStop = 15,
            Remat = 16,
            RePurchase = 17,
            ACClosure = 18,
            ACTransmission = 19,
            ACFreeze = 20,
            ACUnFreeze = 21,
        }
        /// <summary>
        /// Cast to int and compared with an integer read from the blob; the extra account condition
        /// is appended only on a match.
        /// </summary>
        public enum AccountStatus {
            All = 0,
            ActiveOnly = 1,
        }

        /// <summary>
        /// Sentinel id meaning "omit this piece" in AppendInstructionBlock, so fragment 0 can never
        /// be emitted as a filter or closing-date part there.
        /// </summary>
        private const int NoText = 0;

        /// <summary>
        /// Line sequences shared by several blocks: A by every matching row of filterBlocksA, B, C
        /// and D by two types each, with only the filter fragment differing between users.
        /// </summary>
        private static readonly int[] FilterBlockLinesA = { 547779, 547949, 548131, 545718, 548246, 545955, 546036, 548408, 548535, 394363 };
        private static readonly int[] FilterBlockLinesB = { 553097, 553257, 41898, 545718, 545872, 545955, 546036, 553431, 553530, 394363 };
        private static readonly int[] FilterBlockLinesC = { 553743, 554035, 554245, 554379, 554426, 554576, 554643 };
        private static readonly int[] FilterBlockLinesD = { 555199, 555278, 555470, 555672, 555856, 556052, 556131, 556224, 556337, 556428 };

        public DALDARA_MakerCheckerReport() {
        }
        /// <summary>
        /// FiredFrom is used only by MethodCheck. The result is an empty table when MethodCheck
        /// fails or the query status does not match, and otherwise the query result under a fixed
        /// table name.
        /// </summary>
        public DataTable MakerCheckerReport(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, DateTime ClosingDate, InstructionType TypeofInstructions, AccountStatus TypeofAccountStatus, string FiredFrom, ref string MakerCheckerReport_ErrorMessage) {
            DataTable dt = new DataTable();
            try {
                // Credentials go onto the base before MethodCheck and ExecuteQuery, which use that
                // inherited state; a later call on the same instance replaces them.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                if (!MethodCheck(FiredFrom, FirmNumber, ref MakerCheckerReport_ErrorMessage)) {
                    return new DataTable();
                }
                string sql = string.Empty;
                string queryMessage = string.Empty;
                string sub_whereclause = string.Empty;
                // The clause stays empty unless all instructions are requested, so for a single
                // type the concatenations between summary blocks add nothing.
                if (TypeofInstructions == DALDARA_MakerCheckerReport.InstructionType.AllInstructionSummary) {
                    sub_whereclause = Text(47160);
                }

                // Each summary call adds text only when its lookup matches or
                // AllInstructionSummary is chosen; for the summary choice all five appear in this
                // order, joined by sub_whereclause.
                sql = AppendSummaryBlock(sql, TypeofInstructions, 19072, 19076, 541528, 541836, 543002, FirmNumber, FromDate, ToDate, ClosingDate);
                sql = sql + sub_whereclause;
                sql = AppendSummaryBlock(sql, TypeofInstructions, 19080, 19084, 541528, 541836, 544205, FirmNumber, FromDate, ToDate, ClosingDate);
                sql = sql + sub_whereclause;
                sql = AppendSummaryBlock(sql, TypeofInstructions, 19088, 19092, 544371, 544715, 544947, FirmNumber, FromDate, ToDate, ClosingDate);
                sql = sql + sub_whereclause;
                sql = AppendSummaryBlock(sql, TypeofInstructions, 19096, 19100, 541528, 541836, 545125, FirmNumber, FromDate, ToDate, ClosingDate);
                sql = sql + sub_whereclause;
                sql = AppendSummaryBlock(sql, TypeofInstructions, 19104, 19108, 541528, 541836, 545303, FirmNumber, FromDate, ToDate, ClosingDate);

                if (IsType(TypeofInstructions, 19112)) {
                    sql = AppendInstructionBlock(sql, new[] { 545471, 545629, 41898, 545718, 545872, 545955, 546036, 546166, 546304, 394363 }, 35400, NoText, 546403, 546488, 327892, 546573, 546897, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19116)) {
                    // Built inline because it has no closing-date or end fragment, and its
                    // optional filter is formatted from CombinedText alone with different
                    // replacement fragments.
                    sql = AppendLines(sql, 546928, 547047, 547177, 547309, 547348, 35171, 35248, 547496);
                    sql = sql + Text(35400) + FirmNumber;
                    sql = sql + string.Format(Text(547573), FromDate);
                    sql = sql + string.Format(Text(547676), ToDate);
                    if (!string.IsNullOrEmpty(CombinedText)) {
                        sql = sql + string.Format(Text(72369), CombinedText.Replace(Text(72392), Text(72453)));
                    }
                    if ((int)TypeofAccountStatus == EmbeddedBlobReader.ReadInt(19120)) {
                        sql = sql + Text(376845);
                    }
                }

                // Each row pairs a type lookup id with a filter fragment id, and every matching
                // row appends a FilterBlockLinesA block that differs only in that filter; a match
                // on the third row, for example, puts fragment 549219 after the firm number.
                int[,] filterBlocksA = { { 19124, 113912 }, { 19128, 549166 }, { 19132, 549219 }, { 19136, 549272 }, { 19140, 549325 }, { 19144, 549378 } };
                for (int i = 0; i < filterBlocksA.GetLength(0); i++) {
                    if (IsType(TypeofInstructions, filterBlocksA[i, 0])) {
                        sql = AppendInstructionBlock(sql, FilterBlockLinesA, 35400, filterBlocksA[i, 1], 548646, 548743, 327892, 548840, 546897, FirmNumber, FromDate, ToDate, ClosingDate);
                    }
                }

                // These two blocks have no filter or closing-date fragment and use longer line
                // lists that differ only in a few ids and in their date and end fragments.
                if (IsType(TypeofInstructions, 19148)) {
                    sql = AppendInstructionBlock(sql, new[] { 549431, 549683, 549951, 550215, 33889, 550425, 59081, 550548, 59241, 550671, 59401, 550796, 59561, 550921, 59721, 551044, 59881, 551167, 60051, 551292, 491691, 551415, 551472 }, 551557, NoText, 551632, 551739, NoText, 551846, 552224, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19152)) {
                    sql = AppendInstructionBlock(sql, new[] { 552255, 552507, 549951, 552701, 33889, 550425, 59081, 550548, 59241, 550671, 59401, 550796, 59561, 550921, 59721, 551044, 59881, 551167, 60051, 551292, 491691, 551415, 552784 }, 551557, NoText, 552883, 552990, NoText, 551846, 544127, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19156)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesB, 35400, 553637, 546403, 546488, 327892, 546573, 546897, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19160)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesB, 35400, 553690, 546403, 546488, 327892, 546573, 546897, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19164)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesC, 554746, 554819, 554896, 555009, NoText, 551846, 544127, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19168)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesC, 554746, 555122, 554896, 555009, NoText, 551846, 544127, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19172)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesD, 58284, 556505, 338889, 338978, NoText, 556558, 556888, FirmNumber, FromDate, ToDate, ClosingDate);
                }
                if (IsType(TypeofInstructions, 19176)) {
                    sql = AppendInstructionBlock(sql, FilterBlockLinesD, 58284, 556921, 338889, 338978, NoText, 556558, 556888, FirmNumber, FromDate, ToDate, ClosingDate);
                }

                // ExecuteQuery reports its status through queryMessage. A fixed-position slice of
                // it is compared with the success fragment, ignoring case when the integer read
                // for the third argument is non-zero. A message shorter than that range throws and
                // is handled by the catch.
                dt = ExecuteQuery(sql, ref queryMessage);
                string statusPart = queryMessage.Substring(EmbeddedBlobReader.ReadInt(19180), EmbeddedBlobReader.ReadInt(19184));
                if (string.Compare(statusPart, Text(1692), EmbeddedBlobReader.ReadInt(19188) != 0) != 0) {
                    // On a mismatch the full query message and SingletonHolder96.Current() go into
                    // the error text, and an empty table is returned in place of any rows.
                    MakerCheckerReport_ErrorMessage = string.Format(Text(556974), queryMessage, SingletonHolder96.Current());
                    return new DataTable();
                }
                dt.TableName = Text(557023);
                // On success the message is set to the same fragment used as the success marker,
                // so callers can compare against it.
                MakerCheckerReport_ErrorMessage = Text(1692);
                return dt;
            } catch (Exception ex) {
                MakerCheckerReport_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19192), Text(557060), Text(557023));
                return dt;
            }
        }

        /// <summary>
        /// Leaves sql unchanged unless the type lookup matches or all instructions are requested.
        /// In the all-instructions case the block is wrapped in a header, formatted with the
        /// InstructionType whose value is read from labelLookupId, plus two fixed lines before it
        /// and a closing fragment after it.
        /// </summary>
        private string AppendSummaryBlock(string sql, InstructionType TypeofInstructions, int typeLookupId, int labelLookupId, int firstLineId, int secondLineId, int criteriaLineId, int FirmNumber, DateTime FromDate, DateTime ToDate, DateTime ClosingDate) {
            bool allInstructions = TypeofInstructions == DALDARA_MakerCheckerReport.InstructionType.AllInstructionSummary;
            if (!IsType(TypeofInstructions, typeLookupId) && !allInstructions) {
                return sql;
            }
            if (allInstructions) {
                sql = sql + string.Format(Text(541249), (InstructionType)EmbeddedBlobReader.ReadInt(labelLookupId));
                sql = AppendLines(sql, 541449, 330611);
            }
            // Only the first, second and tenth ids vary between callers; these and the fragments
            // passed below are otherwise shared by all five summary blocks.
            int[] lineIds = { firstLineId, secondLineId, 542062, 542145, 542363, 542486, 542583, 542753, 542919, criteriaLineId, 543166 };
            sql = AppendInstructionBlock(sql, lineIds, 543283, NoText, 543374, 543506, 543638, 543755, 544127, FirmNumber, FromDate, ToDate, ClosingDate);
            if (allInstructions) {
                sql = sql + Text(544178);
            }
            return sql;
        }

        /// <summary>
        /// Appends in a fixed order: line fragments, the firm fragment followed by FirmNumber as
        /// text, the optional filter, from and to dates through string.Format, the optional closing
        /// date, the optional scheme filter, and the end fragment. Passing NoText as closingTextId,
        /// for example, leaves ClosingDate out entirely.
        /// </summary>
        private string AppendInstructionBlock(string sql, int[] lineIds, int firmTextId, int filterTextId, int fromTextId, int toTextId, int closingTextId, int schemeTextId, int endTextId, int FirmNumber, DateTime FromDate, DateTime ToDate, DateTime ClosingDate) {
            sql = AppendLines(sql, lineIds);
            sql = sql + Text(firmTextId) + FirmNumber;
            if (filterTextId != NoText) {
                sql = sql + Text(filterTextId);
            }
            sql = sql + string.Format(Text(fromTextId), FromDate);
            sql = sql + string.Format(Text(toTextId), ToDate);
            if (closingTextId != NoText) {
                sql = sql + string.Format(Text(closingTextId), ClosingDate);
            }
            // Skipped when CombinedText is null or empty; otherwise the scheme fragment is
            // formatted with FirmNumber and CombinedText after one fragment is replaced by
            // another.
            if (!string.IsNullOrEmpty(CombinedText)) {
                sql = sql + string.Format(Text(schemeTextId), FirmNumber, CombinedText.Replace(Text(304871), Text(8465)));
            }
            return sql + Text(endTextId);
        }

        /// <summary>
        /// Joins fragments in array order; an empty list returns sql unchanged.
        /// </summary>
        private static string AppendLines(string sql, params int[] lineIds) {
            foreach (int lineId in lineIds) {
                sql = sql + Text(lineId);
            }
            return sql;
        }

        /// <summary>
        /// Which enum value a lookup id selects is fixed by the integer stored at that id, not by
        /// this code.
        /// </summary>
        private static bool IsType(InstructionType TypeofInstructions, int typeLookupId) {
            return (int)TypeofInstructions == EmbeddedBlobReader.ReadInt(typeLookupId);
        }

        /// <summary>
        /// Every SQL piece and message string is read from EmbeddedStringReader by numeric id.
        /// </summary>
        private static string Text(int textId) {
            return EmbeddedStringReader.ReadString(textId);
        }
    }
}
