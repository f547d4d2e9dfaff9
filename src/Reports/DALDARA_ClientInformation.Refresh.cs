/*
 * Adds two private wrappers to this partial class, each forwarding to one table loader.
 */
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        private void RefreshClientInformation()
        {
            this.LoadAccountTable();
        }

        /// <summary>
        /// Loads only the contact table, not the account table.
        /// </summary>
        private void ReloadClientState()
        {
            this.LoadContactTable();
        }
    }
}
