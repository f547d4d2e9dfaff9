/*
 * Builds one SQL query from stored text fragments and runs it to return a register of rows for one
 * firm and date range. The public method fills the inherited connection credentials, asks the base
 * class to validate the call, and then joins dozens of fragments in a fixed order. The firm number
 * and both dates are spliced into that text, and the register option picks which optional
 * fragments are added. The query goes through the inherited ExecuteQuery, whose error code decides
 * whether the caller gets the filled table or an empty one. Errors come back only through the ref
 * message string and are never thrown.
 */
using System;
using System.Data;
using Support;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Report class that runs its query through the connection held by DALDARA_Connection, one call per
    /// report.
    /// </summary>
    public sealed class DALDARA_ServiceTaxRegister : DALDARA_Connection
    {
        /// <summary>
        /// Option values are cast to int and compared as plain numbers, so the 0, 1 and 2 below are
        /// what the comparisons see; renumbering a member changes which fragments get added.
        /// </summary>
        public enum STRegisterOption
        {
            /// <summary>
            /// Register is the only member compared directly through the enum; the other branches
            /// compare against integers read from the blob store.
            /// </summary>
            Register = 0,
            Details = 1,
            Summary = 2
        }
        public DALDARA_ServiceTaxRegister() : base() { }
    
        /// <summary>
        /// Returns a DataTable in every path; failure is reported by filling
        /// ServiceTaxRegister_ErrorMessage and returning an empty or partly filled table, never by
        /// throwing. The query text is built from scratch on each call, but the credentials written
        /// to the base object persist on the instance after the call.
        /// </summary>
        public DataTable ServiceTaxRegister(string UserName,string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, STRegisterOption RegisterOption, string FiredFrom, ref string ServiceTaxRegister_ErrorMessage)
        {
            // Starts empty and only ever grows by appending, so the order of the append lines
            // below is the order of the SQL text.
            string SqlString=string.Empty;
            string ErrCode=string.Empty;
            // Created before the try so the catch block can return it; it stays this empty table
            // unless ExecuteQuery has already replaced it.
            DataTable dtTable = new DataTable();
            try
            {
                // Credentials are stored on the inherited instance rather than passed along, so
                // two overlapping calls on one object would overwrite each other's values.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;
                // When the base check fails, the method returns a fresh empty table and leaves the
                // message as MethodCheck left it, without building or running any query.
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref ServiceTaxRegister_ErrorMessage))
                {return new DataTable();}
                //
                SqlString = string.Empty;
                ErrCode = string.Empty;
                //
                SqlString=SqlString + EmbeddedStringReader.ReadString(588501);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588540);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362093);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588649);
                SqlString=SqlString + EmbeddedStringReader.ReadString(31754);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588756);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588861);
                SqlString=SqlString + EmbeddedStringReader.ReadString(31979);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588938);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589017);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362284);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362331);
                // From here the fragment ids repeat much of the sequence above in the same order,
                // with some ids swapped in, so an edit to a shared id changes both parts of the
                // query.
                SqlString=SqlString + EmbeddedStringReader.ReadString(589064);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362093);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589129);
                SqlString=SqlString + EmbeddedStringReader.ReadString(31754);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588756);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588861);
                SqlString=SqlString + EmbeddedStringReader.ReadString(31979);
                SqlString=SqlString + EmbeddedStringReader.ReadString(588938);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589017);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362284);
                SqlString=SqlString + EmbeddedStringReader.ReadString(362331);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589236);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589313);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589438);
                // FirmNumber is appended as plain decimal text, so the fragment before it must end
                // where a numeric literal belongs; for example firm 12 adds the characters 12.
                SqlString=SqlString + EmbeddedStringReader.ReadString(589511) + FirmNumber.ToString();
                // The dates are boxed and passed to string.Format, so the placeholder and any
                // format specifier inside the stored fragment decide how each DateTime is written
                // into the SQL.
                SqlString=SqlString + string.Format(EmbeddedStringReader.ReadString(589564), (object)FromDate);
                SqlString=SqlString + string.Format(EmbeddedStringReader.ReadString(589665), (object)ToDate);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589766);
                SqlString=SqlString + EmbeddedStringReader.ReadString(589825);
                if ((int) RegisterOption == (int) STRegisterOption.Register)
                {
                    // Register adds this run of fragments; the last five ids here are the same
                    // ones the next branch ends with.
                    SqlString=SqlString + EmbeddedStringReader.ReadString(589912);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590076);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590258);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590468);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590662);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(330611);
                }
                else if ((int) RegisterOption == EmbeddedBlobReader.ReadInt(19656))
                {
                    // This branch compares the option against an integer from the blob store, not
                    // an enum member; it adds two fragments of its own and then the same five
                    // shared ones as Register, and any other value adds neither run.
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590900);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(591072);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590076);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590258);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590468);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(590662);
                    SqlString=SqlString + EmbeddedStringReader.ReadString(330611);
                }
                // The fragments from here repeat a four-part pattern in which ids 104577, 591579
                // and 104784 recur around a changing id, so each group follows one shared shape.
                SqlString=SqlString + EmbeddedStringReader.ReadString(591242);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591492);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591634);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591695);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591762);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591863);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591938);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592019);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592098);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592151);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592210);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592303);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592370);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592443);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592540);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592611);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592688);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592787);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592860);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(592939);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593044);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593123);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593208);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593313);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593392);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593477);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593568);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593633);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593704);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593795);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593860);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(593931);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594022);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594087);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104577);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594158);
                SqlString=SqlString + EmbeddedStringReader.ReadString(591579);
                SqlString=SqlString + EmbeddedStringReader.ReadString(104784);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594249);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594314);
                // After the repeating groups, a plain run of fragments follows, with ids 594783,
                // 594976 and 595093 each used twice.
                SqlString=SqlString + EmbeddedStringReader.ReadString(594383);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594607);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594783);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594846);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594976);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595093);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595164);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595237);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594783);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595322);
                SqlString=SqlString + EmbeddedStringReader.ReadString(594976);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595093);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595449);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595558);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595712);
                SqlString=SqlString + EmbeddedStringReader.ReadString(595910);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596136);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596346);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596528);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596643);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596775);
                SqlString=SqlString + EmbeddedStringReader.ReadString(596892);
                // A second spot where the firm number is spliced in as text, so one call filters
                // on the same firm in two places of the query.
                SqlString=SqlString + EmbeddedStringReader.ReadString(597011) + FirmNumber.ToString();
                SqlString=SqlString + EmbeddedStringReader.ReadString(597096);
                // The same two dates are formatted again through other stored templates, so both
                // date slots in the query get the caller's range.
                SqlString=SqlString + string.Format(EmbeddedStringReader.ReadString(597187), (object)FromDate);
                SqlString=SqlString + string.Format(EmbeddedStringReader.ReadString(597331), (object)ToDate);
                SqlString=SqlString + EmbeddedStringReader.ReadString(597471);
                SqlString=SqlString + EmbeddedStringReader.ReadString(597691);
                // The closing fragment is always added for Register; for the other options it
                // depends on whether they match the integer read from the blob store.
                if ((int) RegisterOption == EmbeddedBlobReader.ReadInt(19660) || (int) RegisterOption == (int) STRegisterOption.Register)
                {
                    SqlString=SqlString + EmbeddedStringReader.ReadString(597768);
                }
                // ExecuteQuery reports problems through ErrCode rather than by throwing, so the
                // check below decides whether this result is kept.
                dtTable = ExecuteQuery(SqlString, ref ErrCode);
                // The call compares a slice of ErrCode with the same stored string later written
                // as the success message, and the boolean built from a stored integer picks
                // case-insensitive matching; any mismatch is a failure. If ErrCode is shorter than
                // the slice, Substring throws and the catch block handles it.
                if (string.Compare(ErrCode.Substring(EmbeddedBlobReader.ReadInt(19664), EmbeddedBlobReader.ReadInt(19668)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19672) != 0) != 0)
                {
                    // On failure the message combines the error code with
                    // SingletonHolder96.Current(), and the caller gets a new empty table instead
                    // of any partial result.
                    ServiceTaxRegister_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(597881), ErrCode, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table name comes from the same stored string that is passed to
                // BuildErrorMessage below, so success results and error messages share that one
                // label.
                dtTable.TableName = EmbeddedStringReader.ReadString(597930);
                // On success the message is set to the same stored string that the error check
                // compares against, so callers can test the message the same way.
                ServiceTaxRegister_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return dtTable;
            }
            catch (Exception Ex)
            {
                // Any exception in the try, including one thrown during validation, query
                // building, ExecuteQuery or the error-code check, ends up here and is turned into
                // message text by the base helper.
                ServiceTaxRegister_ErrorMessage = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(19676), EmbeddedStringReader.ReadString(597967), EmbeddedStringReader.ReadString(597930));
                // Returns the current dtTable: it is empty if the failure came before
                // ExecuteQuery, but it holds the query result if something later in the try threw.
                return dtTable;
            }
        }
    }
}
