/*
 * Builds and runs four report queries, each in its own private method that stores a result table
 * in a class field and failure text in an error field. Each method builds query text by joining
 * stored strings with values such as recordCount, the period dates and an optional client filter,
 * then runs it through ExecuteQuery. It then compares part of the returned error text with a
 * stored string to decide between recording an error and naming the table. The holding step first
 * runs a date query, then hands that date to a separate holding object that shares this
 * DBConnection. Summary and reconciliation both write failures to status, so a later failure
 * overwrites an earlier message.
 */
using System;
using sydaRio.Class.Utility;
using System.Data;
using System.Data.SqlClient;
using sydaRio.Class.Reports;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
        //****************Private method to generate client holding report  *******************//
        private void GenerateHoldingReport(string _strClientFilter)
        {
            string _errm = string.Empty;
            try
            {
                DALDARA_ClientWiseHolding _daldaraHolding = new DALDARA_ClientWiseHolding();
                // The holding object reuses this instance's connection, so this must be set before
                // the call that fills the dataset.
                _daldaraHolding.DBConnection = this.DBConnection;
                string _er;
                DataSet _datasetDaldara = new DataSet();
                _daldaraHolding.clientFilter = _strClientFilter;
                // periodEnd is the fallback holding date, kept unless the lookup query below
                // returns enough rows.
                DateTime _dtHoldingDate = periodEnd;
                _er = "";
                _er = _er + EmbeddedStringReader.ReadString(193724);
                _er = _er + EmbeddedStringReader.ReadString(193817);
                _er = _er + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                _er = _er + string.Format(EmbeddedStringReader.ReadString(193870), (object)_dtHoldingDate);
                DataTable _dtHolding = ExecuteQuery(_er, ref _errm);
                // The date is taken from the result only when the row count exceeds the stored
                // threshold; otherwise periodEnd stays in place.
                if (_dtHolding.Rows.Count > EmbeddedBlobReader.ReadInt(6648))
                {
                    _dtHoldingDate = _dtHolding.Rows[EmbeddedBlobReader.ReadInt(6652)].Field<DateTime>(EmbeddedBlobReader.ReadInt(6656));
                }
                // The same date is passed for both date arguments. Success is judged afterwards
                // from ClientWiseHolding_ErrorMessage rather than from the returned dataset.
                _datasetDaldara = SingletonHolder103.Invoke(_daldaraHolding, InstanceHolder053.Invoke(this), CredentialProvider.Invoke(this), InstanceHolder0082.Invoke(this), _dtHoldingDate, _dtHoldingDate,
                    EmbeddedBlobReader.ReadInt(6660) != 0, EmbeddedBlobReader.ReadInt(6664) != 0,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    recordCount, EmbeddedBlobReader.ReadInt(6668), ClientId, ClientNumber,
                    EmbeddedBlobReader.ReadInt(6672) != 0, EmbeddedBlobReader.ReadInt(6676) != 0, branchCode,
                    EmbeddedBlobReader.ReadInt(6680) != 0, IncludeInactive, IsDetailed, StartDate, EndDate);
                // A mismatch between the message substring and the stored text counts as failure.
                // holdingTable is then left unchanged and the method returns early.
                if (string.Compare(_daldaraHolding.ClientWiseHolding_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(6684), EmbeddedBlobReader.ReadInt(6688)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6692) != 0) != 0)
                {
                    holdingError = string.Format(EmbeddedStringReader.ReadString(193955), _daldaraHolding.ClientWiseHolding_ErrorMessage, SingletonHolder96.Current());
                    return;
                }
                // The table is looked up by one stored name in the returned dataset and then
                // renamed for the combined report.
                holdingTable = _datasetDaldara.Tables[EmbeddedStringReader.ReadString(194000)];
                holdingTable.TableName = EmbeddedStringReader.ReadString(154885);
            }
            catch (Exception ex)
            {
                // Any exception in the try ends here, including a Substring range that falls
                // outside a short message, and its text goes to holdingError.
                holdingError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6696), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(194027));
            }
        }

        //****************Private method to generate client detail report  *******************//
        private void GenerateDetailReport(string _strClientFilter)
        {
            string _errm = string.Empty;
            try
            {
                // The head fragments are joined first, then the formatted period dates, then the
                // body fragments, so reordering these arrays changes the statement.
                int[] _queryHeadParts = { 194066, 146241, 146421, 146601, 146781, 146961, 147135, 147325, 194252, 194388, 194588, 194713 };
                int[] _queryBodyParts = { 195037, 195431, 35171, 148372, 148574, 195689, 195806, 195936, 196021, 148821, 148912,
                    149173, 149258, 196106, 196191, 196276, 196361, 196446, 196571, 196656, 196741, 196826 };
                string _er = "";
                foreach (int _part in _queryHeadParts)
                {
                    _er = _er + EmbeddedStringReader.ReadString(_part);
                }
                // periodStart and periodEnd are formatted into the text between the head and body
                // fragments.
                _er = _er + string.Format(EmbeddedStringReader.ReadString(194893), (object)periodStart, (object)periodEnd);
                foreach (int _part in _queryBodyParts)
                {
                    _er = _er + EmbeddedStringReader.ReadString(_part);
                }
                _er = _er + EmbeddedStringReader.ReadString(149638) + recordCount.ToString();
                // A null or empty filter adds no clause, so the query is not narrowed by client.
                if (!string.IsNullOrEmpty(_strClientFilter))
                {
                    _er = _er + string.Format(EmbeddedStringReader.ReadString(149695), _strClientFilter);
                }
                _er = _er + EmbeddedStringReader.ReadString(149752);
                // detailTable2 is assigned before the error check, so on failure it still holds
                // whatever ExecuteQuery returned, left unnamed.
                detailTable2 = ExecuteQuery(_er, ref _errm);
                // The same substring-against-stored-text test as the holding step decides failure,
                // but here it reads the error text that ExecuteQuery returned.
                if (string.Compare(_errm.Substring(EmbeddedBlobReader.ReadInt(6700), EmbeddedBlobReader.ReadInt(6704)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6708) != 0) != 0)
                {
                    detailError = string.Format(EmbeddedStringReader.ReadString(149801), _errm, SingletonHolder96.Current());
                    return;
                }
                detailTable2.TableName = EmbeddedStringReader.ReadString(134425);
            }
            catch (Exception ex)
            {
                // Exceptions record their message in detailError, keeping detail failures apart
                // from holding and summary failures.
                detailError = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6712), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(150487));
            }
        }

        //****************Private method to generate client summary report  *******************//
        private void GenerateSummaryReport(string _strClientFilter)
        {
            string _errm = string.Empty;
            try
            {
                string _er = "";
                _er = _er + EmbeddedStringReader.ReadString(196911);
                _er = _er + EmbeddedStringReader.ReadString(197117);
                _er = _er + EmbeddedStringReader.ReadString(95666);
                _er = _er + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                // An extra clause is appended only when includeDetails is false.
                if (!includeDetails)
                {
                    _er = _er + EmbeddedStringReader.ReadString(197222);
                }
                if (!string.IsNullOrEmpty(_strClientFilter))
                {
                    // The filter clause comes before the date clauses, which keeps the fragments
                    // in the order the text expects.
                    _er = _er + string.Format(EmbeddedStringReader.ReadString(143995), _strClientFilter);
                }
                // Uses startDate and endDate, not the periodStart and periodEnd fields used by the
                // detail query.
                _er = _er + string.Format(EmbeddedStringReader.ReadString(155785), (object)startDate);
                _er = _er + string.Format(EmbeddedStringReader.ReadString(155872), (object)endDate);
                summaryTable = ExecuteQuery(_er, ref _errm);
                if (string.Compare(_errm.Substring(EmbeddedBlobReader.ReadInt(6716), EmbeddedBlobReader.ReadInt(6720)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6724) != 0) != 0)
                {
                    // The failure goes to status, which the reconciliation step also writes.
                    status = string.Format(EmbeddedStringReader.ReadString(197265), _errm, SingletonHolder96.Current());
                    return;
                }
                summaryTable.TableName = EmbeddedStringReader.ReadString(154918);
            }
            catch (Exception ex)
            {
                status = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6728), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(197300));
            }
        }

        //****************Private method to generate reconciliation report  *******************//
        private void GenerateReconReport()
        {
            string _errm = string.Empty;
            try
            {
                string _er = "";
                _er = _er + EmbeddedStringReader.ReadString(150520);
                // No client filter and no dates are added, so only recordCount varies between
                // runs.
                _er = _er + EmbeddedStringReader.ReadString(43976) + recordCount.ToString();
                reconTable = ExecuteQuery(_er, ref _errm);
                if (string.Compare(_errm.Substring(EmbeddedBlobReader.ReadInt(6732), EmbeddedBlobReader.ReadInt(6736)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(6740) != 0) != 0)
                {
                    // On failure, reconTable keeps the unnamed result and status is overwritten,
                    // replacing any summary error.
                    status = string.Format(EmbeddedStringReader.ReadString(150618), _errm, SingletonHolder96.Current());
                    return;
                }
                reconTable.TableName = EmbeddedStringReader.ReadString(134452);
            }
            catch (Exception ex)
            {
                // The exception message replaces any earlier status text, including one set by the
                // summary step.
                status = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(6744), EmbeddedStringReader.ReadString(154941), EmbeddedStringReader.ReadString(150653));
            }
        }
    }
}
