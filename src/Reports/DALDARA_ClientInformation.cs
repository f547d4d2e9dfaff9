/*
 * Part of a report data class whose constructor gives every string field an empty value and every
 * table field a new empty DataTable, so none of them is null after construction. The constructor
 * then sets the logging flag from the "URBA" configuration parameter. Only when that parameter
 * exists and equals "N", ignoring case, is the flag read through DbValue; in every other case it
 * keeps its default of false.
 */
using System.Data;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Never assigned outside the constructor's "URBA" branch here, so it stays false unless
        /// that branch runs.
        /// </summary>
        private bool loggingEnabled;
        public string ClientInformation_ErrorMessage;
        /// <summary>
        /// The constructor does not set this, so it starts at the C# default of 0.
        /// </summary>
        private int recordCount;
        private string branchCode;
        private string clientCode2;
        private string clientCode;
        private DataTable clientTable;
        private DataTable accountTable2;
        private DataTable contactTable;
        private DataTable addressTable;
        private DataTable invoiceTable;
        private DataTable clientInfoTable;
        private DataTable clientDetailTable;
        private DataTable clientTable2;
        private DataTable accountTable;
        private DataTable contactTable2;
        private string reportTitle;
        private string errorMessage2;
        private string ledgerErrorMessage;
        private string reportNotes;
        private string errorMessage;
        private string errorMessage3;
        private string detailErrorMessage;
        private string clientError;
        private string accountError;
        private string contactError;

        public DALDARA_ClientInformation()
            : base()
        {
            ClientInformation_ErrorMessage = string.Empty;
            clientCode2 = string.Empty;
            clientCode = string.Empty;
            clientTable = new DataTable();
            accountTable2 = new DataTable();
            contactTable = new DataTable();
            addressTable = new DataTable();
            branchCode = string.Empty;
            invoiceTable = new DataTable();
            clientInfoTable = new DataTable();
            clientDetailTable = new DataTable();
            clientTable2 = new DataTable();
            accountTable = new DataTable();
            contactTable2 = new DataTable();
            reportTitle = string.Empty;
            errorMessage2 = string.Empty;
            ledgerErrorMessage = string.Empty;
            reportNotes = string.Empty;
            errorMessage = string.Empty;
            errorMessage3 = string.Empty;
            detailErrorMessage = string.Empty;
            clientError = string.Empty;
            accountError = string.Empty;
            contactError = string.Empty;
            // The parameter is looked up twice, and only a non-null first result allows the
            // case-insensitive comparison below to run.
            if (this.Settings.GetConfigParameterValue("URBA") != null)
            {
                // Both sides go through GetLowerCase, so "N" and "n" match the same way; a value
                // such as "Y" skips the assignment.
                if (this.Util.GetLowerCase(this.Settings.GetConfigParameterValue("URBA")) == this.Util.GetLowerCase("N"))
                {
                    // The value from ZeroRetrieve(196) is converted to a bool by BooleanCheck
                    // before it is stored.
                    loggingEnabled = this.DbValue.BooleanCheck(this.DbValue.ZeroRetrieve(196));
                }
            }
        }
    }
}
