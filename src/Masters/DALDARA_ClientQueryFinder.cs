/*
 * Builds an SQL query for one firm from stored text pieces, runs it through the inherited
 * connection class and hands back the rows, or an empty table with an error message. The caller's
 * credentials and data string are stored on this instance, and the firm check runs before any text
 * is built. Then a Category switch picks a fixed chain of pieces, the ActiveClientsOnly and
 * Negation flags add optional pieces, and a common suffix closes the text. The status text from
 * ExecuteQuery decides whether the rows or an empty table go back to the caller.
 */
using System;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Masters
{
    /// <summary>
    /// Derives from DALDARA_Connection, which supplies the OraUserName, OraPassword and
    /// OraDataString properties and the ExecuteQuery and BuildErrorMessage methods used below; none
    /// of them is declared in this class.
    /// </summary>
    public sealed class DALDARA_ClientQueryFinder : DALDARA_Connection
    {
        /// <summary>
        /// Adds no setup of its own. Connection values are assigned on each call to
        /// ClientQueryFinder, so one instance can serve calls with different credentials, one call
        /// at a time.
        /// </summary>
        public DALDARA_ClientQueryFinder() { }

        /// <summary>
        /// Searches consignment records for one firm by the chosen category. On every path
        /// ClientQueryFinder_ErrorMessage is overwritten, either with the success text, a formatted
        /// error or an exception message. The method never throws to the caller. Failures return a
        /// table with no rows, except the firm-access failure, which returns a new empty table.
        /// Rows come back newest invoice first.
        /// </summary>
        public DataTable ClientQueryFinder(string UserName, string Password, string DataString, int Category, bool Negation, bool ActiveClientsOnly, int FirmNumber, string FiredFrom, ref string ClientQueryFinder_ErrorMessage)
        {
            // The try covers everything from assigning the credentials to reading the result
            // status, so a failed string read, the authorization call, the query or the status
            // slicing all end in the catch below.
            try
            {
                // dt is never filled or returned. Every return path uses dt1, a new empty table
                // or a new DataTable.
                DataTable dt = new DataTable();

                string strMsg = string.Empty;
                string strSQL = string.Empty;

                // These are set before Authorize because that call receives this same instance.
                // ExecuteQuery later runs on it with the same values.
                this.OraUserName = UserName;
                this.OraPassword = Password;

                this.OraDataString = DataString;
                // On refusal, Authorize has already written its own text into the ref message, and
                // the method returns without building any query.
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ClientQueryFinder_ErrorMessage))
                {
                    return new DataTable();
                }

                // Categories 0 to 13 each build their own text. Any other value goes to default
                // and no query runs. Each case starts from an empty string, so nothing carries
                // over from one call to the next.
                switch (Category)
                {
                    // Cases 0 to 12 share one shape: a leading piece, three shared pieces, one to
                    // three case-specific pieces, then the firm piece with the number appended.
                    // After that comes the optional active piece and one of two Negation pieces.
                    // Example for Category 3, FirmNumber 42, ActiveClientsOnly true and Negation
                    // false: 372603, 690570, 123613, 690746, 691881, 690999, 11341 followed by
                    // "42", 691050, 692051, and the common suffix 695659.
                    case 0:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690906);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690999);
                        // The firm number is joined as text right after piece 11341, so that piece
                        // must end where the number belongs. Changing the order of appends moves
                        // the number to a different place in the query.
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        // The active piece 691050 is the same in cases 0 to 12 and always comes
                        // before the Negation piece.
                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        // Exactly one of the two pieces is appended. Each case has its own pair,
                        // so Negation changes the text differently for each category.
                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691204);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691277);
                        }

                        break;

                    // Cases 1 and 2 start with piece 691342 instead of 372603 and use 235685 as
                    // their last case-specific piece. They differ from each other only in piece
                    // 691451 versus 691644 and in their Negation pair.
                    case 1:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691342);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691451);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(235685);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691494);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691573);
                        }

                        break;

                    case 2:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691342);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691644);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(235685);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691739);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691814);
                        }

                        break;

                    case 3:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691881);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690999);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691976);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692051);
                        }

                        break;

                    case 4:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(692118);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(692213);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692262);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692337);
                        }

                        break;

                    // Case 5 uses the same case-specific pieces as case 0, apart from 691451 in
                    // place of 690906, and has its own Negation pair.
                    case 5:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691451);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690999);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692404);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692441);
                        }

                        break;

                    // Case 6 is the only one of cases 0 to 12 with three case-specific pieces
                    // (692478, 692688, 690999) before the firm piece.
                    case 6:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(692478);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(692688);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690999);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692832);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(692911);
                        }

                        break;

                    // Cases 7, 8, 11 and 12 all end their case-specific part with 693085 and
                    // differ in the piece before it and in their Negation pairs.
                    case 7:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(692982);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693085);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693160);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693243);
                        }

                        break;

                    case 8:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693318);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693085);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693419);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693500);
                        }

                        break;

                    case 9:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693573);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693666);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693721);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693794);
                        }

                        break;

                    // Case 10 reuses 691451 from cases 1 and 5 but ends with 693859, and its
                    // Negation pair is separate from theirs.
                    case 10:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(691451);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693859);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693930);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(693987);
                        }

                        break;

                    case 11:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(694044);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693085);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(694141);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(694218);
                        }

                        break;

                    case 12:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(372603);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690570);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(123613);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(690746);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(694287);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(693085);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(691050);
                        }

                        if (Negation)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(694384);
                        }
                        else
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(694461);
                        }

                        break;

                    // Case 13 uses a separate chain of nine pieces plus a firm piece (695521) with
                    // the number appended. Its active piece is 695568 rather than 691050. Negation
                    // is never read here, so both values of that flag give the same text.
                    case 13:
                        strSQL = "";
                        strSQL = strSQL + EmbeddedStringReader.ReadString(694530);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(694798);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695018);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695206);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695249);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695326);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(457971);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695403);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695460);
                        strSQL = strSQL + EmbeddedStringReader.ReadString(695521) + FirmNumber.ToString();

                        if (ActiveClientsOnly)
                        {
                            strSQL = strSQL + EmbeddedStringReader.ReadString(695568);
                        }

                        break;

                    // Reached for any Category below 0 or above 13, for example -1 or 14. The
                    // error text comes from piece 511105, and no connection is used.
                    default:
                        ClientQueryFinder_ErrorMessage = EmbeddedStringReader.ReadString(511105);
                        return new DataTable();
                }

                // Every case from 0 to 13 reaches this append, so the suffix always ends the text,
                // after the firm number and any optional pieces.
                strSQL = strSQL + EmbeddedStringReader.ReadString(695659);

                // The returned table is kept only when the status check below passes. Otherwise a
                // new empty table is returned in its place.
                DataTable dt1 = ExecuteQuery(strSQL, ref strMsg);

                // Takes a fixed slice of strMsg at the stored offset and length and compares it
                // with the success text from 1692. The third argument of string.Compare turns
                // case-insensitive comparison on when the stored int is nonzero. A result of 0
                // means the slice equals the success text. If strMsg is shorter than the slice,
                // Substring throws ArgumentOutOfRangeException, and the catch returns an empty
                // table.
                if (string.Compare(strMsg.Substring(EmbeddedBlobReader.ReadInt(20812), EmbeddedBlobReader.ReadInt(20816)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20820) != 0) != 0)
                {
                    // The raw status text and the value of SingletonHolder96.Current() are passed
                    // as format arguments to the stored template, so the caller sees what
                    // ExecuteQuery reported.
                    ClientQueryFinder_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(695702), strMsg, SingletonHolder96.Current());
                    return new DataTable();
                }
                else
                {
                    ClientQueryFinder_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                    // The name comes from the same stored piece that is passed to
                    // BuildErrorMessage in the catch, so success and error reporting use one
                    // identifier.
                    dt1.TableName = EmbeddedStringReader.ReadString(695749);
                    return dt1;
                }
            }
            catch (Exception ex)
            {
                // BuildErrorMessage receives the exception, a stored int, piece 695784 and the
                // table-name piece. Its result replaces any message written earlier in this call,
                // including one set by Authorize.
                ClientQueryFinder_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20824), EmbeddedStringReader.ReadString(695784), EmbeddedStringReader.ReadString(695749));
                return new DataTable();
            }
        }
    }
}
