/*
 * Builds and runs a filtered pledge report query and returns its rows as a DataTable.
 * PledgeInformation sets the Oracle credentials on the inherited connection, asks MethodCheck
 * whether the call may proceed, then grows one condition string from fixed joins and filters plus
 * optional client or ISIN range filters. The report type decides which optional group is added.
 * The finished string, ending in an ORDER BY, goes to the inherited ExecuteQuery. Errors come back
 * through the ref message parameter, not as exceptions.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Inherits the credential properties, MethodCheck, CombinedText, ExecuteQuery and
    /// BuildErrorMessage used below from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_PledgeInformation : DALDARA_Connection
    {
        #region Public Enums
        /// <summary>
        /// Picks which optional filter group PledgeInformation adds: client account bounds or ISIN
        /// bounds, never both.
        /// </summary>
        public enum PledgeReportType
        {
            Client,
            ISIN
        };
        #endregion

        #region Constructor
        public DALDARA_PledgeInformation()
        {

        }
        #endregion

        #region Public Verbs

        /// <summary>
        /// Returns null only when MethodCheck refuses the call. Otherwise it returns a table and
        /// sets PledgeInformation_ErrorMessage to empty on success or to a description on failure.
        /// Of the From/To arguments, only the group that matches ReportType is read.
        /// </summary>
        public DataTable PledgeInformation(string UserName, string Password, string DataString, DateTime FromDate, DateTime ToDate, string FromClientCode, string ToClientCode, string FromClientName, string ToClientName, string UDSClientCode, string FromISINCode, string ToISINCode, string UDSISINCode, string FromISINName, string ToISINName, PledgeReportType ReportType, Int32 FirmNumber, string FiredFrom, ref string PledgeInformation_ErrorMessage)
        {
            // Starting with an empty table means the catch block never returns null.
            DataTable ReturnDataTable = new DataTable();
            try
            {
                // These must be set before MethodCheck and ExecuteQuery, which run against the
                // inherited connection.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // On refusal the message is left as MethodCheck set it, and callers get null
                // rather than an empty table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref PledgeInformation_ErrorMessage))
                    return null;

                string ErrorMsg_CheckDB = string.Empty;
                string WhereCondition = string.Empty;
                WhereCondition = "";
                // Fixed filters: instrument categories E, F, O, M and N, non-null custodian, ISIN
                // and instrument cross-reference, product code 'p' in any case, no exception
                // reject, and status 'S'.
                WhereCondition = WhereCondition + "cmbi.instcategory IN ('E','F','O', 'M', 'N')";
                WhereCondition = WhereCondition + " and cm.custodianfirmid is not null";
                WhereCondition = WhereCondition + " and cmd.isin is not null";
                WhereCondition = WhereCondition + " and xref.instid is not null ";
                WhereCondition = WhereCondition + " and cmd.CMSNumber=xref.CMSNumber";
                // The (+) is Oracle's outer-join marker on the xref side of the date join.
                WhereCondition = WhereCondition + " and xref.bdateid(+)=cmd.bdateid";
                WhereCondition = WhereCondition + " and xref.instcategory=cmbi.instcategory";
                WhereCondition = WhereCondition + " and xref.instid = cmbi.instid ";
                WhereCondition = WhereCondition + " and lower(cmd.productcode) = 'p' ";
                WhereCondition = WhereCondition + " and cmd.ExceptionReject IS NULL ";
                WhereCondition = WhereCondition + " and cmd.status = 'S' ";

                // Each bound is added only when it is non-empty, so passing only FromISINCode
                // gives an open-ended range.
                if (ReportType == PledgeReportType.ISIN)
                {
                    if (!String.IsNullOrEmpty(FromISINCode))
                    {
                        WhereCondition = WhereCondition + (" AND cmd.isin>='" + QuoteValue(FromISINCode));
                    }
                    if (!String.IsNullOrEmpty(ToISINCode))
                    {
                        WhereCondition = WhereCondition + (" AND cmd.isin<='" + QuoteValue(ToISINCode));
                    }
                    if (!String.IsNullOrEmpty(UDSISINCode))
                    {
                        WhereCondition = WhereCondition + (" AND cmd.isin='" + QuoteValue(UDSISINCode));
                    }
                    if (!String.IsNullOrEmpty(FromISINName))
                    {
                        WhereCondition = WhereCondition + " and (";
                        WhereCondition = WhereCondition + " UPPER(cmd.isinname) >= '";
                        WhereCondition = WhereCondition + " ' and UPPER(cmd.isinname) <= '";
                        WhereCondition = WhereCondition + "' ";
                        WhereCondition = WhereCondition + " ) ";
                        WhereCondition = WhereCondition + ("  " + QuoteValue(FromISINName));
                    }
                    if (!String.IsNullOrEmpty(ToISINName))
                    {
                        WhereCondition = WhereCondition + " and (";
                        WhereCondition = WhereCondition + " UPPER(cmd.isinname) >= '";
                        WhereCondition = WhereCondition + " ' and UPPER(cmd.isinname) <= '";
                        WhereCondition = WhereCondition + "' ";
                        WhereCondition = WhereCondition + " ) ";
                        WhereCondition = WhereCondition + ("' " + QuoteValue(ToISINName));
                    }
                }

                // Keeps two kinds of rows: chargeable type 55 transactions with a non-zero lock-in
                // period, or chargeable type 88 transactions that have a receipt and a locaktrans
                // value different from the instrument's.
                WhereCondition = WhereCondition + " and (";
                WhereCondition = WhereCondition + "(cmd.TransactionType = 55";
                WhereCondition = WhereCondition + " and cmd.CHARGEABLE ='1' ";
                WhereCondition = WhereCondition + " and cmbi.LOCKINPERIOD != 0) ";
                WhereCondition = WhereCondition + " or (";
                WhereCondition = WhereCondition + " cmd.TransactionType = 88 and cmd.CHARGEABLE =1";
                WhereCondition = WhereCondition + " and cmd.transactionreceipt is not null";
                WhereCondition = WhereCondition + " and cmbi.locaktrans IS NOT NULL";
                WhereCondition = WhereCondition + " and cmd.locaktrans != cmbi.locaktrans"; //locaktrans,field is subst of pledge and intersystrans of revoke pledg
                WhereCondition = WhereCondition + "))";
                // FirmNumber is an integer, so it is appended without quoting.
                WhereCondition = WhereCondition + " and cmd.FirmNumber = " + FirmNumber.ToString();
                // CombinedText comes from the base class. Every case-sensitive "Where" in it
                // becomes "And" so it can be chained onto this condition.
                if (!String.IsNullOrWhiteSpace(CombinedText))
                {
                    WhereCondition = WhereCondition + (" " + CombinedText.Replace("Where", "And"));
                }
                // The DateTime is turned into text by string concatenation, which uses the current
                // culture's format.
                WhereCondition = WhereCondition + (" and cmd.TransactionDate|| '00:00:00' >='" + FromDate);
                WhereCondition = WhereCondition + (" and cmd.TransactionDate || '00:00:00' <='" + ToDate);

                // Name bounds compare against the upper-cased column, but the input value is not
                // upper-cased here.
                if (ReportType == PledgeReportType.Client)
                {
                    if (!string.IsNullOrEmpty(FromClientCode))
                    {
                        WhereCondition = WhereCondition + (" AND cm.BeneficiaryAccountno >='" + QuoteValue(FromClientCode));
                    }
                    if (!string.IsNullOrEmpty(ToClientCode))
                    {
                        WhereCondition = WhereCondition + (" AND cm.BeneficiaryAccountno <='" + QuoteValue(ToClientCode));
                    }
                    if (!string.IsNullOrEmpty(UDSClientCode))
                    {
                        WhereCondition = WhereCondition + (" AND cm.BeneficiaryAccountno ='" + QuoteValue(UDSClientCode));
                    }
                    if (!string.IsNullOrEmpty(FromClientName))
                    {
                        WhereCondition = WhereCondition + (" AND UPPER(cm.BeneficiaryAccountName) >= '" + QuoteValue(FromClientName));
                    }
                    if (!string.IsNullOrEmpty(ToClientName))
                    {
                        WhereCondition = WhereCondition + (" AND UPPER(cm.BeneficiaryAccountName) <= '" + QuoteValue(ToClientName));
                    }
                }

                // The ordering is part of the string handed to ExecuteQuery: rows sort by
                // transaction date, then instrument id.
                WhereCondition = WhereCondition + " Order By ";
                WhereCondition = WhereCondition + " cm.transactiondate,";
                WhereCondition = WhereCondition + " cmd.instid";
                WhereCondition = WhereCondition + " ";
                // ExecuteQuery reports database errors through ErrorMsg_CheckDB instead of
                // throwing.
                ReturnDataTable = ExecuteQuery(WhereCondition, ref ErrorMsg_CheckDB);
                if (string.Compare(ErrorMsg_CheckDB.Substring(0, 0), "", true) != 0)
                {
                    PledgeInformation_ErrorMessage = "Error While Getting Data " + ErrorMsg_CheckDB + Environment.NewLine;
                    return ReturnDataTable;
                }
                PledgeInformation_ErrorMessage = "";
                return ReturnDataTable;
            }
            catch (Exception ex)
            {
                // Error code 323 and the class and method labels are passed so BuildErrorMessage
                // can tag the message. The table returned is empty if the failure happened before
                // the query ran.
                PledgeInformation_ErrorMessage = BuildErrorMessage(ex, 323, "PledgeInformationReportClass :", "PledgeInformation");
                return ReturnDataTable;
            }
        }

        #endregion
        #region Private Verbs

        /// <summary>
        /// Doubles each single quote so the value can sit inside an SQL string literal, e.g. O'Neil
        /// becomes O''Neil. A null Value would throw, but every caller checks IsNullOrEmpty first.
        /// </summary>
        private static string QuoteValue(string Value)
        {
            return Value.Replace("'", "''");
        }

        #endregion

    }
}
