/*
 * Loads the data for a client-information report in one pass. A first query supplies a value that
 * decides how the main query text is built. The main query fills the shared clientTable, and three
 * follow-up queries each copy one value into a row of it. All query text is put together piece by
 * piece from embedded strings plus recordCount, clientCode, clientCode2 and CombinedText. After
 * each query the status text is checked, and on failure or an exception the method stores a
 * message in reportTitle and stops, so callers read reportTitle to learn how the load ended.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;
using System.Diagnostics;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        /// <summary>
        /// Text ids appended in this order into the middle of the main query, after the clientCode2
        /// clause and before the text chosen by dpId; reordering them changes the query text that
        /// is executed.
        /// </summary>
        private static readonly int[] ClientInfoQueryTextIds =
        {
            199460, 199541, 199594, 199711, 199905, 200089, 200259, 200453, 200645, 200845,
            201023, 201231, 201425, 201629, 201819, 202007, 202211, 202401, 202607, 202803,
            202991, 203191, 203359, 203559, 203757, 203955, 204068, 204280, 204512, 204710,
            204934, 205144, 205374, 205578, 205816, 206008, 206174, 206356, 206540, 206720,
            206904, 207088, 207278, 207468, 207652, 207830, 208016, 208274, 208468, 208664,
            208882, 209126, 209324, 209564, 209806, 210036, 210143, 210333, 210537, 210751,
            210993, 211261, 211419, 211717, 211925, 212073
        };

        /// <summary>
        /// Returns nothing and reports problems only through reportTitle, so an early return leaves
        /// clientTable in whatever state the last completed step left it.
        /// </summary>
        private void thrProcOne()
        {
            // Filled by each ExecuteQuery call through ref and read by QueryFailed right after it;
            // it is also formatted into the failure message.
            string status = string.Empty;
            string textQuery = string.Empty;
            // Reused for the first query and the three follow-up queries; only the main result is
            // kept, in clientTable.
            DataTable table = new DataTable();

            try
            {
                if (loggingEnabled)
                {
                    InstanceHolder1112.Show(BuildProgressText(),
                        string.Format(EmbeddedStringReader.ReadString(198846), SingletonHolder109.Value()));
                }
                textQuery = "";
                textQuery = textQuery + EmbeddedStringReader.ReadString(198911) + recordCount.ToString();
                table = ExecuteQuery(textQuery, ref status);
                if (QueryFailed(status, 6952, 6956, 6960))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(199055), status, SingletonHolder96.Current());
                    return;
                }
                // The first result decides the shape of the main query: dpId is read from a fixed
                // row of that table, and whether it is null or empty picks which text is appended
                // after the id list.
                string dpId = RowAccessor.GetRow(SingletonHolder029.Rows(table), EmbeddedBlobReader.ReadInt(6964))
                                         .Field<string>(EmbeddedStringReader.ReadString(199094));
                textQuery = "";
                textQuery = AppendText(textQuery, 199133);
                textQuery = AppendText(textQuery, 199170);
                textQuery = AppendText(textQuery, 199334);
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(6829), recordCount));
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(199393), clientCode2));
                foreach (int textId in ClientInfoQueryTextIds)
                {
                    textQuery = AppendText(textQuery, textId);
                }
                if (!string.IsNullOrEmpty(dpId))
                {
                    textQuery = AppendText(textQuery, 212301);
                }
                else
                {
                    textQuery = AppendText(textQuery, 212513);
                }
                textQuery = AppendText(textQuery, 212562);
                textQuery = AppendText(textQuery, 212617);
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(212732), recordCount));
                // CombinedText is optional; when present, one substring in it is replaced before
                // it is formatted into its clause, and when null or empty that clause is left out.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    textQuery = SharedInstanceHolder90.Append(textQuery,
                        string.Format(EmbeddedStringReader.ReadString(72369),
                            CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(212779))));
                }
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(212826), clientCode));
                clientTable = ExecuteQuery(textQuery, ref status);
                if (QueryFailed(status, 6968, 6972, 6976))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(199055), status, SingletonHolder96.Current());
                    return;
                }
                // A main query that runs without error can still end the load here: a result with
                // fewer rows than the stored minimum sets its own message before any follow-up
                // query runs.
                if (ProtectedInstanceHolder052.Count(SingletonHolder029.Rows(clientTable)) < EmbeddedBlobReader.ReadInt(6980))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(212877), SingletonHolder96.Current());
                    return;
                }

                textQuery = "";
                textQuery = AppendText(textQuery, 212966);
                textQuery = textQuery + EmbeddedStringReader.ReadString(131658) + recordCount.ToString();
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(212826), clientCode));
                textQuery = AppendText(textQuery, 213073);
                table = ExecuteQuery(textQuery, ref status);
                if (QueryFailed(status, 6984, 6988, 6992))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(199055), status, SingletonHolder96.Current());
                    return;
                }
                // Each follow-up copies one column value from its own result into a clientTable
                // row, and only when that result has more rows than the stored count; otherwise
                // the row keeps the value from the main query.
                CopyRowValue(table, 6996, 7000, 213160, 7004, 213177);

                textQuery = "";
                textQuery = AppendText(textQuery, 213204);
                textQuery = textQuery + EmbeddedStringReader.ReadString(213376) + recordCount.ToString();
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(213419), clientCode));
                table = ExecuteQuery(textQuery, ref status);
                if (QueryFailed(status, 7008, 7012, 7016))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(199055), status, SingletonHolder96.Current());
                    return;
                }
                CopyRowValue(table, 7020, 7024, 213470, 7028, 213489);

                textQuery = "";
                textQuery = AppendText(textQuery, 213508);
                textQuery = textQuery + EmbeddedStringReader.ReadString(213376) + recordCount.ToString();
                textQuery = SharedInstanceHolder90.Append(textQuery,
                    string.Format(EmbeddedStringReader.ReadString(213419), clientCode));
                table = ExecuteQuery(textQuery, ref status);
                if (QueryFailed(status, 7032, 7036, 7040))
                {
                    reportTitle = string.Format(EmbeddedStringReader.ReadString(199055), status, SingletonHolder96.Current());
                    return;
                }
                CopyRowValue(table, 7044, 7048, 213684, 7052, 213703);

                // The table name is set only on the fully successful path, after all three copies.
                clientTable.TableName = EmbeddedStringReader.ReadString(134425);
                if (loggingEnabled)
                {
                    ErrorLogger.Log(BuildProgressText(),
                        string.Format(EmbeddedStringReader.ReadString(213722), SingletonHolder109.Value()));
                }
            }
            catch (Exception ex)
            {
                // Any exception lands here, including one from Substring in QueryFailed when
                // status is shorter than the checked range. reportTitle is rebuilt from the
                // exception, then gets a separator, a line number and another separator appended.
                if (loggingEnabled)
                {
                    ErrorLogger.Log(BuildProgressText(),
                        string.Format(EmbeddedStringReader.ReadString(213785), SingletonHolder109.Value()));
                }
                reportTitle = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7056),
                    EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(134227));
                StackTrace st = SingletonHolder057.CreateStackTrace(ex, EmbeddedBlobReader.ReadInt(7060) != 0);
                reportTitle = SharedInstanceHolder90.Append(reportTitle, SingletonHolder96.Current());
                // The line number comes from a frame counted back from the end of the stack trace
                // by a stored offset, not from the top frame.
                int iLineNum = SharedInstanceHolder07.GetLineNumber(
                    ProtectedInstanceHolder062.GetFrame(st, SingletonHolder61.FrameCount(st) - EmbeddedBlobReader.ReadInt(7064)));
                reportTitle = SharedInstanceHolder90.Append(reportTitle, iLineNum.ToString());
                reportTitle = SharedInstanceHolder90.Append(reportTitle, SingletonHolder96.Current());
            }
        }

        /// <summary>
        /// Shared prefix for the start, finish and error log entries, combining clientCode with two
        /// other runtime values in one formatted message.
        /// </summary>
        private string BuildProgressText()
        {
            return SingletonHolder1312.FormatMessage(EmbeddedStringReader.ReadString(198757),
                InstanceHolder077.Convert(InstanceHolder002.Value()), clientCode, InstanceHolder080.Value());
        }

        private static string AppendText(string query, int textId)
        {
            return SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(textId));
        }

        /// <summary>
        /// Returns true when the checked slice of status differs from the expected text. Each call
        /// site passes its own keys for the slice start, the slice length and the ignore-case flag.
        /// For example, a slice equal to the expected text makes Compare return 0, so the query
        /// counts as successful.
        /// </summary>
        private static bool QueryFailed(string status, int startKey, int lengthKey, int flagKey)
        {
            string head = status.Substring(EmbeddedBlobReader.ReadInt(startKey), EmbeddedBlobReader.ReadInt(lengthKey));
            return string.Compare(head, EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(flagKey) != 0) != 0;
        }

        /// <summary>
        /// Copies one cell: the target row and column are in clientTable, the source row and column
        /// are in source, each resolved from an id. Nothing happens when source has no more rows
        /// than the count threshold, and clientTable must already hold the main result.
        /// </summary>
        private void CopyRowValue(DataTable source, int countKey, int targetRowKey, int targetColumnId, int sourceRowKey, int sourceColumnId)
        {
            if (ProtectedInstanceHolder052.Count(SingletonHolder029.Rows(source)) > EmbeddedBlobReader.ReadInt(countKey))
            {
                StaticHolder082.SetValue(
                    RowAccessor.GetRow(SingletonHolder029.Rows(clientTable), EmbeddedBlobReader.ReadInt(targetRowKey)),
                    EmbeddedStringReader.ReadString(targetColumnId),
                    SingletonHolder033.GetValue(
                        RowAccessor.GetRow(SingletonHolder029.Rows(source), EmbeddedBlobReader.ReadInt(sourceRowKey)),
                        EmbeddedStringReader.ReadString(sourceColumnId)));
            }
        }
    }
}
