-- Tables of the Utility jobs.

-- DALDARA_ErrorLog.GetErrorLog: m_date holds the day as yyyyMMdd text.
CREATE OR REPLACE TABLE isec_error_log (
  isec_key    NUMBER(10),
  m_date      VARCHAR2(8),
  update_date VARCHAR2(8),
  update_time VARCHAR2(8),
  ad_server   VARCHAR2(50),
  app_server  VARCHAR2(50),
  db_server   VARCHAR2(50),
  app_name    VARCHAR2(50),
  func_name   VARCHAR2(100),
  modules     VARCHAR2(100),
  log_msg     VARCHAR2(4000)
);

-- DALDARA_FTPConnect: the FTP server of each company (an empty user name logs in anonymously).
CREATE OR REPLACE TABLE p4056 (
  Company_Code  NUMBER(10),
  FTPServerPath VARCHAR2(200),
  FTPUserName   VARCHAR2(50),
  FTPPassword   VARCHAR2(50)
);
