/*
 * Builds the client global bill table from two database queries. The first query, keyed by
 * recordCount, supplies a border-line status number and a bill type. Those values, together with
 * the fields AccountType, includeTax, includeDetails, ClientId, periodStart and periodEnd, decide
 * which stored text pieces are joined into one long second query made of three blocks of similar
 * shape. The second query's result replaces reportTable and gets a computed decimal column. When
 * rows and certain columns are present, per-group summary and total rows are merged back into it.
 * Query errors and caught exceptions are written as text into billingCycle.
 */
using System;
using System.Data;//datatable, System.Data.Extensions

using sydaRio.Class.Utility;//all our daldara class

using System.Linq;//for search object with collection
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Client Global Bill Bill Report
    /// - Derive and inherit properties from ../Class/Uitility/DALDARA_Connection.cs
    /// </summary>
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        #region Client Global Bill Report
        /// <summary>
        /// This routine to generate the ClientGlobalBill table and keep the error message when it fails
        /// </summary>
        private void BuildBillTable(string qUserSession)
        {
            #region Local declaration
            // Passed by ref to both ExecuteQuery calls; after the second call, its leading
            // characters decide whether the query succeeded.
            string sErrMsg = string.Empty;
            string strSQL = string.Empty;

            // Starts from a stored default. It is replaced by the first query's value only when
            // that field differs from a stored marker string. It later chooses between two
            // fragment forms in each of the three blocks and sets the computed column's
            // expression.
            int iBorderLineStatus = EmbeddedBlobReader.ReadInt(6380);
            #endregion

            // Every exception below goes to the catch, including bad row indexes, failed integer
            // conversion, a Substring past the end of a string, and DataTable expression errors.
            // reportTable is then left as it was when the throw happened: either the first result
            // or the fresh empty table.
            try
            {
                // recordCount is appended through plain ToString(), with no format. The same value
                // is added the same way several more times in the second query.
                strSQL = EmbeddedStringReader.ReadString(163415) + recordCount.ToString();
                reportTable = ExecuteQuery(strSQL, ref sErrMsg);

                // A DBNull field gives an empty string from ToString(), so a null value is
                // compared as "" against the stored marker. If the first query returned fewer rows
                // than the stored index needs, the indexer throws and no second query is run.
                if (reportTable.Rows[EmbeddedBlobReader.ReadInt(6384)][EmbeddedStringReader.ReadString(163683)].ToString() != EmbeddedStringReader.ReadString(109041))
                {
                    // Convert.ToInt32 on text throws FormatException for anything that isn't an
                    // integer. The catch then handles it before the second query is built.
                    iBorderLineStatus = Convert.ToInt32(reportTable.Rows[EmbeddedBlobReader.ReadInt(6388)][EmbeddedStringReader.ReadString(163683)].ToString());
                }

                // Must be read before the next line replaces reportTable, because the bill type
                // comes from this first result.
                string sBillType = reportTable.Rows[EmbeddedBlobReader.ReadInt(6392)][EmbeddedStringReader.ReadString(163702)].ToString();

                // The first result is no longer needed once both values are read. From here on,
                // reportTable holds the bill rows or stays empty if something throws.
                reportTable = new DataTable();
                strSQL = string.Empty;
                strSQL += EmbeddedStringReader.ReadString(155110);
                strSQL += EmbeddedStringReader.ReadString(155163);
                // A null session becomes empty text, and each single quote is doubled so the value
                // stays inside a quoted SQL literal. For example, ab'c is written as ab''c.
                strSQL += (qUserSession ?? string.Empty).Replace("'", "''");
                strSQL += EmbeddedStringReader.ReadString(163802);
                strSQL += EmbeddedStringReader.ReadString(163811);
                strSQL += EmbeddedStringReader.ReadString(155163);
                strSQL += EmbeddedStringReader.ReadString(163852);
                strSQL += EmbeddedStringReader.ReadString(164074);
                strSQL += EmbeddedStringReader.ReadString(164328);
                strSQL += EmbeddedStringReader.ReadString(164472);
                // recordCount is concatenated straight into the text here, just as in the first
                // query.
                strSQL += EmbeddedStringReader.ReadString(164539) + recordCount.ToString();
                strSQL += EmbeddedStringReader.ReadString(164588);
                // Both period fields go through string.Format with the current culture unless the
                // stored pattern gives its own format. The two patterns here are reused by all
                // three later blocks.
                strSQL += string.Format(EmbeddedStringReader.ReadString(164659), periodStart);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164756), periodEnd);
                strSQL += EmbeddedStringReader.ReadString(164853);
                strSQL += EmbeddedStringReader.ReadString(163802);
                strSQL += EmbeddedStringReader.ReadString(164934);
                strSQL += EmbeddedStringReader.ReadString(155163);

                // Trim stops leading or trailing spaces in the bill type from blocking the match.
                // The bill type is tested first, so the AccountType branch below runs only when
                // this test fails.
                if (sBillType.Trim() == EmbeddedStringReader.ReadString(2536))
                {
                    strSQL += EmbeddedStringReader.ReadString(164957);
                    strSQL += EmbeddedStringReader.ReadString(165117);
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(165207);
                    strSQL += EmbeddedStringReader.ReadString(165268);
                    strSQL += EmbeddedStringReader.ReadString(165305);
                    strSQL += EmbeddedStringReader.ReadString(165366);
                    strSQL += EmbeddedStringReader.ReadString(165419);
                    strSQL += EmbeddedStringReader.ReadString(165480);
                    strSQL += EmbeddedStringReader.ReadString(165529);
                    strSQL += EmbeddedStringReader.ReadString(165590);
                    strSQL += EmbeddedStringReader.ReadString(165637);
                    strSQL += EmbeddedStringReader.ReadString(165698);
                    strSQL += EmbeddedStringReader.ReadString(165761);
                    strSQL += EmbeddedStringReader.ReadString(165822);
                    strSQL += EmbeddedStringReader.ReadString(165881);
                    strSQL += EmbeddedStringReader.ReadString(165942);
                    strSQL += EmbeddedStringReader.ReadString(165985);
                    strSQL += EmbeddedStringReader.ReadString(166046);
                    strSQL += EmbeddedStringReader.ReadString(166105);
                    strSQL += EmbeddedStringReader.ReadString(166166);
                    strSQL += EmbeddedStringReader.ReadString(166221);
                    strSQL += EmbeddedStringReader.ReadString(166282);
                    strSQL += EmbeddedStringReader.ReadString(166321);
                    strSQL += EmbeddedStringReader.ReadString(166384);
                    strSQL += EmbeddedStringReader.ReadString(166439);
                    strSQL += EmbeddedStringReader.ReadString(166502);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(166574);
                    strSQL += EmbeddedStringReader.ReadString(166625);
                    strSQL += EmbeddedStringReader.ReadString(166680);
                    // Same recordCount fragment as in the shared part above, again added by plain
                    // concatenation.
                    strSQL += EmbeddedStringReader.ReadString(164539) + recordCount.ToString();
                    strSQL += string.Format(EmbeddedStringReader.ReadString(166747), periodStart);
                    strSQL += string.Format(EmbeddedStringReader.ReadString(166834), periodEnd);
                    strSQL += EmbeddedStringReader.ReadString(166921);
                }
                else if (this.AccountType == EmbeddedStringReader.ReadString(7205))
                {
                    // This branch shares its first three fragments and its period patterns with
                    // the bill-type branch, but inserts recordCount through two formatted patterns
                    // instead of concatenation.
                    strSQL += EmbeddedStringReader.ReadString(164957);
                    strSQL += EmbeddedStringReader.ReadString(165117);
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(166974);
                    strSQL += EmbeddedStringReader.ReadString(167039);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(167082);
                    strSQL += EmbeddedStringReader.ReadString(166625);
                    strSQL += string.Format(EmbeddedStringReader.ReadString(167151), recordCount);
                    strSQL += EmbeddedStringReader.ReadString(167497);
                    strSQL += EmbeddedStringReader.ReadString(167574);
                    // string.Format puts recordCount in place of the pattern's placeholder, so
                    // whatever format the pattern gives controls how the number appears.
                    strSQL += string.Format(EmbeddedStringReader.ReadString(8144), recordCount);
                    strSQL += string.Format(EmbeddedStringReader.ReadString(166747), periodStart);
                    strSQL += string.Format(EmbeddedStringReader.ReadString(166834), periodEnd);
                    strSQL += EmbeddedStringReader.ReadString(166921);
                }
                else
                {
                    // When neither the bill type nor the AccountType matches, only three fixed
                    // fragments are added and no period or recordCount values enter this part.
                    strSQL += EmbeddedStringReader.ReadString(167661);
                    strSQL += EmbeddedStringReader.ReadString(167766);
                    strSQL += EmbeddedStringReader.ReadString(167871);
                }

                // From here the query has three blocks. Each block joins the same client, tax and
                // border-line pieces, but each ends in its own group of fragments.
                strSQL += EmbeddedStringReader.ReadString(167898);
                strSQL += EmbeddedStringReader.ReadString(167909);
                strSQL += EmbeddedStringReader.ReadString(155163);
                strSQL += EmbeddedStringReader.ReadString(167934);

                // The two branches differ only in the fifth fragment. The same choice is repeated
                // in the second block, so both blocks must be changed together.
                if (this.AccountType == EmbeddedStringReader.ReadString(7205))
                {
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(168011);
                    strSQL += EmbeddedStringReader.ReadString(168104);
                    strSQL += EmbeddedStringReader.ReadString(168159);
                    strSQL += EmbeddedStringReader.ReadString(168220);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(168275);
                    strSQL += EmbeddedStringReader.ReadString(168332);
                }
                else
                {
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(168011);
                    strSQL += EmbeddedStringReader.ReadString(168104);
                    strSQL += EmbeddedStringReader.ReadString(168159);
                    strSQL += EmbeddedStringReader.ReadString(168385);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(168275);
                    strSQL += EmbeddedStringReader.ReadString(168332);
                }

                // Start of the client filter. The same two fragments and the formatted ClientId
                // pattern appear in all three blocks.
                strSQL += EmbeddedStringReader.ReadString(168490);
                strSQL += EmbeddedStringReader.ReadString(168630);
                // ClientId is cut into two pieces at stored offsets and lengths, and each piece
                // has its quotes doubled. A null ClientId, or one shorter than either offset plus
                // length, throws into the catch.
                strSQL += string.Format(EmbeddedStringReader.ReadString(168727),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6400), EmbeddedBlobReader.ReadInt(6404)).Replace("'", "''"),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6408), EmbeddedBlobReader.ReadInt(6412)).Replace("'", "''"));
                // new object[n] is an array of n null references. string.Format writes each null
                // as empty text, so every placeholder below n becomes empty, and a placeholder
                // index of n or more throws FormatException.
                strSQL += string.Format(EmbeddedStringReader.ReadString(168887), new object[EmbeddedBlobReader.ReadInt(6416)]);
                // With includeTax set, this line and the next both receive the same fragment.
                // Without it, each line gets its own fragment.
                strSQL += string.Format(EmbeddedStringReader.ReadString(168942), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169019));
                strSQL += string.Format(EmbeddedStringReader.ReadString(169075), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169148));
                strSQL += EmbeddedStringReader.ReadString(169195);
                strSQL += EmbeddedStringReader.ReadString(169280);
                strSQL += EmbeddedStringReader.ReadString(169506);
                strSQL += EmbeddedStringReader.ReadString(169704);
                strSQL += EmbeddedStringReader.ReadString(169902);
                strSQL += EmbeddedStringReader.ReadString(170100);
                strSQL += EmbeddedStringReader.ReadString(170326);
                strSQL += EmbeddedStringReader.ReadString(170616);

                // The threshold is read again for each of the four border-line tests. If the
                // stored values differ, the blocks can take different branches for the same
                // status. Only the greater-than branch writes the status number into the query.
                if (iBorderLineStatus > EmbeddedBlobReader.ReadInt(6420))
                {
                    strSQL += string.Format(EmbeddedStringReader.ReadString(170748), iBorderLineStatus);
                }
                else
                {
                    strSQL += EmbeddedStringReader.ReadString(171156);
                }

                // Tail of the first block. The second block repeats this run of fragments in the
                // same order, and the third keeps only its first three.
                strSQL += EmbeddedStringReader.ReadString(171213);
                strSQL += EmbeddedStringReader.ReadString(171467);
                strSQL += EmbeddedStringReader.ReadString(171534);
                strSQL += EmbeddedStringReader.ReadString(171611);
                strSQL += EmbeddedStringReader.ReadString(171708);
                strSQL += EmbeddedStringReader.ReadString(171795);
                strSQL += EmbeddedStringReader.ReadString(171902);
                strSQL += EmbeddedStringReader.ReadString(171979);
                strSQL += EmbeddedStringReader.ReadString(172082);
                strSQL += EmbeddedStringReader.ReadString(172169);
                strSQL += EmbeddedStringReader.ReadString(172296);
                strSQL += EmbeddedStringReader.ReadString(172375);
                strSQL += EmbeddedStringReader.ReadString(172462);
                strSQL += EmbeddedStringReader.ReadString(172555);
                // recordCount and both period values follow, so this block is limited to the same
                // record and period as the opening part.
                strSQL += EmbeddedStringReader.ReadString(172658) + recordCount.ToString();
                strSQL += EmbeddedStringReader.ReadString(172707);
                strSQL += EmbeddedStringReader.ReadString(172768);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164659), periodStart);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164756), periodEnd);

                // Leaving details off adds one more restricting fragment. With details on, that
                // fragment is simply not added.
                if (!includeDetails)
                {
                    strSQL += EmbeddedStringReader.ReadString(172835);
                }

                // Closes the first block and opens the second. The joining fragment here differs
                // from the one used before the third block.
                strSQL += EmbeddedStringReader.ReadString(172940);
                strSQL += EmbeddedStringReader.ReadString(173001);
                strSQL += EmbeddedStringReader.ReadString(47160);
                // The second block has the same shape as the first: the same AccountType choice,
                // client pieces, tax choice and border-line test. Only the four fragments after
                // the tax lines differ.
                strSQL += EmbeddedStringReader.ReadString(167934);

                if (this.AccountType == EmbeddedStringReader.ReadString(7205))
                {
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(168011);
                    strSQL += EmbeddedStringReader.ReadString(168104);
                    strSQL += EmbeddedStringReader.ReadString(168159);
                    strSQL += EmbeddedStringReader.ReadString(168220);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(168275);
                    strSQL += EmbeddedStringReader.ReadString(168332);
                }
                else
                {
                    strSQL += EmbeddedStringReader.ReadString(165194);
                    strSQL += EmbeddedStringReader.ReadString(168011);
                    strSQL += EmbeddedStringReader.ReadString(168104);
                    strSQL += EmbeddedStringReader.ReadString(168159);
                    strSQL += EmbeddedStringReader.ReadString(168385);
                    strSQL += EmbeddedStringReader.ReadString(166553);
                    strSQL += EmbeddedStringReader.ReadString(168275);
                    strSQL += EmbeddedStringReader.ReadString(168332);
                }

                // Same client filter as the first block, with the ClientId pieces again taken from
                // their own stored offsets and lengths.
                strSQL += EmbeddedStringReader.ReadString(168490);
                strSQL += EmbeddedStringReader.ReadString(168630);
                strSQL += string.Format(EmbeddedStringReader.ReadString(168727),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6424), EmbeddedBlobReader.ReadInt(6428)).Replace("'", "''"),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6432), EmbeddedBlobReader.ReadInt(6436)).Replace("'", "''"));
                strSQL += string.Format(EmbeddedStringReader.ReadString(168887), new object[EmbeddedBlobReader.ReadInt(6440)]);
                strSQL += string.Format(EmbeddedStringReader.ReadString(168942), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169019));
                strSQL += string.Format(EmbeddedStringReader.ReadString(169075), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169148));
                strSQL += EmbeddedStringReader.ReadString(169195);
                // These four fragments are what set the second block apart from the first; the
                // fragments on either side are shared.
                strSQL += EmbeddedStringReader.ReadString(173433);
                strSQL += EmbeddedStringReader.ReadString(173691);
                strSQL += EmbeddedStringReader.ReadString(173953);
                strSQL += EmbeddedStringReader.ReadString(174215);
                strSQL += EmbeddedStringReader.ReadString(170100);
                strSQL += EmbeddedStringReader.ReadString(170326);
                strSQL += EmbeddedStringReader.ReadString(170616);

                // Second border-line test, against its own stored threshold.
                if (iBorderLineStatus > EmbeddedBlobReader.ReadInt(6444))
                {
                    strSQL += string.Format(EmbeddedStringReader.ReadString(170748), iBorderLineStatus);
                }
                else
                {
                    strSQL += EmbeddedStringReader.ReadString(171156);
                }

                strSQL += EmbeddedStringReader.ReadString(171213);
                strSQL += EmbeddedStringReader.ReadString(171467);
                strSQL += EmbeddedStringReader.ReadString(171534);
                strSQL += EmbeddedStringReader.ReadString(171611);
                strSQL += EmbeddedStringReader.ReadString(171708);
                strSQL += EmbeddedStringReader.ReadString(171795);
                strSQL += EmbeddedStringReader.ReadString(171902);
                strSQL += EmbeddedStringReader.ReadString(171979);
                strSQL += EmbeddedStringReader.ReadString(172082);
                strSQL += EmbeddedStringReader.ReadString(172169);
                strSQL += EmbeddedStringReader.ReadString(172296);
                strSQL += EmbeddedStringReader.ReadString(172375);
                strSQL += EmbeddedStringReader.ReadString(172462);
                strSQL += EmbeddedStringReader.ReadString(172555);
                // Record and period limits are repeated so that the second block is held to the
                // same scope as the first.
                strSQL += EmbeddedStringReader.ReadString(172658) + recordCount.ToString();
                strSQL += EmbeddedStringReader.ReadString(172707);
                strSQL += EmbeddedStringReader.ReadString(172768);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164659), periodStart);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164756), periodEnd);

                // The details choice is applied separately in each block, so all three blocks
                // agree on it.
                if (!includeDetails)
                {
                    strSQL += EmbeddedStringReader.ReadString(172835);
                }

                // Opens the third block. Unlike the first two, it has no AccountType branch and
                // goes straight from its own opening fragment to the client filter.
                strSQL += EmbeddedStringReader.ReadString(174477);
                strSQL += EmbeddedStringReader.ReadString(173001);
                strSQL += EmbeddedStringReader.ReadString(47160);
                strSQL += EmbeddedStringReader.ReadString(174530);
                strSQL += EmbeddedStringReader.ReadString(168490);
                strSQL += EmbeddedStringReader.ReadString(168630);
                // Third copy of the ClientId split. Its offsets and lengths are read from separate
                // stored slots, like those of the other two blocks.
                strSQL += string.Format(EmbeddedStringReader.ReadString(168727),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6448), EmbeddedBlobReader.ReadInt(6452)).Replace("'", "''"),
                                        ClientId.Substring(EmbeddedBlobReader.ReadInt(6456), EmbeddedBlobReader.ReadInt(6460)).Replace("'", "''"));
                strSQL += string.Format(EmbeddedStringReader.ReadString(168887), new object[EmbeddedBlobReader.ReadInt(6464)]);
                strSQL += string.Format(EmbeddedStringReader.ReadString(168942), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169019));
                strSQL += string.Format(EmbeddedStringReader.ReadString(169075), includeTax ? EmbeddedStringReader.ReadString(169066) : EmbeddedStringReader.ReadString(169148));
                strSQL += EmbeddedStringReader.ReadString(169195);
                // These four fragments belong only to the third block; the tax and border-line
                // pieces around them are shared.
                strSQL += EmbeddedStringReader.ReadString(174694);
                strSQL += EmbeddedStringReader.ReadString(175056);
                strSQL += EmbeddedStringReader.ReadString(175418);
                strSQL += EmbeddedStringReader.ReadString(175780);
                strSQL += EmbeddedStringReader.ReadString(170100);
                strSQL += EmbeddedStringReader.ReadString(170326);
                strSQL += EmbeddedStringReader.ReadString(170616);

                // Third border-line test, against its own stored threshold.
                if (iBorderLineStatus > EmbeddedBlobReader.ReadInt(6468))
                {
                    strSQL += string.Format(EmbeddedStringReader.ReadString(170748), iBorderLineStatus);
                }
                else
                {
                    strSQL += EmbeddedStringReader.ReadString(171156);
                }

                // The third block's tail is shorter. It skips most of the run used by the first
                // two blocks before adding its record and period limits.
                strSQL += EmbeddedStringReader.ReadString(176142);
                strSQL += EmbeddedStringReader.ReadString(176286);
                strSQL += EmbeddedStringReader.ReadString(171467);
                strSQL += EmbeddedStringReader.ReadString(171534);
                strSQL += EmbeddedStringReader.ReadString(171611);
                strSQL += EmbeddedStringReader.ReadString(172658) + recordCount.ToString();
                strSQL += EmbeddedStringReader.ReadString(172707);
                strSQL += EmbeddedStringReader.ReadString(172768);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164659), periodStart);
                strSQL += string.Format(EmbeddedStringReader.ReadString(164756), periodEnd);

                // Same details restriction as in the other two blocks.
                if (!includeDetails)
                {
                    strSQL += EmbeddedStringReader.ReadString(172835);
                }

                // Closing fragments of the whole second query. They follow the third block only.
                strSQL += EmbeddedStringReader.ReadString(174477);
                strSQL += EmbeddedStringReader.ReadString(176554);
                strSQL += EmbeddedStringReader.ReadString(176898);
                strSQL += EmbeddedStringReader.ReadString(176907);
                strSQL += EmbeddedStringReader.ReadString(177069);
                strSQL += EmbeddedStringReader.ReadString(177154);
                strSQL += EmbeddedStringReader.ReadString(177237);
                strSQL += EmbeddedStringReader.ReadString(177320);
                strSQL += EmbeddedStringReader.ReadString(177433);

                // The same sErrMsg is passed again, so the check below reads what this call leaves
                // in it.
                reportTable = ExecuteQuery(strSQL, ref sErrMsg);

                // Success is decided by comparing a fixed-length prefix of sErrMsg with a stored
                // string, and a stored flag decides whether case is ignored. If sErrMsg is shorter
                // than that prefix, Substring throws and the catch writes the error message
                // instead.
                if (string.Compare(sErrMsg.Substring(EmbeddedBlobReader.ReadInt(6472), EmbeddedBlobReader.ReadInt(6476)),
                                   EmbeddedStringReader.ReadString(1692),
                                   EmbeddedBlobReader.ReadInt(6480) != 0) != 0)
                {
                    // Keeps the query's message together with the current local time. The return
                    // skips the computed column, the grouping and the table name, so reportTable
                    // keeps whatever this query returned.
                    billingCycle = string.Format(EmbeddedStringReader.ReadString(140236), sErrMsg, DateTime.Now);
                    return;
                }

                // Fourth border-line test. Both branches add the same decimal column name, and
                // only its expression differs. The other branch's expression is the same stored
                // string used as the marker when reading the status. The DataTable computes this
                // column from other columns and does not allow it to be written.
                if (iBorderLineStatus > EmbeddedBlobReader.ReadInt(6484))
                {
                    reportTable.Columns.Add(EmbeddedStringReader.ReadString(177484), typeof(decimal), EmbeddedStringReader.ReadString(177507));
                }
                else
                {
                    reportTable.Columns.Add(EmbeddedStringReader.ReadString(177484), typeof(decimal), EmbeddedStringReader.ReadString(109041));
                }

                // Grouping runs only when the row count is above a stored minimum.
                if (reportTable.Rows.Count > EmbeddedBlobReader.ReadInt(6488))
                {
                    // Summary rows are built only when a particular column exists in the query
                    // result.
                    if (reportTable.Columns.Contains(EmbeddedStringReader.ReadString(177783)))
                    {
                        // Rows are grouped by the key from ColumnSelectors.Instance.GetRowCount,
                        // and BuildGroupSummaryRow makes one DataRow per group. CopyToDataTable
                        // copies those rows into a new table and throws if the sequence is empty
                        // or holds a null row.
                        DataTable dtSummary = reportTable.AsEnumerable()
                                                         .GroupBy<DataRow, object>(ColumnSelectors.Instance.GetRowCount)
                                                         .Select<IGrouping<object, DataRow>, DataRow>(BuildGroupSummaryRow)
                                                         .CopyToDataTable();
                        if (dtSummary != null)
                        {
                            if (dtSummary.Rows.Count > EmbeddedBlobReader.ReadInt(6492))
                            {
                                // Only summary rows that match a stored filter expression are
                                // kept; the others are dropped.
                                System.Data.DataRow[] dr = dtSummary.Select(EmbeddedStringReader.ReadString(177818));
                                if (dr != null)
                                {
                                    if (dr.Length != 0)
                                    {
                                        // Merge uses its default behaviour. Columns missing from
                                        // reportTable are added, and rows are matched by primary
                                        // key if the table has one, otherwise appended.
                                        reportTable.Merge(dr.CopyToDataTable());
                                    }
                                }
                            }
                        }
                    }

                    // This grouping reads reportTable after the summary merge, so summary rows
                    // added above are grouped here too. Swapping the two steps would change the
                    // totals.
                    if (reportTable.Columns.Contains(EmbeddedStringReader.ReadString(177847)))
                    {
                        // Groups by the key from ColumnSelectors.Instance.ReadNinthValue, and
                        // BuildGroupTotalRow makes one row per group, in the same way as the
                        // summary step.
                        DataTable dtTotal = reportTable.AsEnumerable()
                                                       .GroupBy<DataRow, object>(ColumnSelectors.Instance.ReadNinthValue)
                                                       .Select<IGrouping<object, DataRow>, DataRow>(BuildGroupTotalRow)
                                                       .CopyToDataTable();
                        if (dtTotal != null)
                        {
                            if (dtTotal.Rows.Count > EmbeddedBlobReader.ReadInt(6496))
                            {
                                // Uses the same stored filter as the summary step, so both kinds
                                // of added rows are picked by one rule.
                                System.Data.DataRow[] dr = dtTotal.Select(EmbeddedStringReader.ReadString(177818));
                                if (dr != null)
                                {
                                    if (dr.Length != 0)
                                    {
                                        // Matching total rows are merged under the same default
                                        // Merge rules as the summary rows.
                                        reportTable.Merge(dr.CopyToDataTable());
                                    }
                                }
                            }
                        }
                    }
                }

                // The table name is set only when the whole path completes. The early return and
                // the catch leave it unset.
                reportTable.TableName = EmbeddedStringReader.ReadString(134328);
            }
            catch (Exception ex)
            {
                // Any exception becomes text in billingCycle, the same field the query-error path
                // writes. A caller therefore finds failure text in one place whichever path
                // failed.
                billingCycle = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6500), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(177882));
            }
        }
        #endregion
    }
}
