/*
 * Declares a sealed report class built on DALDARA_Connection whose state is held entirely in
 * private fields: date ranges, boolean options, client and branch identifiers, a set of DataTable
 * instances and message strings, all initialised when an instance is created.
 */
namespace sydaRio.Class.Reports
{
    #region Using Directives

    using System;
    using System.Data;

    using sydaRio.Class.Utility;

    #endregion


    /// <summary>
    /// Client GlobalBill Class.
    /// </summary>
    public sealed partial class DALDARA_ClientGobalBill : DALDARA_Connection
    {
    		// ----------------------- Fields ----------------------- //

        private int recordCount;
        /// <summary>
        /// C# is case-sensitive, so startDate and StartDate, and endDate and EndDate, are separate
        /// fields that can hold different values.
        /// </summary>
        private System.DateTime startDate;
        private System.DateTime endDate;
        private System.DateTime periodStart;
        private System.DateTime periodEnd;
        private bool includeTax;
        private bool includeDetails;
        private bool IsDetailed;
        private bool IncludeSummary;
        private bool IncludeInactive;
        private System.DateTime StartDate;
        private System.DateTime EndDate;
        /// <summary>
        /// String fields start as string.Empty rather than null, so they can be read before
        /// anything assigns them.
        /// </summary>
        private string ClientNumber = string.Empty;
        private string branchCode = string.Empty;
        private string ClientId = string.Empty;
        /// <summary>
        /// Each table is created with no columns or rows; detailTable and DetailTable, and
        /// summaryTable and SummaryTable, are distinct objects.
        /// </summary>
        private System.Data.DataTable reportTable = new System.Data.DataTable();
        private System.Data.DataTable detailTable = new System.Data.DataTable();
        private System.Data.DataTable customerTable = new System.Data.DataTable();
        private System.Data.DataTable BillTable = new System.Data.DataTable();
        private System.Data.DataTable DetailTable = new System.Data.DataTable();
        private System.Data.DataTable SummaryTable = new System.Data.DataTable();
        private System.Data.DataTable holdingTable = new System.Data.DataTable();
        private System.Data.DataTable detailTable2 = new System.Data.DataTable();
        private System.Data.DataTable summaryTable = new System.Data.DataTable();
        private System.Data.DataTable reconTable = new System.Data.DataTable();
        private string billingCycle = string.Empty;
        private string errorMessage = string.Empty;
        private string reportTitle = string.Empty;
        private string LoadErrorMessage = string.Empty;
        private string DetailErrorMessage = string.Empty;
        private string SummaryErrorMessage = string.Empty;
        private string holdingError = string.Empty;
        private string detailError = string.Empty;
        private string status = string.Empty;

        /// <summary>
        /// Field initialisers and the parameterless base constructor run before this empty body.
        /// </summary>
        public DALDARA_ClientGobalBill()
        {
        }
    }
}
