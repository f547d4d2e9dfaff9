using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Linq;
using sydaRio.Class.Utility;

namespace Support
{
    // Proxies of the Imports files (src/Imports), each the ordinary call its name and call sites
    // show. Classes are partial so that proxies written for other files can share a class name.

    #region Parameter lists (ImportBankStatement)
    internal static partial class NF
    {
        internal static partial class INDIRECT
        {
            /// <summary>
            /// Each call returns a new, empty list.
            /// </summary>
            internal static ArrayList GetNSDLXMLRequestParameterArray() { return new ArrayList(); }
            /// <summary>
            /// A call with an int argument binds to the int overload below and adds the text for
            /// that id. An int already typed as object binds here and is added as it is.
            /// </summary>
            internal static int StringParser(ArrayList List, object Item) { return List.Add(Item); }
            // An int is the id of a hidden string, the same ids other files read with EmbeddedStringReader.
            internal static int StringParser(ArrayList List, int Id) { return List.Add(EmbeddedStringReader.ReadString(Id)); }
            /// <summary>
            /// A new table with no columns, named as given.
            /// </summary>
            internal static DataTable NVL(string TableName) { return new DataTable(TableName); }
        }
    }
    internal static partial class CF
    {
        /// <summary>
        /// Source is not used. The match is ordinal and case-sensitive, and a null Text throws
        /// NullReferenceException.
        /// </summary>
        internal static bool AnyError(string Marker, string Text, object Source) { return Text.Contains(Marker); }
    }
    internal static partial class CE
    {
        // No key is shown in this source.
        internal static string Encrypt(string Text) { throw HiddenData.Missing("key", 0); }
    }
    #endregion

    #region Text, lists and tables
    internal static partial class CurrentDateProvider { internal static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } } }
    internal static partial class StaticHolder090 { internal static ArrayList CreateList() { return new ArrayList(); } }
    internal static partial class SingletonHolder50 { internal static int Add(ArrayList List, string Item) { return List.Add(Item); } }
    internal static partial class ProtectedInstanceHolder009 { internal static bool EndsWith(string Text, string Value) { return Text.EndsWith(Value); } }
    internal static partial class EmptyArray { internal static string[] Value { get { return new string[0]; } } }
    internal static partial class CharArrayFactory { internal static char[] CreateArray(int n) { return new char[n]; } }
    internal static partial class SingletonHolder134 { internal static string[] Split(string Text, char[] Separator) { return Text.Split(Separator); } }
    internal static partial class StaticHolder10 { internal static StringBuilder CreateBuilder() { return new StringBuilder(); } }
    internal static partial class BuilderFinalizer { internal static void Prepare(StringBuilder Builder) { Builder.Clear(); } }
    internal static partial class SingletonHolder79 { internal static StringBuilder AppendFormat(StringBuilder Builder, string Format, object[] Args) { return Builder.AppendFormat(Format, Args); } }
    internal static partial class InstanceHolder0042 { internal static string[] ReadAllLines(string Path) { return File.ReadAllLines(Path); } }
    internal static partial class StaticHolder055 { internal static StringReader Reader { get { return new StringReader(string.Empty); } } }
    internal static partial class StaticHolder25 { internal static StringReader CreateReader(string Text) { return new StringReader(Text); } }
    internal static partial class ProtectedInstanceHolder092 { internal static string Serialize(object Value) { return System.Convert.ToString(Value); } }
    internal static partial class SingletonHolder1032 { internal static XName GetName(string Name) { return XName.Get(Name); } }
    internal static partial class XAttributeFactory { internal static XAttribute Create(XName Name, object Value) { return new XAttribute(Name, Value); } }
    internal static partial class InstanceHolder136 { internal static XElement CreateElement(XName Name, object[] Content) { return new XElement(Name, Content); } }
    internal static partial class InstanceHolder8 { internal static DataSet CreateDataSet() { return new DataSet(); } }
    internal static partial class StaticHolder084 { internal static XmlReadMode ReadXml(DataSet Set, TextReader Reader) { return Set.ReadXml(Reader); } }
    internal static partial class StaticHolder123 { internal static DataTableCollection GetTables(DataSet Set) { return Set.Tables; } }
    internal static partial class SharedInstanceHolder29 { internal static DataTable GetTable(DataTableCollection Tables, int Index) { return Tables[Index]; } }
    internal static partial class SharedInstanceHolder125 { internal static DataTable CreateTable(string TableName) { return new DataTable(TableName); } }
    #endregion
}
