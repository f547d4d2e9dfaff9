/*
 * Builds one client's bill detail query as text, runs it, and leaves the result in the shared
 * detailTable field, or sets errorMessage if the query fails. The includeTax field picks one of
 * two query layouts. Both layouts read the recordCount, ClientId, startDate and endDate fields,
 * and an optional InputDate filter is added at the end. The non-tax layout first runs a separate
 * lookup whose single value (xmCrncyV) decides which fragments go into the main query. That same
 * value later decides whether detailTable gets an extra computed column.
 */
using System;
using System.Data;

using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        /// <summary>
        /// Returns nothing; all of its output goes into the detailTable and errorMessage fields.
        /// Those fields, and the fields the query reads, must be set before it is called. When
        /// InputDate is null or empty, the query has no extra filter clause.
        /// </summary>
        private void LoadClientBill(string InputDate)
        {
            // Receives the status code from each ExecuteQuery call through a ref argument; only a
            // slice of it is compared to tell success from failure.
            string lstrErrCde = string.Empty;

            string SCSQL;
            // Stays empty in the includeTax branch, because only the non-tax lookup assigns it. It
            // is still compared at the column step after the query runs.
            string xmCrncyV = string.Empty;
            try
            {
                // Tax layout: a fixed run of text fragments joined in order, with recordCount,
                // ClientId and the date fields spliced in at set points. The fragment order is the
                // query's text order, so moving a line changes the query itself.
                if (includeTax)
                {
                    SCSQL = "";
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(177917));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178024));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178190));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178277));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178398));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178513));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178695));
                    // Joined with a plain + rather than Append, so the fragment is followed
                    // directly by the digits of recordCount. The same pattern repeats further
                    // down.
                    SCSQL = SCSQL + Support.EmbeddedStringReader.ReadString(178770) + recordCount.ToString();
                    // ClientId and startDate are put into the text through string.Format
                    // placeholders, not passed as query parameters.
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(178835), ClientId));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(178926), startDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179080));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179272));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179367));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179515));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(178695));
                    SCSQL = SCSQL + Support.EmbeddedStringReader.ReadString(178770) + recordCount.ToString();
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(44074), ClientId));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(72482), startDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(68106), endDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179636));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179757));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(179878));
                    // A third recordCount splice, this time after a different fragment, followed
                    // by the startDate and endDate pair.
                    SCSQL = SCSQL + Support.EmbeddedStringReader.ReadString(179957) + recordCount.ToString();
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(180008), startDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(180097), endDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180186));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180273));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180360));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180473));
                    // Adds the InputDate clause only when a value was given. For example, null or
                    // "" skips it, and any other string is formatted into that fragment as it is.
                    if (!string.IsNullOrEmpty(InputDate))
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(149695), InputDate));
                    }
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180572));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180657));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180744));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(180789));
                }
                else
                {
                    // Non-tax layout: the first query only reads the single value that shapes the
                    // rest of the text.
                    DataTable LDSPV = new DataTable();
                    SCSQL = "";
                    // The lookup query text is one fragment followed by recordCount.
                    SCSQL = SCSQL + Support.EmbeddedStringReader.ReadString(180872) + recordCount.ToString();
                    // ExecuteQuery returns the lookup table and writes its status into lstrErrCde.
                    LDSPV = ExecuteQuery(SCSQL, ref lstrErrCde);
                    // Compares a slice of the status code, at a position and length read from
                    // stored ints, against a stored string. The third argument chooses
                    // case-insensitive matching when its stored int is non-zero. Any mismatch is
                    // treated as failure. If the code is shorter than the slice, Substring throws
                    // and control goes to the catch block.
                    if (string.Compare(lstrErrCde.Substring(Support.EmbeddedBlobReader.ReadInt(6504), Support.EmbeddedBlobReader.ReadInt(6508)), Support.EmbeddedStringReader.ReadString(1692), Support.EmbeddedBlobReader.ReadInt(6512) != 0) != 0)
                    {
                        // On failure, the message combines the raw status code with the value from
                        // SingletonHolder96.Current(), and the method stops before the main query
                        // runs.
                        errorMessage = string.Format(Support.EmbeddedStringReader.ReadString(180997), lstrErrCde, Support.SingletonHolder96.Current());
                        return;
                    }
                    // Reads one named column, as a string, from a row chosen by a stored index. A
                    // database null comes back as null through Field<string>.
                    xmCrncyV = DataRowExtensions.Field<string>(Support.RowAccessor.GetRow(Support.SingletonHolder029.GetRows(LDSPV), Support.EmbeddedBlobReader.ReadInt(6516)), Support.EmbeddedStringReader.ReadString(181052));
                    // Cleared so the check after the main query cannot see a code left over from
                    // the lookup.
                    lstrErrCde = string.Empty;
                    SCSQL = "";
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181073));
                    // When xmCrncyV matches the stored string, a fixed block of fragments is used.
                    // Otherwise a block is used that formats in startDate and ClientId.
                    if (Support.SharedInstanceHolder162.IsEqual(xmCrncyV, Support.EmbeddedStringReader.ReadString(2536)))
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181178));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181279));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181473));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181649));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181730));
                    }
                    else
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181787));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181892));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(181999), startDate));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182112));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(182217), ClientId));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182310));
                    }
                    // This block is appended whatever the lookup value was. Its date fragment
                    // takes both startDate and endDate.
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181787));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181892));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(182367), startDate, endDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182509));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(182217), ClientId));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182610));
                    // Second choice on the same value. A match adds a single fragment, and a
                    // mismatch adds another date-and-client block built from the same fragments as
                    // above.
                    if (Support.SharedInstanceHolder162.IsEqual(xmCrncyV, Support.EmbeddedStringReader.ReadString(2536)))
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182669));
                    }
                    else
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181787));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(181892));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(182367), startDate, endDate));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182716));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(182217), ClientId));
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182817));
                    }
                    // Tail shared by both lookup outcomes: recordCount, the date range, and then
                    // the optional InputDate clause, using the same fragment as the tax layout.
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182876));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(91248));
                    SCSQL = SCSQL + Support.EmbeddedStringReader.ReadString(58284) + recordCount.ToString();
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(155785), startDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(155872), endDate));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(182995));
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(148372));
                    if (!string.IsNullOrEmpty(InputDate))
                    {
                        SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, string.Format(Support.EmbeddedStringReader.ReadString(149695), InputDate));
                    }
                    SCSQL = Support.SharedInstanceHolder90.Append(SCSQL, Support.EmbeddedStringReader.ReadString(183080));
                }

                // Both layouts meet here. The finished text runs once, and its table replaces
                // whatever detailTable held before.
                detailTable = ExecuteQuery(SCSQL, ref lstrErrCde);
                // Same slice-and-compare success test as after the lookup, with its own stored
                // position, length and case flag.
                if (string.Compare(lstrErrCde.Substring(Support.EmbeddedBlobReader.ReadInt(6520), Support.EmbeddedBlobReader.ReadInt(6524)), Support.EmbeddedStringReader.ReadString(1692), Support.EmbeddedBlobReader.ReadInt(6528) != 0) != 0)
                {
                    errorMessage = string.Format(Support.EmbeddedStringReader.ReadString(180997), lstrErrCde, Support.SingletonHolder96.Current());
                    return;
                }

                // The column changes run only when xmCrncyV matches the stored string. In the tax
                // layout xmCrncyV is still string.Empty when this comparison runs.
                if (Support.SharedInstanceHolder162.IsEqual(xmCrncyV, Support.EmbeddedStringReader.ReadString(2536)))
                {
                    // The same existing column, looked up by name, is passed to two different
                    // Assign helpers with the same stored string.
                    Support.SharedInstanceHolder22.Assign(Support.ColumnCollection.GetColumn(Support.ColumnsAccessor.GetColumns(detailTable), Support.EmbeddedStringReader.ReadString(183161)), Support.EmbeddedStringReader.ReadString(183176));
                    Support.InstanceHolder085.Assign(Support.ColumnCollection.GetColumn(Support.ColumnsAccessor.GetColumns(detailTable), Support.EmbeddedStringReader.ReadString(183161)), Support.EmbeddedStringReader.ReadString(183176));
                    DataColumn totalColumn = Support.SingletonHolder116.Create(Support.EmbeddedStringReader.ReadString(183161), Support.InstanceHolder103.FromHandle(Support.DoubleTypeHandle.GetTypeHandle()), Support.EmbeddedStringReader.ReadString(183203));
                    // Adds the new column to detailTable's column collection after the existing
                    // column has been changed.
                    Support.ProtectedInstanceHolder029.Add(Support.ColumnsAccessor.GetColumns(detailTable), totalColumn);
                }

                // The table name is set only on the success path. An early return or an exception
                // leaves it unchanged.
                detailTable.TableName = Support.EmbeddedStringReader.ReadString(154652);
            }
            catch (Exception ex)
            {
                // Any exception thrown in the try block, including a failed Substring or column
                // lookup, becomes errorMessage through BuildErrorMessage. A stored int and two
                // stored strings are passed with the exception.
                errorMessage = BuildErrorMessage(ex, Support.EmbeddedBlobReader.ReadInt(6532), Support.EmbeddedStringReader.ReadString(154941), Support.EmbeddedStringReader.ReadString(183264));
            }
        }
    }
}
