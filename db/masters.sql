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
  END IF;
END;
$$
DELIMITER ;

-- DALDARA_FamilyMaster
CREATE OR REPLACE TABLE FamilyMaster (
  FAMILYID       NUMBER(10),
  UDSFAMILYID    VARCHAR2(20),
  FAMILYCODE     VARCHAR2(20),
  FAMILYNAME     VARCHAR2(100),
  BRANCHID       VARCHAR2(20),
  FIRMNUMBER     NUMBER(10),
  FAMILYADDRESS1 VARCHAR2(100),
  FAMILYADDRESS2 VARCHAR2(100),
  FAMILYADDRESS3 VARCHAR2(100),
  FAMILYCOUNTRY  VARCHAR2(50),
  FAMILYSTATE    VARCHAR2(50),
  FAMILYCITY     VARCHAR2(50),
  FAMILYPIN      VARCHAR2(20),
  CONTACTPERSON  VARCHAR2(100),
  DESIGNATION    VARCHAR2(100),
  ACTIVE_PERIOD  VARCHAR2(30)
);

-- DALDARA_RegionMaster
CREATE OR REPLACE TABLE Sample_Region_Master (
  Firm_No         NUMBER(10),
  Region_Code     VARCHAR2(20),
  Region_Name     VARCHAR2(100),
  Region_Address1 VARCHAR2(100),
  Region_Address2 VARCHAR2(100),
  Region_Address3 VARCHAR2(100),
  Zone_Code       VARCHAR2(20),
  Region_City     VARCHAR2(50),
  Region_State    VARCHAR2(50),
  Region_Pin      VARCHAR2(20)
);

-- DALDARA_VoucherSeries
CREATE OR REPLACE TABLE Sample_Series_Master (
  Firm_No            NUMBER(10),
  Financial_Year     VARCHAR2(10),
  Series_Code        VARCHAR2(20),
  Series_Description VARCHAR2(100),
  Branch_Code        VARCHAR2(20),
  Series_Type        VARCHAR2(10),
  Series_Tag         VARCHAR2(10),
  Series_Month       VARCHAR2(10),
  Series_Date        VARCHAR2(20),
  Prefix1            VARCHAR2(10),
  Last_No            NUMBER(10),
  Prefix2            VARCHAR2(10),
  Suffix             VARCHAR2(10),
  Correlate          NUMBER(10),
  Bank_Code          VARCHAR2(20)
);

-- DALDARA_SubFamilyMaster: the list reads the sub-family code and name from sf_prev_code and sf_prev_name.
CREATE OR REPLACE TABLE SUB_FAMILY (
  sf_firm_no     NUMBER(10),
  fam_code       VARCHAR2(20),
  fam_name       VARCHAR2(100),
  sf_prev_code   VARCHAR2(20),
  sf_prev_name   VARCHAR2(100),
  sf_add1        VARCHAR2(100),
  sf_add2        VARCHAR2(100),
  sf_add3        VARCHAR2(100),
  sf_city        VARCHAR2(50),
  sf_state       VARCHAR2(50),
  sf_country     VARCHAR2(50),
  sf_pin         VARCHAR2(20),
  sf_diva        VARCHAR2(20),
  sf_desg_srl_no VARCHAR2(20)
);

-- DALDARA_ZonalMaster
CREATE OR REPLACE TABLE MSTRZONE (
  MSTRZONE_FIRMNO   NUMBER(10),
  MSTRZONE_ZONECODE NUMBER(10),
  MSTRZONE_ZONENAME VARCHAR2(100),
  MSTRZONE_ADDRESS1 VARCHAR2(100),
  MSTRZONE_ADDRESS2 VARCHAR2(100),
  MSTRZONE_ADDRESS3 VARCHAR2(100),
  MSTRZONE_STATE    NUMBER(10),
  MSTRZONE_CITY     VARCHAR2(50),
  MSTRZONE_PIN      VARCHAR2(20),
  MSTRZONE_PINID    NUMBER(10)
);

