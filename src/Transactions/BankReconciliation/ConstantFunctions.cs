namespace sydaRio.Class.LibraryFunctions
{
    /// <summary>
    /// Texts the bank reconciliation jobs compare with and report.
    /// </summary>
    internal static class ConstantFunctions
    {
        /// <summary>
        /// The executors' success marker, the first seven characters of their message
        /// </summary>
        internal const string GetStringAlreadyCorrect = "Success";

        internal const string GetStringNoFirmExists = "No Firm Exists";

        /// <summary>
        /// Gets the name of the method that reads it, for the error log
        /// </summary>
        internal static string GetCalledFrom
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return new System.Diagnostics.StackFrame(1).GetMethod().Name; }
        }
    }
}
