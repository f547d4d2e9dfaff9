using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reconcile
{
    /// <summary>
    /// The holding reconciliation procedure and its parameters, in the order the job lists them:
    /// the match number is the procedure's message, each other name takes its value after "=".
    /// </summary>
    internal static class TransactionHolding_RecoSP
    {
        internal const string LIBRARYNAME = "TransactionHolding_RecoSP";
        internal const string MatchNumber = "MatchNumber";
        internal const string MatchCount = "MatchCount=";
        internal const string FirmNumber = "FirmNumber=";
        internal const string AsonDate = "AsonDate=";
        internal const string MatchDescription = "MatchDescription=";
        internal const string FileName = "FileName=";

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
