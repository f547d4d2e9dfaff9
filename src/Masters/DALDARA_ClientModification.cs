/*
 * Builds XML request documents and a parameter list, and sends them through query helpers from the
 * DALDARA_Connection base to read and update client records for a firm. Each public method first
 * copies the caller's user name, password and data string into inherited fields, then calls
 * MethodCheck, and only then issues requests, because ExecuteQuery and ExecuteParameterizedQuery
 * work from those fields. ClientModification can run a 1459 lookup and then sends a 1458
 * modification request. ClientModificationAddQuery can run the same 1459 lookup, then sends a 1461
 * request and, when the returned statusCode is nonzero, fetches rows with a 1460 request.
 * AddEditDelete assembles a long ArrayList of prefixed values and passes it to
 * ExecuteParameterizedQuery. Each method catches exceptions and turns them into text in the ref
 * error-message parameter, returning an empty table or that text.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.Security;
using sydaRio.Class.Utility;
using System.Web.Script.Serialization;
using Support;



namespace sydaRio.Class.Masters
{
    /// <summary>
    /// Holds no fields of its own, so the only state shared between steps is the inherited
    /// OraUserName, OraPassword and OraDataString fields that each method sets at the start of a
    /// call. Those fields stay set after a call returns, and the next call on the same instance
    /// overwrites them.
    /// </summary>
    public sealed class DALDARA_ClientModification : DALDARA_Connection
    {



        /// <summary>
        /// Does no setup. Credentials and the data string arrive with each method call rather than
        /// through the constructor, so a new instance has nothing to query with until a method
        /// assigns them.
        /// </summary>
        public  DALDARA_ClientModification()
        {

        }


        /// <summary>
        /// Returns the rows produced by the 1458 request for FirmNumber. When RequestNo is above a
        /// threshold read from the blob, a 1459 lookup by firm and request number must first return
        /// rows, or the method stops there. ClientBOID, StatusFlag, RequestNo and TransactionNo
        /// only add optional attributes, and every other 1458 attribute is a fixed literal. On
        /// success the error parameter holds the raw response text and the table is named
        /// ClientModification. On failure the caller gets an empty table and the reason in the
        /// error parameter.
        /// </summary>
        public DataTable ClientModification(string UserName,string Password, string DataString,int FirmNumber,  int RequestNo, long TransactionNo, string ClientBOID, string StatusFlag,string FiredFrom, ref string ClientModification_ErrorMessage)
        {
            // Starting with an empty table instead of null means the MethodCheck early return
            // hands the caller a zero-row table it can use without a null check.
            DataTable DT_Output = new DataTable();
             // The try covers all the work, including the Substring calls on the response text.
             // Any exception therefore becomes text through BuildErrorMessage in the catch, and
             // the caller gets an empty table instead of an exception.
             try
             {
                       
                    // ExecuteQuery fills this with the response text through its ref parameter.
                    // The same variable serves both requests, so after the 1458 request it holds
                    // only that request's response.
                    string ChildNodeList = string.Empty;
                    // The request XML is built by repeated concatenation. Apart from ClientBOID,
                    // every attribute value comes from a literal or an integer, and only
                    // ClientBOID goes through SecurityElement.Escape.
                    string SELVOTEC_ExString = string.Empty;



                    // These assignments must come before MethodCheck and ExecuteQuery, which work
                    // from the instance fields rather than the parameters.
                    this.OraUserName = UserName;
                    this.OraPassword = Password;
                    this.OraDataString = DataString;
                    // When validation fails, the empty table created above is returned. The error
                    // text is whatever MethodCheck wrote into the ref parameter.
                    if (!this.MethodCheck(FiredFrom,FirmNumber, ref ClientModification_ErrorMessage))
	                {
		                return DT_Output;
	                }
                    // The 1459 precheck runs only when RequestNo is above a threshold read from
                    // the embedded blob. At or below that threshold the method goes straight to
                    // building the 1458 request, so a zero or small request number skips the
                    // lookup and its Record not found stop.
                    if (RequestNo > EmbeddedBlobReader.ReadInt(20684))
                    {

                        SELVOTEC_ExString = SELVOTEC_ExString + "<Request>";
                        SELVOTEC_ExString = SELVOTEC_ExString + "<RequestID>1459</RequestID>";
                        // Worked example: with FirmNumber 5 and RequestNo 42, these fragments
                        // produce <Request><RequestID>1459</RequestID><ClientModification
                        // firmNumber="5" requestNo="42"></ClientModification></Request>. The start
                        // tag is closed by the quote and greater-than sign appended together with
                        // requestNo.
                        SELVOTEC_ExString = SELVOTEC_ExString + "<ClientModification ";
                        SELVOTEC_ExString = SELVOTEC_ExString + "firmNumber=\"" + FirmNumber.ToString() + "\" ";
                        SELVOTEC_ExString = SELVOTEC_ExString + "requestNo=\"" + RequestNo.ToString() + "\">";
                        SELVOTEC_ExString = SELVOTEC_ExString + "</ClientModification>";
                        SELVOTEC_ExString = SELVOTEC_ExString + "</Request>";

                        // The lookup result replaces the empty starting table. On the early
                        // returns below, the caller therefore receives this lookup table rather
                        // than the one created at the top.
                        DT_Output = ExecuteQuery(SELVOTEC_ExString, ref ChildNodeList);
                        // A slice of the response is checked here: the part of ChildNodeList at an
                        // offset and length read from the blob is compared with a stored string. A
                        // third blob value, tested against zero, decides whether case is ignored.
                        // Any difference counts as failure. If the response is shorter than offset
                        // plus length, Substring throws ArgumentOutOfRangeException, and the catch
                        // block turns that into the error message.
                        if (string.Compare(ChildNodeList.Substring(EmbeddedBlobReader.ReadInt(20688), EmbeddedBlobReader.ReadInt(20692)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20696) != 0) != 0)
                        {
                           // The failure text is a stored format string filled with the full
                           // response and with the value of SingletonHolder96.Current(). A fresh
                           // empty table is returned, so rows from a response that failed the
                           // check never reach the caller.
                           ClientModification_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(670219), ChildNodeList, SingletonHolder96.Current());
                           return new DataTable();
                        }
                        // When the 1459 query finds no record, returning here skips the 1458
                        // modification request entirely. The caller gets the empty table and this
                        // message.
                        if (Convert.ToInt32(DT_Output.Rows.Count) == 0)
                        {
                            ClientModification_ErrorMessage = "Record not found.";
                            return DT_Output;
                        }
                    }



                    // Clears the 1459 text so the 1458 request starts empty. Without this, the
                    // second document would be appended to the first.
                    SELVOTEC_ExString = string.Empty;

                    SELVOTEC_ExString = SELVOTEC_ExString + "<Request>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "<RequestID>1458</RequestID>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "<ClientModification ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "firmNumber=\"" + FirmNumber.ToString() + "\" ";

                    // From dpId through sandboxFeatureAvailable, every attribute is a literal that
                    // does not depend on any argument. Editing one of these values changes every
                    // 1458 request this method sends.
                    SELVOTEC_ExString = SELVOTEC_ExString + "dpId=\"12046300\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "dpType=\"SELVOTEC\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "swipeCardNo=\"00001\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "clientCategoryDP=\"00\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "nameWitheld=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "locationLclaoCode=\"00\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "locationDPTaxCode=\"00\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "dematType=\"00\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "panExempted=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "accOthBenOpt=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "powerOfAttorney=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "dispatchHolding=\"DISPATCH THRU COURIER\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "sbBalCertRequired=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "ecsMandate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "ecsBankFlag=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "calrqd=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagCkycRejectByDp=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagKRAIPVStatusSELVOTEC=\"U\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagBSEReportingMandate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagBSESettlementMandate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagNSEReportingMandate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagNSESettlementMandate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "d2cdCustomerActApplicable=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "flagBOSpecialCategory=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "portfolioEnable=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "mobileAppEnabled=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "juridicalStatus=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "countryOfBirth=\"IN\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "indusCode=\"99\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "brokerOrBBbranchNseBse=\"00000\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "creditRating1Nse=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "creditRating2Nse=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "creditRating1Bse=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "creditRating2Bse=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "gstStateCode=\"CU\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "channelCode=\"00\"  ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "channelRegStatus=\"Y\"  ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "ultimateBoAddressFlag=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "ultimateMasterborrowingFlag=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "bankInterestType=\"C\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "accMktPlatformFlag=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "mobileOperatorIturf=\"1\" ";
                    // This fragment has no trailing space. Every fragment appended after it starts
                    // with a leading space, which keeps the attributes separated, so a fragment
                    // added here needs that leading space too.
                    SELVOTEC_ExString = SELVOTEC_ExString + "sandboxFeatureAvailable=\"N\"";

                   


                    // The comparison is ordinal and case-sensitive, so clientBenCategory is left
                    // out only when StatusFlag is exactly F. A lowercase f, an empty string or a
                    // null StatusFlag all add it.
                    if (StatusFlag != "F")
                    {
                        SELVOTEC_ExString = SELVOTEC_ExString + " clientBenCategory=\"W24\" ";
                    }
                    // From here to subBrokerIdBse the attributes are sent whatever StatusFlag is.
                    // Each fragment begins and ends with a space, so doubled spaces appear between
                    // attributes, which XML accepts.
                    SELVOTEC_ExString = SELVOTEC_ExString + " backLog=\"0000000000\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " commModePledge=\"03\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " commModeHolding=\"03\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " commModeTransaction=\"03\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " groupingBenAccounts=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " freezeInstructions=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " settlementCycle=\"001\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " subBrokerIdBse=\"2406\" "; 
                       // oldBoId is added only for a non-empty ClientBOID. SecurityElement.Escape
                       // replaces quote, apostrophe, ampersand and angle brackets with XML
                       // entities, so a value such as A&B goes out as A&amp;B and a quote in the
                       // value cannot end the attribute early.
                       if (!string.IsNullOrEmpty(ClientBOID))
	                    {
                            SELVOTEC_ExString = SELVOTEC_ExString + " oldBoId=\"" + SecurityElement.Escape(ClientBOID) + "\" ";
	                    }
                    // A RequestNo above a second blob threshold is also written as the accOpenDate
                    // value, as a plain integer. At or below that threshold the attribute is left
                    // out.
                    if (RequestNo > EmbeddedBlobReader.ReadInt(20708))
                    {
                        SELVOTEC_ExString = SELVOTEC_ExString + " accOpenDate=\"" + RequestNo + "\" ";
                    }
                    // TransactionNo is a long, so both the threshold comparison and the
                    // gstChrgDate text use the full 64-bit value. At or below the threshold the
                    // attribute is left out.
                    if (TransactionNo > EmbeddedBlobReader.ReadInt(20712))
                    {
                        SELVOTEC_ExString = SELVOTEC_ExString + " gstChrgDate=\"" + TransactionNo + "\" ";
                    }
                    // The greater-than sign here closes the ClientModification start tag opened
                    // for the 1458 request, so every attribute fragment must be appended before
                    // this step.
                    SELVOTEC_ExString = SELVOTEC_ExString + "></ClientModification>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "</Request>";

                    // The 1458 rows replace any 1459 rows held in DT_Output, and ChildNodeList is
                    // overwritten with the new response text.
                    DT_Output = ExecuteQuery(SELVOTEC_ExString, ref ChildNodeList);
                    // Same slice comparison as for the 1459 response, but with its own blob
                    // offset, length and case flag.
                    if (string.Compare(ChildNodeList.Substring(EmbeddedBlobReader.ReadInt(20716), EmbeddedBlobReader.ReadInt(20720)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20724) != 0) != 0)
                    {
                        ClientModification_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(670219), ChildNodeList, SingletonHolder96.Current());
                        return new DataTable();
                    }
                    // On success the error parameter carries the full response text rather than
                    // being cleared, so an empty message does not signal success. Only this path
                    // sets TableName to ClientModification, which is one way a caller can tell the
                    // cases apart.
                    ClientModification_ErrorMessage = ChildNodeList;
                    DT_Output.TableName = "ClientModification";
                    return DT_Output;
             }
             catch (Exception ex)
             {
                 // BuildErrorMessage receives the exception, a code from the blob, a stored string
                 // and the literal method name. Its result replaces any message set by earlier
                 // steps.
                 ClientModification_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20728), EmbeddedStringReader.ReadString(679092), "ClientModification");
                 return new DataTable();
             }
            
        }

        /// <summary>
        /// Runs up to three requests in a fixed order: an optional 1459 lookup, a 1461
        /// ClientModificationAddQuery for ClientBOID, then a 1460 fetch by firm and ClientBOID
        /// whose rows are returned. Each step must pass its checks before the next one runs. When a
        /// step does not pass, the method returns early with that step's table or an empty table
        /// and its own message. Credential setup, MethodCheck, the response-slice check and the
        /// exception handling follow the same pattern as ClientModification.
        /// </summary>
        public DataTable ClientModificationAddQuery(string UserName,string Password, string DataString,int FirmNumber,  int RequestNo, string ClientBOID,string FiredFrom, ref string ClientModification_ErrorMessage)
        {
            // This empty table is what the caller gets when MethodCheck fails.
            DataTable DT_Output = new DataTable();
             try
             {
                       
                    string ChildNodeList = string.Empty;
                    string SELVOTEC_ExString = string.Empty;

                    this.OraUserName = UserName;
                    this.OraPassword = Password;
                    this.OraDataString = DataString;
                    if (!this.MethodCheck(FiredFrom,FirmNumber, ref ClientModification_ErrorMessage))
	                {
		                return DT_Output;
	                }
                    // The cutoff comes from its own blob position, separate from the one
                    // ClientModification reads. At or below that cutoff the 1459 lookup is skipped
                    // and the 1461 request is sent directly.
                    if (RequestNo > EmbeddedBlobReader.ReadInt(20732))
                    {

                        SELVOTEC_ExString = SELVOTEC_ExString + "<Request>";
                        SELVOTEC_ExString = SELVOTEC_ExString + "<RequestID>1459</RequestID>";
                        SELVOTEC_ExString = SELVOTEC_ExString + "<ClientModification ";
                        SELVOTEC_ExString = SELVOTEC_ExString + "firmNumber=\"" + FirmNumber.ToString() + "\" ";
                        SELVOTEC_ExString = SELVOTEC_ExString + "requestNo=\"" + RequestNo.ToString() + "\">";
                        SELVOTEC_ExString = SELVOTEC_ExString + "</ClientModification>";
                        SELVOTEC_ExString = SELVOTEC_ExString + "</Request>";

                        // The lookup rows replace DT_Output, and the row-count check below can
                        // return them to the caller as they are.
                        DT_Output = ExecuteQuery(SELVOTEC_ExString, ref ChildNodeList);
                        // Same slice comparison of the response text, with offsets and the case
                        // flag from this method's own blob positions.
                        if (string.Compare(ChildNodeList.Substring(EmbeddedBlobReader.ReadInt(20736), EmbeddedBlobReader.ReadInt(20740)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20744) != 0) != 0)
                        {
                           ClientModification_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(670219), ChildNodeList, SingletonHolder96.Current());
                           return new DataTable();
                        }
                        // Unlike ClientModification, this method continues only when the 1459
                        // lookup returns no rows. Any rows stop it here, and those rows are
                        // returned together with the message set on the next line.
                        if (Convert.ToInt32(DT_Output.Rows.Count) > 0)
                        {
                            ClientModification_ErrorMessage = "Record not found.";
                            return DT_Output;
                        }
                    }



                    // Clears the 1459 text before the 1461 request is built.
                    SELVOTEC_ExString = string.Empty;
                    SELVOTEC_ExString = SELVOTEC_ExString + "<Request>";
                    // The 1461 request uses a ClientModificationAddQuery element. Firm, escaped
                    // ClientBOID and the optional seqNum are its only values that are not fixed
                    // text.
                    SELVOTEC_ExString = SELVOTEC_ExString + "<RequestID>1461</RequestID>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "<ClientModificationAddQuery ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "firmNumber=\"" + FirmNumber.ToString() + "\" ";
                    // ClientBOID is escaped and added whether or not it is empty. In
                    // ClientModification, by contrast, oldBoId is added only for a non-empty
                    // value.
                    SELVOTEC_ExString = SELVOTEC_ExString + " clientBOID=\"" + SecurityElement.Escape(ClientBOID) + "\" ";
                    // CombinedText is not a parameter of this method. Its current value decides
                    // whether seqNum is sent, and when it is sent the value is appended as it
                    // stands.
                    if (!string.IsNullOrEmpty(CombinedText))
	                {
                        SELVOTEC_ExString = SELVOTEC_ExString + " seqNum=\"" + CombinedText + "\" ";
	                }
                    // From here to the closing tag every attribute is a literal, so two 1461
                    // requests differ only in firm, ClientBOID and seqNum.
                    SELVOTEC_ExString = SELVOTEC_ExString + " dpMigSelvotecFlag=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " holderCategory=\"0100\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " articleNumber=\"00\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " holderCategoryClassification=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " primaryIdCode=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " vanType=\"TN\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " zeroPLF=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " relationshipBhavcopy=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " fieldMandate=\"28420\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ppoDormantStatus=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " accountOpeningFlag=\"DR\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ckycPrefCommMode=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " kycNReceived=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " isPiLinkingRequired=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " nameAsPerFacta=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " nameAsPerCkycRecord=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " nameAsPerRecords=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " remarksClientBoidDisplay=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagKRAIPVStatusSELVOTEC=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ckycRejectionReasonCode=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ckycrStatus=\"03\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " communicationModeHolding=\"05\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " communicationModeTransaction=\"05\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " communicationModePledge=\"05\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " freezeIns=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagBoUtilizedForTxn=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagBoIdlPrePaidBalCheck=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagBoIdleForCharges=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flgBoIdleNonPayment=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagHoldingInWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagTransactionInWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagPledgeInWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAltToClientMobile=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAltToDpId=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " pledgerCode=\"01\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagsmsStMntHold=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagsmsStPldInv=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagsmsStPldCls=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagsmsStOff=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSbMsgGen=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagsbMsgGenMode=\"I\" ";
                    // These two fragments add only spaces, which XML treats as separators between
                    // attributes.
                    SELVOTEC_ExString = SELVOTEC_ExString + " ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flageLedgerProof=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStOff=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStMntHl=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flageLGenMode=\"I\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagAuthMode_login=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagAuthMode=\"S\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagAnnualReportAndNoticesElec=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagmandEmail=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagmandEmailMode=\"I\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagTransStmt=\"A\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagTransStmtChrg=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagno_debt_bal_mail=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagLogin_debt_report=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagconsenttohold=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " freezeInstOnMobile=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSendONLYTransactionSeq=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagDisallTranReversal=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStPledgeInvo=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStPlClos=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStHold=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStCorpAct=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagStMisIns=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flageStDPID=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flageStMode=\"I\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagShowFlag=\"C\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " profShow=\"C\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxEx1=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxEx2=\"N\" ";
                    // These six attributes are always present but carry empty values.
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExRef1024=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExRef2025=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExRef34=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExDt1024=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExDt2025=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " sTaxExDt34=\"\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " nRAAccYn=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " relatedToDpEmployee=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " stockInvestorInd=\"02\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " incompleteflag=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " defaultFlag=\"1\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " pledgeInvokeOnlinestFlag=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " poadpbankacc=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagNonActive=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagExclDpctran=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGenMasBorOrLendInd=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGenAuthenticFlag=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " chequeDPIDFacFor28420=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " ckycProsInd=\"R\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " disableSell=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " enableInvocationOfPledge=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " accountSwitch=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " nRAAccCtgry=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " cDSLBOCategory=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagCdslSelvotecSwitch=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagLoginAccessCDSL=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " freezeInstCDSL=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flgUpdateCorpActStp=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " Frd1HST=\"000000000000000\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " Frd2HST=\"000000000000000\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagLink=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertNriSupRepatQty=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertNriSupRepatAmt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertOnlineHoldRevQty=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertOnlineHoldRevAmt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertSpsstpApr=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertPldpldnoaproffqty=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGenSmsPld14Soffln=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGnSmsPldinovqt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGnSmsPldinovamt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGnSmsPldinofqty=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagGardian=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagMARKET_POOL=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSbCommAuthMode=\"I\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSbGenMode=\"I\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSendSbOnlinePortfolio=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagIssuerPayInst=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagDisallCrossTranInspect=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagDisallIntTranInspect=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagDisallExtTranInspect=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " blokExcctinCdsl=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " excptSettlementAllowed=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " lockoutClientAcc=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " depositaryUserIndicator=\"DPPT\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " directDebtAcctOpenRpwr=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " directDebtAcctOpenNcmp=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " enableWebHostingAccounts=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagUclcWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagLodmWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSellWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagPurchaseWebHostingAllowed=\"Y\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertOfferDate=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagSmsAlertOfferAcpt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagEmailAlOfrDt=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagEmailAlOfrAc=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagAutoOfrAcp=\"N\" ";
                    SELVOTEC_ExString = SELVOTEC_ExString + " flagEmailAlStmt=\"N\" ";
                    // Closes the ClientModificationAddQuery start tag and then the element, so
                    // every attribute fragment must come before this step.
                    SELVOTEC_ExString = SELVOTEC_ExString + "></ClientModificationAddQuery>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "</Request>";

                    // The 1461 rows replace the 1459 result, and ChildNodeList now holds the 1461
                    // response text.
                    DT_Output = ExecuteQuery(SELVOTEC_ExString, ref ChildNodeList);
                    if (string.Compare(ChildNodeList.Substring(EmbeddedBlobReader.ReadInt(20756), EmbeddedBlobReader.ReadInt(20760)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20764) != 0) != 0)
                    {
                        ClientModification_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(670219), ChildNodeList, SingletonHolder96.Current());
                        return new DataTable();
                    }

                    // Reads statusCode from the first row as a decimal. A value of zero stops the
                    // method before the 1460 request, and the 1461 rows are returned. If there are
                    // no rows, Rows[0] throws. A missing column or a DBNull value makes
                    // Field<decimal> throw. The catch block reports each of these as an error
                    // message.
                    if (DT_Output.Rows[0].Field<decimal>("statusCode") == decimal.Zero)
                    {
                        ClientModification_ErrorMessage = "Response does not containt statusCode";
                        return DT_Output;
                    }


		            // Clears the 1461 text so the 1460 request starts empty.
		            SELVOTEC_ExString = string.Empty;
                    SELVOTEC_ExString = SELVOTEC_ExString + "<Request>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "<RequestID>1460</RequestID>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "<ClientModification ";
                    SELVOTEC_ExString = SELVOTEC_ExString + "firmNumber=\"" + FirmNumber.ToString() + "\" ";
                    // Worked example: with FirmNumber 7 and ClientBOID AB, the 1460 text becomes
                    // <Request><RequestID>1460</RequestID><ClientModification firmNumber="7"
                    // clientBOID="AB"></ClientModification></Request>. There are two spaces
                    // between the attributes because the firm fragment ends with a space and this
                    // one begins with one.
                    SELVOTEC_ExString = SELVOTEC_ExString + " clientBOID=\"" + SecurityElement.Escape(ClientBOID) + "\">";
                    SELVOTEC_ExString = SELVOTEC_ExString + "</ClientModification>";
                    SELVOTEC_ExString = SELVOTEC_ExString + "</Request>";

                    // The 1460 rows replace the 1461 rows, so on success the caller never sees the
                    // statusCode row checked above.
                    DT_Output = ExecuteQuery(SELVOTEC_ExString, ref ChildNodeList);
                    // Same slice comparison, using the third set of blob positions in this method.
                    if (string.Compare(ChildNodeList.Substring(EmbeddedBlobReader.ReadInt(20772), EmbeddedBlobReader.ReadInt(20776)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20780) != 0) != 0)
                    {
                        ClientModification_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(670219), ChildNodeList, SingletonHolder96.Current());
                        return new DataTable();
                    }
                    // A count below 1 means the 1460 fetch found nothing. The empty table is
                    // returned as is, without the ClientModification table name that marks
                    // success.
                    if (Convert.ToInt32(DT_Output.Rows.Count) < 1)
                    {
                        ClientModification_ErrorMessage = "DT Output count is less then 1.";
                        return DT_Output;
                    }

                    // As in ClientModification, success leaves the full response text in the error
                    // parameter and names the returned table ClientModification.
                    ClientModification_ErrorMessage = ChildNodeList;
                    DT_Output.TableName = "ClientModification";
                    return DT_Output;

             }
             catch (Exception ex)
             {
                // Same error path as in ClientModification, except that the method name passed to
                // BuildErrorMessage comes from the string table instead of a literal.
                ClientModification_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20788), EmbeddedStringReader.ReadString(679092), EmbeddedStringReader.ReadString(683702));
                 return new DataTable();
             }
        }


        /// <summary>
        /// Saves client modification data through a parameterized call instead of an XML request.
        /// EntryMode must equal one of three stored strings, and the match decides the list's
        /// second entry. Any other value, including null, returns an error before the query runs.
        /// The return value and the ref parameter end up holding the same string on every path: the
        /// text ExecuteParameterizedQuery put into result, a stored error string, or
        /// BuildErrorMessage's output.
        /// </summary>
        public string AddEditDelete(string UserName,string Password, 
            string DataString, int FirmNumber, string EntryMode, 
            IClientModificationSaveParametres Parametres,
            ref string ClientModification_ErrorMessage)
        {
            try {
                // ExecuteParameterizedQuery writes the outcome text into this through its ref
                // parameter.
                string result = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // An untyped ArrayList in which each entry is a stored prefix joined to a value.
                // The entries reach ExecuteParameterizedQuery in the order they are added.
                ArrayList list = new ArrayList();
                // The first entry is fixed and does not depend on EntryMode.
                list.Add(EmbeddedStringReader.ReadString(630447));
                // string.Equals compares ordinally and case-sensitively, so EntryMode must match a
                // stored value exactly. The three branches are tried in order and the first match
                // supplies the second list entry.
                if (string.Equals(EntryMode, EmbeddedStringReader.ReadString(633134)))
                {
                    list.Add(EmbeddedStringReader.ReadString(633163));
                }
                else if (string.Equals(EntryMode, EmbeddedStringReader.ReadString(633141)))
                {
                    list.Add(EmbeddedStringReader.ReadString(633186));
                }
                else if (string.Equals(EntryMode, EmbeddedStringReader.ReadString(633150)))
                {
                    list.Add(EmbeddedStringReader.ReadString(633209));
                }
                else
                {
                    // For an unknown EntryMode the stored error text is returned and no query
                    // runs, although the credential fields above have already been overwritten.
                    ClientModification_ErrorMessage = EmbeddedStringReader.ReadString(633232);
                    return ClientModification_ErrorMessage;
                }

                // After the mode entry comes the firm number, followed by one entry for each value
                // read from Parametres. Every helper's Read takes the whole Parametres object.
                list.Add(EmbeddedStringReader.ReadString(29695) + FirmNumber.ToString());
                // Each entry is built by string concatenation, which turns a null result into an
                // empty string. A missing value therefore still produces an entry that holds just
                // its prefix.
                list.Add(EmbeddedStringReader.ReadString(641404) + InstanceHolder052.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683755) + SharedInstanceHolder53.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(641570) + StaticHolder24.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(641838) + ParameterReader01.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683792) + SharedInstanceHolder70.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683831) + InstanceHolder066.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683866) + SharedInstanceHolder17.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683901) + ParameterReader02.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683936) + SingletonHolder129.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(683971) + SharedInstanceHolder20.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684004) + SharedInstanceHolder59.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684037) + SharedInstanceHolder3.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684070) + InstanceHolder074.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684109) + StaticHolder124.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684142) + InstanceHolder027.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684179) + InstanceHolder017.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684214) + SharedInstanceHolder37.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684251) + SingletonHolder59.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684284) + StaticHolder073.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684331) + InstanceHolder095.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684376) + ParameterReader03.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684411) + SingletonHolder1142.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684456) + SingletonHolder003.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684495) + SharedInstanceHolder129.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684534) + SingletonHolder35.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684573) + StaticHolder038.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684612) + InstanceHolder112.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684649) + SingletonHolder002.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684686) + InstanceHolder030.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684723) + InstanceHolder082.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684762) + ParameterReader04.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684795) + InstanceHolder064.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684840) + SharedInstanceHolder1.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684877) + StaticHolder086.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684914) + SingletonHolder1152.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(684955) + StaticHolder053.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685008) + InstanceHolder008.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685043) + SharedInstanceHolder26.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685074) + SingletonHolder135.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685107) + ProtectedInstanceHolder143.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685146) + SingletonHolder82.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685179) + SharedInstanceHolder14.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685216) + SharedInstanceHolder27.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685251) + ParameterReader05.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685284) + StaticHolder133.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685313) + SingletonHolder071.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685344) + ParameterReader06.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685381) + SingletonHolder065.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685412) + StaticHolder133.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685447) + InstanceHolder128.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685480) + StaticHolder127.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685513) + SingletonHolder076.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(643168) + SharedInstanceHolder50.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685544) + InstanceHolder007.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685575) + SingletonHolder65.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685606) + ParameterReader07.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685637) + StaticHolder033.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685668) + SingletonHolder067.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(643392) + SingletonHolder027.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685697) + SharedInstanceHolder6.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(644540) + StaticHolder109.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685736) + SingletonHolder142.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685773) + SingletonHolder123.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685810) + SingletonHolder034.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685847) + ProtectedInstanceHolder063.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685884) + SharedInstanceHolder47.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685919) + SingletonHolder028.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(685972) + StaticHolder009.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(644268) + InstanceHolder033.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686007) + ParameterReader08.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686046) + InstanceHolder049.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686085) + StaticHolder144.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686124) + SingletonHolder091.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686163) + SharedInstanceHolder108.Read(Parametres));
                // ToString is called explicitly here and in a few later entries. If Read returns
                // null, that call throws NullReferenceException, which the catch block turns into
                // the error message. The other entries would simply get an empty value in that
                // case.
                list.Add(EmbeddedStringReader.ReadString(686200) + ProtectedInstanceHolder129.Read(Parametres).ToString());
                list.Add(EmbeddedStringReader.ReadString(686245) + SingletonHolder90.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686276) + StaticHolder092.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686313) + SingletonHolder050.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686346) + ParameterReader09.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686415) + SharedInstanceHolder119.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686486) + SingletonHolder099.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686555) + SharedInstanceHolder117.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686602) + ParameterReader10.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686655) + SingletonHolder018.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686700) + ParameterReader11.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(645927) + SharedInstanceHolder30.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646027) + SingletonHolder019.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646062) + ProtectedInstanceHolder101.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686743) + StaticHolder047.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646117) + SingletonHolder092.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646166) + SingletonHolder090.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646450) + SharedInstanceHolder15.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646503) + StaticHolder046.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646650) + InstanceHolder118.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646703) + SingletonHolder075.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646225) + SharedInstanceHolder107.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646250) + ProtectedInstanceHolder060.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646311) + InstanceHolder075.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646366) + SingletonHolder70.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(646566) + SingletonHolder33.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686812) + SingletonHolder83.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686863) + ParameterReader12.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686916) + ParameterReader13.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647179) + SingletonHolder1242.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647220) + ParameterReader14.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647138) + StaticHolder008.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(686967) + InstanceHolder130.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648808) + StaticHolder148.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649003) + StaticHolder068.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649056) + ParameterReader15.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649338) + InstanceHolder010.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649385) + SingletonHolder082.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687026) + InstanceHolder111.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649791) + SingletonHolder97.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649838) + SharedInstanceHolder212.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687079) + ParameterReader16.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648243) + SingletonHolder024.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648192) + StaticHolder031.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648141) + InstanceHolder055.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648090) + SharedInstanceHolder131.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648039) + SingletonHolder48.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647261) + ParameterReader17.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648873) + InstanceHolder131.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649097) + StaticHolder18.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649150) + ParameterReader18.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649489) + StaticHolder080.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649536) + StaticHolder09.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687132) + SharedInstanceHolder83.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647988) + SingletonHolder87.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647935) + StaticHolder16.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647882) + InstanceHolder009.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647829) + StaticHolder028.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647776) + SharedInstanceHolder12.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647304) + ProtectedInstanceHolder014.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649942) + StaticHolder057.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649989) + SharedInstanceHolder103.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687185) + StaticHolder040.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687238) + SingletonHolder1112.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648759) + ProtectedInstanceHolder141.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648708) + ProtectedInstanceHolder105.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648657) + InstanceHolder143.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648606) + ParameterReader19.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648555) + SharedInstanceHolder66.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647373) + SharedInstanceHolder114.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648938) + SharedInstanceHolder144.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649191) + SingletonHolder125.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649244) + SingletonHolder68.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649640) + SingletonHolder1412.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(649687) + SingletonHolder1072.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687289) + SharedInstanceHolder06.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648504) + ProtectedInstanceHolder019.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648451) + InstanceHolder092.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648398) + SharedInstanceHolder10.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648345) + StaticHolder103.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(648292) + SingletonHolder85.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(647416) + StaticHolder083.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650093) + StaticHolder095.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650140) + ParameterReader20.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687342) + ProtectedInstanceHolder013.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687395) + ProtectedInstanceHolder072.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687446) + SingletonHolder059.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687511) + StaticHolder064.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687576) + SharedInstanceHolder1422.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(62107) + SingletonHolder1082.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(62076) + StaticHolder045.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687613) + ProtectedInstanceHolder114.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650484) + SingletonHolder133.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687684) + StaticHolder042.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687725) + SharedInstanceHolder19.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650570) + SingletonHolder062.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650607) + SharedInstanceHolder38.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687786) + SingletonHolder99.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650699) + SharedInstanceHolder8.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650734) + SingletonHolder127.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687827) + SharedInstanceHolder84.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650812) + SharedInstanceHolder81.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687870) + InstanceHolder065.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687925) + SingletonHolder093.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(650983) + ParameterReader21.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651042) + SingletonHolder45.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651107) + InstanceHolder045.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651166) + SharedInstanceHolder138.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(687986) + ProtectedInstanceHolder083.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688041) + ParameterReader22.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651231) + StaticHolder020.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651426) + SingletonHolder012.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651463) + SingletonHolder69.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651494) + InstanceHolder099.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651537) + InstanceHolder001.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651582) + InstanceHolder089.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651625) + SingletonHolder022.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651670) + SingletonHolder121.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651717) + SharedInstanceHolder140.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651762) + SingletonHolder119.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651823) + ProtectedInstanceHolder123.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651880) + StaticHolder070.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(651943) + StaticHolder078.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688092) + SingletonHolder1342.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652039) + SharedInstanceHolder01.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652078) + InstanceHolder056.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652135) + SingletonHolder73.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688119) + ProtectedInstanceHolder142.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652213) + SingletonHolder56.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652252) + InstanceHolder124.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652277) + StaticHolder089.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652334) + ParameterReader23.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652391) + SingletonHolder126.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(652426) + ProtectedInstanceHolder055.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688162) + ProtectedInstanceHolder059.Read(Parametres).ToString());
                list.Add(EmbeddedStringReader.ReadString(688207) + SingletonHolder05.Read(Parametres).ToString());
                list.Add(EmbeddedStringReader.ReadString(652606) + StaticHolder058.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688250) + InstanceHolder015.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688295) + StaticHolder132.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(688340) + ParameterReader24.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(653784) + ParameterReader25.Read(Parametres));
                list.Add(EmbeddedStringReader.ReadString(653839) + SingletonHolder104.Read(Parametres));
                // This is the last entry, and the list is complete only after it. New entries must
                // be added before the call below to be sent, and their place in the list sets
                // their order.
                list.Add(EmbeddedStringReader.ReadString(688385) + InstanceHolder054.Read(Parametres));

                // Runs the statement named by a stored string with the assembled list. The
                // credentials come from the fields set at the top of the method, and result is
                // overwritten with the outcome text.
                ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(688440), list, ref result);
                // The outcome text goes into both the ref parameter and the return value, so
                // callers get the same string either way.
                ClientModification_ErrorMessage = result;
                return ClientModification_ErrorMessage;
            }
            catch (Exception exception)
            {
                // BuildErrorMessage's text goes into both the ref parameter and the return value,
                // as on the normal path. A caller cannot tell an error from a success message by
                // which of the two it reads.
                ClientModification_ErrorMessage = BuildErrorMessage(exception, EmbeddedBlobReader.ReadInt(20792), EmbeddedStringReader.ReadString(679092), EmbeddedStringReader.ReadString(634080));
                return ClientModification_ErrorMessage;
            }
        }

        };
}
