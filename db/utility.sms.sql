-- Tables of DALDARA_SendSMSMessage.

-- The queued messages: a blank Data3 marks one not yet sent; PingCount counts the sends.
CREATE OR REPLACE TABLE SPCSMSFrSELVOTEC (
  SMSID            VARCHAR2(20),
  FirmNumber       NUMBER(10),
  UserType         VARCHAR2(20),
  UserID           VARCHAR2(50),
  ProductType      VARCHAR2(20),
  PortalType       VARCHAR2(20),
  Data1            VARCHAR2(500),
  Data2            VARCHAR2(500),
  Data3            VARCHAR2(500),
  Data4            VARCHAR2(500),
  Data5            VARCHAR2(500),
  Data6            VARCHAR2(500),
  Data7            VARCHAR2(500),
  Data8            VARCHAR2(500),
  ErrorCode        VARCHAR2(20),
  ErrorDescription VARCHAR2(500),
  FileName         VARCHAR2(200),
  Priority         NUMBER(10),
  PingCount        NUMBER(10) DEFAULT 0,
  DLR              VARCHAR2(50),
  MSGType          NUMBER(10),
  MSGCodeType      VARCHAR2(20),
  MSGDate          DATE
);

-- The firm's gateway set-up, one row per provider (FirmSendSMSID); ProxyPort is read as an int.
CREATE OR REPLACE TABLE SPCSendSMSFirmSetup (
  FirmSendSMSID INT,
  SendSMSURL    VARCHAR2(500),
  UserIDName    VARCHAR2(50),
  UserIDValue   VARCHAR2(100),
  PasswordName  VARCHAR2(50),
  PasswordValue VARCHAR2(100),
  MobileNoName  VARCHAR2(50),
  MessageName   VARCHAR2(50),
  SenderID      VARCHAR2(50),
  SMSType       VARCHAR2(20),
  ProxyAddress  VARCHAR2(200),
  ProxyPort     INT,
  ProxyUserName VARCHAR2(50),
  ProxyPassword VARCHAR2(50)
);
