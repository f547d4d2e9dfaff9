/*
 * Reads and writes region master rows for one firm through the inherited connection helpers.
 * RegionMaster builds a SELECT over Sample_Region_Master, filtered by firm and ordered by region
 * code. It runs the query with ExecuteQuery and hands back either the named table or an empty one,
 * with a message in the ref parameter. AddEditDelete packs the region fields into a list of
 * Name=value strings and passes it, with the table name, to ExecuteParameterizedQuery. Both
 * methods first copy the caller's credentials and firm number into instance state, so nothing from
 * an earlier call is relied on.
 */
using System;
using System.Data;
using System.Collections;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_RegionMaster : DALDARA_Connection 
    {
        /// <summary>
        /// Firm number of the latest call; each public method overwrites it before reading it, so
        /// it carries no value from one call to the next.
        /// </summary>
        private int Firms;
        #region RegionMaster Section 
        public DALDARA_RegionMaster()
        { }
        /// <summary>
        /// Returns the region rows of one firm, or an empty DataTable when the caller check, the
        /// query or anything else fails; the ref message then says why, and is set to
        /// OPERATION_SUCCESSFUL only on success.
        /// </summary>
        public DataTable RegionMaster(
            string UserName,
            string Password,
            string DataString, int FirmNumber, string FiredFrom,
            ref string RegionMaster_ErrorMessage)
        {
            try
            {
                DataTable dtrRegionMaster = new DataTable();
                string strErrors = string.Empty;
                string strSqlQuery = string.Empty;
                // The credentials are stored on the inherited properties before MethodCheck and
                // ExecuteQuery run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                Firms = FirmNumber;

                // On rejection the message is whatever MethodCheck put into the ref parameter; it
                // is passed back with an empty table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref RegionMaster_ErrorMessage))
                {
                    return new DataTable(); ;
                }
                strSqlQuery = "";
                // Callers read the result by the aliases RegC1, RegN2 and RegF3, not by the
                // table's column names.
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("Select FROM_M.Region_Code As RegC1, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Region_Name As RegN2, ");
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString("FROM_M.Firm_No As RegF3 ");
                // The firm number enters the WHERE text as its decimal string, so FirmNumber 12
                // gives Firm_No=12.
                strSqlQuery = strSqlQuery + DALDARA_Functions.StringAppend("FROM Sample_Region_Master FROM_M  WHERE FROM_M.Firm_No=", Firms.ToString());
                strSqlQuery = strSqlQuery + DALDARA_Information.SetString(" ORDER BY FROM_M.Region_Code ");
                dtrRegionMaster = ExecuteQuery(strSqlQuery, ref strErrors);
                // ExecuteQuery reports through strErrors; only a text whose first seven characters
                // match "Success" counts as success. On any other text the query itself is
                // appended to the message so the failing statement can be traced.
                if (DALDARA_Functions.StringStrComp(strErrors.Substring(0, 7), "Success", 1) != 0)
                {
                    RegionMaster_ErrorMessage = DALDARA_Functions.StringAppend(strErrors, "  ", strSqlQuery);
                    return new DataTable(); ;
                }
                RegionMaster_ErrorMessage = DALDARA_Conventions.OPERATION_SUCCESSFUL;
                // The table name is set only on the success path, so an empty table without this
                // name marks a failed call.
                dtrRegionMaster.TableName = DALDARA_Information.SetString("RegionMaster");
                return dtrRegionMaster;
            }
            catch (Exception Ex)
            {
                // Any exception ends as an empty table and a message built from the exception, a
                // numeric code read from EmbeddedBlobReader and labels naming this method and its
                // table.
                RegionMaster_ErrorMessage = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(22128), DALDARA_Information.SetString("RegionMaster, DATA"), DALDARA_Information.SetString("Sample_Region_Master"));
                return new DataTable(); ;
            }
        }

        /// <summary>
        /// Inserts, changes or removes one region row depending on EntryMode, and returns the
        /// outcome text that is also written to the ref message.
        /// </summary>
        public string AddEditDelete(
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            string EntryMode,
            string RegionCode,
            string RegionName,
            string RegionAddress1,
            string RegionAddress2,
            string RegionAddress3,
            string RegionState,
            string RegionCity,
            string RegionPin,
            string ZoneCode,
             
            ref string RegionMaster_ErrorMessage)
        {
            try
            {
                string strErrors = string.Empty;
                string CZ;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                Firms = FirmNumber;

                ArrayList Sample_Collection;
                Sample_Collection = new ArrayList();
                int i;
                // The list starts with an empty entry, so the Action entry sits at index 1 and the
                // fields follow from index 2.
                i = Sample_Collection.Add("");
                // Only the three mode constants are accepted; any other value, null included,
                // returns an error message before any database call.
                if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_NEW))
                {
                    i = Sample_Collection.Add("Action=NEW");
                }
                else if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_MODIFY))
                {
                    i = Sample_Collection.Add("Action=MODIFY");
                }
                else if ((EntryMode == DALDARA_Conventions.OPERATION_MODE_DELETE))
                {
                    i = Sample_Collection.Add("Action=DELETE");
                }
                else
                {
                    RegionMaster_ErrorMessage = "Please Select Correct Mode ...";
                    return RegionMaster_ErrorMessage;
                }

                // Each field is sent as a Name=value string with the value appended as given, so a
                // null argument yields just "Region_Name=" and so on.
                i = Sample_Collection.Add("Firm_No=" + Firms.ToString());
                i = Sample_Collection.Add("Region_Code=" + RegionCode);
                i = Sample_Collection.Add("Region_Name=" + RegionName);
                i = Sample_Collection.Add("Region_Address1=" + RegionAddress1);
                i = Sample_Collection.Add("Region_Address2=" + RegionAddress2);
                i = Sample_Collection.Add("Region_Address3=" + RegionAddress3);
                i = Sample_Collection.Add("Zone_Code=" + ZoneCode);
                i = Sample_Collection.Add("Region_City=" + RegionCity);
                i = Sample_Collection.Add("Region_State=" + RegionState);
                i = Sample_Collection.Add("Region_Pin=" + RegionPin);
                // The outcome text arrives through strErrors, which becomes both the ref message
                // and the return value.
                CZ = ExecuteParameterizedQuery("SAMPLE_REGION_MASTER", Sample_Collection, ref strErrors);
                RegionMaster_ErrorMessage = strErrors;
                return RegionMaster_ErrorMessage;
            }
            catch (Exception Ex)
            {
                // Exceptions become a message the same way as in RegionMaster, but with a
                // different code read from EmbeddedBlobReader.
                RegionMaster_ErrorMessage = BuildErrorMessage(Ex, EmbeddedBlobReader.ReadInt(22132), "RegionMaster, DATA", "Sample_Region_Master");
                return RegionMaster_ErrorMessage;
            }


        }
         
         

        #endregion
    }
}