-- DALDARA_DebarredEntityMaster, DALDARA_GroupMaster
CREATE OR REPLACE TABLE DEBARRED_ENTITY (
  FirmNo      NUMBER(10),
  Code        NUMBER(10),
  AccountName VARCHAR2(100),
  Address1    VARCHAR2(100),
  Address2    VARCHAR2(100),
  Address3    VARCHAR2(100),
  City        VARCHAR2(50),
  Pincode     NUMBER(10),
  PanNumber   VARCHAR2(20),
  Telephone1  VARCHAR2(30),
  Telephone2  VARCHAR2(30),
  StartDate   DATE,
  EndDate     DATE,
  Remark      VARCHAR2(200)
);

CREATE OR REPLACE TABLE GROUP_MASTER (
  FirmNo       NUMBER(10),
  GroupCode    VARCHAR2(20),
  GroupName    VARCHAR2(100),
  GroupRemarks VARCHAR2(200)
);

-- DALDARA_PromotersDefine, DALDARA_RejectionMaster, DALDARA_RemissierMaster
CREATE OR REPLACE TABLE PROMOTERS_DEFINE (
  FIRM_NO        NUMBER(10),
  CLIENT_CODE    VARCHAR2(20),
  SERVICE_OUTPUT VARCHAR2(200),
  DATA_FILE_NAME VARCHAR2(200)
);

CREATE OR REPLACE TABLE REJECTION_MASTER (
  FIRM_NO        NUMBER(10),
  REJECTION_CODE VARCHAR2(20),
  REJECTION_RSN  VARCHAR2(200)
);

CREATE OR REPLACE TABLE REMISSIER_MASTER (
  FIRM_NO      NUMBER(10),
  REM_CD       VARCHAR2(20),
  REM_NAME     VARCHAR2(100),
  REM_ADDRESS1 VARCHAR2(100),
  REM_ADDRESS2 VARCHAR2(100),
  REM_ADDRESS3 VARCHAR2(100)
);

