/*
 * Pairs an owning ledger instance with a client name, so that parameterless methods can forward
 * calls to that owner's ledger methods.
 */
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientWiseLedger : DALDARA_Connection
    {
        private sealed class LedgerActionContext
        {
            /// <summary>
            /// Must be set before any method is called, because every method dereferences it.
            /// </summary>
            public DALDARA_ClientWiseLedger Owner;
            public string ClientName;

            internal void ProcessClientLedger()
            {
                Owner.GenerateLedgerReport(ClientName);
            }

            internal void ExportClientLedger()
            {
                Owner.LoadLedgerData(ClientName);
            }

            internal void RefreshLedger()
            {
                // Unlike the other two methods, this one does not pass ClientName.
                Owner.LoadExportData();
            }
        }
    }
}
