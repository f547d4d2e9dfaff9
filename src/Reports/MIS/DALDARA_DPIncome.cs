using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DPIncome : DALDARA_Connection
    {
        /// <summary>
        /// Parameterless public constructor; all setup is left to the DALDARA_Connection base.
        /// </summary>
        public DALDARA_DPIncome()
        {
        }
    }
}
