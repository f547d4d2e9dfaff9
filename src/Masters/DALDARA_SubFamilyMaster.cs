using System;
using sydaRio.Class.Utility;
using System.Collections;
using System.Data;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_SubFamilyMaster : DALDARA_Connection
    {
        /// <summary>
        /// Set on every public call from FirmNumber, so it holds the firm of the latest call on
        /// this instance.
        /// </summary>
        private Int32 CompanyNumber;

        #region SubFamilyMaster
        /// <summary>
        /// This method will return sub family master detail.
        /// UserName: Name of the user.
        /// Password: Password of the user.
        /// DataString: Connction String to the Database.
        /// FiredFrom: Name of Machine where its fired.
        /// </summary>
        public DataTable SubFamilyMaster(String UserName, String Password, String DataString, Int32 FirmNumber, String FiredFrom, ref String SubFamilyMaster_ErrorMessge)
        {
            try
            {
                DataTable DtSubFamilyMaster = new DataTable();
                String ErrorMessage = string.Empty;
                String sSQLString = String.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.CompanyNumber = FirmNumber;

                // On a failed access check the empty table is returned and the check itself fills
                // the error message.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref SubFamilyMaster_ErrorMessge))
                {
                    return DtSubFamilyMaster;
                }
                #region "SQL Body"
                sSQLString = "";
                sSQLString = sSQLString + " Select Z.fam_code As FamilyCode,Z.fam_name As FamilyName,";
                sSQLString = sSQLString + " Z.sf_prev_code As SubFamilyCode,Z.sf_prev_name As SubFamilyName,";
                sSQLString = sSQLString + " Z.sf_add1 As Address1, Z.sf_add2 As Address2, Z.sf_add3 As Address3,";
                sSQLString = sSQLString + " Z.sf_city As City, Z.sf_state As State, Z.sf_country As Country,";
                sSQLString = sSQLString + " Z.sf_pin As Pin, Z.sf_diva As Diva, Z.sf_desg_srl_no As Designation";
                // The firm number is an Int32 copied from FirmNumber, so only digits reach this
                // condition, e.g. 12 gives "sf_firm_no = 12".
                sSQLString = sSQLString + " From SUB_FAMILY Z Where Z.sf_firm_no = " + CompanyNumber + "";
                #endregion


                DtSubFamilyMaster = ExecuteQuery(sSQLString, ref ErrorMessage);

                if (!ErrorMessage.StartsWith("Success"))
                {
                    // The error text is encrypted and joined with "~~" to an empty middle field
                    // and an encrypted null date, giving three fields in the message.
                    SubFamilyMaster_ErrorMessge = avoFunctions.EncryptWord(ErrorMessage) + "~~" + "" + "~~" + avoFunctions.NullDateTimeEncryption();
                    // A fresh empty table is returned so callers never see a partial result after
                    // an error.
                    return new DataTable();
                }

                // An empty message signals success to the caller.
                SubFamilyMaster_ErrorMessge = "";
                avoMessage.GetSuccessMessageParameter(DtSubFamilyMaster, "FOUND");
                return DtSubFamilyMaster;
            }
            catch (Exception ex)
            {
                SubFamilyMaster_ErrorMessge = BuildErrorMessage(ex, 0, "", "FOUND");
                return new DataTable();
            }
        }
        #endregion SubFamilyMaster

        #region AddEditDelete
        /// <summary>
        /// This method will insert/update/delete sub family detail into table.
        /// UserName: Name of the user.
        /// Password: Password of the user.
        /// DataString: Connction String to the Database.
        /// EntryMode: Mode of the entry.
        /// </summary>
        public String AddEditDelete(String UserName, String Password, String DataString, Int32 FirmNumber, String EntryMode, String SubFamilyCode, String SubFamilyName, String FamilyCode,
            String SubFamilyAddress1, String SubFamilyAddress2, String SubFamilyAddress3, 
            String SubFamilyCity, String SubFamilyState, String SubFamilyCountry, String SubFamilyPinCode,
            ref String SubFamilyMaster_ErrorMessge)
        {
            try
            {
                String sSQLString = String.Empty;
                string ErrorMessage = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.CompanyNumber = FirmNumber;


                ArrayList CollectionArray = new ArrayList();


                // The first element is the fixed "C" marker and the second the one-letter mode, so
                // the order of these adds must be kept; ExecuteParameterizedQuery receives the
                // list as built.
                Int32 CN = CollectionArray.Add("C");

                // Only modes "01", "04" and "05" are accepted, mapping to I, U and D; any other
                // value, including null, returns before any database call.
                if (EntryMode == "01")
                {
                    Int32 EM = CollectionArray.Add("I");
                }
                else if (EntryMode == "04")
                {
                    Int32 EM = CollectionArray.Add("U");
                }
                else if (EntryMode == "05")
                {
                    Int32 EM = CollectionArray.Add("D");
                }
                else
                {
                    // The same text is both stored in the ref parameter and returned, so callers
                    // may read either.
                    SubFamilyMaster_ErrorMessge = "Enter Right Entry Mode";
                    return SubFamilyMaster_ErrorMessge;
                }

                // Each value after the mode is added as name=value in a fixed
                // order: firm, sub-family code, name, family code, three address lines, city,
                // state, country, pin. Reordering these adds changes which value lands in which
                // slot.
                Int32 CF = CollectionArray.Add("FirmNumber=" + this.CompanyNumber);
                Int32 SSC = CollectionArray.Add("SubFamilyCode=" + SubFamilyCode);
                Int32 SSN = CollectionArray.Add("SubFamilyName=" + SubFamilyName);
                Int32 FC = CollectionArray.Add("FamilyCode=" + FamilyCode);
                Int32 SSAdd1 = CollectionArray.Add("SubFamilyAddress1=" + SubFamilyAddress1);
                Int32 SSAdd2 = CollectionArray.Add("SubFamilyAddress2=" + SubFamilyAddress2);
                Int32 SSAdd3 = CollectionArray.Add("SubFamilyAddress3=" + SubFamilyAddress3);
                Int32 SSCity = CollectionArray.Add("SubFamilyCity=" + SubFamilyCity);
                Int32 SSState = CollectionArray.Add("SubFamilyState=" + SubFamilyState);
                Int32 SSCO = CollectionArray.Add("SubFamilyCountry=" + SubFamilyCountry);
                Int32 SSPC = CollectionArray.Add("SubFamilyPinCode=" + SubFamilyPinCode);

                // Method To Insert/Update/Delete Sub Family Master Detail into Table.
                sSQLString = ExecuteParameterizedQuery("ACK_SUBFAMILYMASTER", CollectionArray, ref ErrorMessage);
                // The procedure's error text is passed back as is; a text starting "Success" means it
                // reported no error.
                SubFamilyMaster_ErrorMessge = ErrorMessage;
                return SubFamilyMaster_ErrorMessge;
            }
            catch (Exception ex)
            {
                SubFamilyMaster_ErrorMessge = BuildErrorMessage(ex, 0, "", "");
                return SubFamilyMaster_ErrorMessge;
            }
        }
        #endregion AddEditDelete
    }
}
