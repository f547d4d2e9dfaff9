using System.Data;

namespace sydaRio.Class.CommonDALApp
{
    /// <summary>
    /// Tables the imports hand back when they end without a result.
    /// </summary>
    internal static class DALDARA_CommonAppDataAccess
    {
        /// <summary>
        /// An empty table named after the outcome (cst_failure gives the failure table).
        /// </summary>
        internal static DataTable GetInfrastructureDTResult(string Result)
        {
            return new DataTable(Result);
        }
    }
}
