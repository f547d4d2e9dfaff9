using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using sydaRio.Class.Transactions.BankReconciliation;
using sydaRio.Class.Transactions.Bill;
using sydaRio.Class.Transactions.Instructions;
using sydaRio.Class.Utility;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class TransactionsTests
    {
        [Fact]
        public void ScanInstructionsListsAcceptedInstructionsAndSavesTheirImages()
        {
            StandIn.Execute("DELETE FROM selvotec_instruction_master; DELETE FROM selvotec_instruction_detail; DELETE FROM slip_cheque_details; DELETE FROM dp_acnt_mstr; DELETE FROM scanned_instructions; " +
                "INSERT INTO dp_acnt_mstr VALUES ('1201090000000011', 'IN300123', 1); " +
                "INSERT INTO selvotec_instruction_master VALUES (101, '1201090000000011', 'IN300123', 'S1', 'TAG', 1, 5), (102, '1201090000000011', 'IN300123', 'S2', 'TAG', 0, 5), (103, '1201090000000011', 'IN300123', 'S3', 'TAG', 1, 5); " +
                "INSERT INTO selvotec_instruction_detail VALUES (1, 101, NULL, DATE '2026-03-05'), (2, 102, NULL, DATE '2026-03-05'), (3, 103, NULL, DATE '2026-04-05'); " +
                "INSERT INTO slip_cheque_details VALUES (1, 101, 2), (2, 102, 2), (3, 103, 2)");
            string message = string.Empty;
            var job = new DALDARA_ScanInstructions();

            var rows = job.ScanInstructions(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "", "TAG", 2, StandIn.FiredFrom, ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal(101m, ((DataRow)Assert.Single(rows.Rows))["INSTRUCTIONS_NO"]);

            var scans = new DataTable();
            scans.Columns.Add("INSTRUCTION_NUMBER", typeof(string));
            scans.Columns.Add("VERIFY_IMAGE", typeof(byte[]));
            scans.Columns.Add("SCAN_NUMBER", typeof(string));
            scans.Rows.Add("101", new byte[] { 1, 2, 3 }, "SC1");
            Assert.True(job.Save(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, scans, StandIn.FiredFrom, ref message));
            Assert.Equal("", message);
            var saved = StandIn.Query("SELECT SCAN_IMAGE, SCAN_SR_NO FROM scanned_instructions WHERE INSTRUCTION_NO = 101").Rows[0];
            Assert.Equal(new byte[] { 1, 2, 3 }, saved[0]);
            Assert.Equal("SC1", saved[1]);
        }

        [Fact]
        public void ManualBankReconciliationReturnsBalancesAndEntries()
        {
            StandIn.Execute("DELETE FROM firm; DELETE FROM bank_statement; DELETE FROM bank_balance; DELETE FROM vw_fbstbrecrev; " +
                "INSERT INTO firm VALUES (5, 'Firm Five', DATE '2020-04-01', '2025-2026'); " +
                "INSERT INTO bank_balance (Firm_No, Bank_Code, Fin_Year, Balance_Date, Balance_Type, Opening_Balance, Closing_Balance) VALUES " +
                "(5, 'HDFC', '2025-2026', DATE '2025-04-30', 'C', 0, 700), (5, 'HDFC', '2025-2026', DATE '2025-06-30', 'C', 0, 50); " +
                "INSERT INTO bank_statement VALUES (5, 'HDFC', 500, 200, DATE '2025-05-20', DATE '2025-06-02'), (5, 'HDFC', 900, 0, DATE '2025-06-20', DATE '2025-06-02'); " +
                "INSERT INTO vw_fbstbrecrev (BRV_RefNo, BRV_VoucherDate, BRV_GLCode, BRV_SGLCode, BRV_ClearanceDate, BRV_DrAmount, BRV_CrAmount, BRV_SchemeCode, BRV_FrmNo, BRV_FinYear) VALUES " +
                "(1, DATE '2025-05-10', 'G1', 'HDFC', NULL, 100, 0, 'BR', 5, '2025-2026'), (2, DATE '2025-05-11', 'G1', 'HDFC', DATE '2025-05-12', 0, 40, 'CP', 5, '2025-2026'), " +
                "(3, DATE '2025-06-10', 'G1', 'HDFC', NULL, 10, 0, 'BR', 5, '2025-2026')");
            string message = string.Empty;

            var set = new DALDARA_ManualBankReconciliation().ManualBankReconciliation(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, new DateTime(2025, 5, 31), "HDFC", 5,
                DALDARA_ManualBankReconciliation.ReconciliationType.OnlyUnreconcilied, "2025-2026", StandIn.FiredFrom, ref message);

            Assert.Equal("Success", message);
            Assert.Equal(700m, Convert.ToDecimal(set.Tables["InsertBRD"].Rows[0]["OpeningBalance"]));
            Assert.Equal(-1000m, set.Tables["UpdateBRD"].Rows[0]["BankBalance"]);
            Assert.Equal(1m, Convert.ToDecimal(((DataRow)Assert.Single(set.Tables["DelBRD"].Rows))["BRV_RefNo"]));

            // A bank account adds the entries cleared on the day; the unreconciled one has no clearance date.
            var bank = new DALDARA_ManualBankReconciliation();
            typeof(DALDARA_Connection).GetProperty("AccountType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bank, "Bank");
            set = bank.ManualBankReconciliation(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, new DateTime(2025, 5, 31), "HDFC", 5,
                DALDARA_ManualBankReconciliation.ReconciliationType.OnlyUnreconcilied, "2025-2026", StandIn.FiredFrom, ref message);
            Assert.Equal("Success", message);
            Assert.Equal(700m, Convert.ToDecimal(set.Tables["InsertBRD"].Rows[0]["OpeningBalance"]));
        }

        [Fact]
        public void BillGenerationReadsTheDaysBillFile()
        {
            StandIn.FtpServerOf(6);
            StandIn.Execute("DELETE FROM firm_bill_inv.bill_gen_run");
            string stamp = DateTime.Now.ToString("ddMMyyyy");
            File.WriteAllLines(Path.Combine(StandIn.FtpRoot, stamp + ".txt"), new[] { "1^ABC BROKING^IN300123^NSDL^INDIVIDUAL^MAR-2026^AMC", "2^ABC BROKING^IN300123^NSDL^CORPORATE^MAR-2026^TXN" });
            string message = string.Empty;

            var bills = new DALDARA_BillGeneration().BillGeneration(StandIn.UserName, StandIn.Password, StandIn.DataSource, 6, new DateTime(2026, 3, 31), new DateTime(2026, 4, 1),
                1, "2025-2026", true, false, StandIn.FiredFrom, "", StandIn.LocalFolder("transactions-bill"), "dbuser", "dbpass", ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal("BillGeneration", bills.TableName);
            Assert.Equal(new[] { "AMC", "TXN" }, bills.Rows.Cast<DataRow>().Select(r => (string)r["F_FEE_NAME"]));
            var run = StandIn.Query("SELECT CLIENT_CODE, LEDGER_POSTING_DATE, SERVICE_TAX FROM firm_bill_inv.bill_gen_run").Rows[0];
            Assert.Equal(new object[] { "ALL", "01Apr2026", "ST" }, new[] { run[0], run[1], run[2] });
        }

        [Fact]
        public void ObligatedBillReadsTheClientsLogFile()
        {
            StandIn.FtpServerOf(6);
            StandIn.Execute("DELETE FROM firm_bill_inv.bill_gen_run");
            string stamp = DateTime.Now.ToString("ddMMyyyy");
            File.WriteAllLines(Path.Combine(StandIn.FtpRoot, stamp + ".log"), new[] { "1^ABC BROKING^IN300123^NSDL^INDIVIDUAL^MAR-2026^AMC" });
            string message = string.Empty;

            var bills = new DALDARA_BillGeneration().ObligatedBill(StandIn.UserName, StandIn.Password, StandIn.DataSource, 6, new DateTime(2026, 3, 31),
                1, "2025-2026", false, false, "C001", StandIn.FiredFrom, "", StandIn.LocalFolder("transactions-obligated"), "dbuser", "dbpass", ref message);

            Assert.Equal("INDIVIDUAL", ((DataRow)Assert.Single(bills.Rows))["D_SUB_TYPE_"]);
            var run = StandIn.Query("SELECT CLIENT_CODE, LEDGER_POSTING_DATE, SERVICE_TAX FROM firm_bill_inv.bill_gen_run").Rows[0];
            Assert.Equal(new object[] { "C001", DBNull.Value, "NON-ST" }, new[] { run[0], run[1], run[2] });
        }

        [Fact]
        public void ReBillGenerationReadsTheBillFileItNamed()
        {
            StandIn.FtpServerOf(5);
            StandIn.Execute("DELETE FROM rebill_run");
            File.WriteAllLines(Path.Combine(StandIn.FtpRoot, "REBILL5.txt"), new[] { "0^1^2^3^4^5^6^7^8^9^10^11^5^11^31/03/2026^FS1^27AAAAA0000A1Z5^1180.00^90.00^90.00^0.00" });
            string message = string.Empty;

            var bills = new DALDARA_ReBillGeneration().ReBillGeneration(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, new DateTime(2026, 3, 31), 1, "2025-2026", true,
                "REBILL5.txt", StandIn.FiredFrom, "", StandIn.LocalFolder("transactions-rebill"), "dbuser", "dbpass", ref message);

            var bill = (DataRow)Assert.Single(bills.Rows);
            Assert.Equal(new object[] { "11", "31/03/2026", "1180.00", "90.00" }, new[] { bill["BillNumber"], bill["BillDate"], bill["TotalBillAmount"], bill["SGSTAmount"] });
            Assert.Equal("REBILL5.txt", StandIn.Query("SELECT FILE_NAME FROM rebill_run WHERE FIRM_NUMBER = 5").Rows[0][0]);

            // When the bill routine fails, the file left by an earlier run is not read.
            StandIn.Execute("RENAME TABLE rebill_run TO rebill_run_away");
            try
            {
                bills = new DALDARA_ReBillGeneration().ReBillGeneration(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, new DateTime(2026, 3, 31), 1, "2025-2026", true,
                    "REBILL5.txt", StandIn.FiredFrom, "", StandIn.LocalFolder("transactions-rebill"), "dbuser", "dbpass", ref message);
            }
            finally
            {
                StandIn.Execute("RENAME TABLE rebill_run_away TO rebill_run");
            }
            Assert.Empty(bills.Rows);
            Assert.DoesNotContain("SUCCESS", message);
        }
    }
}
