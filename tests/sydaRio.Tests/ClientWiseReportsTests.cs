using System;
using System.Data;
using sydaRio.Class.Reports;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class ClientWiseReportsTests
    {
        [Fact]
        public void ClientDetails_ReturnsTheYearsClientRowsInPeriod_WithOpeningBalanceSigned()
        {
            StandIn.Execute("DELETE FROM RPT_DALDARA_CLNTLED");
            // C11 is left out by branch, C12 by date and C13 by financial year. C14, at 17:40 on
            // 31 May, is still kept, so the end date covers that whole day.
            StandIn.Execute("INSERT INTO RPT_DALDARA_CLNTLED (RPTN_ID, SORT_ORD, CLIENT_ID, CLIENT_CD, CLIENT_NAME, OPEN_BAL, OPEN_CRDR, TRANS_DT, FINANCIAL_YEAR, BRANCH_CD, IS_GL_ACCOUNT) VALUES " +
                "(1, 1, 10, 'C10', 'ASHA', 500, 'CR', DATE '2024-05-02', '2024', 'B1', 'N')," +
                "(1, 1, 11, 'C11', 'BALU', 300, 'DR', DATE '2024-05-03', '2024', 'B2', 'N')," +
                "(1, 1, 12, 'C12', 'CHITRA', 100, 'DR', DATE '2024-07-01', '2024', 'B1', 'N')," +
                "(1, 1, 13, 'C13', 'DEV', 100, 'DR', DATE '2024-05-02', '2023', 'B1', 'N')," +
                "(1, 1, 14, 'C14', 'ESHA', 200, 'CR', TIMESTAMP '2024-05-31 17:40:00', '2024', 'B1', 'N')");
            string message = string.Empty;

            DataTable rows = new DALDARA_ClientWiseLedger().ClientDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource,
                new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), "B1", "", "", "", 7, "2024", StandIn.FiredFrom, false, ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal(new[] { "C10", "C14" }, StandIn.Column(rows, "CLIENT_CD"));
            // A CR opening balance comes back negative, so 500 CR becomes −500.
            Assert.Equal(-500m, Convert.ToDecimal(rows.Rows[0]["OPEN_CRDR_BAL"]));
            // The date comes back as dd/MM/yyyy text.
            Assert.Equal("02/05/2024", rows.Rows[0]["TRANS_DATE"]);
            Assert.Equal(7m, Convert.ToDecimal(rows.Rows[0]["FIRM_NUMBER"]));
        }
    }
}
