using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reconcile
{
    /// <summary>
    /// The holding reconciliation procedure and its parameter names. Nothing in this source shows
    /// them, so each is treated as hidden and throws.
    /// </summary>
    internal static class TransactionHolding_RecoSP
    {
        internal static string LIBRARYNAME { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string MatchNumber { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string MatchCount { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string FirmNumber { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string AsonDate { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string MatchDescription { get { throw Support.HiddenData.Missing("string", 0); } }
        internal static string FileName { get { throw Support.HiddenData.Missing("string", 0); } }

        internal static int P_ERRCODE
        {
            get { throw Support.HiddenData.Missing("number", 0); }
        }
    }

    /// <summary>
    /// Prefixes of the messages the reconciliation reads and writes
    /// </summary>
    internal static class DataStringLib
    {
        internal const string ED = "ED";
        internal const string OP = "OP";
    }

    internal static class DALDARA_Enum
    {
        /// <summary>
        /// The prefix a procedure's message starts with when it failed
        /// </summary>
        internal enum ErrorType
        {
            ED
        }
    }

    /// <summary>
    /// Runs a system procedure on a job's connection and returns the rows it selects.
    /// </summary>
    internal sealed class DBInterface
    {
        private readonly DALDARA_Connection objConnection;

        internal DBInterface(DALDARA_Connection Connection)
        {
            objConnection = Connection;
        }

        internal DataTable EXEC_DALDARA_SYSTEM_SP(string ProcedureName)
        {
            string strMessage = string.Empty;
            return objConnection.ExecuteQuery("CALL " + ProcedureName + "()", ref strMessage);
        }
    }
}