-- DALDARA_CommonMaster
CREATE OR REPLACE TABLE client_boid (
  bpmasterid NUMBER(10), branchcd VARCHAR2(20), boid_type VARCHAR2(10), defaultrelationno NUMBER(10),
  boid1 VARCHAR2(20), boid2 VARCHAR2(20), credittime VARCHAR2(10), debittime VARCHAR2(10),
  tCheckBoIdDigit NUMBER(1), chkSameOnline NUMBER(1), chkValidateTransfer NUMBER(1), IsApproved NUMBER(1),
  CustType VARCHAR2(10), SELVOTEC_Comp_Id VARCHAR2(20), is_deleted NUMBER(1), Firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE branch_mstr (
  BranchCode VARCHAR2(20), BranchName VARCHAR2(100), Branch_Location VARCHAR2(100), Firmnumber NUMBER(10),
  Trans_Cd VARCHAR2(20), CreatedBy VARCHAR2(30), CreatedOn DATE, ModifiedBy VARCHAR2(30), ModifiedOn DATE,
  DeletedBy VARCHAR2(30), DeletedOn DATE, IsDeleted NUMBER(1), Status VARCHAR2(10),
  ExDtlRdColHeader1 VARCHAR2(50), ExDtlRdColHeader2 VARCHAR2(50), ExDtlRdColHeader3 VARCHAR2(50),
  ExDtlRdColHeader4 VARCHAR2(50), ExDtlRdColHeader5 VARCHAR2(50), deleted NUMBER(1)
);

CREATE OR REPLACE TABLE family_group (
  FamilyId NUMBER(10), familythreshamt NUMBER(15,2), threshvalue NUMBER(15,2), PoabankOset VARCHAR2(10),
  Powgen NUMBER(10), Maxaccciid NUMBER(10), brcode VARCHAR2(20), is_deleted NUMBER(1), firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE poastsmsg (
  Sr NUMBER(10), SelvotecCode VARCHAR2(20), Fld1 VARCHAR2(100), PaaSCode VARCHAR2(20), Fld2 VARCHAR2(100),
  createdby VARCHAR2(30), createdon DATE, ModifiedBy VARCHAR2(30), ModifiedOn DATE,
  Flag VARCHAR2(30), Is_Deleted NUMBER(1), firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE poastsclg (
  codeNo VARCHAR2(20), Fld1 VARCHAR2(100), CreatedBy VARCHAR2(30), CreatedOn DATE, ModifiedBy VARCHAR2(30),
  ModifiedOn DATE, Flag VARCHAR2(10), Is_Deleted NUMBER(1), firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE ac_class_mstr (
  AcClass VARCHAR2(20), AcClassName VARCHAR2(100), ACByType VARCHAR2(10), AcGroup VARCHAR2(10),
  Category VARCHAR2(20), CashLimit NUMBER(15,2), BankAC VARCHAR2(20), Incom VARCHAR2(20),
  SebiRegAcClass VARCHAR2(20), BseACGrp VARCHAR2(20), FolioType VARCHAR2(20), POISettle VARCHAR2(10),
  POIHolding VARCHAR2(10), PaymentDays NUMBER(10), UniqueId NUMBER(10), CreatedBy VARCHAR2(30), CreatedOn DATE,
  ModifiedBy VARCHAR2(30), ModifiedOn DATE, Is_Deleted NUMBER(1), firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE remissier_details (
  REMIS_ID VARCHAR2(20), REMIS_NAME VARCHAR2(100), MKT_REP_ID VARCHAR2(20), firmnumber NUMBER(10)
);

CREATE OR REPLACE TABLE state_master (
  Code VARCHAR2(10), StateName VARCHAR2(100), Is_Deleted NUMBER(1)
);

CREATE OR REPLACE TABLE bank_master (
  Code VARCHAR2(20), BankName VARCHAR2(100), Is_Deleted NUMBER(1)
);

CREATE OR REPLACE TABLE pos_common (
  code VARCHAR2(20), Fld1 VARCHAR2(100), Fld2 VARCHAR2(100), flag VARCHAR2(30), Is_Deleted NUMBER(1), firmnumber NUMBER(10)
);

DELIMITER $$
-- MODE 1 adds, 2 edits and 3 deletes the firm's family with that code.
CREATE OR REPLACE PROCEDURE PRO_EDIT_FAMILYMASTER(p_msg OUT VARCHAR2, p_MODE VARCHAR2, p_FIRMNUMBER VARCHAR2,
  p_BRANCHID VARCHAR2, p_FAMILYCODE VARCHAR2, p_FAMILYNAME VARCHAR2, p_FAMILYADDRESS1 VARCHAR2,
  p_FAMILYADDRESS2 VARCHAR2, p_FAMILYADDRESS3 VARCHAR2, p_FAMILYCITY VARCHAR2, p_FAMILYSTATE VARCHAR2,
  p_FAMILYCOUNTRY VARCHAR2, p_FAMILYPIN VARCHAR2, p_CONTACTPERSON VARCHAR2, p_DESIGNATION VARCHAR2,
  p_ACTIVATEDATE VARCHAR2, p_DACTIVATEDATE VARCHAR2) AS
  v_id NUMBER(10);
  v_period VARCHAR2(30);
BEGIN
  v_period := NVL(p_ACTIVATEDATE, '') || '-' || NVL(p_DACTIVATEDATE, '');
  IF p_MODE = '1' THEN
    SELECT NVL(MAX(FAMILYID), 0) + 1 INTO v_id FROM FamilyMaster;
    INSERT INTO FamilyMaster VALUES (v_id, 'F_' || v_id, p_FAMILYCODE, p_FAMILYNAME, p_BRANCHID, p_FIRMNUMBER,
      p_FAMILYADDRESS1, p_FAMILYADDRESS2, p_FAMILYADDRESS3, p_FAMILYCOUNTRY, p_FAMILYSTATE, p_FAMILYCITY,
      p_FAMILYPIN, p_CONTACTPERSON, p_DESIGNATION, v_period);
    p_msg := 'Success: family ' || p_FAMILYCODE || ' added';
  ELSIF p_MODE = '2' THEN
    UPDATE FamilyMaster SET FAMILYNAME = p_FAMILYNAME, BRANCHID = p_BRANCHID, FAMILYADDRESS1 = p_FAMILYADDRESS1,
      FAMILYADDRESS2 = p_FAMILYADDRESS2, FAMILYADDRESS3 = p_FAMILYADDRESS3, FAMILYCOUNTRY = p_FAMILYCOUNTRY,
      FAMILYSTATE = p_FAMILYSTATE, FAMILYCITY = p_FAMILYCITY, FAMILYPIN = p_FAMILYPIN,
      CONTACTPERSON = p_CONTACTPERSON, DESIGNATION = p_DESIGNATION, ACTIVE_PERIOD = v_period
    WHERE FIRMNUMBER = p_FIRMNUMBER AND FAMILYCODE = p_FAMILYCODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: family ' || p_FAMILYCODE || ' updated' ELSE 'Family ' || p_FAMILYCODE || ' not found' END;
  ELSIF p_MODE = '3' THEN
    DELETE FROM FamilyMaster WHERE FIRMNUMBER = p_FIRMNUMBER AND FAMILYCODE = p_FAMILYCODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: family ' || p_FAMILYCODE || ' deleted' ELSE 'Family ' || p_FAMILYCODE || ' not found' END;
  END IF;
END;
$$

CREATE OR REPLACE PROCEDURE SAMPLE_REGION_MASTER(p_msg OUT VARCHAR2, p_Action VARCHAR2, p_Firm_No VARCHAR2,
  p_Region_Code VARCHAR2, p_Region_Name VARCHAR2, p_Region_Address1 VARCHAR2, p_Region_Address2 VARCHAR2,
  p_Region_Address3 VARCHAR2, p_Zone_Code VARCHAR2, p_Region_City VARCHAR2, p_Region_State VARCHAR2,
  p_Region_Pin VARCHAR2) AS
BEGIN
  IF p_Action = 'NEW' THEN
    INSERT INTO Sample_Region_Master VALUES (p_Firm_No, p_Region_Code, p_Region_Name, p_Region_Address1,
      p_Region_Address2, p_Region_Address3, p_Zone_Code,
      p_Region_City, p_Region_State, p_Region_Pin);
    p_msg := 'Success: region ' || p_Region_Code || ' added';
  ELSIF p_Action = 'MODIFY' THEN
    UPDATE Sample_Region_Master SET Region_Name = p_Region_Name, Region_Address1 = p_Region_Address1,
      Region_Address2 = p_Region_Address2, Region_Address3 = p_Region_Address3,
      Zone_Code = p_Zone_Code, Region_City = p_Region_City,
      Region_State = p_Region_State, Region_Pin = p_Region_Pin
    WHERE Firm_No = p_Firm_No AND Region_Code = p_Region_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: region ' || p_Region_Code || ' updated' ELSE 'Region ' || p_Region_Code || ' not found' END;
  ELSIF p_Action = 'DELETE' THEN
    DELETE FROM Sample_Region_Master WHERE Firm_No = p_Firm_No AND Region_Code = p_Region_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: region ' || p_Region_Code || ' deleted' ELSE 'Region ' || p_Region_Code || ' not found' END;
  END IF;
END;
$$

CREATE OR REPLACE PROCEDURE SAMPLE_SERIES_MASTER(p_msg OUT VARCHAR2, p_Action VARCHAR2, p_Firm_No VARCHAR2,
  p_Series_Code VARCHAR2, p_Series_Description VARCHAR2, p_Branch_Code VARCHAR2, p_Series_Tag VARCHAR2,
  p_Series_Type VARCHAR2, p_Series_Month VARCHAR2, p_Series_Date VARCHAR2, p_Last_No VARCHAR2,
  p_Correlate VARCHAR2, p_Bank_Code VARCHAR2, p_Financial_Year VARCHAR2) AS
BEGIN
  IF p_Action = 'NEW' THEN
    INSERT INTO Sample_Series_Master (Firm_No, Financial_Year, Series_Code, Series_Description, Branch_Code,
      Series_Type, Series_Tag, Series_Month, Series_Date, Last_No, Correlate, Bank_Code)
    VALUES (p_Firm_No, p_Financial_Year, p_Series_Code, p_Series_Description, p_Branch_Code,
      p_Series_Type, p_Series_Tag, p_Series_Month, p_Series_Date,
      p_Last_No, p_Correlate, p_Bank_Code);
    p_msg := 'Success: series ' || p_Series_Code || ' added';
  ELSIF p_Action = 'MODIFY' THEN
    UPDATE Sample_Series_Master SET Series_Description = p_Series_Description,
      Branch_Code = p_Branch_Code, Series_Type = p_Series_Type,
      Series_Tag = p_Series_Tag, Series_Month = p_Series_Month,
      Series_Date = p_Series_Date, Last_No = p_Last_No,
      Correlate = p_Correlate, Bank_Code = p_Bank_Code
    WHERE Firm_No = p_Firm_No AND Financial_Year = p_Financial_Year AND Series_Code = p_Series_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: series ' || p_Series_Code || ' updated' ELSE 'Series ' || p_Series_Code || ' not found' END;
  ELSIF p_Action = 'DELETE' THEN
    DELETE FROM Sample_Series_Master WHERE Firm_No = p_Firm_No AND Financial_Year = p_Financial_Year AND Series_Code = p_Series_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: series ' || p_Series_Code || ' deleted' ELSE 'Series ' || p_Series_Code || ' not found' END;
  END IF;
END;
$$

-- Modes I, U and D.
CREATE OR REPLACE PROCEDURE ACK_SUBFAMILYMASTER(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_firm VARCHAR2,
  p_code VARCHAR2, p_name VARCHAR2, p_famcode VARCHAR2, p_add1 VARCHAR2, p_add2 VARCHAR2, p_add3 VARCHAR2,
  p_city VARCHAR2, p_state VARCHAR2, p_country VARCHAR2, p_pin VARCHAR2) AS
  v_famname VARCHAR2(100);
BEGIN
  SELECT MAX(FAMILYNAME) INTO v_famname FROM FamilyMaster WHERE FIRMNUMBER = p_firm AND FAMILYCODE = p_famcode;
  IF p_mode = 'I' THEN
    INSERT INTO SUB_FAMILY (sf_firm_no, fam_code, fam_name, sf_prev_code, sf_prev_name, sf_add1, sf_add2, sf_add3,
      sf_city, sf_state, sf_country, sf_pin)
    VALUES (p_firm, p_famcode, v_famname, p_code, p_name, p_add1, p_add2,
      p_add3, p_city, p_state, p_country, p_pin);
    p_msg := 'Success: sub family ' || p_code || ' added';
  ELSIF p_mode = 'U' THEN
    UPDATE SUB_FAMILY SET fam_code = p_famcode, fam_name = v_famname, sf_prev_name = p_name,
      sf_add1 = p_add1, sf_add2 = p_add2, sf_add3 = p_add3,
      sf_city = p_city, sf_state = p_state, sf_country = p_country,
      sf_pin = p_pin
    WHERE sf_firm_no = p_firm AND sf_prev_code = p_code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: sub family ' || p_code || ' updated' ELSE 'Sub family ' || p_code || ' not found' END;
  ELSIF p_mode = 'D' THEN
    DELETE FROM SUB_FAMILY WHERE sf_firm_no = p_firm AND sf_prev_code = p_code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: sub family ' || p_code || ' deleted' ELSE 'Sub family ' || p_code || ' not found' END;
  END IF;
END;
$$

-- D:PQ181 adds, D:PQ201 edits and D:PQ191 deletes the firm's zone with that code.
CREATE OR REPLACE PROCEDURE ZONALMASTER(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_firm VARCHAR2, p_code VARCHAR2,
  p_name VARCHAR2, p_add1 VARCHAR2, p_add2 VARCHAR2, p_add3 VARCHAR2, p_city VARCHAR2, p_state VARCHAR2,
  p_pin VARCHAR2) AS
BEGIN
  IF p_mode = 'D:PQ181' THEN
    INSERT INTO MSTRZONE (MSTRZONE_FIRMNO, MSTRZONE_ZONECODE, MSTRZONE_ZONENAME, MSTRZONE_ADDRESS1, MSTRZONE_ADDRESS2,
      MSTRZONE_ADDRESS3, MSTRZONE_CITY, MSTRZONE_STATE, MSTRZONE_PIN)
    VALUES (p_firm, p_code, p_name, p_add1, p_add2, p_add3, p_city, p_state, p_pin);
    p_msg := 'Success: zone ' || p_code || ' added';
  ELSIF p_mode = 'D:PQ201' THEN
    UPDATE MSTRZONE SET MSTRZONE_ZONENAME = p_name, MSTRZONE_ADDRESS1 = p_add1, MSTRZONE_ADDRESS2 = p_add2,
      MSTRZONE_ADDRESS3 = p_add3, MSTRZONE_CITY = p_city, MSTRZONE_STATE = p_state, MSTRZONE_PIN = p_pin
    WHERE MSTRZONE_FIRMNO = p_firm AND MSTRZONE_ZONECODE = p_code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: zone ' || p_code || ' updated' ELSE 'Zone ' || p_code || ' not found' END;
  ELSIF p_mode = 'D:PQ191' THEN
    DELETE FROM MSTRZONE WHERE MSTRZONE_FIRMNO = p_firm AND MSTRZONE_ZONECODE = p_code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: zone ' || p_code || ' deleted' ELSE 'Zone ' || p_code || ' not found' END;
  END IF;
END;
$$

-- Modes 1, 2 and 3 add, edit and delete; dates come as DD-MM-YYYY.
CREATE OR REPLACE PROCEDURE "105"(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_FirmNo VARCHAR2,
  p_Code VARCHAR2, p_AccountName VARCHAR2, p_Address1 VARCHAR2, p_Address2 VARCHAR2, p_Address3 VARCHAR2,
  p_City VARCHAR2, p_Pincode VARCHAR2, p_PanNumber VARCHAR2, p_Telephone1 VARCHAR2, p_Telephone2 VARCHAR2,
  p_StartDate VARCHAR2, p_EndDate VARCHAR2, p_Remark VARCHAR2) AS
BEGIN
  IF p_mode = '1' THEN
    INSERT INTO DEBARRED_ENTITY VALUES (p_FirmNo, p_Code, p_AccountName, p_Address1, p_Address2, p_Address3, p_City,
      p_Pincode, p_PanNumber, p_Telephone1, p_Telephone2, TO_DATE(p_StartDate, 'DD-MM-YYYY'),
      TO_DATE(p_EndDate, 'DD-MM-YYYY'), p_Remark);
    p_msg := 'Successful. Debarred entity ' || p_Code || ' added';
  ELSIF p_mode = '2' THEN
    UPDATE DEBARRED_ENTITY SET AccountName = p_AccountName, Address1 = p_Address1, Address2 = p_Address2,
      Address3 = p_Address3, City = p_City, Pincode = p_Pincode, PanNumber = p_PanNumber,
      Telephone1 = p_Telephone1, Telephone2 = p_Telephone2, StartDate = TO_DATE(p_StartDate, 'DD-MM-YYYY'),
      EndDate = TO_DATE(p_EndDate, 'DD-MM-YYYY'), Remark = p_Remark
    WHERE FirmNo = p_FirmNo AND Code = p_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Successful. Debarred entity ' || p_Code || ' updated' ELSE 'Debarred entity ' || p_Code || ' not found' END;
  ELSIF p_mode = '3' THEN
    DELETE FROM DEBARRED_ENTITY WHERE FirmNo = p_FirmNo AND Code = p_Code;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Successful. Debarred entity ' || p_Code || ' deleted' ELSE 'Debarred entity ' || p_Code || ' not found' END;
  END IF;
END;
$$

CREATE OR REPLACE PROCEDURE "106"(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_FirmNo VARCHAR2,
  p_GroupCode VARCHAR2, p_GroupName VARCHAR2, p_GroupRemarks VARCHAR2) AS
BEGIN
  IF p_mode = '1' THEN
    INSERT INTO GROUP_MASTER VALUES (p_FirmNo, p_GroupCode, p_GroupName, p_GroupRemarks);
    p_msg := 'Successful. Group ' || p_GroupCode || ' added';
  ELSIF p_mode = '2' THEN
    UPDATE GROUP_MASTER SET GroupName = p_GroupName, GroupRemarks = p_GroupRemarks
    WHERE FirmNo = p_FirmNo AND GroupCode = p_GroupCode;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Successful. Group ' || p_GroupCode || ' updated' ELSE 'Group ' || p_GroupCode || ' not found' END;
  ELSIF p_mode = '3' THEN
    DELETE FROM GROUP_MASTER WHERE FirmNo = p_FirmNo AND GroupCode = p_GroupCode;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Successful. Group ' || p_GroupCode || ' deleted' ELSE 'Group ' || p_GroupCode || ' not found' END;
  END IF;
END;
$$

-- ADD adds, MODIFY edits and DELETE deletes the firm's row with that key.
CREATE OR REPLACE PROCEDURE ADD_CLIENT_PROMOTERS(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_FIRM_NO VARCHAR2,
  p_CLIENT_CODE VARCHAR2, p_SERVICE_OUTPUT VARCHAR2, p_DATA_FILE_NAME VARCHAR2) AS
BEGIN
  IF p_mode = 'ADD' THEN
    INSERT INTO PROMOTERS_DEFINE VALUES (p_FIRM_NO, p_CLIENT_CODE, p_SERVICE_OUTPUT, p_DATA_FILE_NAME);
    p_msg := 'Success: promoter ' || p_CLIENT_CODE || ' added';
  ELSIF p_mode = 'MODIFY' THEN
    UPDATE PROMOTERS_DEFINE SET SERVICE_OUTPUT = p_SERVICE_OUTPUT, DATA_FILE_NAME = p_DATA_FILE_NAME
    WHERE FIRM_NO = p_FIRM_NO AND CLIENT_CODE = p_CLIENT_CODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: promoter ' || p_CLIENT_CODE || ' updated' ELSE 'Promoter ' || p_CLIENT_CODE || ' not found' END;
  ELSIF p_mode = 'DELETE' THEN
    DELETE FROM PROMOTERS_DEFINE WHERE FIRM_NO = p_FIRM_NO AND CLIENT_CODE = p_CLIENT_CODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: promoter ' || p_CLIENT_CODE || ' deleted' ELSE 'Promoter ' || p_CLIENT_CODE || ' not found' END;
  END IF;
END;
$$

CREATE OR REPLACE PROCEDURE ADD_REJECTION(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_FIRM_NO VARCHAR2,
  p_REJECTION_CODE VARCHAR2, p_REJECTION_RSN VARCHAR2) AS
BEGIN
  IF p_mode = 'ADD' THEN
    INSERT INTO REJECTION_MASTER VALUES (p_FIRM_NO, p_REJECTION_CODE, p_REJECTION_RSN);
    p_msg := 'Success: rejection ' || p_REJECTION_CODE || ' added';
  ELSIF p_mode = 'MODIFY' THEN
    UPDATE REJECTION_MASTER SET REJECTION_RSN = p_REJECTION_RSN WHERE FIRM_NO = p_FIRM_NO AND REJECTION_CODE = p_REJECTION_CODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: rejection ' || p_REJECTION_CODE || ' updated' ELSE 'Rejection ' || p_REJECTION_CODE || ' not found' END;
  ELSIF p_mode = 'DELETE' THEN
    DELETE FROM REJECTION_MASTER WHERE FIRM_NO = p_FIRM_NO AND REJECTION_CODE = p_REJECTION_CODE;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: rejection ' || p_REJECTION_CODE || ' deleted' ELSE 'Rejection ' || p_REJECTION_CODE || ' not found' END;
  END IF;
END;
$$

CREATE OR REPLACE PROCEDURE ADD_REMISSIER(p_msg OUT VARCHAR2, p_mode VARCHAR2, p_FIRM_NO VARCHAR2, p_REM_CD VARCHAR2,
  p_REM_NAME VARCHAR2, p_REM_ADDRESS1 VARCHAR2, p_REM_ADDRESS2 VARCHAR2, p_REM_ADDRESS3 VARCHAR2) AS
BEGIN
  IF p_mode = 'ADD' THEN
    INSERT INTO REMISSIER_MASTER VALUES (p_FIRM_NO, p_REM_CD, p_REM_NAME, p_REM_ADDRESS1, p_REM_ADDRESS2, p_REM_ADDRESS3);
    p_msg := 'Success: remissier ' || p_REM_CD || ' added';
  ELSIF p_mode = 'MODIFY' THEN
    UPDATE REMISSIER_MASTER SET REM_NAME = p_REM_NAME, REM_ADDRESS1 = p_REM_ADDRESS1, REM_ADDRESS2 = p_REM_ADDRESS2,
      REM_ADDRESS3 = p_REM_ADDRESS3
    WHERE FIRM_NO = p_FIRM_NO AND REM_CD = p_REM_CD;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: remissier ' || p_REM_CD || ' updated' ELSE 'Remissier ' || p_REM_CD || ' not found' END;
  ELSIF p_mode = 'DELETE' THEN
    DELETE FROM REMISSIER_MASTER WHERE FIRM_NO = p_FIRM_NO AND REM_CD = p_REM_CD;
    p_msg := CASE WHEN ROW_COUNT() > 0 THEN 'Success: remissier ' || p_REM_CD || ' deleted' ELSE 'Remissier ' || p_REM_CD || ' not found' END;
  END IF;
END;
$$

DELIMITER ;
