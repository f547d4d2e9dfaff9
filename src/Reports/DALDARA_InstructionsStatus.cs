/*
 * Builds one text query for an instructions-status report from many fragments read through
 * EmbeddedStringReader, runs it through the inherited ExecuteQuery and returns the resulting
 * DataTable. InstructionsStatus first stores the credentials and checks firm access, then maps the
 * requested status and instruction type to filter fragments. It then appends up to five related
 * query blocks, separated by UnionCondition, or replaces all of that with one of three standalone
 * queries. The private Append helpers thread a single growing string through every step, so the
 * order of calls is the order of the text. Failures come back as an empty table plus a message in
 * the ref parameter.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;
using System.Linq;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Sealed report class; connection fields, CombinedText, ExecuteQuery and BuildErrorMessage are
    /// inherited from DALDARA_Connection and are used as-is here.
    /// </summary>
    public sealed class DALDARA_InstructionsStatus : DALDARA_Connection
    {
        /// <summary>
        /// Instruction kinds a caller may request, with All as -1 and the specific kinds numbered 0
        /// to 10; the method compares these integers against looked-up values to choose blocks and
        /// filters.
        /// </summary>
        public enum InstructionTypeOrderNoType { All = -1, Pay_In = 0, Pay_Out = 1, Inter_Settlement = 2, Inter_Depository = 3, Pool_To_Pool = 4, Early_Payin_or_Client_Instruction = 5, POA = 6, Demat = 7, Remat_Repurchase = 8, Pledge = 9, AccountClosure = 10 }
        /// <summary>
        /// Status filter values, All as -1 and 0 to 5; the method turns each into a verification
        /// fragment and an optional extra condition.
        /// </summary>
        public enum InstructionsStatusType { All = -1, Exported = 0, Not_Verified = 1, Verified_But_Not_Exported = 2, Verified_But_Not_ReVerified = 3, ReVerified_But_Not_Exported = 4, Rejected = 5 }
        public DALDARA_InstructionsStatus() { }
        /// <summary>
        /// Returns the report rows, or an empty table on any rejection or failure.
        /// InstructionsStatus_ErrorMessage is always overwritten, either with the success text or
        /// with a description of the problem, so callers should read it after every call.
        /// </summary>
        public System.Data.DataTable InstructionsStatus(string UserName, string Password, string DataString, int FirmNumber, System.DateTime FromDate, System.DateTime ToDate, InstructionTypeOrderNoType InstructionTypeOrderNo, string CalledFrom, InstructionsStatusType InstructionsStatus, string BranchCode, string RegionCode, string FromSlipNo, string ToSlipNo, string SettlementNo, string FromClientCode, string ToClientCode, string Maker, string FiredFrom, ref string InstructionsStatus_ErrorMessage)
        {
            DataTable dt = new DataTable();

            try
            {
                // Credentials are stored before anything else so that the instance passed to
                // FirmAccessChecker.Authorize, and later ExecuteQuery, already carries them.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // If access is refused, a fresh empty table comes back and the message stays as
                // Authorize set it through the ref argument.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref InstructionsStatus_ErrorMessage)) { return new DataTable(); }

                // Each of these holds one optional query fragment; an empty value means "add
                // nothing" to the helpers further down, so every branch that does not set a
                // fragment leaves it out of the query.
                string Data_text = string.Empty;
                string Query_ErrorMessage = string.Empty;
                string UnionCondition = string.Empty;
                string WhereCondition2 = string.Empty;
                string WhereCondition = string.Empty;
                string DemWhereCondition = string.Empty;
                string Rem_RepWhereCondition = string.Empty;
                string VerificationStatus = string.Empty;
                string AWHERECondition = string.Empty;
                string WhereCondition1 = string.Empty;
                string POAWhereCondition = string.Empty;
                // The case index is the status enum's integer minus a looked-up offset. Each case
                // fixes VerificationStatus and AWHERECondition together, and case 0 leaves both
                // empty so no status filter is added.
                switch ((int)InstructionsStatus - EmbeddedBlobReader.Lookup(9456))
                {
                    case 0:
                        VerificationStatus = string.Empty;
                        AWHERECondition = string.Empty;
                        break;
                    case 1:
                        VerificationStatus = EmbeddedStringReader.Get(10363);
                        AWHERECondition = string.Empty;
                        break;
                    case 2:
                        VerificationStatus = EmbeddedStringReader.Get(63556);
                        AWHERECondition = string.Empty;
                        break;
                    case 3:
                        VerificationStatus = EmbeddedStringReader.Get(290753);
                        AWHERECondition = EmbeddedStringReader.Get(3532);
                        break;
                    case 4:
                        VerificationStatus = EmbeddedStringReader.Get(290753);
                        AWHERECondition = EmbeddedStringReader.Get(2536);
                        break;
                    case 5:
                        VerificationStatus = EmbeddedStringReader.Get(127367);
                        AWHERECondition = EmbeddedStringReader.Get(2536);
                        break;
                    case 6:
                        VerificationStatus = EmbeddedStringReader.Get(290756);
                        AWHERECondition = string.Empty;
                        break;
                    // Any index outside 0 to 6 ends the call here with a message and an empty
                    // table, before any query text exists.
                    default:
                        InstructionsStatus_ErrorMessage = EmbeddedStringReader.Get(290759);
                        return new DataTable();
                }

                #region InstructionTypeOrderNo
                // Default type filter for the first block; only the Pay_In and first else-branch
                // paths below may replace it.
                WhereCondition2 = EmbeddedStringReader.Get(290816);

                // For Pay_In the default WhereCondition2 is kept unless CalledFrom matches the
                // fragment tested here, in which case a different type filter replaces it.
                if (InstructionTypeOrderNo == InstructionTypeOrderNoType.Pay_In)
                {
                    if (SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(127367)))
                    { WhereCondition2 = EmbeddedStringReader.Get(290831); }
                }
                else
                {
                    // These tests run in order and at most one branch fires. Each sets only the
                    // fragment used by the block that handles that kind: WhereCondition2 for the
                    // first block, WhereCondition/WhereCondition1/POAWhereCondition for the
                    // second, DemWhereCondition for the third and Rem_RepWhereCondition for the
                    // fourth.
                    if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9460) && SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(127367)))
                    {
                        WhereCondition2 = EmbeddedStringReader.Get(290838);
                    }
                    else if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9464))
                    {
                        WhereCondition = EmbeddedStringReader.Get(290845);
                        if (SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(2550)))
                        {
                            WhereCondition1 = EmbeddedStringReader.Get(290852);
                        }
                    }
                    else if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9468) && SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(2550)))
                    {
                        WhereCondition = EmbeddedStringReader.Get(290845);
                        WhereCondition1 = EmbeddedStringReader.Get(290859);
                    }
                    else if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9472))
                    {
                        WhereCondition = EmbeddedStringReader.Get(290845);
                        WhereCondition1 = string.Empty;
                        POAWhereCondition = EmbeddedStringReader.Get(290878);
                    }
                    else if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9476))
                    {
                        DemWhereCondition = EmbeddedStringReader.Get(290889);
                    }
                    else if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9480))
                    {
                        Rem_RepWhereCondition = EmbeddedStringReader.Get(290896);
                    }
                }
                #endregion

                // UnionCondition is non-empty for just one type value. Only then do several blocks
                // below run and get joined; for every other value the joins below add an empty
                // string.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9484))
                {
                    UnionCondition = EmbeddedStringReader.Get(47160);
                }

                // && binds tighter than ||, so the CalledFrom check applies only to the
                // Lookup(9492) comparison. For example, Pay_In enters this block whatever
                // CalledFrom is, because the middle test is already true.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9488) || InstructionTypeOrderNo == InstructionTypeOrderNoType.Pay_In || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9492) && SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(127367)))
                {
                    // The fragment IDs are appended strictly in list order, so reordering or
                    // removing one changes the query text itself; several IDs recur because the
                    // same pieces are reused inside the block.
                    Data_text = AppendParts(Data_text, 290903, 291077, 291223, 291441, 291659, 291815, 292003, 33889, 292223, 292328, 292415, 292508, 292730, 34046, 292839, 293005, 293187, 293308, 33889, 293528, 293613, 34046, 293648, 293683, 293726, 293958, 294232, 294520, 294702, 294930, 295027, 295124, 295227, 295306, 295409, 295504, 295611);
                    // Firm and date limits come first, then the optional status, type and
                    // settlement filters, then the branch, slip, client and maker filters; each
                    // optional piece is skipped when its value is null or empty.
                    Data_text = AppendFirmAndDates(Data_text, FirmNumber, FromDate, ToDate);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendWhenSet(Data_text, 296088, WhereCondition2);
                    Data_text = AppendWhenSet(Data_text, 296167, SettlementNo);
                    Data_text = AppendWhenNotBlank(Data_text, 296252, AWHERECondition);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 91525, 296299, 296523, 296681, 91889, 91946);
                }
                // Appended after every block position, whether or not that block ran, so the
                // separator appears between consecutive block positions.
                Data_text = SharedInstanceHolder90.Append(Data_text, UnionCondition);

                // Second block: here the CalledFrom condition is grouped with Lookup(9504) by the
                // inner parentheses, while the Lookup(9496), Lookup(9500) and Lookup(9508) values
                // enter unconditionally.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9496) || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9500) || ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9504) && SharedInstanceHolder162.Matches(CalledFrom, EmbeddedStringReader.Get(2550)) || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9508)))
                {
                    Data_text = AppendParts(Data_text, 290903, 291077, 291223, 291441, 291659, 296912, 297114, 33889, 292223, 292328, 292415, 292508, 292730, 34046, 292839, 293005, 293187, 293308, 33889, 293528, 293613, 34046, 293648, 293683, 293726, 297360, 297574, 297846, 297971, 294930, 295027, 295124, 295227, 295306, 295409, 298267, 295504, 295611, 298374, 298469);
                    Data_text = AppendFirmAndDates(Data_text, FirmNumber, FromDate, ToDate);
                    // This block adds WhereCondition1 and POAWhereCondition besides the shared
                    // filters, and uses WhereCondition in the slot where the first block uses
                    // WhereCondition2.
                    Data_text = AppendWhenSet(Data_text, 298588, WhereCondition1);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendWhenSet(Data_text, 298673, POAWhereCondition);
                    Data_text = AppendWhenSet(Data_text, 296088, WhereCondition);
                    Data_text = AppendWhenSet(Data_text, 296167, SettlementNo);
                    Data_text = AppendWhenNotBlank(Data_text, 296252, AWHERECondition);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 91525, 296299, 296523, 296681, 91889, 91946);
                }
                Data_text = SharedInstanceHolder90.Append(Data_text, UnionCondition);

                // Third block; it takes DemWhereCondition as its type filter and a settlement
                // format (300230) that differs from the other blocks.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9512) || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9516))
                {
                    Data_text = AppendParts(Data_text, 290903, 291077, 291223, 298746, 298924, 299106, 291815, 299213, 299328, 33889, 292223, 292328, 292415, 292508, 292730, 34046, 292839, 293005, 293187, 293308, 33889, 293528, 293613, 34046, 293648, 293683, 293726, 293958, 294232, 294520, 299449, 299741, 295027, 299844, 299955, 300034, 300141, 295306, 295409, 295504, 295611);
                    Data_text = AppendFirmAndDates(Data_text, FirmNumber, FromDate, ToDate);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendWhenSet(Data_text, 296088, DemWhereCondition);
                    Data_text = AppendWhenSet(Data_text, 300230, SettlementNo);
                    Data_text = AppendWhenNotBlank(Data_text, 296252, AWHERECondition);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 91525, 296299, 296523, 296681, 91889, 91946);
                }
                Data_text = SharedInstanceHolder90.Append(Data_text, UnionCondition);

                // Fourth block, filtered by Rem_RepWhereCondition; the rest of its filter sequence
                // matches the first block.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9520) || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9524))
                {
                    Data_text = AppendParts(Data_text, 290903, 291077, 291223, 291441, 291659, 300323, 300559, 299328, 33889, 292223, 292328, 292415, 292508, 292730, 34046, 292839, 293005, 293187, 293308, 33889, 293528, 293613, 34046, 293648, 293683, 293726, 297360, 297574, 297846, 300723, 294930, 295027, 295124, 295227, 295306, 295409, 298267, 295504, 295611, 298374, 298469);
                    Data_text = AppendFirmAndDates(Data_text, FirmNumber, FromDate, ToDate);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendWhenSet(Data_text, 296088, Rem_RepWhereCondition);
                    Data_text = AppendWhenSet(Data_text, 296167, SettlementNo);
                    Data_text = AppendWhenNotBlank(Data_text, 296252, AWHERECondition);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 91525, 296299, 296523, 296681, 91889, 91946);
                }
                Data_text = SharedInstanceHolder90.Append(Data_text, UnionCondition);

                // Fifth block; it has no type-specific fragment, only status, settlement,
                // AWHERECondition and client filters.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9528) || (int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9532))
                {
                    Data_text = AppendParts(Data_text, 290903, 291077, 291223, 301031, 301201, 299106, 301389, 301701, 299328, 33889, 292223, 292328, 292415, 292508, 292730, 34046, 292839, 293005, 293187, 293308, 33889, 293528, 293613, 34046, 293648, 293683, 293726, 293958, 294232, 294520, 301923, 294930, 295027, 302205, 299955, 302308, 300141, 295306, 295409, 295504, 295611);
                    Data_text = AppendFirmAndDates(Data_text, FirmNumber, FromDate, ToDate);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendWhenSet(Data_text, 296167, SettlementNo);
                    Data_text = AppendWhenNotBlank(Data_text, 296252, AWHERECondition);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 91525, 296299, 296523, 296681, 91889, 91946);
                }

                // Standalone query: Data_text is reset, discarding anything the blocks above
                // produced, and the date limits use formats of their own instead of
                // AppendFirmAndDates.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9536))
                {
                    Data_text = string.Empty;
                    Data_text = AppendParts(Data_text, 302421, 302512, 302646, 302848, 302957, 303089, 303245, 303393, 303559, 303733, 303909, 293958, 294232, 294520, 304209);
                    // The firm number is concatenated directly after this fragment, not joined
                    // through Append, so the fragment must end where the number belongs.
                    Data_text = Data_text + EmbeddedStringReader.Get(304276) + FirmNumber.ToString();
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(304345), (object)FromDate));
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(304450), (object)ToDate));
                    Data_text = AppendFirmCombinedText(Data_text, 304555, FirmNumber);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    // The branch, region, slip and client formats passed here differ from the
                    // block queries, because this query names its columns in its own way; the
                    // maker format stays fixed inside the helper.
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 304930, 305098, 305434, 305509, 305584, 305661);
                }

                // Second standalone query; like the one above it replaces all earlier text and
                // shares the same date formats.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9540))
                {
                    Data_text = string.Empty;
                    Data_text = AppendParts(Data_text, 305738, 302512, 305829, 306199, 306294, 303089, 306548, 306643, 306744, 307046, 293958, 294232, 294520, 307252);
                    Data_text = Data_text + EmbeddedStringReader.Get(304276) + FirmNumber.ToString();
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(304345), (object)FromDate));
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(304450), (object)ToDate));
                    Data_text = AppendFirmCombinedText(Data_text, 304555, FirmNumber);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    // The slip formats (307327, 307402) are shared with the next standalone query,
                    // while the branch and client formats match the one above.
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 304930, 305098, 307327, 307402, 305584, 305661);
                }

                // Third standalone query; it adds one more fragment after the firm number and uses
                // its own date and CombinedText formats.
                if ((int)InstructionTypeOrderNo == EmbeddedBlobReader.Lookup(9544))
                {
                    Data_text = string.Empty;
                    Data_text = AppendParts(Data_text, 307477, 307653, 307849, 308057, 308321, 308587, 308827, 308942, 309148, 309298, 33889, 309442, 309547, 309596, 309701, 309750, 309855, 34046, 309910, 309963, 293958, 294232, 294520, 310010);
                    Data_text = Data_text + EmbeddedStringReader.Get(304276) + FirmNumber.ToString();
                    Data_text = AppendParts(Data_text, 310089);
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(310162), (object)FromDate));
                    Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(310279), (object)ToDate));
                    Data_text = AppendFirmCombinedText(Data_text, 310396, FirmNumber);
                    Data_text = AppendWhenSet(Data_text, 296007, VerificationStatus);
                    Data_text = AppendClientFilters(Data_text, FirmNumber, BranchCode, RegionCode, FromSlipNo, ToSlipNo, FromClientCode, ToClientCode, Maker, 310738, 310956, 307327, 307402, 311342, 311421);
                }

                // Empty text means no block or standalone branch matched the requested type; the
                // message names the enum value, e.g. "AccountClosure", so the caller can see which
                // one failed.
                if (string.IsNullOrEmpty(Data_text))
                {
                    InstructionsStatus_ErrorMessage = SharedInstanceHolder90.Append(EmbeddedStringReader.Get(311500), InstructionTypeOrderNo.ToString());
                    return new DataTable();
                }

                // Every query gets a closing fragment; one type value gets a different one, chosen
                // by this comparison.
                if ((int)InstructionTypeOrderNo != EmbeddedBlobReader.Lookup(9548))
                {
                    Data_text = SharedInstanceHolder90.Append(Data_text, EmbeddedStringReader.Get(311555));
                }
                else
                {
                    Data_text = SharedInstanceHolder90.Append(Data_text, EmbeddedStringReader.Get(290533));
                }

                // Query_ErrorMessage is filled by ExecuteQuery and then inspected: only its
                // leading slice is compared, so any message that starts with the expected text
                // counts as success.
                dt = ExecuteQuery(Data_text, ref Query_ErrorMessage);
                // string.Compare's third argument is ignoreCase, taken here from whether
                // Lookup(9560) is non-zero; a non-zero comparison result means failure, and the
                // query message plus SingletonHolder96.Current() go into the output message.
                if (string.Compare(Query_ErrorMessage.Substring(EmbeddedBlobReader.Lookup(9552), EmbeddedBlobReader.Lookup(9556)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(9560) != 0) != 0)
                {
                    InstructionsStatus_ErrorMessage = string.Format(EmbeddedStringReader.Get(311592), Query_ErrorMessage, SingletonHolder96.Current());
                    return new DataTable();
                }

                // On success the table is named, and the message is set to the same text that the
                // query message was expected to start with, so callers can test for one value.
                dt.TableName = EmbeddedStringReader.Get(311641);
                InstructionsStatus_ErrorMessage = EmbeddedStringReader.Get(1692);
                return dt;
            }
            catch (Exception ex)
            {
                // Any exception is turned into a message by the inherited BuildErrorMessage, and
                // dt is returned as it stood, either the empty table from the start or the one
                // ExecuteQuery returned.
                InstructionsStatus_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(9564), EmbeddedStringReader.Get(311678), EmbeddedStringReader.Get(311822));
                return dt;
            }
        }

        /// <summary>
        /// Folds the fragments onto Data_text left to right: with IDs (a, b), the result is
        /// Append(Append(Data_text, Get(a)), Get(b)). An empty ID list returns the input unchanged.
        /// </summary>
        private static string AppendParts(string Data_text, params int[] PartIds)
        {
            foreach (int PartId in PartIds)
            {
                Data_text = SharedInstanceHolder90.Append(Data_text, EmbeddedStringReader.Get(PartId));
            }
            return Data_text;
        }

        /// <summary>
        /// Inserts Value into the format fragment as {0} and appends it; a null or empty Value
        /// leaves the text untouched, which is how absent filters drop out.
        /// </summary>
        private static string AppendWhenSet(string Data_text, int FormatId, string Value)
        {
            if (!string.IsNullOrEmpty(Value)) { Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(FormatId), Value)); }
            return Data_text;
        }

        /// <summary>
        /// Behaves exactly as AppendWhenSet, so either helper gives the same result for the same
        /// arguments.
        /// </summary>
        private static string AppendWhenNotBlank(string Data_text, int FormatId, string Value)
        {
            if (!string.IsNullOrEmpty(Value)) { Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(FormatId), Value)); }
            return Data_text;
        }

        /// <summary>
        /// Used by the block queries. Appends the firm number right after its fragment, then the
        /// from and to dates, each through its own composite format.
        /// </summary>
        private string AppendFirmAndDates(string Data_text, int FirmNumber, DateTime FromDate, DateTime ToDate)
        {
            Data_text = Data_text + EmbeddedStringReader.Get(295720) + FirmNumber.ToString();
            Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(295789), (object)FromDate));
            Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(295898), (object)ToDate));
            // CombinedText comes from the base class; when present, one substring in it is
            // replaced before it is placed into the format, and when empty it adds nothing.
            if (!string.IsNullOrEmpty(CombinedText))
            {
                Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(72369), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(72453))));
            }
            return Data_text;
        }

        /// <summary>
        /// Used by the standalone queries: the format receives the firm number as {0} and
        /// CombinedText, with its own substring replacement, as {1}. Nothing is appended when
        /// CombinedText is empty.
        /// </summary>
        private string AppendFirmCombinedText(string Data_text, int FormatId, int FirmNumber)
        {
            if (!string.IsNullOrEmpty(CombinedText))
            {
                Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(FormatId), (object)FirmNumber, CombinedText.Replace(EmbeddedStringReader.Get(304871), EmbeddedStringReader.Get(8465))));
            }
            return Data_text;
        }

        /// <summary>
        /// Appends the optional filters in a fixed order: branch, region, slip range, client range,
        /// maker. Each one is skipped when its value is null or empty, so passing all of them empty
        /// leaves the text unchanged.
        /// </summary>
        private static string AppendClientFilters(string Data_text, int FirmNumber, string BranchCode, string RegionCode, string FromSlipNo, string ToSlipNo, string FromClientCode, string ToClientCode, string Maker, int BranchFormatId, int RegionFormatId, int FromSlipFormatId, int ToSlipFormatId, int FromClientFormatId, int ToClientFormatId)
        {
            Data_text = AppendWhenNotBlank(Data_text, BranchFormatId, BranchCode);
            // Region is the only filter here that also receives the firm number, as {0}, with the
            // region code as {1}.
            if (!string.IsNullOrEmpty(RegionCode))
            {
                Data_text = SharedInstanceHolder90.Append(Data_text, string.Format(EmbeddedStringReader.Get(RegionFormatId), (object)FirmNumber, RegionCode));
            }
            Data_text = AppendWhenNotBlank(Data_text, FromSlipFormatId, FromSlipNo);
            Data_text = AppendWhenNotBlank(Data_text, ToSlipFormatId, ToSlipNo);
            Data_text = AppendWhenNotBlank(Data_text, FromClientFormatId, FromClientCode);
            Data_text = AppendWhenNotBlank(Data_text, ToClientFormatId, ToClientCode);
            // The maker filter always uses format 296839, whatever format IDs the caller passed
            // for the other filters.
            Data_text = AppendWhenSet(Data_text, 296839, Maker);
            return Data_text;
        }
    }
}
