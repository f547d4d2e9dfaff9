/*
 * Works out a reporting period and loads client holdings for it into accountTable2. The first
 * query yields the start date, and a second query built from that start date yields the end date.
 * Both dates and this object's client, branch and record-count fields are passed to
 * DALDARA_ClientWiseHolding, which runs on this object's DBConnection. Failures are reported by
 * setting errorMessage2 and returning early, or through the catch block, rather than by throwing
 * to the caller.
 */
using System;
using System.Linq;
using System.Data;
using sydaRio.Class.Utility;
using System.Reflection;
using System.Diagnostics;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    ///  Get Performance Valuation Against given period
    /// </summary>
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        private void RunReport()
        {
            try
            {
                if (loggingEnabled)
                    ErrorLogger.Log(string.Format(EmbeddedStringReader.Get(213850), MethodBase.GetCurrentMethod().Name, clientCode, DateTime.Now), string.Format(EmbeddedStringReader.Get(213939), Environment.TickCount));
                // Both dates are overwritten from query results before they are used, because an
                // early return happens first if either query fails.
                DateTime d_StartDate = DateTime.Now;
                DateTime d_EndDate = DateTime.Now;
                DataTable l_TblPer = new DataTable();
                string l_SErrInfo = string.Empty;
                string l_SSelFrom = string.Empty;
                l_SSelFrom = string.Empty;
                l_SSelFrom = l_SSelFrom + EmbeddedStringReader.Get(214004);
                // The first query's text ends with recordCount, so its result depends on that
                // field.
                l_SSelFrom = l_SSelFrom + EmbeddedStringReader.Get(131658) + recordCount.ToString();
                l_TblPer = ExecuteQuery(l_SSelFrom, ref l_SErrInfo);
                // The first part of the error text is compared with a fixed marker, and any
                // mismatch ends the run. If the error text is shorter than the substring range,
                // Substring throws and the catch block handles it.
                if (string.Compare(l_SErrInfo.Substring(EmbeddedBlobReader.Lookup(7068), EmbeddedBlobReader.Lookup(7072)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(7076) != 0) != 0)
                {
                    errorMessage2 = EmbeddedStringReader.Get(214176) + l_SErrInfo + Environment.NewLine;
                    return;
                }
                // This reads one row of the result, so an empty result throws and ends up in the
                // catch block.
                d_StartDate = Convert.ToDateTime(l_TblPer.Rows[EmbeddedBlobReader.Lookup(7080)][EmbeddedStringReader.Get(214215)]);
                l_SSelFrom = string.Empty;
                l_SSelFrom = l_SSelFrom + EmbeddedStringReader.Get(214240);
                // The start date is formatted into the second query, so the end date depends on
                // the first result.
                l_SSelFrom = l_SSelFrom + string.Format(EmbeddedStringReader.Get(214420), d_StartDate);
                l_TblPer = ExecuteQuery(l_SSelFrom, ref l_SErrInfo);
                if (string.Compare(l_SErrInfo.Substring(EmbeddedBlobReader.Lookup(7084), EmbeddedBlobReader.Lookup(7088)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(7092) != 0) != 0)
                {
                    errorMessage2 = EmbeddedStringReader.Get(214176) + l_SErrInfo + Environment.NewLine;
                    return;
                }
                d_EndDate = Convert.ToDateTime(l_TblPer.Rows[EmbeddedBlobReader.Lookup(7096)][EmbeddedStringReader.Get(214509)]);
                // The table is disposed only after both dates have been read from it.
                l_TblPer.Dispose();

                using (DALDARA_ClientWiseHolding l_DALDARA_ClientWiseHolding = new DALDARA_ClientWiseHolding())
                {
                    // The holding object gets this object's connection, so its query runs on the
                    // same database connection.
                    l_DALDARA_ClientWiseHolding.DBConnection = DBConnection;
                    DataSet l_DSReportData = l_DALDARA_ClientWiseHolding.ClientWiseHolding(OraUserName, OraPassword, OraDataString
                        , d_StartDate, d_EndDate, EmbeddedBlobReader.Lookup(7100) != 0, EmbeddedBlobReader.Lookup(7104) != 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                        , clientCode, clientCode, recordCount, EmbeddedBlobReader.Lookup(7108), clientCode2, branchCode
                        , EmbeddedBlobReader.Lookup(7112) != 0, EmbeddedBlobReader.Lookup(7116) != 0, EmbeddedStringReader.Get(133856)
                        , EmbeddedBlobReader.Lookup(7120) != 0, EmbeddedBlobReader.Lookup(7124) != 0, EmbeddedBlobReader.Lookup(7128) != 0, DateTime.Now, DateTime.Now);
                    // The holding call reports failure through its message text, not an exception.
                    // The same kind of substring check as above decides whether to stop.
                    if (l_DALDARA_ClientWiseHolding.ClientWiseHolding_ErrorMessage.Substring(EmbeddedBlobReader.Lookup(7132), EmbeddedBlobReader.Lookup(7136)) != EmbeddedStringReader.Get(1692))
                    {
                        // Only the text from a looked-up offset onward is kept as this object's
                        // error message.
                        errorMessage2 = l_DALDARA_ClientWiseHolding.ClientWiseHolding_ErrorMessage.Substring(EmbeddedBlobReader.Lookup(7140));
                        return;
                    }

                    // Set criteria
                    DataColumn l_Dc_Temp = accountTable2.Columns.Add(EmbeddedStringReader.Get(214540), typeof(DateTime));
                    l_Dc_Temp = accountTable2.Columns.Add(EmbeddedStringReader.Get(214565), typeof(DateTime));
                    // Default values are set before the merge, so merged rows without these
                    // columns take the period dates.
                    accountTable2.Columns[EmbeddedStringReader.Get(214540)].DefaultValue = d_StartDate;
                    accountTable2.Columns[EmbeddedStringReader.Get(214565)].DefaultValue = d_EndDate;
                    // A copy of the named result table is merged into accountTable2, which the
                    // caller reads.
                    accountTable2.Merge(l_DSReportData.Tables[EmbeddedStringReader.Get(194000)].Copy());
                }
                if (loggingEnabled)
                    ErrorLogger.Log(string.Format(EmbeddedStringReader.Get(213850), MethodBase.GetCurrentMethod().Name, clientCode, DateTime.Now), string.Format(EmbeddedStringReader.Get(214590), Environment.TickCount));
            }
            catch (Exception L_Err)
            {
                if (loggingEnabled)
                    ErrorLogger.Log(string.Format(EmbeddedStringReader.Get(213850), MethodBase.GetCurrentMethod().Name, clientCode, DateTime.Now), string.Format(EmbeddedStringReader.Get(214653), Environment.TickCount));
                errorMessage2 = BuildErrorMessage(L_Err, EmbeddedBlobReader.Lookup(7144), EmbeddedStringReader.Get(198580), EmbeddedStringReader.Get(214718));
                // The stack trace is built from the caught exception, not from the current call.
                System.Diagnostics.StackTrace L_Strk = new System.Diagnostics.StackTrace(L_Err, EmbeddedBlobReader.Lookup(7148) != 0);
                errorMessage2 += Environment.NewLine;
                // The line number of one frame, counted back from the end of the trace, is
                // appended after the built message.
                errorMessage2 += L_Strk.GetFrame(L_Strk.FrameCount - EmbeddedBlobReader.Lookup(7152)).GetFileLineNumber().ToString();
                errorMessage2 += Environment.NewLine;
            }
        }
    }
}
