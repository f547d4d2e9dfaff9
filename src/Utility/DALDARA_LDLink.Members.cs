using System;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        #region variable
        /// <summary>
        /// Dynamic call sites of QueryLinkRow, created on first use and reused after.
        /// </summary>
        private static class CallSiteCache
        {
            internal static CallSite<Func<CallSite, object, DbConnection>> DbConnectionCallSite;
            internal static CallSite<Func<CallSite, object, object>> ObjectCallSite;
        }

        private static class Strings
        {
            /// <summary>
            /// Gets the name of the method that reads it
            /// </summary>
            internal static string MethodName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return new System.Diagnostics.StackFrame(1).GetMethod().Name; }
            }
        }
        #endregion

        #region function
        /// <summary>
        /// Tells the live link from the test one by its connection string; the rule is not part of
        /// this source.
        /// </summary>
        private bool ChkWhichEnv(string ConnectString)
        {
            throw new NotSupportedException("The live/test rule of ChkWhichEnv is not part of this source.");
        }
        #endregion
    }

    /// <summary>
    /// Message text of a job's exception, as ClientACVerify reports it.
    /// </summary>
    internal static class DALDARA_ErrMsg_Handler
    {
        internal static string GetErrorMsg(Exception ex)
        {
            return ex.Message;
        }

        internal static string ExceptionMsg(string MethodName, string ErrorMsg)
        {
            return string.Format("{0} : {1}", MethodName, ErrorMsg);
        }
    }
}
