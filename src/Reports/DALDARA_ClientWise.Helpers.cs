using System;
using System.Configuration;
using System.Data;
using Support;

namespace sydaRio.Class.Reports
{
    // Helper types and members the client-wise report files call, written with only what is
    // called. Values nothing in the source shows are hidden and throw.

    internal static partial class DALDARA_StringExtensions
    {
        /// <summary>
        /// "a".ConcatWithSpace("b", "c") gives "a b c"; with no parts it gives "a " with a trailing
        /// space, and a null Text counts as empty.
        /// </summary>
        internal static string ConcatWithSpace(this string Text, params string[] Parts) { return Text + " " + string.Join(" ", Parts); }
        /// <summary>
        /// Both concatenators behave the same; a null Value adds nothing.
        /// </summary>
        internal static string DALDARA_ConcatString(this string Text, string Value) { return Text + Value; }
        internal static string DALDARA_StringConcatenation(this string Text, string Value) { return Text + Value; }
        /// <summary>
        /// null counts as empty here, and whitespace does not.
        /// </summary>
        internal static bool DALDARA_IsEmpty(this string Text) { return string.IsNullOrEmpty(Text); }
        internal static bool DALDARA_IsNotEmpty(this string Text) { return !string.IsNullOrEmpty(Text); }
    }

    internal static partial class DALDARA_MagicConstant
    {
        internal const string cs_0 = "0";
        internal const string cs_1 = "1";
        // The length of the success text "UPDATE : No Error !!!" it is compared with.
        internal const string cs_SELVOTEC_AMCPANRecordCount = "21";
    }

    internal static partial class DALDARA_GlobalMagic
    {
        internal const int cs_Push_One = 1;
        /// <summary>
        /// The getter throws on every read, so any code path that touches it fails.
        /// </summary>
        internal static string cs_Class { get { throw HiddenData.Missing("constant cs_Class", 0); } }
        internal static string cs_NSDLDLL { get { throw HiddenData.Missing("constant cs_NSDLDLL", 0); } }
    }

    internal static partial class DALDARA_GlobalVariable
    {
        /// <summary>
        /// Each read builds a new empty DataSet, so changes made to one are never seen through the
        /// next read.
        /// </summary>
        internal static DataSet gdsBlankDataSet { get { return new DataSet(); } }
        // Its callers read true as "no error": an empty message.
        internal static bool IsERROR(string Message) { return string.IsNullOrEmpty(Message); }
    }

    internal static partial class DALDARA_GlobalFunction
    {
        /// <summary>
        /// No separator is added: "A" and "B" give "AB".
        /// </summary>
        internal static string AppendError(string Message, string Error) { return Message + Error; }
    }

    internal static partial class DALDARA_Constant
    {
        internal static string DALDARA_DataSetTableName { get { throw HiddenData.Missing("constant DALDARA_DataSetTableName", 0); } }
        internal static string DALDARA_Contact_Support { get { throw HiddenData.Missing("constant DALDARA_Contact_Support", 0); } }
    }

    internal static partial class StringLibrary
    {
        /// <summary>
        /// Ordinal and case-sensitive: "abc" and "ABC" differ, while two nulls are equal.
        /// </summary>
        internal static bool IsEqual(string Left, string Right) { return string.Equals(Left, Right); }
    }

    internal static partial class FrameworkUtilities
    {
        // A setting read from the application's configuration, by its key or its short name; 0 when absent.
        internal static int ValueToInt(string Key, string Name) { return Convert.ToInt32(ConfigurationManager.AppSettings[Key] ?? ConfigurationManager.AppSettings[Name] ?? "0"); }
    }

    internal static partial class FrameworkGlobalModules
    {
        /// <summary>
        /// A single member, so its value is 0.
        /// </summary>
        internal enum FrameworkModules { ClientWise }
    }

    internal static partial class BL_Exception_Frm
    {
        internal enum EnumExceptionFormID { TrialBalance }
    }

    internal static partial class DataTableExtension
    {
        /// <summary>
        /// A new table on every call; callers never share one.
        /// </summary>
        internal static DataTable Empty_Datatable() { return new DataTable(); }
    }

