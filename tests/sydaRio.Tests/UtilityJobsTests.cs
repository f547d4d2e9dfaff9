using System;
using System.Data;
using System.Linq;
using System.Net;
using sydaRio.Class.Utility;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class UtilityJobsTests
    {
        private static readonly string Gateway = "http://localhost:" + (Environment.GetEnvironmentVariable("SYDARIO_SMS_PORT") ?? "8025") + "/";

        private static void Queue()
        {
            StandIn.Execute("DELETE FROM SPCSMSFrSELVOTEC; INSERT INTO SPCSMSFrSELVOTEC (SMSID, FirmNumber, Data1, Data3, MSGType, MSGDate, PingCount) VALUES " +
                "('11', 7, '9800000011', NULL, 0, DATE '2026-03-02', 0), ('12', 7, '9800000012', ' ', 0, TIMESTAMP '2026-03-31 17:40:00', 0), " +
                "('13', 7, '9800000013', NULL, 1, DATE '2026-03-05', 0), ('14', 7, '9800000014', NULL, 0, DATE '2026-04-02', 0), ('15', 7, '9800000015', 'SENT', 0, DATE '2026-03-03', 0)");
        }

        [Fact]
        public void GetSMSMessageListsTheTypeInTheRange()
        {
            Queue();
            string message = string.Empty;

            var rows = new DALDARA_SendSMSMessage().getSMSMessage(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7,
                new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 0, "", StandIn.FiredFrom, ref message);

            Assert.Equal("Result", rows.TableName);
            Assert.Equal(new[] { "11", "12" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["SMSID"]).OrderBy(i => i));
        }

        [Fact]
        public void LDFirmnumbersListKeepsTheConnectionStringOutOfItsError()
        {
            string message = string.Empty;
            var link = new DALDARA_LDLink { LDConnectString = "Data Source=ld;User Id=ld;Password=ldsecret", FiredFrom = StandIn.FiredFrom };

            link.LDFirmnumbersList(ref message);

            Assert.NotEmpty(message);
            Assert.DoesNotContain("ldsecret", message);
        }

        [Fact]
        public void SendSMSMessageSendsEachNumberAndTextToTheGateway()
        {
            Queue();
            StandIn.Execute("DELETE FROM SPCSendSMSFirmSetup; INSERT INTO SPCSendSMSFirmSetup VALUES (0, '" + Gateway + "send', 'user', 'firm7', 'pwd', 'secret', " +
                "'mobile', 'msg', 'SYDRIO', NULL, 'localhost', " + new Uri(Gateway).Port + ", '', '')");
            var queued = new DataTable();
            queued.Columns.Add("SMSID");
            queued.Columns.Add("FieldValue");
            queued.Columns.Add("FieldName");
            queued.Rows.Add("11", "9800000011", "Bill_vcr_ ready");
            queued.Rows.Add("12", "9800000012", "Slip accepted");
            queued.Rows.Add("13", "9800000013", "Pledge closed");
            int before = Received().Length;
            string message = string.Empty;

            bool sent = new DALDARA_SendSMSMessage().SendSMSMessage(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7,
                new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 0, queued, 0, StandIn.FiredFrom, ref message);

            Assert.True(sent, message);
            Assert.Equal(new[] { "&user=firm7&pwd=secret&mobile=9800000011&msg=Bill ready&Sender=SYDRIO", "&user=firm7&pwd=secret&mobile=9800000012&msg=Slip accepted&Sender=SYDRIO",
                "&user=firm7&pwd=secret&mobile=9800000013&msg=Pledge closed&Sender=SYDRIO" },
                Received().Skip(before).Select(Uri.UnescapeDataString));
            Assert.Equal(new[] { "11:1", "12:1", "13:0", "14:0", "15:0" },
                StandIn.Query("SELECT SMSID, PingCount FROM SPCSMSFrSELVOTEC ORDER BY SMSID").Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
        }

        private static string[] Received()
        {
            using (var client = new WebClient())
                return client.DownloadString(Gateway + "received").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
