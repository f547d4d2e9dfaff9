-- Tables and procedures of the Imports jobs. Each procedure records the import it is asked for
-- (one row of its parameters) and answers in its first (OUT) parameter, "Success..." when done.

-- DALDARA_ImportGlobalInstructionsResponse (package NSDLDPM.Pkg_Acs_Set_Importprocess)
CREATE DATABASE IF NOT EXISTS NSDLDPM;
CREATE OR REPLACE TABLE NSDLDPM.import_file_rta (
  FirmNumber  VARCHAR2(10),
  ImportDate  VARCHAR2(30),
  FileName    VARCHAR2(400)
);

-- DALDARA_ImportInstructionsResponse (package PCAPEXCEDATCOR_KG)
CREATE OR REPLACE TABLE instructions_response_download (
  InstructionType  VARCHAR2(30),
  ClientMasterCode VARCHAR2(10),
  Standardization  VARCHAR2(1),
  FileName         VARCHAR2(400),
  IsSpeede         VARCHAR2(20)
);

-- DALDARA_ImportTransactions: one table for the three procedures, by the option they import.
CREATE OR REPLACE TABLE transactions_import (
  ProcedureName       VARCHAR2(30),
  ImportOption        VARCHAR2(40),
  FirmNumber          VARCHAR2(10),
  ImportOptionType    VARCHAR2(40),
  CreatedBy           VARCHAR2(50),
  ImportFile          VARCHAR2(400),
  ImportDate          VARCHAR2(30),
  SourceFileName      VARCHAR2(400),
  SourceFileDateTime  VARCHAR2(30),
  LoginLevel          VARCHAR2(40),
  OutputFormat        VARCHAR2(20),
  PaymentOption       VARCHAR2(10),
  DealSource          VARCHAR2(1),
  SourceFileDirectory VARCHAR2(400)
);

DELIMITER $$
CREATE OR REPLACE PACKAGE NSDLDPM.Pkg_Acs_Set_Importprocess AS
  PROCEDURE p_InsrtImportFile_RTA(P_RESULT OUT VARCHAR2, P_DESCRIPTION VARCHAR2, P_FIRMNUMBER VARCHAR2,
    P_IMPORTDATE VARCHAR2, P_FILENAME VARCHAR2, P_FIRMFILEID VARCHAR2);
END;
$$
CREATE OR REPLACE PACKAGE BODY NSDLDPM.Pkg_Acs_Set_Importprocess AS
  PROCEDURE p_InsrtImportFile_RTA(P_RESULT OUT VARCHAR2, P_DESCRIPTION VARCHAR2, P_FIRMNUMBER VARCHAR2,
    P_IMPORTDATE VARCHAR2, P_FILENAME VARCHAR2, P_FIRMFILEID VARCHAR2) AS
  BEGIN
    INSERT INTO NSDLDPM.import_file_rta VALUES (P_FIRMNUMBER, P_IMPORTDATE, P_FILENAME);
    P_RESULT := 'Success: import file ' || P_FILENAME || ' registered';
  END;
END;
$$

CREATE OR REPLACE PACKAGE PCAPEXCEDATCOR_KG AS
  PROCEDURE LD_DOWNLOAD_INSTRUCTIONS_RESPONSE(PARAMETER_VALUES OUT VARCHAR2, PARAMETER_VALUE VARCHAR2,
    CLIENTMASTER_CODE VARCHAR2, STANDARDIZATION VARCHAR2, FILE_NAME VARCHAR2, APPLICATIONDB_CONFIGRATION VARCHAR2,
    PRODUCTION_CONFIGRATION VARCHAR2, ISSPEEDE VARCHAR2);
