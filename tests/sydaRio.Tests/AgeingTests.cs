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
        public void ForThreeYearsPutsEachSignedBillInItsOwnBucket()
        {
            // Ageing date 31-Mar-2024: Dr 600 overdue, Dr 400 due 45 days after it, Cr 200 already due.
            StandIn.Execute("DELETE FROM Account_Master; DELETE FROM Account_Transaction; DELETE FROM Types; DELETE FROM Ledger_Transaction;" +
                "DELETE FROM Ledger_Bill_Wise_Details; DELETE FROM Narration;" +
                "INSERT INTO Account_Master VALUES ('A1', 'Alpha Traders', 1, 1, 1);" +
                "INSERT INTO Types VALUES ('Sundry Drs', 'P', 10, 1, 1);" +
                "INSERT INTO Account_Transaction VALUES ('A1', '2024-01-15', 1000, 1, 100, 1, 5, 10, 1, 1, 1, 1), ('A1', '2024-01-15', 500, 1, 101, 1, 6, 10, 1, 1, 1, 1), ('A1', '2024-01-15', 300, 1, 102, 1, 7, 10, 1, 1, 1, 1);" +
                "INSERT INTO Ledger_Transaction VALUES (1, 100, 'Bill', 10, 5, '2024-01-15', 1, 1), (1, 101, 'Bill', 10, 6, '2024-01-15', 1, 1), (1, 102, 'Bill', 10, 7, '2024-01-15', 1, 1);" +
                "INSERT INTO Ledger_Bill_Wise_Details VALUES (1, 100, 'B1', '2024-01-15', '2024-02-15', 400, 'Dr', 1, 1, 7), (1, 101, 'B2', '2024-01-15', '2024-05-15', 100, 'Dr', 1, 1, 7), (1, 102, 'B3', '2024-01-15', '2024-03-01', 100, 'Cr', 1, 1, 7);" +
                "INSERT INTO Narration VALUES (1, 1, 7, 1, 1000, 'Dr', 0, 1, 1, 7)");
            string message = "";
            DataTable table = new DALDARA_DebitorsCreditorsAgeingAnalysis().DebitorsCreditorsAgeingAnalysisForThreeYears(StandIn.UserName, StandIn.Password, StandIn.DataSource, 1, new DateTime(2024, 3, 31), "Dr", StandIn.FiredFrom, ref message);
            // This job leaves the message empty when it succeeds, where others set "Success".
            Assert.Equal("", message);
            string[] buckets = { "BalanceAmount1", "BalanceAmount2", "BalanceAmount3", "BalanceAmount4", "BalanceAmount5",
                "BalanceAmountGt120D", "BalanceAmountGt1YD", "BalanceAmountGt2YD", "BalanceAmountGt3YD" };
            Func<DataRow, decimal[]> bucketsOf = row => buckets.Select(c => Convert.ToDecimal(row[c])).ToArray();
            // Three bill rows, Dr first; each bill is in its own bucket and 0 in every other.
            Assert.Equal(8, table.Rows.Count);
            Assert.Equal(new[] { "B1", "B2", "B3" }, new[] { 0, 1, 2 }.Select(i => Convert.ToString(table.Rows[i]["Bill_Reference"])));
            Assert.Equal(new[] { 600m, 0, 0, 0, 0, 0, 0, 0, 0 }, bucketsOf(table.Rows[0]));
            // B2 is due 15 May, 45 days after 31 March, so it falls in the third bucket.
            Assert.Equal(new[] { 0, 0, 400m, 0, 0, 0, 0, 0, 0 }, bucketsOf(table.Rows[1]));
            // A Cr bill goes into its bucket as a negative amount.
            Assert.Equal(new[] { -200m, 0, 0, 0, 0, 0, 0, 0, 0 }, bucketsOf(table.Rows[2]));
            // A blank row, then the summary rows labelled in the name column.
            Assert.True(table.Rows[3].IsNull("Account_Number"));
            Assert.Equal(new[] { "(-) Credit Value", "(+) Debit Value", "(Sequence_Bills_Due:1)", "Totalbalanceamount" },
                new[] { 4, 5, 6, 7 }.Select(i => Convert.ToString(table.Rows[i]["Individual_Account_Name"])));
            // The totals: the balance, Dr + and Cr -, and each bucket the signed sum of its own bills.
            Assert.Equal(800m, Convert.ToDecimal(table.Rows[7]["BalanceAmount"]));
            // Bucket 1 is 600 − 200 = 400 and bucket 3 is B2's 400.
            Assert.Equal(new[] { 400m, 0, 400m, 0, 0, 0, 0, 0, 0 }, bucketsOf(table.Rows[7]));
        }
    }
}
