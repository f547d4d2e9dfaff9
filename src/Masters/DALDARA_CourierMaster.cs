/*
 * Reads and changes courier master records through the inherited connection members. Both public
 * methods first copy the caller's credentials and firm number onto the instance, so each call
 * overwrites what the previous call stored. The fetch builds one XML request string from fixed
 * constant tags plus any non-empty search criteria and passes it to ExecuteQuery. Add, edit and
 * delete instead fill an ordered list of tagged values and pass it to ExecuteParameterizedQuery.
 * Results reach the caller through the return value and a ref error-message string, and exceptions
 * are caught and turned into a built message rather than rethrown.
 */
using System;
using System.Collections;
using System.Data;
using String = System.String;
using sydaRio;
using sydaRio.Class.Utility;
using sydaRio.Class.Masters;
using System.Data.Common;
using System.Data.Odbc;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_CourierMaster : DALDARA_Connection
    {
        #region properties

        /// <summary>
        /// Set again on every call, and in AddEditDelete it becomes the DP id value in the request.
        /// </summary>
        private int firmNumber;

        public DALDARA_CourierMaster()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Has three distinct failure results: null when MethodCheck rejects the call, and an empty
        /// table on a non-success response or an exception. Callers must therefore check for null
        /// before reading rows, and should read the ref message to tell the cases apart.
        /// </summary>
        public DataTable CourierMaster(String UserName, String Password, String DataString, int FirmNumber, String FiredFrom
            , ref String CourierMaster_ErrorMessage, String UDSCourierId = "", String FromCourierName = "", String ToCourierName = "", String FromCourierCode = "", String ToCourierCode = "")
        {
            try
            {
                DataTable FetchData = new DataTable();
                DataTable CourierMasterRequestXML_ErrorTable;
                String ReturnString = string.Empty;
                String Xml_To_Fetch = String.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.firmNumber = FirmNumber;

                // Runs before any request is built, so a rejected caller or firm never reaches the
                // database.
                if (!MethodCheck(FiredFrom, FirmNumber, ref CourierMaster_ErrorMessage))
                {
                    return CourierMasterRequestXML_ErrorTable = null;
                }
                // The fixed header is assembled as opening tags followed by their matching closing
                // tags, so the order of these five appends must not change.
                Xml_To_Fetch = "";
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.CourierIdStart;
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.FetchCourierRequestOneStart;
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.FetchCourierRequestTwoStart;
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.FetchCourierRequestTwoEnd;
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.FetchCourierRequestOneEnd;
                // Each criterion is appended only when non-empty, so an empty string means no
                // filter. For example, FromCourierName "A" and ToCourierName "M" with the others
                // empty add exactly two criteria elements.
                if (!String.IsNullOrEmpty(UDSCourierId))
                { Xml_To_Fetch = Xml_To_Fetch + UtilityCls.XML_Tag_Append(ftmsConstants.Criteria_Start, UDSCourierId); }
                if (!String.IsNullOrEmpty(FromCourierName))
                { Xml_To_Fetch = Xml_To_Fetch + UtilityCls.XML_Tag_Append(ftmsConstants.Criteria_From_Name, FromCourierName); }
                if (!String.IsNullOrEmpty(ToCourierName))
                { Xml_To_Fetch = Xml_To_Fetch + UtilityCls.XML_Tag_Append(ftmsConstants.Criteria_To_Name, ToCourierName); }
                if (!String.IsNullOrEmpty(FromCourierCode))
                { Xml_To_Fetch = Xml_To_Fetch + UtilityCls.XML_Tag_Append(ftmsConstants.Criteria_From_Code, FromCourierCode); }
                if (!String.IsNullOrEmpty(ToCourierCode))
                { Xml_To_Fetch = Xml_To_Fetch + UtilityCls.XML_Tag_Append(ftmsConstants.Criteria_To_Code, ToCourierCode); }
                // Closes the request after all criteria, so any new criterion must be appended
                // above this line.
                Xml_To_Fetch = Xml_To_Fetch + ftmsConstants.GetData_End;
                FetchData = ExecuteQuery(Xml_To_Fetch, ref ReturnString);
                // Compares a prefix of the response text case-sensitively with SuccessCode. An
                // exception thrown here, for example by Substring on a short response, lands in
                // the catch block below.
                if (String.Compare(ReturnString.Substring(daldaraFTMSConstant.Zero, daldaraFTMSConstant.Four), ConstantValues.SuccessCode, false) != 0)
                {
                    // The message joins the response-error prefix, the full response text and the
                    // current local time.
                    CourierMaster_ErrorMessage = (ftmsConstants.ResponseErrorMessage + ReturnString + DateTime.Now.ToString());
                    return new DataTable();
                }

                // On success the ref message holds SuccessCode itself, so callers can compare it
                // with the same constant.
                CourierMaster_ErrorMessage = ConstantValues.SuccessCode;
                FetchData.TableName = ftmsConstants.MasterTable;
                return FetchData;
            }
            catch (Exception e)
            {

                CourierMaster_ErrorMessage = BuildErrorMessage(e, ConstantValues.CourierMasterErrorCode, ftmsConstants.CourierMasterClass, ftmsConstants.MasterTable);
                return new DataTable();
            }

        }
        /// <summary>
        /// Returns the same string it writes to the ref parameter. On an invalid mode that string
        /// is InvalidEntryMode; otherwise it is whatever ExecuteParameterizedQuery reports.
        /// </summary>
        public String AddEditDelete(String UserName, String Password, String DataString, int FirmNumber, String EntryMode, String CourierCode, String CourierName
            , String CourierAddress1, String CourierAddress2, String CourierAddress3, String CourierCountry, String CourierState, String CourierCity, String CourierPin, String CourierPhone1
            , String CourierPhone2, String CourierFax, String CourierEmail, String CourierContactPersonName, String CourierContactPersonDesignation
            , ref String CourierMaster_ErrorMessage)
        {
            try
            {
                String MITErrorMessage = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.firmNumber = FirmNumber;

                // List order is the order the values are sent: sign start, mode start, DP id, then
                // the courier fields.
                ArrayList CourierMasterAddArrayList = new ArrayList();
                int Digit_Code = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.SignStart);
                // String.Equals here is ordinal and case-sensitive, so EntryMode must match the
                // constant exactly.
                if (String.Equals(EntryMode, ConstantValues.EntryModes.ADD))
                {
                    Digit_Code = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.AddCourierMasterStart);
                }
                else if (String.Equals(EntryMode, ConstantValues.EntryModes.EDIT))
                {
                    Digit_Code = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.EditCourierMasterStart);
                }
                else if (String.Equals(EntryMode, ldNNewFTMSConstants.EntryMode_Delete))
                {
                    Digit_Code = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.DeleteCourierMasterStart);
                }
                else
                {
                    // An unrecognised mode returns before any value is added or any query runs.
                    CourierMaster_ErrorMessage = ConstantValues.InvalidEntryMode;
                    return CourierMaster_ErrorMessage;
                }
                int Digit_DpId = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.DpIdStart + Convert.ToString(firmNumber));
                // Values are appended raw after their tag prefixes, even when empty. City, state
                // and country are added in the reverse of their parameter order.
                int Digit_CourierCode = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.CourierIdStart + CourierCode);
                int Digit_CourierName = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.CourierNameStart + CourierName);
                int Digit_CourierAddress1 = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_address1_Start + CourierAddress1);
                int Digit_CourierAddress2 = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_address2_Start + CourierAddress2);
                int Digit_CourierAddress3 = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_address3_Start + CourierAddress3);
                int Digit_CourierCity = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_CityStart + CourierCity);
                int Digit_CourierState = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_StateStart + CourierState);
                int Digit_CourierCountry = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_CountryStart + CourierCountry);
                int Digit_CourierPin = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_PinStart + CourierPin);
                int Digit_CourierPhone1 = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_phone1_Start + CourierPhone1);
                int Digit_CourierPhone2 = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_phone2_Start + CourierPhone2);
                int Digit_CourierFax = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_FaxStart + CourierFax);
                int Digit_CourierEmail = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_EmailStart + CourierEmail);
                int Digit_CourierContact = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_Contact_person_nameStart + CourierContactPersonName);
                int Digit_CourierDesignation = CourierMasterAddArrayList.Add(DigitalSignatureCurrentEntry.Courier_Designation_person_Start + CourierContactPersonDesignation);

                // The caller only learns the outcome through MITErrorMessage, which this call
                // fills.
                System.String CourierMaster_requestXml = ExecuteParameterizedQuery(DigitalSignatureCurrentEntry.MasterCourierXML_root, CourierMasterAddArrayList, ref MITErrorMessage);
                CourierMaster_ErrorMessage = MITErrorMessage;
                return CourierMaster_ErrorMessage;

            }
            catch (Exception e)
            {

                // Any exception, including one from the query call, produces a built message
                // carrying the add/edit/delete error code.
                CourierMaster_ErrorMessage = BuildErrorMessage(e, ConstantValues.CourierAddEditDeleteErrorCode, ftmsConstants.CourierMasterClass, ftmsConstants.AddEditDeleteMethod);
                return CourierMaster_ErrorMessage;
            }
        }
        #endregion
    }
}
