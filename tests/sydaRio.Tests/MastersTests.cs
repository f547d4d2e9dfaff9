using System;
using System.Linq;
using sydaRio.Class.Masters;
using Xunit;

namespace sydaRio.Tests
{
    /// <summary>
    /// Both test classes share this collection, so xUnit runs them one at a time and their deletes
    /// and inserts on the shared tables never interleave.
    /// </summary>
    [Collection("Behind the gate")]
    public class MastersTests
    {
        [Fact]
        public void BranchMasterFilterNarrowsTheList()
        {
            // The fourth row reuses code B01 under firm 6, so only the three firm 5 rows may come
            // back.
            StandIn.Execute("DELETE FROM dp_branchmaster; INSERT INTO dp_branchmaster (PK_BRRANCH, BranchCode, BranchName, UDS_Firm_Id, tempid) VALUES " +
                "(1, 'B01', 'Andheri', '5', 1), (2, 'B02', 'Borivali', '5', 2), (3, 'B03', 'Colaba', '5', 3), (4, 'B01', 'Elsewhere', '6', 4)");
            var job = new DALDARA_BranchMaster();

            var all = job.BranchMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "", "", "", StandIn.FiredFrom);
            Assert.Equal(3, all.Rows.Count);

            // FromBranchCode acts as a lower bound that keeps its own code: B02 and B03 return,
            // B01 does not.
            var some = job.BranchMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "", "", "", StandIn.FiredFrom, FromBranchCode: "B02");
            Assert.Equal(new[] { "B02", "B03" }, some.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["BranchCode"]).OrderBy(c => c));

            var like = job.BranchMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "BranchName", "Bor%", "", StandIn.FiredFrom);
            Assert.Equal("B02", Assert.Single(like.Rows.Cast<System.Data.DataRow>())["BranchCode"]);

            // A filter that matches nothing gives an empty table and leaves the reason in
            // BranchMaster_ErrorMessage.
            var none = job.BranchMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "", "", "", StandIn.FiredFrom, FromBranchName: "Z");
            Assert.Empty(none.Rows);
            Assert.StartsWith("No record found.", job.BranchMaster_ErrorMessage);
        }

        [Fact]
        public void BranchAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM dp_branchmaster");
            var job = new DALDARA_BranchMaster();
            // Mode "1" adds, "2" edits and "3" deletes the same B10 row, and the delete succeeds
            // with an empty name.
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "B10", name,
                "1 Main Rd", "", "", "Pune", "MH", "India", "411001", "", "", "", "RO1", new DateTime(2026, 4, 1), null, "", "A", "", "", "");

            Assert.StartsWith("Success", save("1", "Kothrud"));
            Assert.Equal(new DateTime(2026, 4, 1), StandIn.Query("SELECT Activatedate FROM dp_branchmaster WHERE BranchCode = 'B10' AND UDS_Firm_Id = '5'").Rows[0][0]);

            Assert.StartsWith("Success", save("2", "Kothrud East"));
            Assert.Equal("Kothrud East", StandIn.Query("SELECT BranchName FROM dp_branchmaster WHERE BranchCode = 'B10'").Rows[0][0]);

            Assert.StartsWith("Success", save("3", ""));
            Assert.Empty(StandIn.Query("SELECT * FROM dp_branchmaster WHERE BranchCode = 'B10'").Rows);

            Assert.Equal("Unknown save request", save("9", "Kothrud"));
        }
    }
}