    internal sealed partial class PublicValues
    {
        /// <summary>
        /// Created once for the whole process; yDataTable set through Instance is seen by every
        /// caller.
        /// </summary>
        internal static readonly PublicValues Instance = new PublicValues();
        internal DataTable yDataTable { get; set; }
    }

    // The PAN lookup request: its text is not in the source.
    internal static partial class DALDARA_Utility
    {
        internal static string LoadXMLHeader() { throw HiddenData.Missing("request text DALDARA_Utility.LoadXMLHeader", 0); }
        internal static string WriteVoucherNode(int FirmNumber) { throw HiddenData.Missing("request text DALDARA_Utility.WriteVoucherNode", 0); }
        internal static string WritePANNode(string PAN) { throw HiddenData.Missing("request text DALDARA_Utility.WritePANNode", 0); }
        // Client ids are handed on as a comma-separated list; the caller drops the last comma.
        internal static string WriteClientIDNode(string ClientId) { return ClientId + ","; }
    }

    public sealed partial class DALDARA_ClientGobalBill
    {
        /// <summary>
        /// The bill's SQL text and the loaders each thread runs.
        /// </summary>
        private sealed class BillActionScope
        {
            /// <summary>
            /// Owner must be set before any Run method is called, or the call throws
            /// NullReferenceException.
            /// </summary>
            internal DALDARA_ClientGobalBill Owner;
            internal string Argument;

            /// <summary>
            /// Parameterless void methods match ThreadStart; every loader gets the same Argument.
            /// </summary>
            internal void RunFirst() { Owner.LoadClientBill(Argument); }
            internal void RunSecond() { Owner.LoadBillingDetails(Argument); }
            internal void RunThird() { Owner.LoadDetails(Argument); }
            internal void RunFourth() { Owner.LoadBills(Argument); }
            internal void RunFifth() { Owner.LoadSummary(Argument); }
            internal void RunSixth() { Owner.GenerateHoldingReport(Argument); }
            internal void RunSeventh() { Owner.LoadBillingSummary(Argument); }
            internal void RunEighth() { Owner.GenerateSummaryReport(Argument); }
            internal void RunNinth() { Owner.GenerateDetailReport(Argument); }
            internal void RunTenth() { Owner.BuildGlobalBill(Argument); }
            internal void RunEleventh() { Owner.BuildBillTable(Argument); }
            /// <summary>
            /// The only loader that ignores Argument.
            /// </summary>
            internal void RunNoArgument() { Owner.GenerateReconReport(); }
        }

