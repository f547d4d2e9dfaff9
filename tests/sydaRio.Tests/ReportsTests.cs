using System;
using System.Data;
using System.Linq;
using sydaRio.Class.Reports;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class ReportsTests
    {
        private static readonly DateTime April1 = new DateTime(2026, 4, 1);
        private static readonly DateTime April30 = new DateTime(2026, 4, 30);

        private static void WriteIpoRows()
        {
            StandIn.Execute("DELETE FROM ism_ipo_pc; DELETE FROM ism_ipo_account; DELETE FROM ism_ipo_client; DELETE FROM state_m; DELETE FROM ism_ipo_pay_chk;" +
                "INSERT INTO ism_ipo_pc (IPON_NO, SHORT_NAME) VALUES (1, 'ACME'), (2, 'BETA');" +
                "INSERT INTO state_m (STATE_CODE, STATE_NAME) VALUES ('MH', 'Maharashtra');" +
                "INSERT INTO ism_ipo_account (DPM_ID, IPON_NO, ACC_NO, APPLICATION_NO, ISIN, IPO_NAME, END_DATE, FINAL_AMOUNT) VALUES " +
                "(5, 1, 10, 'A1', 'INE000A01011', 'Acme IPO', DATE '2026-04-10', 1500), (5, 2, 20, 'B1', 'INE000B01011', 'Beta IPO', DATE '2026-04-20', 900), " +
                "(5, 1, 30, 'A2', 'INE000A01011', 'Acme IPO', DATE '2026-05-10', 700), (6, 1, 40, 'A3', 'INE000A01011', 'Acme IPO', DATE '2026-04-10', 800);" +
                "INSERT INTO ism_ipo_client (IPON_NO, ACC_NO, CLIENT_NO, APPLICATION_NO, APPL_CLIENT_NO, CLIENT_CODE, CLIENT_STATUS, MARK_BONUS_FLAG, STATE_CODE) VALUES " +
                "(1, 10, 1, 'A1', 1, 'C1', 'A', 'N', 'MH'), (2, 20, 2, 'B1', 1, 'C2', 'I', 'N', 'MH'), (1, 30, 3, 'A2', 1, 'C3', 'A', 'N', 'MH'), (1, 40, 4, 'A3', 1, 'C4', 'A', 'N', 'MH');" +
                "INSERT INTO ism_ipo_pay_chk (IPON_NO, ACC_NO, CLIENT_NO, APPLICATION_NO, APPL_CLIENT_NO, BANK_ACCOUNT) VALUES " +
                "(1, 10, 1, 'A1', 1, 'BK1'), (2, 20, 2, 'B1', 1, 'BK2'), (1, 30, 3, 'A2', 1, 'BK3'), (1, 40, 4, 'A3', 1, 'BK4')");
        }

        [Fact]
        public void ISINIPOAllotmentDetailsListsActiveClientsOfTheFirmInTheDates()
        {
            WriteIpoRows();
            string message = string.Empty;

            var rows = new DALDARA_IPOAllotmentDetails().ISINIPOAllotmentDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, April1, April30, 5, StandIn.FiredFrom, ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal(new[] { "C1" }, StandIn.Column(rows, "BOID"));
            Assert.Equal("ACME", rows.Rows[0]["PC"]);
        }

        [Fact]
        public void IPOAllotmentDetailsNarrowsToTheIsin()
        {
            WriteIpoRows();
            string message = string.Empty;

            var rows = new DALDARA_IPOAllotmentDetails().IPOAllotmentDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, April1, April30, "INE000B01011", 5, StandIn.FiredFrom, ref message);

            Assert.StartsWith("Success", message);
            Assert.Equal(new[] { "BK2" }, StandIn.Column(rows, "ASBA_ACCT_NO"));
        }

        [Fact]
        public void BillSummaryFamilyWiseGivesOneRowPerBillOfTheFamilies()
        {
            StandIn.Execute("DELETE FROM TRAN_BILLSUMMARY; DELETE FROM NETP_ORG.TBIL_COMPANY; INSERT INTO NETP_ORG.TBIL_COMPANY VALUES ('Sydario DP');" +
                "INSERT INTO TRAN_BILLSUMMARY VALUES (5, 'F1', 'Shah', 'S', 'B', 1, DATE '2026-04-02', 100, 1, '2026', DATE '2026-04-02'), " +
                "(5, 'F1', 'Shah', 'S', 'B', 2, DATE '2026-04-03', 40, 0, '2026', DATE '2026-04-03'), (5, 'F2', 'Iyer', 'S', 'B', 3, DATE '2026-04-03', 70, 1, '2026', DATE '2026-04-03'), " +
                "(5, 'F1', 'Shah', 'S', 'B', 4, DATE '2026-05-03', 10, 1, '2026', DATE '2026-05-03')");
            string message = string.Empty;

            var rows = new DALDARA_BillSummaryFamilyWise().BillSummaryFamilyWise(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, April1, April30, "F1", "F1", "", "", "", StandIn.FiredFrom, ref message);

            Assert.Equal("SUCCESS", message);
            Assert.Equal(new[] { -40m, 100m }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["FINAL_AMOUNT"])).OrderBy(v => v));
            Assert.Equal("0000000001", StandIn.Column(rows, "BILL_NUMBER")[0]);
            Assert.Equal("Sydario DP", rows.Rows[0]["COMPANY_NAME"]);
        }

        private static void WriteCashBankRows()
        {
            StandIn.Execute("DELETE FROM TRAN_CASHBANK; DELETE FROM NETP_ORG.TBIL_COMPANY; DELETE FROM TSEC_AUTHENTICATION; INSERT INTO NETP_ORG.TBIL_COMPANY VALUES ('Sydario DP'); INSERT INTO TSEC_AUTHENTICATION VALUES ('Admin');" +
                "INSERT INTO TRAN_CASHBANK (FIRM_NUMBER, CB_TYPE, CB_VOUCHERNO, CB_DATE, INS_DATE, CB_ACCCODE, CB_ACCNAME, CB_LINEAMT, CB_YEARFIN, CB_BALANCE, DC) VALUES " +
                "(5, 'R', 'V1', DATE '2026-04-02', DATE '2026-04-02', 'A1', 'Asha', 60, '2026', 0, 'C'), (5, 'R', 'V1', DATE '2026-04-02', DATE '2026-04-02', 'A1', 'Asha', 40, '2026', 0, 'C'), " +
                "(5, 'R', 'V2', DATE '2026-04-03', DATE '2026-04-03', 'A2', 'Ravi', 25, '2026', 0, 'C'), (5, 'P', 'V3', DATE '2026-04-04', DATE '2026-04-04', 'A1', 'Asha', 30, '2026', 0, 'D')");
        }

        [Fact]
        public void CashBankReceiptSumsTheReceiptsOfTheAccount()
        {
            WriteCashBankRows();
            string message = string.Empty;

            var rows = new DALDARA_CashBankReceipt().CashBankReceipt(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, April1, April30, "A1", "A1", "", "", "", "", "", "2026", StandIn.FiredFrom, ref message);

            Assert.Equal("SUCCESS", message);
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal(100m, Convert.ToDecimal(rows.Rows[0]["CB_LINEAMT"]));
        }

        [Fact]
        public void CashBankPaymentListsThePaymentsAndPassesFailuresOn()
        {
            WriteCashBankRows();
            string message = string.Empty;

            var rows = new DALDARA_CashBankPayment().CashBankPayment(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, April1, April30, "", "", "", "", "", "", "", "2026", StandIn.FiredFrom, ref message);

            Assert.Equal("SUCCESS", message);
            Assert.Equal(new[] { "V3" }, StandIn.Column(rows, "CB_VOUCHERNO"));

            rows = new DALDARA_CashBankPayment().CashBankPayment(StandIn.UserName, "wrong", StandIn.DataSource, 5, April1, April30, "", "", "", "", "", "", "", "2026", StandIn.FiredFrom, ref message);

            Assert.NotEqual("SUCCESS", message);
            Assert.Empty(rows.Rows);
        }

        [Fact]
        public void GlobalHoldingValuesTheBranchsHoldingsAndKeepsThoseWithoutARate()
        {
            StandIn.Execute("DELETE FROM CLIENTMASTER; DELETE FROM SELVOTEC_HOLDING; DELETE FROM SCRIPMASTER; DELETE FROM SELVOTEC_CLOSINGRATE; DELETE FROM EXCHANGEMASTER; DELETE FROM PKG_RPTNSDL_HOLDINGVALUE.HOLDINGVALUE_CAPTION;" +
                "INSERT INTO CLIENTMASTER (FIRMNUMBER, CLIENTCODE, CLIENTNAME, BRANCHCODE) VALUES (5, 'C1', 'Asha', 'B1'), (5, 'C2', 'Ravi', 'B2');" +
                "INSERT INTO SCRIPMASTER VALUES ('INE001', 'Acme'), ('INE002', 'Beta');" +
                "INSERT INTO EXCHANGEMASTER VALUES ('NSE', 'Y');" +
                "INSERT INTO PKG_RPTNSDL_HOLDINGVALUE.HOLDINGVALUE_CAPTION VALUES (1, 'HOLDINGVALUE', 'Value at close');" +
                "INSERT INTO SELVOTEC_CLOSINGRATE VALUES (5, '2026-2027', 'INE001', 'C', 'NSE', DATE '2026-04-28', 12.5);" +
                "INSERT INTO SELVOTEC_HOLDING VALUES (5, 'C1', 'INE001', 1, DATE '2026-04-29', 10), (5, 'C1', 'INE002', 1, DATE '2026-04-29', 4), (5, 'C2', 'INE001', 1, DATE '2026-04-29', 7)");
            string message = string.Empty;

            var rows = new DALDARA_GlobalHolding().GlobalHolding(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5, April30, April30, new[] { 1 }, "B1", "", "", "", null, "2026-2027", StandIn.FiredFrom, ref message);

            Assert.Equal("NO ERROR", message);
            Assert.Equal(new[] { "INE001", "INE002" }, StandIn.Column(rows, "ISIN"));
            Assert.Equal(125m, rows.Select("ISIN = 'INE001'")[0]["HOLDINGVALUE"]);
            Assert.Equal(0m, rows.Select("ISIN = 'INE002'")[0]["HOLDINGVALUE"]);
            Assert.Equal("Value at close", rows.Columns["HOLDINGVALUE"].Caption);
        }
    }
}
