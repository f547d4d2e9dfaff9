/*
 * Builds and runs one query text for client-wise interest calculation, returning its rows as a
 * DataTable and a status string through a ref parameter. The caller's credentials are stored in
 * the inherited OraUserName, OraPassword and OraDataString fields, and then MethodCheck decides
 * whether to go on. The text is concatenated from constant fragments and embedded strings, the
 * firm number, financial year and both dates, plus optional account, name, branch and family range
 * bounds. Each free-text value passes through EscapeLiteral. ExecuteQuery's error code is then
 * compared with the success constant.
 */
using System;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_ClientWiseInterestCalculation :DALDARA_Connection
    {

        public DALDARA_ClientWiseInterestCalculation()
        {
        }

        /// <summary>
        /// Returns an empty table when MethodCheck fails. On success the message is set to the
        /// success constant, and on a bad error code or an exception it holds a built error
        /// message.
        /// </summary>
        public DataTable ClientWiseInterestCalculation(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string FromAccountCode, string ToAccountCode, string FromAccountName, string ToAccountName, string BranchCode, string FromFamilyCode, string ToFamilyCode, string FinancialYear, string FiredFrom,ref string ClientWiseInterestCalculation_ErrorMessage)
        {
            DataTable objDataTable = new DataTable();
            try
            {
                #region Validation
                // These fields are set before MethodCheck and ExecuteQuery run. They remain on
                // this instance afterwards, so a later call on the same object sees them until
                // they are overwritten.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;
                #endregion Validation
                // A false result stops before any text is built, and the caller gets whatever
                // MethodCheck wrote into the ref message.
                if (MethodCheck(FiredFrom, FirmNumber,ref ClientWiseInterestCalculation_ErrorMessage) == false)
                {
                    return (new DataTable());
                }
                #region Variable Declaration and Initialization
                // Query only ever grows by appending, so the order of the lines below is the order
                // of the final text, and moving a line changes the query.
                String Query = string.Empty;
                string PL_ErrorCode = string.Empty;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac6c54d64232737cf75b29b9b9940ec7d0;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac3e7ca8c03be93989e65183933b161c93;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acda37052e50ef94287dec1734a798f090;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acfcbd080c3cc5c50ecb686404af61212d;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac44ee33fec1e29ec6f7f45203f68e54ef;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac58ab3c0454615efe62664b9b7b9b42ed;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acd0509b9aba4fd597ed5b3fd0f5bafef9;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac97ec34da8a3fd671eed732f8293f7994;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac7cb6ab8b04a26cd17e92bb00c077ec99;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac63b8c41eb617cbf50915b58f929ad0ee;
                Query = Query + string.Format(EmbeddedStringReader.ReadString(98320), ToDate);
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac03061d9998a2a787f04de43fc242e70e;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac4108bc4028c195146113ce54f50be703;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acdec21125c814b772ac46405592d15704;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_aca9b871c5f3360eb74f8ae384189bb225;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acafb70daa9707a7552d87fd706ffccfe6;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac078cb846b66da7e7437100ee95c15207;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac28c9afe9e17e04d761fdeca885b1b228;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acb9f7063c60984326a0ff54b40170ac29;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac7ec4acfdaaaac3218cca3694c5c23063;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_accd7f35e8888c7d75297e9a5cb7828930;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acfe2b084e4e4c2908a3c6f93e682d9d47;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_accec145ec42fc4016c730995752090848;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_acea1d86d38ef3fb7dd30d62aa7bbba49b;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac3e1da43731f09be6de30259365ed6187;
                // The firm number is written into the text as digits rather than bound as a
                // parameter. It is appended again in a second firm fragment further down.
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac16b30965b4ad777a42a00fb7395c568f + DALDARA_Conversion.Int32ToString(ref FirmNumber);
                // FinancialYear is escaped, so a value such as 2019'20 becomes 2019''20 in the
                // text. A null value stays null, and concatenation treats it as empty.
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac31de66493a0c1c07533ee92f06d78956 + EscapeLiteral(FinancialYear) + DALDARA_AvailabilityCheck.DALDARA_acd7bd08abfb7c858bc8c9f3d7c0405628;
                // Both dates are concatenated directly, so their text follows DateTime.ToString
                // under the current culture. Each date is wrapped by the same opening and closing
                // fragments.
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac617f5dff0c877ad40fc877b2c4cc88bf + FromDate + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac617f5dff0c877ad40fc877b2c4cc88bf + ToDate + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac8c7fa73b0a9860e1ac24eb9f0f804291;
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac84ea66b0c0ac25f2f91229d540c967df;
                Query = Query + EmbeddedStringReader.ReadString(101181);
                Query = Query + EmbeddedStringReader.ReadString(79946);
                Query = Query + EmbeddedStringReader.ReadString(101258);
                Query = Query + EmbeddedStringReader.ReadString(101337);
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac841985ac7370e23182974883f9de4ff1 + DALDARA_Conversion.Int32ToString(ref FirmNumber);
                // Each optional filter is appended only when IsStringNullorEmpty reports a value.
                // A null or empty bound adds nothing, so leaving both ends of a range empty puts
                // no bound on that range from this method. All seven filters end with the same
                // closing fragment.
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(FromAccountCode))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac5687ec7d45a4e542c7c28dd4eae9fb40 + EscapeLiteral(FromAccountCode) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(ToAccountCode))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac3efe1127b2c568996ae573f89073e4d5 + EscapeLiteral(ToAccountCode) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(FromAccountName))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_acd634a1860f317163fd5436479e2bdc7d + EscapeLiteral(FromAccountName) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(ToAccountName))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac2014798810a431ded6d4436556daa60c + EscapeLiteral(ToAccountName) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(BranchCode))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_acfe41105e950a5849160e89c850debb54 + EscapeLiteral(BranchCode) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(FromFamilyCode))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac0510e6117097db12f033ec7d0b55908e + EscapeLiteral(FromFamilyCode) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }
                if (!DALDARA_StringManipulation.IsStringNullorEmpty(ToFamilyCode))
                {
                    Query = Query + DALDARA_AvailabilityCheck.DALDARA_aca653af6b1100dc74b0047d185b0dfba3 + EscapeLiteral(ToFamilyCode) + DALDARA_AvailabilityCheck.DALDARA_ac304960326d3fbe370428d32c149e8160;
                }

                // This fragment comes after every optional filter, so it ends the text whichever
                // filters were added.
                Query = Query + DALDARA_AvailabilityCheck.DALDARA_ac65e95eaafb4c83d67b440e324a7589b5;
                #endregion

                // ExecuteQuery fills PL_ErrorCode through the ref argument, and that code decides
                // success below.
                objDataTable = ExecuteQuery(Query, ref PL_ErrorCode);

                #region Result
                // A slice of PL_ErrorCode is compared with the success constant. The slice's start
                // and length come from embedded integers, and ignoreCase is true when a third
                // embedded integer is nonzero. Any comparison result other than
                // DALDARA_IntegerConstants.DALDARA_0 counts as failure.
                if (string.Compare(PL_ErrorCode.Substring(EmbeddedBlobReader.ReadInt(5484), EmbeddedBlobReader.ReadInt(5488)), DALDARA_DatabaseConstants.DALDARA_EN_SUCCESS, EmbeddedBlobReader.ReadInt(5492) != 0) != DALDARA_IntegerConstants.DALDARA_0)
                {
                    // On failure the message carries the full error code and the support contact,
                    // and a fresh empty table replaces any returned rows.
                    ClientWiseInterestCalculation_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(101977), PL_ErrorCode, DALDARA_ConnectionGlobal.HelperGlobalContactSupport);
                    return new DataTable();
                }
                #endregion

                objDataTable.TableName = DALDARA_Constant.DALDARA_DataSetTableName;
                // Success is reported by writing the success constant into the message, so callers
                // can test the ref string as well as the table.
                ClientWiseInterestCalculation_ErrorMessage = DALDARA_DatabaseConstants.DALDARA_EN_SUCCESS;
                return objDataTable;
            }
            catch (Exception ex)
            {
                // The exception becomes a message tagged with the ClientWise module. The table
                // returned is whatever objDataTable held, which is the query result if the
                // exception came after ExecuteQuery returned.
                ClientWiseInterestCalculation_ErrorMessage = BuildErrorMessage(ex, (int)FrameworkGlobalModules.FrameworkModules.ClientWise, DALDARA_Constant.DALDARA_Contact_Support, DALDARA_Constant.DALDARA_DataSetTableName);
                return objDataTable;
            }
        }

        /// <summary>
        /// Doubles each single quote, the standard SQL way of writing a quote inside a quoted
        /// literal, so ab'c becomes ab''c. Null is returned as null, and no other characters are
        /// changed.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
