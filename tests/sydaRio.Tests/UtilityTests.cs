using System;
using sydaRio.Class.Masters;
using sydaRio.Class.Utility;
using Xunit;

namespace sydaRio.Tests
{
    public class GateTests
    {
        [Fact]
        public void UnpatchedGateRefusesTheJob()
        {
            var job = new DALDARA_BranchMaster();

            Assert.Empty(job.BranchMaster(StandIn.UserName, StandIn.Password, StandIn.DataSource, 1, 0, "", "", "", StandIn.FiredFrom).Rows);
            Assert.Contains("not part of this source", job.BranchMaster_ErrorMessage);
        }

        [Fact]
        public void LoginRefusesTheLicenceRequest()
        {
            string message = string.Empty;

            var refusal = Record.Exception(() => new DALDARA_Login().Login(StandIn.UserName, StandIn.Password, StandIn.DataSource, StandIn.FiredFrom, 1, new UserComputerDetails(), ref message));

            Assert.IsType<NotSupportedException>(refusal);
            Assert.Contains("not part of this source", refusal.Message);
        }
    }

    [Collection("Behind the gate")]
    public class UtilityTests
    {
        [Fact]
        public void GetErrorLogReturnsTheDaysInTheRange()
        {
            StandIn.Execute("DELETE FROM isec_error_log; INSERT INTO isec_error_log (isec_key, m_date, log_msg) VALUES (1, '20260301', 'in'), (2, '20260315', 'in too'), (3, '20260401', 'out')");
            string message = string.Empty;

            var rows = StandIn.Connected(new DALDARA_ErrorLog()).GetErrorLog(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal(new[] { "in", "in too" }, new[] { rows.Rows[0]["log_msg"], rows.Rows[1]["log_msg"] });
            Assert.Equal(2, rows.Rows.Count);
        }

        [Fact]
        public void BadSqlComesBackAsTheErrorMessage()
        {
            StandIn.Execute("DROP TABLE IF EXISTS isec_error_log_gone");
            string message = string.Empty;
            var job = StandIn.Connected(new DALDARA_ErrorLog());

            System.Data.DataTable rows;
            StandIn.Execute("RENAME TABLE isec_error_log TO isec_error_log_gone");
            try
            {
                rows = job.GetErrorLog(DateTime.Today, DateTime.Today, ref message);
            }
            finally
            {
                StandIn.Execute("RENAME TABLE isec_error_log_gone TO isec_error_log");
            }
            Assert.Contains("isec_error_log", message);
            Assert.Contains("Member Name:", message);
            Assert.Empty(rows.Rows);
        }
    }
}
