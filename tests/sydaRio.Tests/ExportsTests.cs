using System;
using System.IO;
using sydaRio.Class.Exports;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class ExportsTests
    {
        private static string LocalFolder(string name)
        {
            // The jobs end a local folder with "\" before joining the file name to it.
            return Path.Combine(Path.GetTempPath(), "sydario-exports-" + name) + "\\";
        }

        private static void FtpServerOf(int firm)
        {
            StandIn.Execute(string.Format("DELETE FROM p4056 WHERE Company_Code = {0}; INSERT INTO p4056 (Company_Code, FTPServerPath, FTPUserName, FTPPassword) VALUES ({0}, '{1}', '', '')", firm, StandIn.FtpServerPath));
        }

        [Fact]
        public void ClientPOAListsAndWritesTheFirmsPowersOfAttorney()
        {
            StandIn.Execute("DELETE FROM dcmsdp7.dp_details; DELETE FROM dcmsdp7.poa_details; DELETE FROM dcmsdp7.holding_details; " +
                "INSERT INTO dcmsdp7.dp_details VALUES ('1201090000000011', 'AUTO', 'R Shah'), ('1201090000000022', 'MANUAL', ''); " +
                "INSERT INTO dcmsdp7.poa_details (DEMAT_ACCT_NO, POA_EXECUTANT_ADINF_1, POA_EXECUTANT_ADINF_BASIC) VALUES ('1201090000000011', 'ABC Broking', 'GPA'); " +
                "INSERT INTO dcmsdp7.holding_details VALUES ('1201090000000011', 1, 'FIRST HOLDER'), ('1201090000000011', 2, 'SECOND HOLDER')");
            string message = string.Empty;
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "INT_CLIENT_POA_DETAIL.ini"));

            var rows = new DALDARA_ExportClientPOA().GetClientPOAToExport(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, StandIn.FiredFrom, ref message);

            Assert.StartsWith("Success", message);
            Assert.Single(rows.Rows);
            Assert.Equal("FIRST HOLDER", rows.Rows[0]["ACCOUNT_A1"]);
            Assert.Equal("ABC Broking", rows.Rows[0]["POA_EXECUTANT_ADINF_1"]);
            string file = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "INT_CLIENT_POA_DETAIL.ini"));
            Assert.Contains("[1]", file);
            Assert.Contains("DEMAT_ACCT_NO=1201090000000011", file);
        }

        [Fact]
        public void ClientPOAExportRequestIsQueued()
        {
            StandIn.Execute("DELETE FROM client_poa_export_request");
            string message = string.Empty;
            var job = new DALDARA_ExportClientPOA();

            string result = job.ExportClientMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, "IN300123", "POA_7.txt", 7, StandIn.FiredFrom, ref message);

            Assert.StartsWith("EXPORT RESPONSE", result);
            Assert.Equal(result, message);
            var row = StandIn.Query("SELECT DPID, FIRM_NUMBER, FILE_NAME FROM client_poa_export_request").Rows;
            Assert.Single(row);
            Assert.Equal(new object[] { "IN300123", 7m, "POA_7.txt" }, new[] { row[0][0], row[0][1], row[0][2] });

            // A refused request keeps the procedure's text in the message, the result is "E-2".
            Assert.Equal("E-2", job.ExportClientMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, "", "POA_7.txt", 7, StandIn.FiredFrom, ref message));
            Assert.StartsWith("E-1", message);
        }

        [Fact]
        public void ClientModificationListSendsLogTextAsItsQuery()
        {
            // The job's request is its own log text, which no server runs: it comes back empty with
            // the server's refusal.
            string message = string.Empty;

            var rows = new DALDARA_ExportClientModification().GetClientModificationToExport(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, StandIn.FiredFrom, ref message);

            Assert.Equal("ClientModification", rows.TableName);
            Assert.Empty(rows.Rows);
            Assert.Contains("SQL syntax", message);
        }

        [Fact]
        public void ClientModificationExportFetchesTheFileTheProcedureNames()
        {
            StandIn.Execute("DELETE FROM client_modification_export");
            FtpServerOf(7);
            File.WriteAllText(Path.Combine(StandIn.FtpRoot, "MOD7.xml"), "<ClientModification />");
            File.WriteAllText(Path.Combine(StandIn.FtpRoot, "OTHER7.xml"), "<ClientModification />");
            string local = LocalFolder("modification");
            File.Delete(local + "MOD7.xml");
            string message = string.Empty;

            string result = new DALDARA_ExportClientModification().ExportClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, "MOD7", 7,
                "address change", StandIn.FiredFrom, "", local, "dbuser", "dbpass", false, "T1", ref message);

            Assert.Equal("MOD7.xml", result);
            Assert.Equal("<ClientModification />", File.ReadAllText(local + "MOD7.xml"));
            Assert.False(File.Exists(local + "OTHER7.xml"));
            Assert.Equal("address change", StandIn.Query("SELECT USER_REMARKS FROM client_modification_export WHERE TRANSACTION_NO = 'T1'").Rows[0][0]);
        }
    }
}
