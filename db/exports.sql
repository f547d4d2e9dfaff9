-- Tables and procedures of the Exports jobs.

-- DALDARA_ExportClientPOA.ExportClientMaster queues a request; the reply starts "EXPORT RESPONSE".
CREATE OR REPLACE TABLE client_poa_export_request (
  DPID        VARCHAR2(16),
  FIRM_NUMBER NUMBER(10),
  FILE_NAME   VARCHAR2(200),
  REMARKS     VARCHAR2(200)
);

-- DALDARA_ExportClientModification.ExportClientModification: the reply is "1,<file>^<transaction>"
-- (a .json file for standardization, else .xml).
CREATE OR REPLACE TABLE client_modification_export (
  FIRM_NUMBER     NUMBER(10),
  FILE_NAME       VARCHAR2(200),
  USER_REMARKS    VARCHAR2(200),
  STANDARDIZATION NUMBER(1),
  TRANSACTION_NO  VARCHAR2(50)
);

DELIMITER $$

CREATE OR REPLACE PROCEDURE DALDARA_WS_CLIENT_POA_EXPORT_REQUEST(p_status OUT VARCHAR2, p_dpid VARCHAR2,
  p_firmnumber VARCHAR2, p_filename VARCHAR2, p_remarks VARCHAR2) AS
BEGIN
  INSERT INTO client_poa_export_request (DPID, FIRM_NUMBER, FILE_NAME, REMARKS)
  VALUES (p_dpid, p_firmnumber, p_filename, p_remarks);
  p_status := 'EXPORT RESPONSE: request queued for ' || p_filename;
END;
$$

CREATE OR REPLACE PROCEDURE PROCEDURE_CLIENTMODIFICATIONEXPORT(p_result OUT VARCHAR2, p_userRemarks VARCHAR2,
  p_firmnumber VARCHAR2, p_filename VARCHAR2, p_standerdization VARCHAR2, p_transactionno VARCHAR2) AS
BEGIN
  INSERT INTO client_modification_export (FIRM_NUMBER, FILE_NAME, USER_REMARKS, STANDARDIZATION, TRANSACTION_NO)
  VALUES (p_firmnumber, p_filename, p_userRemarks, p_standerdization, p_transactionno);
  p_result := '1,' || p_filename || DECODE(p_standerdization, '1', '.json', '.xml') || '^' || p_transactionno;
END;
$$

DELIMITER ;
