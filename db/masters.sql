-- Tables and procedures of the Masters jobs.

-- DALDARA_BranchMaster
CREATE OR REPLACE TABLE dp_branchmaster (
  PK_BRRANCH      NUMBER(10),
  BranchCode      VARCHAR2(20),
  BranchName      VARCHAR2(100),
  BranchAddress1  VARCHAR2(100),
  BranchAddress2  VARCHAR2(100),
  BranchAddress3  VARCHAR2(100),
  BranchCity      VARCHAR2(50),
  BranchState     VARCHAR2(50),
  BranchCountry   VARCHAR2(50),
  BranchZip       VARCHAR2(20),
  BranchPhone     VARCHAR2(30),
  BranchFax       VARCHAR2(30),
  BranchEmail     VARCHAR2(100),
  ROCode          VARCHAR2(20),
  Activatedate    DATE,
  Deactivatedate  DATE,
  Remarks         VARCHAR2(200),
  Branchstatus    VARCHAR2(10),
  Contactperson   VARCHAR2(100),
  Designation     VARCHAR2(100),
  Persontrainedin VARCHAR2(100),
  UDS_Firm_Id     VARCHAR2(10),
  tempid          NUMBER(10)
);

DELIMITER $$
-- Entry modes: 14 adds, F5 edits and 28 deletes the firm's branch with that code.
CREATE OR REPLACE PROCEDURE FP_BranchMaster(p_ReturnMessage OUT VARCHAR2, p_EntryMode VARCHAR2, p_firmno VARCHAR2,
  p_BranchCode VARCHAR2, p_BranchName VARCHAR2, p_BranchAddress1 VARCHAR2, p_BranchAddress2 VARCHAR2,
  p_BranchAddress3 VARCHAR2, p_BranchCity VARCHAR2, p_BranchState VARCHAR2, p_BranchCountry VARCHAR2,
  p_BranchZip VARCHAR2, p_BranchPhone VARCHAR2, p_BranchFax VARCHAR2, p_BranchEmail VARCHAR2, p_ROCode VARCHAR2,
  p_Activatedate VARCHAR2, p_Deactivatedate VARCHAR2, p_Remarks VARCHAR2, p_Branchstatus VARCHAR2,
  p_Contactperson VARCHAR2, p_Designation VARCHAR2, p_Persontrainedin VARCHAR2) AS
  v_id NUMBER(10);
BEGIN
  IF p_EntryMode = '14' THEN
    SELECT NVL(MAX(PK_BRRANCH), 0) + 1 INTO v_id FROM dp_branchmaster;
    INSERT INTO dp_branchmaster VALUES (v_id, p_BranchCode, p_BranchName, p_BranchAddress1, p_BranchAddress2,
      p_BranchAddress3, p_BranchCity, p_BranchState, p_BranchCountry, p_BranchZip, p_BranchPhone, p_BranchFax,
      p_BranchEmail, p_ROCode, TO_DATE(p_Activatedate, 'MM/DD/YYYY'), TO_DATE(p_Deactivatedate, 'MM/DD/YYYY'),
      p_Remarks, p_Branchstatus, p_Contactperson, p_Designation, p_Persontrainedin, p_firmno, v_id);
    p_ReturnMessage := 'Success: branch ' || p_BranchCode || ' added';
  ELSIF p_EntryMode = 'F5' THEN
    UPDATE dp_branchmaster SET BranchName = p_BranchName, BranchAddress1 = p_BranchAddress1,
      BranchAddress2 = p_BranchAddress2, BranchAddress3 = p_BranchAddress3, BranchCity = p_BranchCity,
      BranchState = p_BranchState, BranchCountry = p_BranchCountry, BranchZip = p_BranchZip,
      BranchPhone = p_BranchPhone, BranchFax = p_BranchFax, BranchEmail = p_BranchEmail, ROCode = p_ROCode,
      Activatedate = TO_DATE(p_Activatedate, 'MM/DD/YYYY'), Deactivatedate = TO_DATE(p_Deactivatedate, 'MM/DD/YYYY'),
      Remarks = p_Remarks, Branchstatus = p_Branchstatus, Contactperson = p_Contactperson,
      Designation = p_Designation, Persontrainedin = p_Persontrainedin
    WHERE UDS_Firm_Id = p_firmno AND BranchCode = p_BranchCode;
    p_ReturnMessage := CASE WHEN ROW_COUNT() > 0 THEN 'Success: branch ' || p_BranchCode || ' updated' ELSE 'Branch ' || p_BranchCode || ' not found' END;
  ELSIF p_EntryMode = '28' THEN
    DELETE FROM dp_branchmaster WHERE UDS_Firm_Id = p_firmno AND BranchCode = p_BranchCode;
    p_ReturnMessage := CASE WHEN ROW_COUNT() > 0 THEN 'Success: branch ' || p_BranchCode || ' deleted' ELSE 'Branch ' || p_BranchCode || ' not found' END;
  ELSE
    p_ReturnMessage := 'Unknown save request';
  END IF;
END;
$$
DELIMITER ;
