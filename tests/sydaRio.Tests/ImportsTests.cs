using System;
using System.IO;
using System.Linq;
using sydaRio.Class.Imports;
using Xunit;

namespace sydaRio.Tests
{
    /// <summary>
    /// Each import runs its procedure on the stand-in, then fetches its output file from the FTP
    /// stand-in (table p4056) into a local folder and reads it.
    /// </summary>
    [Collection("Behind the gate")]
    public class ImportsTests
    {
        /// <summary>
        /// The firm comes back as the text "41" in the rows the imports write.
        /// </summary>
        private const int Firm = 41;

        private static string Serve(string fileName, params string[] lines)
        {
            StandIn.FtpServerOf(Firm);
            File.WriteAllLines(Path.Combine(StandIn.FtpRoot, fileName), lines);
            // Each call gets a new folder, so one test never sees another's fetched files.
            string local = StandIn.LocalFolder("imports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(local);
            return local;
        }

        [Fact]
        public void GlobalInstructionsResponseRegistersTheFileAndReadsTheResponses()
        {
            StandIn.Execute("DELETE FROM NSDLDPM.import_file_rta");
            string fields = string.Join(",", Enumerable.Range(0, 81).Select(i => "f" + i));
            // The line has 81 comma fields, f0 to f80, with f80 set to BR01. The responses keep
            // fields 0, 2, 3, 6, 10 and 80, which are S, Accepted, R01, OK, IN1234 and BR01.
            string local = Serve("GlobalInstructionsResponse.txt", "S,x,Accepted,R01,x,x,OK,x,x,x,IN1234" + fields.Substring(fields.IndexOf(",f11")).Replace(",f80", ",BR01"));
            string message = string.Empty;

            var responses = new DALDARA_ImportGlobalInstructionsResponse().ImportGlobalInstructionsResponse(StandIn.UserName, StandIn.Password, StandIn.DataSource,
                "GIR_0104.txt", "", Firm, StandIn.FiredFrom, local, "dbuser", "dbpass", ref message);

            Assert.Equal("1", message);
            Assert.Equal("Root", responses.TableName);
            Assert.Equal(new object[] { "S", "Accepted", "R01", "OK", "IN1234", "BR01" }, responses.Rows[0].ItemArray);
            var row = StandIn.Query("SELECT FirmNumber, FileName FROM NSDLDPM.import_file_rta").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { "41", "GIR_0104.txt" }, row.ItemArray);
        }

        [Fact]
        public void InstructionsResponseDownloadsTheResponseAndReadsItsRows()
        {
            StandIn.Execute("DELETE FROM instructions_response_download");
            // Fields are split on '~'. The second line has only six fields, so the "ignored"
            // seventh on the first line is dropped.
            string local = Serve("IMPORT_FILE_SENT_PATH", "CLIENT_MASTER~CLIENT_ID~=~1201090000012345~A~B~ignored", "CLIENT_MASTER~STATUS~=~ACTIVE~C~D");
            string message = string.Empty;

            var rows = new DALDARA_ImportInstructionsResponse().ImportInstructionsResponse(StandIn.UserName, StandIn.Password, StandIn.DataSource, "DIS", true,
                "IR_0104.txt", "server-out", local, Firm, StandIn.FiredFrom, "dbuser", "dbpass", false, ref message);

            Assert.Equal("SUCCESS", message);
            Assert.Equal("ROWS", rows.TableName);
            Assert.Equal(new object[] { "CLIENT_MASTER", "CLIENT_ID", "=", "1201090000012345", "A", "B" }, rows.Rows[0].ItemArray);
            Assert.Equal("ACTIVE", rows.Rows[1]["VALUE"]);
            var row = StandIn.Query("SELECT * FROM instructions_response_download").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { "DIS", "41", "0", "IR_0104.txt", "'SPEEDE'" }, row.ItemArray);
        }

        [Fact]
        public void AFailedProcedureStopsTheImportWithItsMessage()
        {
            string local = Serve("GlobalInstructionsResponse.txt", "never read");
            // Renaming the table away makes the procedure fail before the file is read.
            StandIn.Execute("DROP TABLE IF EXISTS NSDLDPM.import_file_rta_gone; RENAME TABLE NSDLDPM.import_file_rta TO NSDLDPM.import_file_rta_gone");
            string message = string.Empty;
            try
            {
                var responses = new DALDARA_ImportGlobalInstructionsResponse().ImportGlobalInstructionsResponse(StandIn.UserName, StandIn.Password, StandIn.DataSource,
                    "GIR_0104.txt", "", Firm, StandIn.FiredFrom, local, "dbuser", "dbpass", ref message);
                // A failed procedure still returns an empty Root table instead of throwing.
                Assert.Equal("Root", responses.TableName);
                Assert.Empty(responses.Rows);
            }
            finally
            {
                // The table is restored even when an assert fails; otherwise the later tests would
                // find it missing.
                StandIn.Execute("RENAME TABLE NSDLDPM.import_file_rta_gone TO NSDLDPM.import_file_rta");
            }
            Assert.Contains("import_file_rta", message);
        }
    }
}
