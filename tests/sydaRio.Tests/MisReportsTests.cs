using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using sydaRio.Class.Reports.Main;
using sydaRio.Class.Reports.MIS;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class MisReportsTests
    {
        private static readonly DateTime From = new DateTime(2026, 4, 1), To = new DateTime(2026, 4, 30);

        // Several reports put the caller's DateTime text into their SQL; the caller here writes dates
        // the way the stand-in server reads them (yyyy-MM-dd HH:mm:ss), or as the job's own mask asks.
        private static T InCulture<T>(string culture, Func<T> run)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try { return run(); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void BillAnalysisZoomKeepsBillsInTheAmountRange()
        {
            StandIn.Execute("DELETE FROM ICSA_1321_Bill_Details; INSERT INTO ICSA_1321_Bill_Details (ClientCode, DocumentNumber, DocumentDate, OSBillAmount) VALUES " +
                "('C1', 'B1', '2026-04-05', 50), ('C1', 'B2', '2026-04-06', 150), ('C2', 'B3', '2026-04-07', 900), ('C2', 'B4', '2026-05-02', 150)");
            string message = "";
            var table = new DALDARA_BillAnalysis().BillAnalysisZoom(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, 100, 1000, StandIn.FiredFrom, ref message);
            Assert.Equal("True", message);
            Assert.Equal(new[] { "B2", "B3" }, StandIn.Column(table, "DocumentNumber"));
        }

        [Fact]
        public void DPPerformanceCountsRematsOfTheBranch()
        {
            StandIn.Execute("DELETE FROM v_desc; DELETE FROM cdsl_reasons_Of_tran; INSERT INTO cdsl_reasons_Of_tran VALUES (10, 'Remat request'), (28, 'Remat repurchase');" +
                "INSERT INTO v_desc (CATEGORY, TRX_Code, FIRM_NO, BRANCH_CD, DP_CATEGORY, DEMAT_REMAT_DT, DELETED) VALUES " +
                "('IND', 10, 5, 'B01', 'REMAT', '2026-04-03', 'N'), ('IND', 10, 5, 'B01', 'REMAT', '2026-04-04', 'N'), ('IND', 28, 5, 'B02', 'REMAT', '2026-04-04', 'N')," +
                "('IND', 10, 5, 'B01', 'DEMAT', '2026-04-04', 'N'), ('IND', 10, 5, 'B01', 'REMAT', '2026-06-04', 'N')");
            string message = "";
            var table = new DALDARA_DPPerformance().DPPerformance(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, "B01", "", "", "", "", "", StandIn.FiredFrom, ref message);
            Assert.Equal("", message);
            Assert.Single(table.Rows);
            Assert.Equal(2L, Convert.ToInt64(table.Rows[0]["DEMAT"]));
            Assert.Equal("Remat request", table.Rows[0]["DESC_REMAT"]);
            Assert.True(table.Columns.Contains("Dp_Id"));
        }

        [Fact]
        public void DPPerformanceZoomListsAccountsClosedInThePeriod()
        {
            StandIn.Execute("DELETE FROM V_CLIENTINFO; INSERT INTO V_CLIENTINFO (FAMILY_CD, DATE_OF_OPENING, Date_of_Closing_Deletion, FIRM_NO) VALUES " +
                "('F1', '2020-01-01', '2026-04-10', 5), ('F2', '2026-04-02', NULL, 5), ('F3', '2019-01-01', '2026-05-10', 5)");
            string message = "";
            var job = new DALDARA_DPPerformance();
            var closed = job.DPPerformanceZoom(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, DALDARA_DPPerformance.DPPerformanceZoomType.Accounts_Closed, StandIn.FiredFrom, ref message);
            Assert.Equal(new[] { "F1" }, StandIn.Column(closed, "FAMILY_CD"));
            var opened = job.DPPerformanceZoom(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, DALDARA_DPPerformance.DPPerformanceZoomType.Accounts_Opened, StandIn.FiredFrom, ref message);
            Assert.Equal(new[] { "F2" }, StandIn.Column(opened, "FAMILY_CD"));
        }

        [Fact]
        public void DigitalInstructionsOfTheTypeAndPeriod()
        {
            StandIn.Execute("DELETE FROM PKG_DIGINST2.DIGITAL_INSTRUCTIONS; INSERT INTO PKG_DIGINST2.DIGITAL_INSTRUCTIONS VALUES " +
                "(5, '2026-04-03', 'PLEDGE', 'C1', 'INE001', 10), (5, '2026-04-04', 'DELIVERY', 'C2', 'INE001', 20), (5, '2026-05-04', 'PLEDGE', 'C3', 'INE001', 30), (6, '2026-04-04', 'PLEDGE', 'C4', 'INE001', 40)");
            string message = "";
            var table = InCulture("sv-SE", () => new DALDARA_DigitalInstructionsImportDetails().DigitalInstructionsImportDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, "PLEDGE", StandIn.FiredFrom, ref message));
            Assert.Equal("100", message);
            Assert.Equal("SIGN053", table.TableName);
            Assert.Equal(new[] { "C1" }, StandIn.Column(table, "CLIENT_ID"));
        }

        [Fact]
        public void DormantAccountsOfTheBranch()
        {
            StandIn.Execute("DELETE FROM PKG_MIS.DORMANT_HOLDING; INSERT INTO PKG_MIS.DORMANT_HOLDING VALUES " +
                "(5, 'B01', 'C1', 'INE001', 10, '2025-01-01'), (5, 'B01', 'C2', 'INE001', 20, '2026-04-10'), (5, 'B02', 'C3', 'INE001', 30, '2025-01-01')");
            string message = "";
            var table = InCulture("sv-SE", () => new DALDARA_DormantAccountsReports().DormantAccountsReports(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, "B01", StandIn.FiredFrom, ref message));
            Assert.Equal("100", message);
            Assert.Equal(new[] { "C1" }, StandIn.Column(table, "CLIENT_ID"));
        }

        [Fact]
        public void ExportZentechFilesWritesTheAnnexureRecords()
        {
            string message = "";
            var job = StandIn.Connected(new DALDARA_ExportZentechFiles());
            var first = job.ExportZentechFiles(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, DALDARA_ExportZentechFiles.ZentechExportType.Annexure_I, StandIn.FiredFrom, ref message);
            Assert.Equal("", message);
            Assert.Equal(2, first.Rows.Count);
            Assert.StartsWith("12240600", (string)first.Rows[0][0]);
            Assert.StartsWith("025", (string)first.Rows[1][0]);
            var second = job.ExportZentechFiles(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, DALDARA_ExportZentechFiles.ZentechExportType.Annexure_II, StandIn.FiredFrom, ref message);
            Assert.Equal(4, second.Rows.Count);
            Assert.Contains("Annexure II  Credit", (string)second.Rows[3][0]);
        }

        [Fact]
        public void HighValueTransactionsOfTheFirmPeriodAndBranchName()
        {
            StandIn.Execute("DELETE FROM UNPAID_DIVIDEND_MASTER; INSERT INTO UNPAID_DIVIDEND_MASTER (INSTRUCTION_TYPE, FIRM_ID, F_FIRMNAME, BO_ID, INSTA_STATUS_ISSDT, F_DELFLAG, CREATED_ON, U_ADD1, U_ADD2, U_ADD3, U_CITY, PIN_CODE, STATE_CODE) VALUES " +
                "('DIV', 5, 'Andheri', 'BO1', '2026-04-03 10:00:00', 'N', '2026-04-03', 'a', 'b', 'c', 'd', 'e', 'f'), ('DIV', 5, 'Colaba', 'BO2', '2026-04-04', 'N', '2026-04-04', 'a', 'b', 'c', 'd', 'e', 'f')," +
                "('DIV', 5, 'Andheri', 'BO3', '2026-04-05', 'Y', '2026-04-05', 'a', 'b', 'c', 'd', 'e', 'f'), ('DIV', 5, 'Andheri', 'BO4', '2026-05-05', 'N', '2026-05-05', 'a', 'b', 'c', 'd', 'e', 'f')");
            string message = "";
            var table = new DALDARA_HighValueTransactions().HighValueTransactions(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, 0, "", "B", "", "", "", StandIn.FiredFrom, ref message);
            Assert.Equal("0", message);
            Assert.Equal(new[] { "BO1" }, StandIn.Column(table, "BO_ID"));
            Assert.Equal("abcdef", table.Rows[0]["U_ADD"]);
        }

        [Fact]
        public void ImportedRejectInstructionsOfThePeriod()
        {
            StandIn.Execute("DELETE FROM CDSL_INSTAREJECT; INSERT INTO CDSL_INSTAREJECT VALUES " +
                "('DP1', 'C1', 10, 'REJECT', 'R', '2026-04-10', 5, 'REJECT'), ('DP1', 'C2', 20, 'REJECT', 'R', '2026-05-10', 5, 'REJECT'), ('DP1', 'C3', 30, 'REJECT', 'R', '2026-04-10', 6, 'REJECT')");
            string message = "";
            var table = InCulture("en-US", () => new DALDARA_ImportedInstructionsDetails().ImportedInstructionsDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, "REJECT", StandIn.FiredFrom, ref message));
            Assert.Equal("Success", message);
            Assert.Equal("DPM_IMPORTED_INSTRUCTION", table.TableName);
            Assert.Equal(new[] { "C1" }, StandIn.Column(table, "FromAccountClientid"));
        }

        [Theory]
        [InlineData(0, new[] { "S1", "S2", "S3", "S4", "S5" })]
        [InlineData(1, new[] { "S1" })]
        [InlineData(4, new[] { "S4" })]
        public void OverDueRegisterOfEachType(int instructionType, string[] slips)
        {
            StandIn.Execute("DELETE FROM CLIENT; DELETE FROM BTRSLIP; DELETE FROM INSTRUCTION_LOG;" +
                "INSERT INTO CLIENT (hldname, Status, Branch_Code, Client_Code, Acct_No) VALUES ('Asha', 'A', 'B01', 'C1', 'A1'), ('Bina', 'A', 'B02', 'C2', 'A2');" +
                "INSERT INTO BTRSLIP (trans_code, STATUS, closed, Source, PRN, Slip_No, Firm_no, exchg_source, Acct_No, CreationTime) VALUES " +
                "(991, 0, 'N', 1, 1, 'S1', 5, 'X', 'A1', '2026-04-02'), (991, 0, 'N', 2, 2, 'S2', 5, 'X', 'A1', '2026-04-03'), (992, -1, 'N', 1, 3, 'S3', 5, 'X', 'A1', '2026-04-04')," +
                "(944, -1, 'N', 1, 4, 'S4', 5, 'X', 'A1', '2026-04-05'), (955, -1, 'N', 1, 5, 'S5', 5, 'X', 'A1', '2026-04-06'), (955, -1, 'N', 1, 6, 'S6', 5, 'X', 'A2', '2026-04-06')," +
                "(955, -1, 'N', 1, 7, 'S7', 5, 'X', 'A1', '2026-06-06');" +
                "INSERT INTO INSTRUCTION_LOG (prn, firm_no, exchange_source, instruction_dp_status) VALUES (1, 5, 'X', 'F'), (2, 5, 'X', 'H'), (3, 5, 'X', 'F'), (4, 5, 'X', 'F'), (5, 5, 'X', 'F'), (6, 5, 'X', 'F'), (7, 5, 'X', 'F')");
            string message = "";
            var table = new DALDARA_OverDueRegister().OverDueRegister(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, instructionType, From, To, "", "", "", "", "", "B01", StandIn.FiredFrom, ref message);
            Assert.Equal("", message);
            Assert.Equal(slips, StandIn.Column(table, "Slip_No").OrderBy(s => s).ToArray());
        }

        [Fact]
        public void OverDueRegisterReturnsNoTableAndTheServerMessageWhenTheQueryFails()
        {
            StandIn.Execute("RENAME TABLE INSTRUCTION_LOG TO INSTRUCTION_LOG_AWAY");
            try
            {
                string message = "";
                var table = new DALDARA_OverDueRegister().OverDueRegister(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, 0, From, To, "", "", "", "", "", "B01", StandIn.FiredFrom, ref message);
                Assert.Null(table);
                Assert.StartsWith("Harmful Input, checked by blacklisting technique", message);
                Assert.Contains("instruction_log", message, StringComparison.OrdinalIgnoreCase);
            }
            finally { StandIn.Execute("RENAME TABLE INSTRUCTION_LOG_AWAY TO INSTRUCTION_LOG"); }
        }

        [Fact]
        public void SELVOTECOnlineInstructionsOfTheCreditSide()
        {
            StandIn.Execute("DELETE FROM WH_TXN_DW_ODS; DELETE FROM BOSB_MASTERS; INSERT INTO BOSB_MASTERS VALUES ('BO1', 'Asha', 5), ('BO2', 'Bina', 5);" +
                "INSERT INTO WH_TXN_DW_ODS VALUES ('BO1', 5, '2026-04-03', 1, '11', '2026-04-02', 'ACTIVE', '2026-04-03 09:00:00'), ('BO2', 5, '2026-04-04', 0, '11', '2026-04-02', 'ACTIVE', '2026-04-04')," +
                "('BO1', 5, '2026-04-05', 1, '99', '2026-04-02', 'ACTIVE', '2026-04-05')");
            string message = "";
            var table = InCulture("sv-SE", () => new DALDARA_SELVOTECOnlineAndOfflineInstructions().SELVOTECOnlineAndOfflineInstructions(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, 0, "1", 0, StandIn.FiredFrom, ref message));
            Assert.StartsWith("1F", message);
            Assert.Equal(new[] { "BO1" }, StandIn.Column(table, "BO_ID"));
            Assert.Equal("Asha", table.Rows[0]["client_name"]);

            // The range reads the same whatever the caller's culture.
            table = InCulture("en-US", () => new DALDARA_SELVOTECOnlineAndOfflineInstructions().SELVOTECOnlineAndOfflineInstructions(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, 0, "1", 0, StandIn.FiredFrom, ref message));
            Assert.Equal(new[] { "BO1" }, StandIn.Column(table, "BO_ID"));
        }

        [Fact]
        public void ScripWiseHoldingOfTheBranchWithItsShareOfTheDP()
        {
            StandIn.Execute("DELETE FROM CDSL_INT_CLNT_INSTR_FIN; DELETE FROM TRANSACTION; DELETE FROM CDSL_SEC_ISIN_MSTR; DELETE FROM LOCKBOX_RATE; DELETE FROM SLICE_ACCOUNT_MSTR;" +
                "INSERT INTO CDSL_INT_CLNT_INSTR_FIN (ciif_entm_ref_num, CIIF_FIRM_NUM, ciif_id_category, ciif_branch, ciif_main_acct_no, ciif_first_name, ciif_mid_name, ciif_last_name, e_date, end_d) VALUES " +
                "('E1', 5, 'I', 'B01', 'A1', 'Asha', ' ', 'Rao', '2020-01-01', '2030-01-01'), ('E2', 5, 'I', 'B02', 'A2', 'Bina', ' ', 'Das', '2020-01-01', '2030-01-01');" +
                "INSERT INTO TRANSACTION VALUES ('E1', '2026-03-01', 30, 'INE001'), ('E2', '2026-03-01', 10, 'INE001');" +
                "INSERT INTO CDSL_SEC_ISIN_MSTR VALUES ('INE001', 'Acme Ltd'); INSERT INTO LOCKBOX_RATE VALUES ('INE001', 2, '2026-04-30');" +
                "INSERT INTO SLICE_ACCOUNT_MSTR (sacct_acct_num, SACCT_CONTACT_PERSON) VALUES ('E1', 'Asha'), ('E2', 'Bina')");
            string message = "";
            var table = new DALDARA_ScripWiseHoldingPattern().ScripWiseHoldingPattern(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, To, To, "B01", 0, 0, 0, 0, "", StandIn.FiredFrom, ref message);
            Assert.Equal("Success", message);
            Assert.Equal(new[] { "A1" }, StandIn.Column(table, "ciif_main_acct_no"));
            Assert.Equal("Asha Rao", table.Rows[0]["ci_name"]);
            Assert.Equal(75m, Convert.ToDecimal(table.Rows[0]["Percentage"]));
        }

        [Fact]
        public void TransactionValuationAboveTheQuantity()
        {
            StandIn.Execute("DELETE FROM TMP_TRANSVALUATION_ROWS; INSERT INTO TMP_TRANSVALUATION_ROWS (ACCOUNTCODE, ACTIVITYCODE, TOT_QNTY_VOL, ACTIVITYDATE, FIRMNO, TRANSDRCR, TRANSDATE, USERNAME) VALUES " +
                "('C1', 'A', 500, '2026-04-03', 5, 'Dr', '2026-04-03', UPPER('" + StandIn.UserName + "')), ('C2', 'A', 50, '2026-04-03', 5, 'Dr', '2026-04-03', UPPER('" + StandIn.UserName + "'))," +
                "('C3', 'A', 500, '2026-04-03', 5, 'Cr', '2026-04-03', UPPER('" + StandIn.UserName + "')), ('C4', 'A', 500, '2026-04-03', 5, 'Dr', '2026-04-03', 'SOMEONE')");
            string message = "";
            var table = InCulture("sv-SE", () => new DALDARA_TransactionValuation().TransactionValuation(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, "Q", "Dr", 100, From, To, "", "", "", "", "", "", StandIn.FiredFrom, ref message));
            Assert.Equal("Success", message);
            Assert.Equal(new[] { "C1" }, StandIn.Column(table, "ACCOUNTCODE"));
        }

        [Fact]
        public void FeesWiseTransactionOfTheFeeCodes()
        {
            StandIn.Execute("DELETE FROM TMP_FEESWISETRANSACTIONS_ROWS; INSERT INTO TMP_FEESWISETRANSACTIONS_ROWS (ACCOUNTCODE, DPCLIENTNAME, TRANSDATE, FIRMNO, FCODEORDER, USERNAME) VALUES " +
                "('C1', NULL, '2026-04-03', 5, 3, UPPER('" + StandIn.UserName + "')), ('C2', 'Bina', '2026-04-03', 5, 4, UPPER('" + StandIn.UserName + "')), ('C3', 'Chetan', '2026-04-03', 5, 9, UPPER('" + StandIn.UserName + "'))");
            string message = "";
            var table = InCulture("sv-SE", () => new DALDARA_FeesWiseTransaction().GetTransaction(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, From, To, new[] { 3, 4 }, StandIn.FiredFrom, ref message));
            Assert.Equal("Success", message);
            Assert.Equal(new[] { "C1-SELVOTEC", "Bina" }, StandIn.Column(table, "DPCLIENTNAME").OrderBy(n => n.Length).Reverse().ToArray());
        }
    }
}
