using System;
using System.Data;
using System.Text;
using sydaRio.Class.Utility;

namespace Support
{
    // Ordinary calls behind the proxy names that the files of src/Reports use.

    internal static partial class SharedInstanceHolder90
    {
        internal static string Append(string Text, string Value) { return Text + Value; }
    }

    internal static partial class SharedInstanceHolder28
    {
        internal static string Format(string Text, string Value1, string Value2) { return Text + Value1 + Value2; }
    }

    internal static partial class ParameterBuilder
    {
        internal static string Build(string Format, object Value) { return string.Format(Format, Value); }
    }

    internal static partial class MessageFormatter
    {
        internal static string Write(string Format, object Value1, object Value2) { return string.Format(Format, Value1, Value2); }
    }

    internal static partial class SharedInstanceHolder124
    {
        internal static bool IsBlank(string Text) { return string.IsNullOrWhiteSpace(Text); }
    }

    internal static partial class InstanceHolder1372
    {
        // Named "IsSet" but true when the text is empty, as its plain twin IsNullOrEmpty reads.
        internal static bool IsSet(string Text) { return string.IsNullOrEmpty(Text); }
    }

    internal static partial class StaticHolder039
    {
        internal static string Replace(string Text, string OldValue, string NewValue) { return Text.Replace(OldValue, NewValue); }
    }

    internal static partial class StaticHolder044
    {
        internal static string Substring(string Text, int StartIndex, int Length) { return Text.Substring(StartIndex, Length); }
    }

    internal static partial class InstanceHolder145
    {
        internal static int AreEqual(string Text1, string Text2, bool IgnoreCase) { return string.Compare(Text1, Text2, IgnoreCase); }
    }

    internal static partial class SharedInstanceHolder162
    {
        internal static bool Matches(string Text1, string Text2) { return string.Equals(Text1, Text2, StringComparison.OrdinalIgnoreCase); }
    }

    internal static partial class InstanceHolder006
    {
        internal static string Normalize(string Text) { return Text.ToUpper(); }
        internal static string Encode(string Text) { return Text.ToUpper(); }
    }

    internal static partial class SingletonHolder069
    {
        internal static string ToText(ref int Value) { return Value.ToString(); }
    }

    internal static partial class SingletonHolder96
    {
        internal static DateTime Current() { return DateTime.Now; }
    }

    internal static partial class CurrentDateProvider
    {
        internal static DateTime Now() { return DateTime.Now; }
    }

    internal static partial class SingletonHolder120
    {
        internal static DataTable Create() { return new DataTable(); }
    }

    internal static partial class StaticHolder10
    {
        internal static StringBuilder Create() { return new StringBuilder(); }
    }

    internal static partial class ProtectedInstanceHolder092
    {
        internal static string ToText(StringBuilder Builder) { return Builder.ToString(); }
    }

    internal static partial class SingletonHolder79
    {
        internal static StringBuilder AppendFormat(StringBuilder Builder, string Format, object[] Values) { return Builder.AppendFormat(Format, Values); }
    }

    internal static partial class SharedInstanceHolder1222
    {
        internal static StringBuilder AppendFormat(StringBuilder Builder, string Format, object Value) { return Builder.AppendFormat(Format, Value); }
    }

    internal static partial class ObjectArrayFactory
    {
        internal static object[] CreateArray(int Length) { return new object[Length]; }
    }

    internal static partial class SingletonHolder1202
    {
        internal static decimal ToAmount(decimal Value) { return Math.Abs(Value); }
    }

    internal static partial class StaticHolder138
    {
        internal static bool Check(decimal Value1, decimal Value2) { return Value1 < Value2; }
    }

    internal static partial class SingletonHolder077
    {
        internal static void Export(DataTable Table, string TableName) { Table.TableName = TableName; }
    }

    internal static partial class EmptyResult
    {
        internal static DataTable Failure { get { return new DataTable(); } }
    }

    // The licence gate and the credential hand-off, as DALDARA_Connection holds them.
    internal static partial class FirmAccessChecker
    {
        internal static bool Authorize(DALDARA_Connection Connection, string FiredFrom, int FirmNumber, ref string ErrorMessage) { return Connection.MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage); }
    }

    internal static partial class BothInstanceHolder064
    {
        internal static void Validate(DALDARA_Connection Connection, string UserName) { Connection.OraUserName = UserName; }
    }

    internal static partial class SingletonHolder80
    {
        internal static void Validate(DALDARA_Connection Connection, string Password) { Connection.OraPassword = Password; }
    }

    internal static partial class SingletonHolder24
    {
        internal static void Validate(DALDARA_Connection Connection, string DataString) { Connection.OraDataString = DataString; }
    }
}
