-- Tables of DALDARA_DebitorsCreditorsAgeingAnalysis.DebitorsCreditorsAgeingAnalysisForThreeYears,
-- with only the columns it uses.

CREATE OR REPLACE TABLE Account_Master (
  Account_Number VARCHAR2(20), Individual_Account_Name VARCHAR2(100), Firm_Number NUMBER(10),
  CPU_Number NUMBER(10), Status NUMBER(2)
);
CREATE OR REPLACE TABLE Account_Transaction (
  Account_Number VARCHAR2(20), Account_Date DATE, Transaction_Amount NUMBER(18,2), Series_Number NUMBER(10),
  Trn_No NUMBER(10), Sequence_Number NUMBER(18,2), Milliseconds_Time NUMBER(18), Transaction_Type NUMBER(10),
  Type_CPU_Number NUMBER(10), Account_CPU_Number NUMBER(10), Firm_Number NUMBER(10), Trn_Type_Firm_Number NUMBER(10)
);
CREATE OR REPLACE TABLE Types (
  Type_Name VARCHAR2(100), Party_Or_Agent VARCHAR2(20), Type_Number NUMBER(10), CPU_Number NUMBER(10),
  Firm_Number NUMBER(10)
);
CREATE OR REPLACE TABLE Ledger_Transaction (
  Series_Number NUMBER(10), Trn_No NUMBER(10), Description VARCHAR2(200), Trn_Type_Number NUMBER(10),
  Milliseconds_Time NUMBER(18), Trn_Date DATE, Firm_Number NUMBER(10), Status NUMBER(2)
);
CREATE OR REPLACE TABLE Ledger_Bill_Wise_Details (
  Series_Number NUMBER(10), Trn_No NUMBER(10), Bill_Reference VARCHAR2(50), Bill_Date DATE, Bill_Due_Date DATE,
  Bill_Amount NUMBER(18,2), Bill_Amount_DrCr VARCHAR2(2), Narration_Firm_Number NUMBER(10),
  Narration_CPU_Number NUMBER(10), Narration_Document_Number NUMBER(10)
);
CREATE OR REPLACE TABLE Narration (
  Firm_Number NUMBER(10), CPU_Number NUMBER(10), Document_Number NUMBER(10), Sequence NUMBER(18,2),
  Amount NUMBER(18,2), Amount_DrCr VARCHAR2(2), SubAc_Method NUMBER(5), Narration_Firm_Number NUMBER(10),
  Narration_CPU_Number NUMBER(10), Narration_Document_Number NUMBER(10)
);
