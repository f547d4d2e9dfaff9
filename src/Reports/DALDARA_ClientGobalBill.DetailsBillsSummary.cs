/*
 * Loads three report tables for an optional client code: detail rows into DetailTable, bills into
 * BillTable and summary rows into SummaryTable. LoadDetails and LoadSummary build query text from
 * stored fragments and run it with ExecuteQuery. LoadBills passes the work to a
 * DALDARA_ClientWiseTransaction. All three read shared fields such as periodStart, periodEnd,
 * recordCount and ClientId. Each method reports failure through its own message field,
 * DetailErrorMessage, LoadErrorMessage or SummaryErrorMessage, instead of throwing. None of them
 * reads another's table, so the shown code needs no call order among them.
 */
using System;
using System.Linq;
using System.Data;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        /// <summary>
        /// Fills DetailTable from one query; any failure is left in DetailErrorMessage, and the
        /// method returns normally in every case.
        /// </summary>
        private void LoadDetails(string lvClientCode)
        {
            string sError = String.Empty;
            try
            {
                string V_WhereClient = "";
                // The query is assembled from stored fragments in a fixed order, so reordering
                // these lines changes the statement that runs.
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190019));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190213));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(33889));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190349));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190442));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(34046));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190511));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190578));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190699));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(122277));
                // recordCount is joined by plain concatenation rather than through Append, so it
                // sits directly after the preceding fragment.
                V_WhereClient = V_WhereClient + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, string.Format(EmbeddedStringReader.ReadString(185184), periodStart));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, string.Format(EmbeddedStringReader.ReadString(185285), periodEnd));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190806));
                V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, EmbeddedStringReader.ReadString(190873));
                // When lvClientCode is null or empty, this clause is skipped and the query runs
                // with only the period and the other fixed conditions.
                if (!string.IsNullOrEmpty(lvClientCode))
                {
                    V_WhereClient = SharedInstanceHolder90.Append(V_WhereClient, string.Format(EmbeddedStringReader.ReadString(143995), lvClientCode));
                }

                // DetailTable is replaced before the error check, so on failure it holds whatever
                // ExecuteQuery returned rather than its earlier contents.
                DetailTable = ExecuteQuery(V_WhereClient, ref sError);
                // Success means a fixed slice of sError equals a stored value, and a stored flag
                // sets whether case is ignored. Any other text counts as failure. If sError is
                // shorter than the slice, Substring throws ArgumentOutOfRangeException, and the
                // catch below records it instead.
                if (string.Compare(sError.Substring(EmbeddedBlobReader.ReadInt(6568), EmbeddedBlobReader.ReadInt(6572)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6576) != 0) != 0)
                {
                    DetailErrorMessage = string.Format(EmbeddedStringReader.ReadString(190976), sError, SingletonHolder96.Current());
                    return;
                }
                DetailTable.TableName = EmbeddedStringReader.ReadString(154797);
            }
            catch (Exception ex)
            {
                // Exceptions, including those thrown by the query or by the Substring check,
                // become a formatted message in DetailErrorMessage.
                DetailErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6580), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(191039));
            }
        }

        /// <summary>
        /// Fills BillTable through a DALDARA_ClientWiseTransaction instance rather than its own
        /// query text; failures go to LoadErrorMessage.
        /// </summary>
        private void LoadBills(string lvClientCode)
        {
            try
            {
                string sError = String.Empty;
                DALDARA_ClientWiseTransaction oTable = new DALDARA_ClientWiseTransaction();
                // The new instance is set up from this object's state before use, so it works with
                // the same context as this report.
                InstanceHolder020.InvokeStubVirtual(oTable, InstanceHolder093.InvokeStub(this));
                DataSet dataSet = new DataSet();
                // Unlike the other two loaders, the client code is passed on even when it is null
                // or empty, with no check here.
                oTable.extraFilter = lvClientCode;
                // Most arguments are empty strings or stored constants. The ones taken from this
                // object are the period, recordCount, ClientId, ClientNumber, branchCode,
                // IncludeInactive, IsDetailed and the StartDate/EndDate pair.
                dataSet = ProtectedInstanceHolder096.Invoke(oTable, InstanceHolder053.Invoke(this), CredentialProvider.Invoke(this), InstanceHolder0082.Invoke(this), periodStart, periodEnd, EmbeddedBlobReader.ReadInt(6584) != 0,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, recordCount,
                    EmbeddedBlobReader.ReadInt(6588), ClientId, ClientNumber, EmbeddedBlobReader.ReadInt(6592) != 0, EmbeddedBlobReader.ReadInt(6596) != 0,
                    EmbeddedBlobReader.ReadInt(6600) != 0, EmbeddedBlobReader.ReadInt(6604) != 0, EmbeddedBlobReader.ReadInt(6608) != 0, branchCode, string.Empty,
                    IncludeInactive, IsDetailed, StartDate, EndDate, ref sError);

                // This uses the same slice-comparison test as LoadDetails. On failure it returns
                // before BillTable is assigned, so BillTable keeps its previous value.
                if (string.Compare(sError.Substring(EmbeddedBlobReader.ReadInt(6612), EmbeddedBlobReader.ReadInt(6616)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6620) != 0) != 0)
                {
                    LoadErrorMessage = string.Format(EmbeddedStringReader.ReadString(189907), sError, SingletonHolder96.Current());
                    return;
                }
                // BillTable is derived from the returned DataSet rather than being one of its
                // tables taken directly.
                BillTable = SharedInstanceHolder139.Invoke(StaticHolder123.Invoke(dataSet), EmbeddedStringReader.ReadString(191096));
                BillTable.TableName = EmbeddedStringReader.ReadString(154750);
            }
            catch (Exception ex)
            {
                LoadErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6624), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(191131));
            }
        }

        /// <summary>
        /// Fills SummaryTable and may first run a preliminary query to choose the starting date;
        /// failures go to SummaryErrorMessage.
        /// </summary>
        private void LoadSummary(string lvClientCode)
        {
            string sError = String.Empty;
            string str;
            DateTime FromDate = periodStart;
            DateTime ToDate = periodEnd;
            // The default range is periodStart to periodEnd. When the account-type check matches
            // either of two stored values, the range switches to startDate and endDate.
            if (SharedInstanceHolder162.Invoke(AccountTypeProvider.Invoke(this), EmbeddedStringReader.ReadString(7358)) ||
                SharedInstanceHolder162.Invoke(AccountTypeProvider.Invoke(this), EmbeddedStringReader.ReadString(7103)))
            {
                FromDate = startDate;
                ToDate = endDate;
            }

            try
            {
            // With IncludeSummary set, FromDate is replaced by a date read from the preliminary
            // result, overriding either range chosen above.
            if (IncludeSummary)
            {
                str = "";
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191198));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191237));
                str = str + EmbeddedStringReader.ReadString(11341) + recordCount.ToString();
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(191280), ClientId));
                // This preliminary query sits inside the try block, so its errors, including an
                // empty result when the row is read, reach SummaryErrorMessage through the catch.
                SummaryTable = ExecuteQuery(str, ref sError);
                // Only one row of the result is read, and its DateTime field becomes the new
                // FromDate, while ToDate is kept.
                FromDate = RowAccessor.Invoke(SingletonHolder029.Invoke(SummaryTable), EmbeddedBlobReader.ReadInt(6628)).Field<DateTime>(EmbeddedStringReader.ReadString(31136));
                sError = string.Empty;
                // The preliminary table is passed to StaticHolder115 and then replaced, so the
                // main query below starts with a fresh SummaryTable.
                StaticHolder115.Invoke(SummaryTable);
                SummaryTable = new DataTable();
            }

                // The main query uses FromDate in five clauses and ToDate in one, and it includes
                // recordCount and ClientId twice each, so a date change affects several parts at
                // once.
                str = "";
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191337));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(191408), FromDate));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191570));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191700));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191852));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(191975));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192040));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192192));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192315), FromDate));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(66888));
                str = str + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192475), ClientId));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192546), FromDate));
                // The client filter is added here and again further down, so both parts of the
                // query are limited to the same client when a code is given.
                if (!string.IsNullOrEmpty(lvClientCode))
                {
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192635), lvClientCode));
                }
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192690));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192765));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(47160));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192874));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(192989));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(193181), FromDate));
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(66888));
                str = str + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(193399), FromDate));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(193490), ToDate));
                str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192475), ClientId));
                if (!string.IsNullOrEmpty(lvClientCode))
                {
                    str = SharedInstanceHolder90.Append(str, string.Format(EmbeddedStringReader.ReadString(192635), lvClientCode));
                }
                str = SharedInstanceHolder90.Append(str, EmbeddedStringReader.ReadString(193581));

                // If the preliminary step set sError, the reset after it keeps that earlier value
                // out of this check.
                SummaryTable = ExecuteQuery(str, ref sError);
                if (string.Compare(sError.Substring(EmbeddedBlobReader.ReadInt(6632), EmbeddedBlobReader.ReadInt(6636)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6640) != 0) != 0)
                {
                    SummaryErrorMessage = string.Format(EmbeddedStringReader.ReadString(193632), sError, SingletonHolder96.Current());
                    return;
                }
                // The table is named only on success, because the early return above skips this
                // line.
                SummaryTable.TableName = EmbeddedStringReader.ReadString(154848);
            }
            catch (Exception ex)
            {
                // This message is built like the other loaders' but with its own stored text, so
                // the source of an error stays distinguishable.
                SummaryErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6644), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(193681));
            }
        }
    }
}
