using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using sydaRio.Class.Utility;

namespace Support
{
    // Proxies of the LD link files (DALDARA_LDLink*.cs), each the ordinary call its name and call
    // sites show.

    // Text and lists
    internal static partial class InstanceHolder029 { internal static string Invoke(string[] Parts) { return string.Concat(Parts); } }
    internal static partial class StaticHolder090 { internal static ArrayList Create() { return new ArrayList(); } }
    internal static partial class StaticHolder014 { internal static void Invoke(ArrayList List) { List.Clear(); } }
    internal static partial class SingletonHolder50 { internal static int Invoke(ArrayList List, string Item) { return List.Add(Item); } }
    internal static partial class SingletonHolder109 { internal static DateTime Invoke() { return DateTime.Now; } }

    // Exceptions, methods and the log
    internal static partial class SharedInstanceHolder118
    {
        /// <summary>
        /// Invoke joins Apply and Call, which are declared for this class in the other proxy file.
        /// Being partial, all three names merge into one class and return the same Message.
        /// </summary>
        internal static string Invoke(Exception ex) { return ex.Message; }
        /// <summary>
        /// Describe is one more name for the same Message read. It adds no stack trace or inner
        /// exception text.
        /// </summary>
        internal static string Describe(Exception ex) { return ex.Message; }
    }
    internal static partial class InstanceHolder002 { [MethodImpl(MethodImplOptions.NoInlining)] internal static MethodBase Invoke() { return new StackFrame(1).GetMethod(); } }
    internal static partial class InstanceHolder077 { internal static string Invoke(MethodBase Method) { return Method.Name; } }
    internal static partial class ErrorLogger
    {
        // Appends the text to the named file of the Log folder under the application folder.
        internal static void WriteLog(string FileName, string Text) { Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log")); File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", FileName), Text); }
        /// <summary>
        /// Log and Write forward to WriteLog, so every call first ensures the Log folder exists;
        /// CreateDirectory does nothing when it is already there. AppendAllText creates the file on
        /// first use. No newline is added, so callers must supply their own line breaks.
        /// </summary>
        internal static void Log(string FileName, string Text) { WriteLog(FileName, Text); }
        internal static void Write(string FileName, string Text) { WriteLog(FileName, Text); }
    }

    // Upload
    internal static partial class SingletonHolder75 { internal static WebClient Create() { return new WebClient(); } }
    internal static partial class SingletonHolder86 { internal static NetworkCredential Create(string UserName, string Password) { return new NetworkCredential(UserName, Password); } }
    internal static partial class SingletonHolder128 { internal static void Invoke(WebClient Client, ICredentials Credentials) { Client.Credentials = Credentials; } }
    internal static partial class InstanceHolder144 { internal static byte[] Invoke(WebClient Client, string Address, string FileName) { return Client.UploadFile(Address, FileName); } }
    internal static partial class SharedInstanceHolder04 { internal static void Invoke(WebClient Client) { Client.Dispose(); } }
    internal static partial class StaticHolder026 { internal static FileInfo Invoke(string FileName) { return new FileInfo(FileName); } }
    internal static partial class ValueFormatter { internal static string Invoke(FileInfo File) { return File.Name; } }

    // The link's own settings (DALDARA_LDLink.cs properties)
    internal static partial class SingletonHolder51
    {
        /// <summary>
        /// The link getters come in Invoke/Get pairs that read the same property, and either name
        /// returns the same value.
        /// </summary>
        internal static string Invoke(DALDARA_LDLink Link) { return Link.SELVOTECUserName; }
        internal static string Get(DALDARA_LDLink Link) { return Link.SELVOTECUserName; }
    }
    internal static partial class StaticHolder087
    {
        internal static string Invoke(DALDARA_LDLink Link) { return Link.SELVOTECPassword; }
        internal static string Get(DALDARA_LDLink Link) { return Link.SELVOTECPassword; }
    }
    internal static partial class SingletonHolder011
    {
        internal static string Invoke(DALDARA_LDLink Link) { return Link.SELVOTECDataString; }
        internal static string Get(DALDARA_LDLink Link) { return Link.SELVOTECDataString; }
    }
    internal static partial class InstanceHolder094
    {
        internal static string Invoke(DALDARA_LDLink Link) { return Link.LDConnectString; }
        internal static string Get(DALDARA_LDLink Link) { return Link.LDConnectString; }
    }
    internal static partial class ClientAddress
    {
        /// <summary>
        /// ClientAddress reads SELVOTECFirmNumber as an int. It holds no address.
        /// </summary>
        internal static int Invoke(DALDARA_LDLink Link) { return Link.SELVOTECFirmNumber; }
        internal static int Get(DALDARA_LDLink Link) { return Link.SELVOTECFirmNumber; }
    }
    internal static partial class AccountIdProvider
    {
        /// <summary>
        /// AccountIdProvider reads LDFirmNumber as a string. The two firm numbers differ in type,
        /// so comparing them needs a conversion first.
        /// </summary>
        internal static string Invoke(DALDARA_LDLink Link) { return Link.LDFirmNumber; }
        internal static string Get(DALDARA_LDLink Link) { return Link.LDFirmNumber; }
    }
    internal static partial class AccountTypeProvider { internal static string Get(DALDARA_LDLink Link) { return Link.AccountType; } }
    internal static partial class InstanceHolder1102 { internal static string Get(DALDARA_LDLink Link) { return Link.FiredFrom; } }
}
