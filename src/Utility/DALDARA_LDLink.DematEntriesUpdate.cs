/*
 * Runs a date-range update in several steps. It sets the link's credentials, runs a licence check
 * and then a preliminary stored-procedure call. After that it builds one long command text from
 * embedded string pieces, fills in the firm number and the date range, and runs the text through
 * ExecuteQuery. Failures come back as null or an empty DataTable, with the reason in ErrorMsg.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Utility
{
    /// <summary>
    /// Sealed link that reuses the connection handling of DALDARA_Connection to run one date-range
    /// update against the configured database.
    /// </summary>
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        /// <summary>
        /// Has three kinds of result. A failed MethodCheck returns null. A failed TryRunQuery or
        /// any exception returns an empty DataTable. Otherwise it returns whatever ExecuteQuery
        /// returns. Callers must handle both null and an empty table.
        /// </summary>
        public DataTable LDDematEntriesUpdate(DateTime Fromdate, DateTime ToDate, ref string ErrorMsg)
        {
            // Every exception, including a FormatException from the String.Format calls below, is
            // turned into an empty table and a message.
            try
            {

                // The link's credentials are set before the licence check.
                OraUserName = SELVOTECUserName;
                OraPassword = SELVOTECPassword;

                OraDataString = SELVOTECDataString;

                if (!MethodCheck(FiredFrom, SELVOTECFirmNumber, ref ErrorMsg))
                {
                    return null;
                }
                // Its error goes into the shared lastErrorMessage field rather than ErrorMsg, so
                // the else branch has to copy it across.
                bool result = TryRunQuery("SP_ADD_UPD_ENTRIES_TO_DEMATDSEPP", ref lastErrorMessage);
                if (result)
                {

                    string Spc_Name = string.Empty;
                    DataTable dtParam = new DataTable();
                    Spc_Name = Spc_Name ?? "";

                    // The pieces are joined in exactly this order into a single command text, so
                    // reordering, adding or removing a line changes the command itself. Some keys
                    // appear more than once, both here and in the second block.
                    Spc_Name += EmbeddedStringReader.ReadString(39405);
                    Spc_Name += EmbeddedStringReader.ReadString(39510);
                    Spc_Name += EmbeddedStringReader.ReadString(39686);
                    Spc_Name += EmbeddedStringReader.ReadString(39836);
                    Spc_Name += EmbeddedStringReader.ReadString(39972);
                    Spc_Name += EmbeddedStringReader.ReadString(40007);
                    Spc_Name += EmbeddedStringReader.ReadString(35171);
                    Spc_Name += EmbeddedStringReader.ReadString(40177);
                    Spc_Name += EmbeddedStringReader.ReadString(40258);
                    Spc_Name += EmbeddedStringReader.ReadString(40339);
                    Spc_Name += EmbeddedStringReader.ReadString(40386);
                    Spc_Name += EmbeddedStringReader.ReadString(40550);
                    Spc_Name += EmbeddedStringReader.ReadString(40593);
                    Spc_Name += EmbeddedStringReader.ReadString(40636);
                    Spc_Name += EmbeddedStringReader.ReadString(40685);
                    Spc_Name += EmbeddedStringReader.ReadString(40851);
                    Spc_Name += EmbeddedStringReader.ReadString(40888);
                    Spc_Name += EmbeddedStringReader.ReadString(40977);
                    Spc_Name += EmbeddedStringReader.ReadString(41113);
                    Spc_Name += EmbeddedStringReader.ReadString(41166);
                    Spc_Name += EmbeddedStringReader.ReadString(41215);
                    Spc_Name += EmbeddedStringReader.ReadString(41276);
                    Spc_Name += EmbeddedStringReader.ReadString(41319);
                    // The format is applied to all the text built so far. Any {0} and {1}
                    // placeholders in it receive embedded string 35400 and the firm number. Any
                    // other brace in the pieces throws and ends in the catch block.
                    Spc_Name = String.Format(Spc_Name, EmbeddedStringReader.ReadString(35400), SELVOTECFirmNumber.ToString());
                    Spc_Name += EmbeddedStringReader.ReadString(41467);
                    Spc_Name += EmbeddedStringReader.ReadString(41534);
                    // The two dates are inserted using the current culture's DateTime formatting,
                    // unless the embedded pattern gives its own format specifier.
                    Spc_Name += String.Format(EmbeddedStringReader.ReadString(41589), Fromdate, ToDate);
                    Spc_Name += EmbeddedStringReader.ReadString(41733);
                    Spc_Name += EmbeddedStringReader.ReadString(41804);
                    Spc_Name += EmbeddedStringReader.ReadString(41819);
                    Spc_Name += EmbeddedStringReader.ReadString(41898);
                    Spc_Name += EmbeddedStringReader.ReadString(41941);
                    Spc_Name += EmbeddedStringReader.ReadString(42020);
                    Spc_Name += EmbeddedStringReader.ReadString(42115);
                    Spc_Name += EmbeddedStringReader.ReadString(42247);
                    Spc_Name += EmbeddedStringReader.ReadString(42362);
                    // The second block repeats much of the first block's layout, with some pieces
                    // swapped for other keys.
                    Spc_Name += EmbeddedStringReader.ReadString(39836);
                    Spc_Name += EmbeddedStringReader.ReadString(39972);
                    Spc_Name += EmbeddedStringReader.ReadString(42477);
                    Spc_Name += EmbeddedStringReader.ReadString(35171);
                    Spc_Name += EmbeddedStringReader.ReadString(40177);
                    Spc_Name += EmbeddedStringReader.ReadString(40258);
                    Spc_Name += EmbeddedStringReader.ReadString(40339);
                    Spc_Name += EmbeddedStringReader.ReadString(40386);
                    Spc_Name += EmbeddedStringReader.ReadString(40550);
                    Spc_Name += EmbeddedStringReader.ReadString(40593);
                    Spc_Name += EmbeddedStringReader.ReadString(42659);
                    Spc_Name += EmbeddedStringReader.ReadString(42778);
                    Spc_Name += EmbeddedStringReader.ReadString(42952);
                    Spc_Name += EmbeddedStringReader.ReadString(43039);
                    Spc_Name += EmbeddedStringReader.ReadString(43179);
                    Spc_Name += EmbeddedStringReader.ReadString(43365);
                    Spc_Name += EmbeddedStringReader.ReadString(43468);
                    Spc_Name += EmbeddedStringReader.ReadString(43567);
                    Spc_Name += EmbeddedStringReader.ReadString(41276);
                    Spc_Name += EmbeddedStringReader.ReadString(41319);
                    Spc_Name = String.Format(Spc_Name, EmbeddedStringReader.ReadString(35400), SELVOTECFirmNumber.ToString());
                    Spc_Name += EmbeddedStringReader.ReadString(43678);
                    Spc_Name += EmbeddedStringReader.ReadString(41534);
                    Spc_Name += String.Format(EmbeddedStringReader.ReadString(41589), Fromdate, ToDate);
                    Spc_Name += EmbeddedStringReader.ReadString(41733);
                    // ErrorMsg is passed by reference so that ExecuteQuery can report its own
                    // failure to the caller.
                    return ExecuteQuery(Spc_Name, ref ErrorMsg);
                }
                else
                {
                    // This carries over the message that TryRunQuery stored in the shared field.
                    ErrorMsg = lastErrorMessage;
                    return new DataTable();
                }
            }
            catch (Exception ex)
            {
                // The prefix marks messages that come from this catch block, as opposed to those
                // from MethodCheck, TryRunQuery or ExecuteQuery.
                ErrorMsg = "Message2 : " + ex.Message;
                return new DataTable();
            }
        }
    }
}
