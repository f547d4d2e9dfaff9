using System;
using System.Data;
using System.Threading.Tasks;
using sydaRio.Class.Utility;

namespace Support
{
    // Proxies of the Reports/MIS ageing and hidden reports: each is the ordinary call its name and
    // call sites show.

    #region values
    internal static partial class InstanceHolder019 { internal static bool IsEqual(decimal Left, decimal Right) { return Left == Right; } }
    internal static partial class DecimalEqualityCheck { internal static bool Matches(decimal Left, decimal Right) { return Left == Right; } }
    internal static partial class DecimalReset { internal static void ResetValue(ref decimal Value) { Value = decimal.Zero; } }
    internal static partial class SharedInstanceHolder08 { internal static decimal ToDecimal(string Text) { return Convert.ToDecimal(Text); } }
    // The financial-year date moved by the given number of years, stored back in the caller's field.
    internal static partial class InstanceHolder0382 { internal static DateTime Adjust(ref DateTime Date, int Years) { Date = Date.AddYears(Years); return Date; } }
    internal static partial class DecimalTypeHandle { internal static RuntimeTypeHandle GetTypeHandle() { return typeof(decimal).TypeHandle; } }
    #endregion

    #region tables
    internal static partial class StaticHolder015 { internal static void Clear(DataTable Table) { Table.Clear(); } }
    internal static partial class SingletonHolder015 { internal static bool IsNull(DataRow Row, string Column) { return Row.IsNull(Column); } }
    internal static partial class InstanceHolder086 { internal static DataColumn AddColumn(DataColumnCollection Columns, string Name, Type DataType) { return Columns.Add(Name, DataType); } }
    internal static partial class SharedInstanceHolder102 { internal static DataColumn AddColumn(DataColumnCollection Columns, string Name, Type DataType, string Expression) { return Columns.Add(Name, DataType, Expression); } }
    internal static partial class InstanceHolder039 { internal static DataRow Add(DataRowCollection Rows, object[] Values) { return Rows.Add(Values); } }
    #endregion

    #region tasks
    internal static partial class TaskArrayFactory { internal static Task[] CreateArray(int Length) { return new Task[Length]; } }
    internal static partial class InstanceHolder1162 { internal static TaskFactory Factory() { return Task.Factory; } }
    internal static partial class TaskStarter { internal static Task Start(TaskFactory Factory, Action Work) { return Factory.StartNew(Work); } }
    internal static partial class SingletonHolder087 { internal static void WaitAll(Task[] Tasks) { Task.WaitAll(Tasks); } }
    #endregion

    internal static partial class InstanceHolder083 { internal static string Read(DALDARA_Connection c) { return c.OraUserName; } }
    internal static partial class ProtectedInstanceHolder092 { internal static string AsString(object Value) { return System.Convert.ToString(Value); } }
    internal static partial class StaticHolder115 { internal static void Dispose(DataTable t) { t.Dispose(); } internal static void Release(DataTable t) { t.Dispose(); } }
    internal static partial class ColumnsAccessor { internal static DataColumnCollection Columns(DataTable Table) { return Table.Columns; } }
}
