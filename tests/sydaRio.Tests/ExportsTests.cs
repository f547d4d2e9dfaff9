using System;
using System.IO;
using sydaRio.Class.Exports;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class ExportsTests
    {
        [Fact]
        public void ClientPOAExportRequestIsQueued()
        {
            StandIn.Execute("DELETE FROM client_poa_export_request");
            string message = string.Empty;

            string result = new DALDARA_ExportClientPOA().ExportClientMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, "IN300123", "POA_7.txt", 7, StandIn.FiredFrom, ref message);

            Assert.StartsWith("EXPORT RESPONSE", result);
            Assert.Equal(result, message);
            var row = StandIn.Query("SELECT DPID, FIRM_NUMBER, FILE_NAME FROM client_poa_export_request").Rows;
            Assert.Single(row);
            Assert.Equal(new object[] { "IN300123", 7m, "POA_7.txt" }, new[] { row[0][0], row[0][1], row[0][2] });
        }

        [Fact]
        public void ClientModificationExportFetchesTheFileTheProcedureNames()
        {
            StandIn.Execute("DELETE FROM client_modification_export");
            StandIn.FtpServerOf(7);
            File.WriteAllText(Path.Combine(StandIn.FtpRoot, "MOD7.xml"), "<ClientModification />");
            File.WriteAllText(Path.Combine(StandIn.FtpRoot, "OTHER7.xml"), "<ClientModification />");
            string local = StandIn.LocalFolder("exports-modification");
            File.Delete(local + "MOD7.xml");
            string message = string.Empty;

            string result = new DALDARA_ExportClientModification().ExportClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, "MOD7", 7,
                "address change", StandIn.FiredFrom, "", local, "dbuser", "dbpass", false, "T1", ref message);

            Assert.Equal("MOD7.xml", result);
            Assert.Equal("<ClientModification />", File.ReadAllText(local + "MOD7.xml"));
            Assert.False(File.Exists(local + "OTHER7.xml"));
            Assert.Equal("address change", StandIn.Query("SELECT USER_REMARKS FROM client_modification_export WHERE TRANSACTION_NO = 'T1'").Rows[0][0]);

            // With a server output folder the file is moved from it, not fetched.
            string server = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sydario-modification-server")).FullName;
            File.WriteAllText(Path.Combine(server, "MOD8.xml"), "<ClientModification />");
            File.Delete(local + "MOD8.xml");
            result = new DALDARA_ExportClientModification().ExportClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, "MOD8", 7,
                "", StandIn.FiredFrom, server, local, "dbuser", "dbpass", false, "T2", ref message);
            Assert.Equal("MOD8.xml", result);
            Assert.True(File.Exists(local + "MOD8.xml"));

            // A local folder given without its trailing slash gets one before the move.
            File.WriteAllText(Path.Combine(server, "MOD10.xml"), "<ClientModification />");
            File.Delete(local + "MOD10.xml");
            new DALDARA_ExportClientModification().ExportClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, "MOD10", 7,
                "", StandIn.FiredFrom, server, local.TrimEnd('\\'), "dbuser", "dbpass", false, "T4", ref message);
            Assert.True(File.Exists(local + "MOD10.xml"));

            // A failed download in standardization mode is reported, not the file name.
            File.WriteAllText(Path.Combine(StandIn.FtpRoot, "MOD9.json"), "{}");
            result = new DALDARA_ExportClientModification().ExportClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, "MOD9", 7,
                "", StandIn.FiredFrom, "", "/no-such-folder/", "dbuser", "dbpass", true, "T3", ref message);
            Assert.NotEqual("\\", result);
            Assert.Equal(result, message);
        }
    }
}
