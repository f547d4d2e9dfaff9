using System;
using System.Data;
using System.Text;
using sydaRio.Class.Utility;

namespace Support
{
    // Ordinary calls behind the proxy names that the files of src/Reports use.

    internal static partial class CurrentDateProvider
    {
        /// <summary>
        /// This is local time, read afresh on every call.
        /// </summary>
        internal static DateTime Now() { return DateTime.Now; }
    }

    internal static partial class ProtectedInstanceHolder092
    {
        internal static string ToText(StringBuilder Builder) { return Builder.ToString(); }
    }

    internal static partial class SharedInstanceHolder1222
    {
        /// <summary>
        /// Only placeholder {0} is valid here; "{1}" throws FormatException.
        /// </summary>
        internal static StringBuilder AppendFormat(StringBuilder Builder, string Format, object Value) { return Builder.AppendFormat(Format, Value); }
    }

    internal static partial class ObjectArrayFactory
    {
        internal static object[] CreateArray(int Length) { return new object[Length]; }
    }

    internal static partial class SingletonHolder1202
    {
        /// <summary>
        /// For decimal this never overflows, so -12.50 gives 12.50.
        /// </summary>
        internal static decimal ToAmount(decimal Value) { return Math.Abs(Value); }
    }

    internal static partial class StaticHolder138
    {
        /// <summary>
        /// The comparison is strict: equal values give false.
        /// </summary>
        internal static bool Check(decimal Value1, decimal Value2) { return Value1 < Value2; }
    }
}
