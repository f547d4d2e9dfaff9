using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Support;

namespace sydaRio.Class.Masters
{
    // Names the client files of src/Masters call that are written nowhere else. A value that no
    // name, use or comment shows is the product's own and is kept out of this source: it throws.

    #region CourierMaster
    internal static class ftmsConstants
    {
        /// <summary>
        /// Reading any member of this class throws, so a path that reaches one fails right there.
        /// </summary>
        internal static string CourierIdStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string FetchCourierRequestOneStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string FetchCourierRequestOneEnd { get { throw HiddenData.Missing("string", 0); } }
        internal static string FetchCourierRequestTwoStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string FetchCourierRequestTwoEnd { get { throw HiddenData.Missing("string", 0); } }
        internal static string Criteria_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Criteria_From_Name { get { throw HiddenData.Missing("string", 0); } }
        internal static string Criteria_To_Name { get { throw HiddenData.Missing("string", 0); } }
        internal static string Criteria_From_Code { get { throw HiddenData.Missing("string", 0); } }
        internal static string Criteria_To_Code { get { throw HiddenData.Missing("string", 0); } }
        internal static string GetData_End { get { throw HiddenData.Missing("string", 0); } }
        internal static string ResponseErrorMessage { get { throw HiddenData.Missing("string", 0); } }
        internal static string MasterTable { get { throw HiddenData.Missing("string", 0); } }
        internal static string CourierMasterClass { get { throw HiddenData.Missing("string", 0); } }
        internal static string AddEditDeleteMethod { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static class ConstantValues
    {
        internal static string SuccessCode { get { throw HiddenData.Missing("string", 0); } }
        internal static string InvalidEntryMode { get { throw HiddenData.Missing("string", 0); } }
        internal static int CourierMasterErrorCode { get { throw HiddenData.Missing("number", 0); } }
        internal static int CourierAddEditDeleteErrorCode { get { throw HiddenData.Missing("number", 0); } }

        internal static class EntryModes
        {
            internal static string ADD { get { throw HiddenData.Missing("string", 0); } }
            internal static string EDIT { get { throw HiddenData.Missing("string", 0); } }
        }
    }

    internal static class ldNNewFTMSConstants
    {
        internal static string EntryMode_Delete { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static class daldaraFTMSConstant
    {
        /// <summary>
        /// These are const, so their values are compiled into every caller. Changing one requires
        /// rebuilding those callers.
        /// </summary>
        internal const int Zero = 0;
        internal const int Four = 4;
    }

    internal static class DigitalSignatureCurrentEntry
    {
        internal static string MasterCourierXML_root { get { throw HiddenData.Missing("string", 0); } }
        internal static string SignStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string AddCourierMasterStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string EditCourierMasterStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string DeleteCourierMasterStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string DpIdStart { get { throw HiddenData.Missing("string", 0); } }
        /// <summary>
        /// The same name appears in ftmsConstants. A caller gets whichever class it names.
        /// </summary>
        internal static string CourierIdStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string CourierNameStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_address1_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_address2_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_address3_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_CityStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_StateStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_CountryStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_PinStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_phone1_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_phone2_Start { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_FaxStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_EmailStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_Contact_person_nameStart { get { throw HiddenData.Missing("string", 0); } }
        internal static string Courier_Designation_person_Start { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static class UtilityCls
    {
        /// <summary>
        /// Appends Value to the request as the element Tag.
        /// </summary>
        internal static string XML_Tag_Append(string Tag, string Value)
        {
            // Value is escaped for XML, e.g. "A&B" gives "<Tag>A&amp;B</Tag>". Tag is not escaped,
            // so it must already be a valid element name.
            return "<" + Tag + ">" + System.Security.SecurityElement.Escape(Value) + "</" + Tag + ">";
        }
    }
    #endregion

    #region BusinessPartnerMaster
    internal static class Resource_Lang
    {
        internal static string DALDARA_Master_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_PaymentTerms_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_CountryMaster_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_RegionMaster_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Industry_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Currency_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_City_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Carrier_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Zone_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Language_Header { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Error { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Success { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_BusinessPartner_DataTableName { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_BusinessPartnerInfo { get { throw HiddenData.Missing("resource", 0); } }
        internal static string DALDARA_Exception { get { throw HiddenData.Missing("resource", 0); } }
    }

    internal static class DALDARA_GeneralTasks
    {
        /// <summary>
        /// The value that the JSON object Text holds under Name, as text.
        /// </summary>
        internal static string DALDARA_GetModelStringByText(string Text, string Name)
        {
            // A missing Name throws KeyNotFoundException. A JSON number such as 5 comes back as
            // "5".
            Dictionary<string, object> objModel = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Text);
            return Convert.ToString(objModel[Name]);
        }

        /// <summary>
        /// The message that the error code file (a JSON object of code: message) holds for the
        /// code that the JSON object Text holds under Name.
        /// </summary>
        internal static string DALDARA_GetMessageFromJSON(string Name, string Text, string FilePath)
        {
            // The code file is read and parsed on every call. The code found under Name becomes
            // the lookup key, e.g. {"code":"E1"} with Name "code" looks up "E1". A code absent
            // from the file throws.
            Dictionary<string, object> objMessages = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(FilePath));
            return Convert.ToString(objMessages[DALDARA_GetModelStringByText(Text, Name)]);
        }

        /// <summary>
        /// Always throws, so a caller that needs the error code file path fails here.
        /// </summary>
        internal static string DALDARA_GetErrorCodeFilePath() { throw HiddenData.Missing("string", 0); }
    }
    #endregion

    #region ClientMasterQuery
    /// <summary>
    /// Encrypt throws for every input, so no text is ever returned.
    /// </summary>
    internal static class SELVOTECDataSecurity
    {
        // The product's own key material: kept out of this source.
        internal static string Encrypt(string Text) { throw HiddenData.Missing("key", 0); }
    }
    #endregion
}