END;
$$
CREATE OR REPLACE PACKAGE BODY PCAPEXCEDATCOR_KG AS
  PROCEDURE LD_DOWNLOAD_INSTRUCTIONS_RESPONSE(PARAMETER_VALUES OUT VARCHAR2, PARAMETER_VALUE VARCHAR2,
    CLIENTMASTER_CODE VARCHAR2, STANDARDIZATION VARCHAR2, FILE_NAME VARCHAR2, APPLICATIONDB_CONFIGRATION VARCHAR2,
    PRODUCTION_CONFIGRATION VARCHAR2, ISSPEEDE VARCHAR2) AS
  BEGIN
    INSERT INTO instructions_response_download VALUES (PARAMETER_VALUE, CLIENTMASTER_CODE, STANDARDIZATION,
      FILE_NAME, ISSPEEDE);
    PARAMETER_VALUES := 'Success: ' || PARAMETER_VALUE || ' instructions response of ' || FILE_NAME || ' read';
  END;
END;
$$

-- Segment options (DB, FP, BSE, BSEDB, MD, BOR client OID, EPN, EPN excess)
CREATE OR REPLACE PROCEDURE ImportSegmentTransactions(p_DealType OUT VARCHAR2, p_ImportOption VARCHAR2,
  p_firmnumber VARCHAR2, p_ImportOptionType VARCHAR2, p_CreatedBy VARCHAR2, p_ImportFile VARCHAR2,
  p_ImportDate VARCHAR2, p_SourceFileName VARCHAR2, p_SourceFileDateTime VARCHAR2, p_LoginLevel VARCHAR2,
  p_outputformat VARCHAR2, p_PaymentOption VARCHAR2, p_DealSource VARCHAR2) AS
BEGIN
  INSERT INTO transactions_import VALUES ('ImportSegmentTransactions', p_ImportOption, p_firmnumber,
    p_ImportOptionType, p_CreatedBy, p_ImportFile, p_ImportDate, p_SourceFileName, p_SourceFileDateTime,
    p_LoginLevel, p_outputformat, p_PaymentOption, p_DealSource, NULL);
  p_DealType := 'Success: ' || p_ImportOption || ' transactions imported';
END;
$$

-- Folio options (MFolio, Transactions)
CREATE OR REPLACE PROCEDURE ImportFolioTransactions(p_DealType OUT VARCHAR2, p_ImportOption VARCHAR2,
  p_firmnumber VARCHAR2, p_ImportFile VARCHAR2, p_ImportDate VARCHAR2, p_SourceFileName VARCHAR2,
  p_SourceFileDateTime VARCHAR2, p_LoginLevel VARCHAR2) AS
BEGIN
  INSERT INTO transactions_import VALUES ('ImportFolioTransactions', p_ImportOption, p_firmnumber, NULL, NULL,
    p_ImportFile, p_ImportDate, p_SourceFileName, p_SourceFileDateTime, p_LoginLevel, NULL, NULL, NULL, NULL);
  p_DealType := 'Success: ' || p_LoginLevel || ' transactions imported';
END;
$$

-- Every other option
CREATE OR REPLACE PROCEDURE ImportTransactions(p_DealType OUT VARCHAR2, p_ImportOption VARCHAR2,
  p_firmnumber VARCHAR2, p_ImportOptionType VARCHAR2, p_ImportFile VARCHAR2, p_ImportDate VARCHAR2,
  p_CreatedBy VARCHAR2, p_SourceFileName VARCHAR2, p_SourceFileDateTime VARCHAR2, p_LoginLevel VARCHAR2,
  p_SourceFileDirectory VARCHAR2) AS
BEGIN
  INSERT INTO transactions_import VALUES ('ImportTransactions', p_ImportOption, p_firmnumber, p_ImportOptionType,
    p_CreatedBy, p_ImportFile, p_ImportDate, p_SourceFileName, p_SourceFileDateTime, p_LoginLevel, NULL, NULL,
    NULL, p_SourceFileDirectory);
  p_DealType := 'Success: ' || p_ImportOptionType || ' transactions imported';
END;
$$
DELIMITER ;