        // Each selector reads the column its value is written to.
        internal sealed partial class ColumnSelectors
        {
            internal object ReadFirstValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197425)); }
            internal object ReadSecondValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197446)); }
            internal object ReadThirdValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197485)); }
            internal object ReadFourthValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197512)); }
            /// <summary>
            /// A null value converts to 0; text that is not a number throws.
            /// </summary>
            internal decimal ReadFirstAmount(DataRow row) { return Convert.ToDecimal(SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197547))); }
            internal object ReadFifthValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197591)); }
            internal object ReadSixthValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197610)); }
            internal object ReadSeventhValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197653)); }
            internal object ReadEighthValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197692)); }
            internal object ReadNinthValue(DataRow row) { return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(177847)); }
            // The total row's source column is not shown anywhere.
            internal object ReadTenthValue(DataRow row) { throw HiddenData.Missing("column", 0); }
            /// <summary>
            /// Each Alt reader reads the same column as its counterpart.
            /// </summary>
            internal object ReadFirstValueAlt(DataRow row) { return ReadFirstValue(row); }
            internal object ReadSecondValueAlt(DataRow row) { return ReadSecondValue(row); }
            internal object ReadThirdValueAlt(DataRow row) { return ReadThirdValue(row); }
            internal object ReadFourthValueAlt(DataRow row) { return ReadFourthValue(row); }
            /// <summary>
            /// Returns exactly what ReadFirstAmount returns.
            /// </summary>
            internal decimal ReadSecondAmount(DataRow row) { return ReadFirstAmount(row); }
            internal object ReadFifthValueAlt(DataRow row) { return ReadFifthValue(row); }
            internal object ReadSixthValueAlt(DataRow row) { return ReadSixthValue(row); }
            internal object ReadSeventhValueAlt(DataRow row) { return ReadSeventhValue(row); }
            internal object ReadEighthValueAlt(DataRow row) { return ReadEighthValue(row); }
        }
    }

    public sealed partial class DALDARA_ClientInformation
    {
        // Names of the sections: thread names and default table names.
        private static class DALDARA_ClientMaster { internal const string CLIENT_MASTER = "CLIENT_MASTER"; }
        private static class DALDARA_Holding { internal const string HOLDING = "HOLDING"; }
        private static class DALDARA_Ledger { internal const string LEDGER = "LEDGER"; }
        private static class DALDARA_Transaction { internal const string TRANSACTION = "TRANSACTION"; }
        private static class DALDARA_Instruction { internal const string SELVOTEC_INSTRUCTION = "SELVOTEC_INSTRUCTION"; }
        private static class DALDARA_Fees { internal const string FEE = "FEE"; }
        private static class DALDARA_Signature { internal const string SIGNATURE = "SIGNATURE"; }
        /// <summary>
        /// This value is all lower-case, unlike the other section names, and its exact casing must
        /// be kept wherever it is compared.
        /// </summary>
        private static class DALDARA_Demat { internal const string dematconfirmation = "dematconfirmation"; }
        private static class DALDARA_Remat { internal const string RematConfirmation = "RematConfirmation"; }

        private readonly ConfigSettings Settings = new ConfigSettings();
        private readonly TextUtil Util = new TextUtil();
        private readonly StoredValues DbValue = new StoredValues();

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        private sealed class ConfigSettings { internal string GetConfigParameterValue(string Key) { return ConfigurationManager.AppSettings[Key]; } }
        /// <summary>
        /// ToLower uses the current culture, so results can differ by machine locale; a null Text
        /// throws.
        /// </summary>
        private sealed class TextUtil { internal string GetLowerCase(string Text) { return Text.ToLower(); } }
        private sealed class StoredValues
        {
            internal int ZeroRetrieve(int Offset) { return EmbeddedBlobReader.ReadInt(Offset); }
            /// <summary>
            /// Any nonzero value is true, so -1 counts as true.
            /// </summary>
            internal bool BooleanCheck(int Value) { return Value != 0; }
        }
    }

    public sealed partial class DALDARA_ClientWiseLedger
    {
        internal string LogId { get; set; }

        // The voucher texts are resources of the product: hidden.
        private string ReadResource(string Key) { throw HiddenData.Missing("resource " + Key, 0); }
    }

    public sealed partial class DALDARA_ClientWiseHolding
    {
        internal string LogId { get; set; }
        private const string ClassName = "DALDARA_ClientWiseHolding";
        private string SetConnection { get { throw HiddenData.Missing("connection text", 0); } }
        private string strMyDateFormat { get { throw HiddenData.Missing("date format", 0); } }
    }

    public sealed partial class DALDARA_ClientWiseTransaction
    {
        internal string LogId { get; set; }
    }

    public sealed partial class DALDARA_ClientWiseCombined_HTF
    {
        /// <summary>
        /// Has no setter of its own; it always mirrors LogId.
        /// </summary>
        private string WriteLog { get { return LogId; } }
        internal string LogId { get; set; }
    }

    public sealed partial class DALDARA_TrialBalance
    {
        /// <summary>
        /// Both flags start false.
        /// </summary>
        internal bool AFl_IncludeCrAndDrBalanceSeparately { get; set; }
        internal bool AFl_ShowAccountsWithNoBalance { get; set; }
        // Its callers read true as a message that reports no error: the executors start one with
        // "Success", and the ClientWiseHoldingPattern child leaves it empty.
        private static bool IsErrorMessage(string Message) { return string.IsNullOrEmpty(Message) || Message.StartsWith("Success"); }
    }
}

namespace sydaRio.Class.Utility
{
    internal static partial class Constants
    {
        internal static string strRNTError { get { throw Support.HiddenData.Missing("constant strRNTError", 0); } }
    }
}
