using System;
using System.Data;
using System.Linq;
using sydaRio.Class.Reports.MIS;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class AgeingTests
    {
        [Fact]
        public void ForThreeYearsAgesTheOpenBillAndAddsTheSummary()
        {
            // One Dr bill of 1000 with 400 billed, due 20 days after the ageing date.
            StandIn.Execute("DELETE FROM Account_Master; DELETE FROM Account_Transaction; DELETE FROM Types; DELETE FROM Ledger_Transaction;" +
                "DELETE FROM Ledger_Bill_Wise_Details; DELETE FROM Narration;" +
                "INSERT INTO Account_Master VALUES ('A1', 'Alpha Traders', 1, 1, 1);" +
                "INSERT INTO Types VALUES ('Sundry Drs', 'P', 10, 1, 1);" +
                "INSERT INTO Account_Transaction VALUES ('A1', '2024-01-15', 1000, 1, 100, 1, 5, 10, 1, 1, 1, 1);" +
                "INSERT INTO Ledger_Transaction VALUES (1, 100, 'Bill', 10, 5, '2024-01-15', 1, 1);" +
                "INSERT INTO Ledger_Bill_Wise_Details VALUES (1, 100, 'B1', '2024-01-15', '2024-04-20', 400, 'Dr', 1, 1, 7);" +
                "INSERT INTO Narration VALUES (1, 1, 7, 1, 1000, 'Dr', 0, 1, 1, 7)");
            string message = "";
            DataTable table = new DALDARA_DebitorsCreditorsAgeingAnalysis().DebitorsCreditorsAgeingAnalysisForThreeYears(StandIn.UserName, StandIn.Password, StandIn.DataSource, 1, new DateTime(2024, 3, 31), "Dr", StandIn.FiredFrom, ref message);
            Assert.Equal("", message);
            // The bill row: 600 open, due in 1-30 days; every other signed bucket takes it as -600.
            Assert.Equal(6, table.Rows.Count);
            Assert.Equal("B1", table.Rows[0]["Bill_Reference"]);
            Assert.Equal(600m, Convert.ToDecimal(table.Rows[0]["BalanceAmount2"]));
            Assert.Equal(-600m, Convert.ToDecimal(table.Rows[0]["BalanceAmount1"]));
            Assert.Equal(0m, Convert.ToDecimal(table.Rows[0]["BalanceAmount6"]));
            // A blank row, then the summary rows labelled in the name column.
            Assert.True(table.Rows[1].IsNull("Account_Number"));
            Assert.Equal(new[] { "(-) Credit Value", "(+) Debit Value", "(:1)", "Totalbalanceamount" },
                new[] { 2, 3, 4, 5 }.Select(i => Convert.ToString(table.Rows[i]["Individual_Account_Name"])));
            Assert.Equal(600m, Convert.ToDecimal(table.Rows[5]["BalanceAmount"]));
            Assert.Equal(600m, Convert.ToDecimal(table.Rows[5]["BalanceAmount2"]));
        }
    }
}
