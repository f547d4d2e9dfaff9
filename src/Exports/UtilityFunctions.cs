using System;
using System.IO;
using System.Reflection;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Exports
{
    /// <summary>
    /// Path and text helpers of the modification export.
    /// </summary>
    internal static class UtilityFunctions
    {
        internal const string WINDOWS_SLASH = "\\";
        internal const string GENERIC_XML = ".xml";
        internal const string GENERIC_JSON = ".json";

        internal static string appendCharToString(string Text, string Character)
        {
            return Text + Character;
        }

        internal static bool isEmptyorNull(string Text)
        {
            return string.IsNullOrEmpty(Text);
        }

        internal static bool checkForEnd(string Text, string End)
        {
            return Text.EndsWith(End);
        }

        internal static string appendPaths(string First, string Second)
        {
            // This is plain concatenation with no separator. appendPaths(@"C:\out", "a.xml") gives
            // "C:\outa.xml", so the first part must already end in WINDOWS_SLASH.
            return First + Second;
        }

        internal static void DeleteLogFiles(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        internal static string extReplace(string FileName, string OldExtension, string NewExtension)
        {
            // Path.GetExtension keeps the dot and the comparison is case-sensitive, so
            // OldExtension must be given as ".xml", not "xml". extReplace("a.xml", ".xml",
            // ".json") gives "a.json", while "a.XML" comes back unchanged.
            return Path.GetExtension(FileName) == OldExtension ? Path.ChangeExtension(FileName, NewExtension) : FileName;
        }
    }

    /// <summary>
    /// The process-wide settings of the database server that the exports hand their files to.
    /// </summary>
    internal static class cls_Connection
    {
        internal static string DBServerUserDetails { get; private set; }

        internal static void SetDBServerUserDetails(string UserDetails)
        {
            // There is one value for the whole process, and the last caller to set it wins.
            DBServerUserDetails = UserDetails;
        }

        internal static string GetCommonWorkingDirectory()
        {
            // Environment.CurrentDirectory is process-wide and changes whenever anything in the
            // process sets it.
            return Environment.CurrentDirectory;
        }
    }

    internal static class EncryptionDecryption
    {
        internal static string EncryptText(string Text, string Key)
        {
            return DALDARA_Connection.EncryptWithKey(Text, Key);
        }
    }

    internal static class cls_GenerateObject
    {
        /// <summary>
        /// Creates the type named by "TypeName,AssemblyPath"
        /// </summary>
        internal static object GetClassObject_(string TypeAndAssembly)
        {
            // Only the first comma splits, so the assembly path may itself contain commas. Text
            // with no comma fails at strParts[1] with IndexOutOfRangeException. An unknown type
            // name throws because GetType is asked to.
            string[] strParts = TypeAndAssembly.Split(new[] { ',' }, 2);
            return Activator.CreateInstance(Assembly.LoadFrom(strParts[1]).GetType(strParts[0], true));
        }
    }
}
