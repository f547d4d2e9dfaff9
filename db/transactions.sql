-- Tables, functions and procedures of the Reconcile and Transactions jobs.

-- DALDARA_ScanInstructions.ScanInstructions
CREATE OR REPLACE TABLE selvotec_instruction_master (
  INSTRUCTION_NO    NUMBER(10),
  DP_ACCOUNT_NUMBER VARCHAR2(16),
  DEFDPID           VARCHAR2(16),
  SERIAL_NUMBER     VARCHAR2(20),
  SLIP_BOOK_TAG     VARCHAR2(20),
  ACCEPTED          NUMBER(1),
  FIRM_NUMBER       NUMBER(10)
);
CREATE OR REPLACE TABLE selvotec_instruction_detail (
  ID              NUMBER(10),
  INSTRUCTIONS_NO NUMBER(10),
  BANK_NO         NUMBER(10),
  RUN_DATE        DATE
);
CREATE OR REPLACE TABLE slip_cheque_details (
  ID             NUMBER(10),
  INSTRUCTION_NO NUMBER(10),
  TRANS_TYPE     NUMBER(5)
);
CREATE OR REPLACE TABLE dp_acnt_mstr (
  CDA_NO          VARCHAR2(16),
  CDA_DPID        VARCHAR2(16),
  CONSTITUTION_ID NUMBER(10)
);
CREATE OR REPLACE TABLE slip_book_alloted (
  CONSTITUTION_ID NUMBER(10),
  FIRST_SNO       VARCHAR2(20),
  SLIP_BOOK_TAG   VARCHAR2(20)
);
CREATE OR REPLACE TABLE bank_mstr (
  BANK_ID NUMBER(10)
);
CREATE OR REPLACE TABLE authorised_person (
  CONSTITUTION_ID NUMBER(10),
  CDA_NO          VARCHAR2(16)
);

-- DALDARA_ScanInstructions.Save: one scanned image per instruction.
CREATE OR REPLACE TABLE scanned_instructions (
  INSTRUCTION_NO NUMBER(10),
  SCAN_IMAGE     BLOB,
  SCAN_SR_NO     VARCHAR2(20)
);

-- DALDARA_ManualBankReconciliation
CREATE OR REPLACE TABLE firm (
  Firm_No        NUMBER(10),
  Firm_Name      VARCHAR2(100),
  Firm_StartDate DATE,
  Fin_Year       VARCHAR2(9)
);
CREATE OR REPLACE TABLE bank_statement (
  Firm_No        NUMBER(10),
  Bank_Code      VARCHAR2(20),
  Dr_Amount      NUMBER(15,2),
  Cr_Amount      NUMBER(15,2),
  Clearance_Date DATE,
  Voucher_Date   DATE
);
CREATE OR REPLACE TABLE bank_balance (
  Firm_No         NUMBER(10),
  Bank_Code       VARCHAR2(20),
  Fin_Year        VARCHAR2(9),
  Balance_Date    DATE,
  Balance_Type    VARCHAR2(1),
  Opening_Balance NUMBER(15,2),
  Closing_Balance NUMBER(15,2)
);
CREATE OR REPLACE TABLE vw_fbstbrecrev (
  BRV_RefNo         NUMBER(10),
  BRV_VoucherNo     VARCHAR2(20),
  BRV_VoucherDate   DATE,
  BRV_GLCode        VARCHAR2(20),
  BRV_SGLCode       VARCHAR2(20),
  BRV_Ledgeracct    VARCHAR2(20),
  BRV_Particulars   VARCHAR2(100),
  BRV_Narration     VARCHAR2(200),
  BRV_MasterRefNo   NUMBER(10),
  BRV_MasterType    VARCHAR2(5),
  BRV_ChequeNo      VARCHAR2(20),
  BRV_ChequeDate    DATE,
  BRV_ShowAt        VARCHAR2(5),
  BRV_TranStatus    VARCHAR2(5),
  BRV_ClearanceDate DATE,
  BRV_DrAmount      NUMBER(15,2),
  BRV_CrAmount      NUMBER(15,2),
  BRV_LineTranNo    NUMBER(10),
  BRV_TranSource    VARCHAR2(5),
  BRV_TranType      VARCHAR2(5),
  BRV_PostedOn      DATE,
  BRV_UserId        VARCHAR2(20),
  BRV_SchemeCode    VARCHAR2(5),
  BRV_FrmNo         NUMBER(10),
  BRV_FinYear       VARCHAR2(9)
);

