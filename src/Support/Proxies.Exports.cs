using System;
using System.Data;
using sydaRio.Class.Exports;
using sydaRio.Class.Utility;

namespace Support
{
    // Exports, Reconcile and Transactions: the ordinary calls behind the proxies these files name.

    internal static partial class TextStore
    {
        internal static string Text { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static partial class CurrentDateProvider
    {
        internal static DateTime CurrentDate { get { return DateTime.Now; } }
    }

    internal static partial class MaintenanceResponseHolder
    {
        internal static ClientMaintenanceResponse MaintenanceResponse { get { return new ClientMaintenanceResponse(); } }
    }

}
