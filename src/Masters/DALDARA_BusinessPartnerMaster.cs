/*
 * Loads business partner master data through the inherited Oracle connection and returns it as a
 * named DataTable, passing a status message back by reference. The public method stores the
 * caller's credentials and firm on the instance, asks MethodCheck for access, builds one query
 * text from ten resource headers, runs it with ExecuteQuery and reads an error flag from the
 * returned JSON service message. A refused check, a reported error and a thrown exception each
 * return an empty table with the message set, not an exception.
 */
#region NameSpaces
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Linq;
using System.Text;
#endregion

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_BusinessPartnerMaster : DALDARA_Connection
    {
        #region Fields
        /// <summary>
        /// Holds the firm from the latest call so the catch block can pass it to BuildErrorMessage;
        /// it is 0 until a call stores one.
        /// </summary>
        int DALDARA_Firm = 0;
        string DALDARA_ErrorMsgCode = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DALDARA_BusinessPartnerMaster()
        {
        }
        #endregion

        #region Public Methods

        public DataTable BusinessPartnerMaster(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string RegionMaster_ErrorMessage)
        {
            try
            {
                DataTable DT = new DataTable();
                string ServiceMessage = string.Empty;
                StringBuilder ServiceResult = new StringBuilder();

                #region User Credentials

                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.DALDARA_Firm = FirmNumber;

                #endregion

                #region Validate Application Access

                // Access is checked only after the credentials are set, because the check and the
                // query run on the base connection state set above; a refused request returns an
                // empty table with the message set by MethodCheck.
                if (!MethodCheck(FiredFrom, FirmNumber, ref RegionMaster_ErrorMessage))
                {
                    return new DataTable();
                }

                #endregion

                #region Get Data from JSON

                // Append returns the same builder, so all ten variables refer to ServiceResult and
                // the query becomes the ten headers joined in this order, with nothing added
                // between them here.
                StringBuilder DALDARA_sbTranslationdata = ServiceResult.Append(Resource_Lang.DALDARA_Master_Header); // BusinessPartnerMaster 
                StringBuilder DALDARA_sbPaymentTermdata = ServiceResult.Append(Resource_Lang.DALDARA_PaymentTerms_Header); // PaymentTermMaster  
                StringBuilder DALDARA_sbCountryMaster = ServiceResult.Append(Resource_Lang.DALDARA_CountryMaster_Header); // CountryMaster 
                StringBuilder DALDARA_sbRegionMaster = ServiceResult.Append(Resource_Lang.DALDARA_RegionMaster_Header); // RegionMaster 
                StringBuilder DALDARA_sbIndustry = ServiceResult.Append(Resource_Lang.DALDARA_Industry_Header); //Industry 
                StringBuilder DALDARA_sbCurrency = ServiceResult.Append(Resource_Lang.DALDARA_Currency_Header);// Currency 
                StringBuilder DALDARA_sbCity = ServiceResult.Append(Resource_Lang.DALDARA_City_Header); //City 
                StringBuilder DALDARA_sbCarrier = ServiceResult.Append(Resource_Lang.DALDARA_Carrier_Header); //Carrier
                StringBuilder DALDARA_sbZone = ServiceResult.Append(Resource_Lang.DALDARA_Zone_Header); //Zone
                StringBuilder DALDARA_sbLanguage = ServiceResult.Append(Resource_Lang.DALDARA_Language_Header); //Language

                // ServiceMessage comes back as JSON. If its IsError value is not numeric,
                // int.Parse throws and the catch block returns an empty table. Any nonzero value
                // discards DT.
                DT = ExecuteQuery(ServiceResult.ToString(), ref ServiceMessage);

                // 0 for No and 1 for Yes  => To check erro occured while processing
                if(int.Parse(DALDARA_GeneralTasks.DALDARA_GetModelStringByText(ServiceMessage,"IsError")) != 0)
                {
                    // The error text is looked up from the error code file using the service
                    // message.
                    RegionMaster_ErrorMessage = DALDARA_GeneralTasks.DALDARA_GetMessageFromJSON(Resource_Lang.DALDARA_Error, ServiceMessage, DALDARA_GeneralTasks.DALDARA_GetErrorCodeFilePath());
                    return new DataTable();
                }
                
                RegionMaster_ErrorMessage = Resource_Lang.DALDARA_Success;

                // Only a successful load gets a table name; the tables returned on failure paths
                // are left unnamed.
                DT.TableName = Resource_Lang.DALDARA_BusinessPartner_DataTableName;

                #endregion


                return DT;

            }
            catch (Exception EX)
            {
                // This also catches a FormatException from parsing IsError, and reports it with
                // the firm stored in the field.
                RegionMaster_ErrorMessage = BuildErrorMessage(EX, DALDARA_Firm, Resource_Lang.DALDARA_BusinessPartnerInfo, Resource_Lang.DALDARA_Exception);
                return new DataTable();
            }
        }

        #endregion
    }
}