-- DALDARA_BillGeneration: the procedure of package firm_bill_inv records the run; the day's
-- bill file is fetched from the firm's FTP server.
CREATE DATABASE IF NOT EXISTS firm_bill_inv;
CREATE OR REPLACE TABLE firm_bill_inv.bill_gen_run (
  CLIENT_CODE         VARCHAR2(20),
  FIRM_NUMBER         NUMBER(10),
  BILL_FREQUENCY      NUMBER(5),
  LEDGER_POSTING_DATE VARCHAR2(9),
  ASON_DATE           VARCHAR2(9),
  FINANCIAL_YEAR      VARCHAR2(9),
  FILE_NAME           VARCHAR2(50),
  SERVICE_TAX         VARCHAR2(6)
);

-- DALDARA_ReBillGeneration
CREATE OR REPLACE TABLE rebill_run (
  BILL_DATE      VARCHAR2(20),
  FIRM_NUMBER    NUMBER(10),
  FILE_NAME      VARCHAR2(100),
  BILL_FREQUENCY VARCHAR2(5),
  FINANCIAL_YEAR VARCHAR2(9),
  ST_ON_NET      VARCHAR2(5)
);

DELIMITER $$

CREATE OR REPLACE PROCEDURE mbr_SP_ScannedInstructions(p_instruction_no VARCHAR2, p_image INOUT BLOB,
  p_output OUT VARCHAR2, p_scan_sr_no INOUT VARCHAR2) AS
BEGIN
  DELETE FROM scanned_instructions WHERE INSTRUCTION_NO = p_instruction_no;
  INSERT INTO scanned_instructions (INSTRUCTION_NO, SCAN_IMAGE, SCAN_SR_NO) VALUES (p_instruction_no, p_image, p_scan_sr_no);
  p_output := '1';
END;
$$

CREATE OR REPLACE PROCEDURE firm_bill_inv.bill_gen_selvotec(p_result OUT VARCHAR2, p_cln VARCHAR2, p_firmnumber VARCHAR2,
  p_billfrequency VARCHAR2, p_ledgerpostingdate VARCHAR2, p_asondate VARCHAR2, p_financialyear VARCHAR2,
  p_filename VARCHAR2, p_billfiredfrom VARCHAR2, p_st VARCHAR2) AS
BEGIN
  INSERT INTO firm_bill_inv.bill_gen_run (CLIENT_CODE, FIRM_NUMBER, BILL_FREQUENCY, LEDGER_POSTING_DATE, ASON_DATE,
    FINANCIAL_YEAR, FILE_NAME, SERVICE_TAX)
  VALUES (p_cln, p_firmnumber, p_billfrequency, p_ledgerpostingdate, p_asondate, p_financialyear, p_filename, p_st);
  p_result := 'Success: bills generated in ' || p_filename;
END;
$$

CREATE OR REPLACE PROCEDURE backoffice_report_generate_bill(p_result OUT VARCHAR2, p_billdate VARCHAR2, p_firmno VARCHAR2,
  p_filename VARCHAR2, p_billfrequency VARCHAR2, p_financialyear VARCHAR2, p_stonnet VARCHAR2) AS
BEGIN
  INSERT INTO rebill_run (BILL_DATE, FIRM_NUMBER, FILE_NAME, BILL_FREQUENCY, FINANCIAL_YEAR, ST_ON_NET)
  VALUES (p_billdate, p_firmno, p_filename, p_billfrequency, p_financialyear, p_stonnet);
  p_result := 'SUCCESS: bills generated in ' || p_filename;
END;
$$

DELIMITER ;
