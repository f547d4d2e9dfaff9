using System;
using System.Data;
using sydaRio.Class.Exports;
using sydaRio.Class.Utility;

namespace Support
{
    // Exports, Reconcile and Transactions: the ordinary calls behind the proxies these files name.

    internal static partial class EmptyResult
    {
        internal static DataTable Failure { get { return new DataTable(); } }
    }

    internal static partial class TextStore
    {
        internal static string Text { get { throw HiddenData.Missing("string", 0); } }
    }

    internal static partial class CurrentDateProvider
    {
        internal static DateTime CurrentDate { get { return DateTime.Now; } }
    }

    internal static partial class InstanceHolder093
    {
        internal static DALDARA_DbConnection InvokeStub(DALDARA_Connection Source) { return Source.DBConnection; }
    }

    internal static partial class InstanceHolder020
    {
        internal static void InvokeStubVirtual(DALDARA_Connection Target, DALDARA_DbConnection Connection) { Target.DBConnection = Connection; }
    }

    internal static partial class MaintenanceResponseHolder
    {
        internal static ClientMaintenanceResponse MaintenanceResponse { get { return new ClientMaintenanceResponse(); } }
    }

    internal static partial class MessageFormatter
    {
        internal static string Write(string Format, object First, object Second) { return string.Format(Format, First, Second); }
    }

    internal static partial class SingletonHolder96
    {
        internal static DateTime Current() { return DateTime.Now; }
    }

    internal static partial class SingletonHolder077
    {
        internal static void Export(DataTable Table, string TableName) { Table.TableName = TableName; }
    }
}
