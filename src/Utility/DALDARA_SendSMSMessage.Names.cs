namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_SendSMSMessage
    {
        #region variable
        // ExecuteQuery starts its message with this text when the query ran.
        private const string ValidResult = "Success";

        // The queued messages and the firm's gateway set-up (the error text names SPCSendSMSFirmSetup).
        private const string ReqSPCSMSFrSELVOTEC = "SPCSMSFrSELVOTEC";
        /// <summary>
        /// The set-up table's name is kept apart from the SMSFr column names that follow.
        /// </summary>
        private const string ReqAtrSPCSendSMSFirmSetup = "SPCSendSMSFirmSetup";

        // Columns of SPCSMSFrSELVOTEC.
        private const string ReqAtrSMSID = "SMSID";
        /// <summary>
        /// Each value is a bare column name as it stands in SPCSMSFrSELVOTEC; only the constant
        /// names carry the SMSFr prefix.
        /// </summary>
        private const string ReqAtrSMSFrFirmNumber = "FirmNumber";
        private const string ReqAtrSMSFrUserType = "UserType";
        private const string ReqAtrSMSFrUserID = "UserID";
        private const string ReqAtrSMSFrProductType = "ProductType";
        private const string ReqAtrSMSFrPortalType = "PortalType";
        private const string ReqAtrSMSFrData1 = "Data1";
        private const string ReqAtrSMSFrData2 = "Data2";
        private const string ReqAtrSMSFrData3 = "Data3";
        private const string ReqAtrSMSFrData4 = "Data4";
        private const string ReqAtrSMSFrData5 = "Data5";
        private const string ReqAtrSMSFrData6 = "Data6";
        private const string ReqAtrSMSFrData7 = "Data7";
        private const string ReqAtrSMSFrData8 = "Data8";
        private const string ReqAtrSMSFrErrorCode = "ErrorCode";
        private const string ReqAtrSMSFrErrorDescription = "ErrorDescription";
        private const string ReqAtrSMSFrFileName = "FileName";
        private const string ReqAtrSMSFrPriority = "Priority";
        private const string ReqAtrSMSFrPingCount = "PingCount";
        private const string ReqAtrSMSFrDLR = "DLR";
        private const string ReqAtrSMSFrMSGType = "MSGType";
        private const string ReqAtrSMSFrMSGCodeType = "MSGCodeType";
        private const string ReqAtrSMSFrMSGDate = "MSGDate";
        #endregion
    }
}
