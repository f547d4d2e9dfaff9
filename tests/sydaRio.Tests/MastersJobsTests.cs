using System;
using System.Data;
using System.Linq;
using sydaRio.Class.Masters;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class MastersJobsTests
    {
        /// <summary>
        /// This returns null when no row matches, which is how a deleted record shows.
        /// </summary>
        private static object Scalar(string sql)
        {
            DataTable table = StandIn.Query(sql);
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        [Fact]
        public void FamilyMasterFilterNarrowsTheList()
        {
            // Firm 6 also has an F02, so the filter must keep to firm 5 as well.
            StandIn.Execute("DELETE FROM FamilyMaster; INSERT INTO FamilyMaster (FAMILYID, UDSFAMILYID, FAMILYCODE, FAMILYNAME, FIRMNUMBER, ACTIVE_PERIOD) VALUES " +
                "(1, 'F_1', 'F01', 'Apte', 5, '-'), (2, 'F_2', 'F02', 'Bhide', 5, '-'), (3, 'F_3', 'F03', 'Chitale', 5, '-'), (4, 'F_4', 'F02', 'Other', 6, '-')");
            var job = new DALDARA_FamilyMaster();

            // Both ends of the code range are kept, F02 and F03.
            var some = job.FamilyMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "", "", "", StandIn.FiredFrom, FromFamilyCode: "F02", ToFamilyCode: "F03");
            Assert.Equal(new[] { "F02", "F03" }, StandIn.Column(some, "FAMILYCODE"));
            Assert.Equal(3m, some.Rows.Cast<DataRow>().Max(r => Convert.ToDecimal(r["UDSFAMILYIDN"])));
            // An ACTIVE_PERIOD stored as '-' comes back as "".
            Assert.Equal("", some.Rows[0]["ACTIVE_PERIOD"]);

            // Every name sorts before "Z", so a name range that starts at "Z" finds nothing.
            var none = job.FamilyMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, "", "", "", StandIn.FiredFrom, FromFamilyName: "Z");
            Assert.Empty(none.Rows);
        }

        [Fact]
        public void FamilyAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM FamilyMaster");
            var job = new DALDARA_FamilyMaster();
            // The code F10 is the same on every call, so edit and delete act on the row that the
            // add made.
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "F10", name,
                "B01", "1 Main Rd", "", "", "India", "MH", "Pune", "411001", "Joshi", "Head", null, null);

            Assert.StartsWith("Success", save("A", "Gokhale"));
            Assert.Equal("Gokhale", Scalar("SELECT FAMILYNAME FROM FamilyMaster WHERE FAMILYCODE = 'F10' AND FIRMNUMBER = 5"));
            Assert.StartsWith("Success", save("E", "Gokhale East"));
            Assert.Equal("Gokhale East", Scalar("SELECT FAMILYNAME FROM FamilyMaster WHERE FAMILYCODE = 'F10'"));
            Assert.StartsWith("Success", save("D", ""));
            Assert.Null(Scalar("SELECT FAMILYNAME FROM FamilyMaster WHERE FAMILYCODE = 'F10'"));
            // An unknown mode returns this text instead of a "Success" message.
            Assert.Equal("Entry Mode Is Not Proper Please Do Entry again", save("X", "Gokhale"));
        }

        [Fact]
        public void RegionMasterListsTheFirmsRegions()
        {
            // R2 is inserted before R1, but the list comes back ordered by code and leaves out
            // firm 6.
            StandIn.Execute("DELETE FROM Sample_Region_Master; INSERT INTO Sample_Region_Master (Firm_No, Region_Code, Region_Name) VALUES (5, 'R2', 'West'), (5, 'R1', 'North'), (6, 'R3', 'South')");
            var job = new DALDARA_RegionMaster();
            string message = "";

            var rows = job.RegionMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, StandIn.FiredFrom, ref message);
            Assert.Equal(new[] { "R1", "R2" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["RegC1"]).ToArray());
            // The success text differs from job to job, and this one is "Operation Successful".
            Assert.Equal("Operation Successful", message);

            Assert.Empty(job.RegionMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, StandIn.FiredFrom, ref message).Rows);
        }

        [Fact]
        public void RegionAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM Sample_Region_Master");
            var job = new DALDARA_RegionMaster();
            string message = "";
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "R9", name,
                "1 Main Rd", "", "", "MH", "Pune", "411001", "Z1", ref message);

            // The apostrophe in the name must be stored as it stands.
            Assert.StartsWith("Success", save("NEW", "O'Neil"));
            Assert.Equal("O'Neil", Scalar("SELECT Region_Name FROM Sample_Region_Master WHERE Firm_No = 5 AND Region_Code = 'R9'"));
            Assert.StartsWith("Success", save("MODIFY", "Central"));
            Assert.Equal("Central", Scalar("SELECT Region_Name FROM Sample_Region_Master WHERE Region_Code = 'R9'"));
            Assert.StartsWith("Success", save("DELETE", ""));
            Assert.Null(Scalar("SELECT Region_Name FROM Sample_Region_Master WHERE Region_Code = 'R9'"));
            // This job takes only NEW, MODIFY and DELETE, so "ADD" is refused.
            Assert.Equal("Please Select Correct Mode ...", save("ADD", "Central"));
        }

        [Fact]
        public void VoucherSeriesListsTheFirmsYear()
        {
            // Firm 5 has two years, and only the 2025-26 row should come back.
            StandIn.Execute("DELETE FROM Sample_Series_Master; INSERT INTO Sample_Series_Master (Firm_No, Financial_Year, Series_Code, Series_Description, Last_No) VALUES " +
                "(5, '2025-26', 'JV', 'Journal', 10), (5, '2024-25', 'BR', 'Bank', 3), (6, '2025-26', 'CR', 'Cash', 1)");
            var job = new DALDARA_VoucherSeries();
            string message = "";

            var rows = job.VoucherSeries(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, StandIn.FiredFrom, "2025-26", ref message);
            Assert.Equal(new[] { "JV" }, StandIn.Column(rows, "VseID1"));
            // Vse9 carries Last_No.
            Assert.Equal(10m, Convert.ToDecimal(rows.Rows[0]["Vse9"]));

            Assert.Empty(job.VoucherSeries(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, StandIn.FiredFrom, "2030-31", ref message).Rows);
        }

        [Fact]
        public void VoucherSeriesAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM Sample_Series_Master");
            var job = new DALDARA_VoucherSeries();
            string message = "";
            Func<string, int, string> save = (mode, last) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, "2025-26", mode, "JV",
                "Journal", "B01", "T", "J", "04", "01", last, 1, "HDFC", ref message);

            Assert.StartsWith("Success", save("NEW", 7));
            Assert.Equal("HDFC", Scalar("SELECT Bank_Code FROM Sample_Series_Master WHERE Firm_No = 5 AND Financial_Year = '2025-26' AND Series_Code = 'JV'"));
            Assert.StartsWith("Success", save("MODIFY", 8));
            Assert.Equal(8m, Convert.ToDecimal(Scalar("SELECT Last_No FROM Sample_Series_Master WHERE Series_Code = 'JV'")));
            Assert.StartsWith("Success", save("DELETE", 0));
            Assert.Null(Scalar("SELECT Last_No FROM Sample_Series_Master WHERE Series_Code = 'JV'"));
            // An empty mode is refused as well.
            Assert.Equal("Please Select Correct Mode ...", save("", 0));
        }

        [Fact]
        public void SubFamilyListShowsWhatAddEditDeleteSaves()
        {
            // The family row lets the sub-family add copy the family name Apte into fam_name.
            StandIn.Execute("DELETE FROM SUB_FAMILY; DELETE FROM FamilyMaster; INSERT INTO FamilyMaster (FAMILYID, FAMILYCODE, FAMILYNAME, FIRMNUMBER) VALUES (1, 'F01', 'Apte', 5)");
            var job = new DALDARA_SubFamilyMaster();
            string message = "";
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "S09", name, "F01",
                "1 Main Rd", "", "", "Pune", "MH", "India", "411001", ref message);

            // Modes here are the codes "01" to add, "04" to edit and "05" to delete; "02" is
            // refused.
            Assert.StartsWith("Success", save("01", "Kothrud"));
            Assert.Equal("Apte", Scalar("SELECT fam_name FROM SUB_FAMILY WHERE sf_firm_no = 5 AND sf_prev_code = 'S09'"));
            Assert.StartsWith("Success", save("04", "Kothrud East"));
            Assert.Equal("Kothrud East", Scalar("SELECT sf_prev_name FROM SUB_FAMILY WHERE sf_prev_code = 'S09'"));
            Assert.Equal(new[] { "Kothrud East" }, StandIn.Column(job.SubFamilyMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, StandIn.FiredFrom, ref message), "SubFamilyName"));
            // A list that succeeds leaves the message empty.
            Assert.Equal("", message);
            Assert.Empty(job.SubFamilyMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 6, StandIn.FiredFrom, ref message).Rows);
            Assert.StartsWith("Success", save("05", ""));
            Assert.Null(Scalar("SELECT sf_prev_name FROM SUB_FAMILY WHERE sf_prev_code = 'S09'"));
            Assert.Equal("Enter Right Entry Mode", save("02", "Kothrud"));
        }

        [Fact]
        public void ZonalMasterListsTheFirmsZones()
        {
            StandIn.Execute("DELETE FROM MSTRZONE; INSERT INTO MSTRZONE (MSTRZONE_FIRMNO, MSTRZONE_ZONECODE, MSTRZONE_ZONENAME) VALUES (5, 1, 'West'), (5, 2, 'East'), (6, 3, 'North')");
            var job = new DALDARA_ZonalMaster();
            string message = "";

            var rows = job.ZonalMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, StandIn.FiredFrom, ref message);
            // The zones are ordered by name: East comes first though its code is 2.
            Assert.Equal(new[] { "East", "West" }, StandIn.Column(rows, "MSTRZONE_ZONENAME"));
            Assert.Equal("Success", message);

            Assert.Empty(job.ZonalMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, StandIn.FiredFrom, ref message).Rows);
        }

        [Fact]
        public void ZonalAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM MSTRZONE");
            var job = new DALDARA_ZonalMaster();
            string message = "";
            // The zone code is passed as text "9" and is read back below as the number 9.
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "9", name,
                "1 Main Rd", "", "", "27", "Pune", "411001", ref message);

            Assert.StartsWith("Success", save("ADD", "West"));
            Assert.Equal("Pune", Scalar("SELECT MSTRZONE_CITY FROM MSTRZONE WHERE MSTRZONE_FIRMNO = 5 AND MSTRZONE_ZONECODE = 9"));
            Assert.StartsWith("Success", save("EDIT", "Far West"));
            Assert.Equal("Far West", Scalar("SELECT MSTRZONE_ZONENAME FROM MSTRZONE WHERE MSTRZONE_ZONECODE = 9"));
            Assert.StartsWith("Success", save("DELETE", ""));
            Assert.Null(Scalar("SELECT MSTRZONE_ZONENAME FROM MSTRZONE WHERE MSTRZONE_ZONECODE = 9"));
            // Modes are case-sensitive here, so "add" gives INVALID_OPERATION.
            Assert.Equal("INVALID_OPERATION", save("add", "West"));
        }

        [Fact]
        public void CommonMasterReturnsTheAskedLists()
        {
            StandIn.Execute("DELETE FROM poastsmsg; DELETE FROM state_master; " +
                "INSERT INTO poastsmsg (Sr, SelvotecCode, Fld1, Flag, Is_Deleted) VALUES (1, 'A', 'Active', 'Acstatuscode', 0), (2, 'C', 'Closed', 'Acstatuscode', 1), (3, 'S', 'Salaried', 'Occupation', 0); " +
                "INSERT INTO state_master (Code, StateName, Is_Deleted) VALUES ('MH', ' maharashtra ', 0), ('GJ', 'Gujarat', 1)");
            var job = new DALDARA_CommonMaster();
            string message = "";

            // Of the 28 flags, only the 4th (client status) and the 20th (states) are true.
            var lists = job.GetCommonMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, false, false, false, true, false, false, false, false, false, false,
                false, false, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, StandIn.FiredFrom, ref message);

            Assert.Equal("Success", message);
            Assert.Equal(new[] { "Active" }, StandIn.Column(lists.Tables["ClientStatus"], "Fld1"));
            // The state name comes back trimmed and upper-cased: " maharashtra " becomes
            // "MAHARASHTRA".
            Assert.Equal(new[] { "MAHARASHTRA" }, StandIn.Column(lists.Tables["StateMaster"], "SName"));
            // The data set still holds a table at index 8, and it has no rows.
            Assert.Empty(lists.Tables[8].Rows);
        }

        [Fact]
        public void DebarredEntityAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM DEBARRED_ENTITY");
            var job = new DALDARA_DebarredEntityMaster();
            string message = "";
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, 42, name,
                "1 Main Rd", "", "", "Pune", 411001, "ABCDE1234F", "", "", new DateTime(2026, 3, 5), new DateTime(2027, 3, 4), "SEBI order", ref message);

            Assert.StartsWith("Successful.", save("A", "Shady Traders"));
            // The start date is read back as a DateTime and must equal the one passed in.
            Assert.Equal(new DateTime(2026, 3, 5), Scalar("SELECT StartDate FROM DEBARRED_ENTITY WHERE FirmNo = 5 AND Code = 42"));
            Assert.StartsWith("Successful.", save("E", "Shady Traders Ltd"));
            Assert.Equal("Shady Traders Ltd", Scalar("SELECT AccountName FROM DEBARRED_ENTITY WHERE Code = 42"));
            Assert.StartsWith("Successful.", save("D", ""));
            Assert.Null(Scalar("SELECT AccountName FROM DEBARRED_ENTITY WHERE Code = 42"));
            // An unknown mode returns this code text rather than a message.
            Assert.Equal("31111111^", save("X", ""));
        }

        [Fact]
        public void GroupAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM GROUP_MASTER");
            var job = new DALDARA_GroupMaster();
            string message = "";
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "G1", name, "", ref message);

            Assert.StartsWith("Successful.", save("A", "Traders"));
            Assert.StartsWith("Successful.", save("E", "Brokers"));
            Assert.Equal("Brokers", Scalar("SELECT GroupName FROM GROUP_MASTER WHERE FirmNo = 5 AND GroupCode = 'G1'"));
            Assert.StartsWith("Successful.", save("D", ""));
            Assert.Null(Scalar("SELECT GroupName FROM GROUP_MASTER WHERE GroupCode = 'G1'"));
            // An empty mode gets the same code as an unknown one.
            Assert.Equal("31111111^", save("", ""));
        }

        [Fact]
        public void PromotersAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM PROMOTERS_DEFINE");
            var job = new DALDARA_PromotersDefine();
            string message = "";
            Func<string, string, string> save = (mode, file) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "C1", "ok", file, ref message);

            Assert.StartsWith("Success", save("ADD", "a.txt"));
            Assert.StartsWith("Success", save("MODIFY", "b.txt"));
            Assert.Equal("b.txt", Scalar("SELECT DATA_FILE_NAME FROM PROMOTERS_DEFINE WHERE FIRM_NO = 5 AND CLIENT_CODE = 'C1'"));
            Assert.StartsWith("Success", save("DELETE", ""));
            Assert.Null(Scalar("SELECT DATA_FILE_NAME FROM PROMOTERS_DEFINE WHERE CLIENT_CODE = 'C1'"));
            // "A" works for some jobs but not this one; each job has its own mode words.
            Assert.Equal("Invalid Entry Mode.", save("A", ""));
        }

        [Fact]
        public void RejectionAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM REJECTION_MASTER");
            var job = new DALDARA_RejectionMaster();
            string message = "";
            Func<string, string, string> save = (mode, reason) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "R1", reason, ref message);

            Assert.StartsWith("Success", save("ADD", "Signature differs"));
            Assert.StartsWith("Success", save("MODIFY", "Signature missing"));
            Assert.Equal("Signature missing", Scalar("SELECT REJECTION_RSN FROM REJECTION_MASTER WHERE FIRM_NO = 5 AND REJECTION_CODE = 'R1'"));
            Assert.StartsWith("Success", save("DELETE", ""));
            Assert.Null(Scalar("SELECT REJECTION_RSN FROM REJECTION_MASTER WHERE REJECTION_CODE = 'R1'"));
            // "EDIT" is refused here though the zonal job accepts it.
            Assert.Equal("Invalid Entry Mode.", save("EDIT", ""));
        }

        [Fact]
        public void RemissierAddEditDeleteShowInTheTable()
        {
            StandIn.Execute("DELETE FROM REMISSIER_MASTER");
            var job = new DALDARA_RemissierMaster();
            string message = "";
            Func<string, string, string> save = (mode, name) => job.AddEditDelete(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, mode, "M1", name, "1 Main Rd", "", "", ref message);

            Assert.StartsWith("Success", save("ADD", "Kale"));
            Assert.StartsWith("Success", save("MODIFY", "Kale & Sons"));
            Assert.Equal("Kale & Sons", Scalar("SELECT REM_NAME FROM REMISSIER_MASTER WHERE FIRM_NO = 5 AND REM_CD = 'M1'"));
            Assert.StartsWith("Success", save("DELETE", ""));
            Assert.Null(Scalar("SELECT REM_NAME FROM REMISSIER_MASTER WHERE REM_CD = 'M1'"));
            Assert.Equal("Invalid Entry Mode.", save("X", ""));
        }
    }
}
