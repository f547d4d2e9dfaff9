using System;
using System.Data;
using Support;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// The query state of the debtors/creditors ageing jobs (.2, and .3 that named it
    /// AgeingRequestState): the caller's login, firm, dates and filters as the jobs copy them in,
    /// and the holding-date balances that FillTable loads on a worker task.
    /// </summary>
    internal class DebtorsQuery
    {
        // The jobs put UserName, Password and DataString into these three, in this order.
        internal string CompanyCode;
        internal string BranchCode;
        internal string UserName;
        internal int Period;
        internal DateTime? FromDate;
        internal DateTime? ToDate;
        internal string CurrencyCode;
        internal string Reference;
        /// <summary>
        /// FillTable fills this from a worker task, so the caller reads it only after that task has
        /// finished.
        /// </summary>
        internal DataTable Table;
        internal string Message;

        // The holding-date balance query is not in this source.
        internal void FillTable() { throw HiddenData.Missing("query", 0); }
    }

    /// <summary>
    /// The query state of DebitorsCreditorsAgeingAnalysisOnNewFormat (.4): the state above with
    /// the ageing limits, and the three tables its worker tasks fill.
    /// </summary>
    internal sealed class AgeingDetailQuery : DebtorsQuery
    {
        internal DALDARA_DebitorsCreditorsAgeingAnalysis Report;
        internal DateTime AsOfDate;
        /// <summary>
        /// Plain ints that default to 0; nothing here checks their order or range.
        /// </summary>
        internal int AgeLimit1, AgeLimit2, AgeLimit3, AgeLimit4, AgeLimit5, AgeLimit6;
        internal int AgeLimit7, AgeLimit8, AgeLimit9, AgeLimit10, AgeLimit11, AgeLimit12;
        // DrCr and FinancialYear.
        internal string AccountFrom;
        internal string AccountTo;
        internal string CustomerGroup;
        internal string SalesPerson;
        internal string Region;
        /// <summary>
        /// Defaults to 0 when a job does not set it.
        /// </summary>
        internal decimal CreditLimit;
        internal string ReportTitle;
        internal DataTable ResultTable;
        internal DataTable DetailTable;
        internal DataTable SummaryTable;
        internal string DetailMessage;
        internal string SummaryMessage;

        // The balance, detail and summary queries are not in this source.
        internal void FillResultTable() { throw HiddenData.Missing("query", 0); }
        /// <summary>
        /// Like FillResultTable, these always throw NotSupportedException, so any task that runs
        /// one ends with that exception.
        /// </summary>
        internal void FillDetailTable() { throw HiddenData.Missing("query", 0); }
        internal void FillSummaryTable() { throw HiddenData.Missing("query", 0); }
    }

    /// <summary>
    /// The actions .4 starts in a task slot that has no work: a library shows no message.
    /// </summary>
    internal sealed class MessageHandlers
    {
        /// <summary>
        /// One shared instance. Both methods have empty bodies, so calling them from any thread
        /// changes nothing.
        /// </summary>
        internal static readonly MessageHandlers Instance = new MessageHandlers();

        internal void ShowInfoMessage() { }
        internal void ShowWarningMessage() { }
    }

    internal static class ObjectExtensions
    {
        // A database value as a decimal, DBNull and null as 0.
        internal static decimal ToDecimalZ(this object Value) { return Clean.ToDecimal(Value); }
    }

    internal static class Clean
    {
        /// <summary>
        /// Null and DBNull give 0. Any other value goes through Convert.ToDecimal, so a non-numeric
        /// string throws FormatException and a type with no decimal conversion throws
        /// InvalidCastException. Strings are read in the current culture.
        /// </summary>
        internal static decimal ToDecimal(object Value) { return Value == null || Value is DBNull ? 0m : Convert.ToDecimal(Value); }
    }

    /// <summary>
    /// Values follow declaration order, Oracle 0 and SqlServer 1. Reordering the members changes
    /// the int that DataBaseType returns.
    /// </summary>
    internal enum DataBaseTypes { Oracle, SqlServer }

    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis
    {
        // The jobs run on Oracle.
        private int DataBaseType { get { return (int)DataBaseTypes.Oracle; } }

        // A date as an Oracle date literal.
        private static string FormatDate(DateTime Date)
        {
            // Keeps only the date and drops the time of day. The invariant culture keeps the text
            // matching the 'YYYY-MM-DD' mask whatever the thread culture.
            return "TO_DATE('" + Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','YYYY-MM-DD')";
        }

        // Copies the caller's login onto this report (FamilywiseDebitorsCreditorsAgeingAnalysis).
        internal void SetLoginProperty(DALDARA_Connection Source)
        {
            // A null Source throws before any field is copied. Null values copy across as null.
            OraUserName = Source.OraUserName;
            OraPassword = Source.OraPassword;
            OraDataString = Source.OraDataString;
        }

        // Appends each source row to the target: the source column SourceColumn into the target
        // column TargetColumn, every other source column into the target column of its name.
        private static void CopyData(DataTable Source, DataTable Target, int TargetColumn, int SourceColumn)
        {
            // An empty Source adds no rows. With Source columns A, B, C, SourceColumn 1 and
            // TargetColumn 0 into a target with columns X and C, X gets B, C gets C, and A is
            // dropped.
            foreach (DataRow SourceRow in Source.Rows)
            {
                // Target columns that are not copied keep the defaults that NewRow gives them.
                DataRow TargetRow = Target.NewRow();
                for (int index = 0; index < Source.Columns.Count; ++index)
                {
                    // The SourceColumn value goes only by position, even when the target also has
                    // a column of its name. An out-of-range TargetColumn throws
                    // IndexOutOfRangeException. If SourceColumn matches no index, every column
                    // copies by name.
                    if (index == SourceColumn) { TargetRow[TargetColumn] = SourceRow[index]; }
                    else if (Target.Columns.Contains(Source.Columns[index].ColumnName)) { TargetRow[Source.Columns[index].ColumnName] = SourceRow[index]; }
                }
                // Rows.Add throws if the filled row breaks a target constraint, such as a unique
                // or non-null column. Rows added before it stay in the target.
                Target.Rows.Add(TargetRow);
            }
        }
    }

    // The hidden texts of DebitorsCreditorsAgeingAnalysisOnBalance (.3): not part of this source.
    internal static class ldResources
    {
        /// <summary>
        /// Every getter throws NotSupportedException, and its message carries the member name, so a
        /// failure shows which property was read.
        /// </summary>
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_1 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_1", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_2 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_2", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_3 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_3", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_4 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_4", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_5 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_5", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_6 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_6", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_7 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_7", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_8 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_8", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_9 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_9", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_10 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_10", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_11 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_11", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_13 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_13", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_14 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_14", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_15 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_15", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_16 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_16", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_18 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_18", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_20 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_20", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_21 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_21", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_22 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_22", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_23 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_23", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_24 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_24", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_26 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_26", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_28 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_28", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_29 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_29", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_31 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_31", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_32 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_32", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_38 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_38", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_45 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_45", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_46 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_46", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_47 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_47", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_48 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_48", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_49 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_49", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_50 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_50", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_51 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_51", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_52 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_52", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_53 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_53", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_54 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_54", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_55 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_55", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_56 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_56", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_57 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_57", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_58 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_58", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_59 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_59", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_60 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_60", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_61 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_61", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_62 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_62", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_63 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_63", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_64 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_64", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_65 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_65", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_66 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_66", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_67 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_67", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_68 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_68", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_69 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_69", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_70 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_70", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_71 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_71", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_72 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_72", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_73 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_73", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_74 { get { throw HiddenData.Missing("resource DALDARA_DebitorsCreditorsAgeingAnalysis_74", 0); } }
    }

    internal static class ldConstants
    {
        /// <summary>
        /// Like ldResources, each getter throws, and the message names the member.
        /// </summary>
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_27 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_27", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_30 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_30", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_33 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_33", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_34 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_34", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_35 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_35", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_37 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_37", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_39 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_39", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_41 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_41", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_42 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_42", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_43 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_43", 0); } }
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_44 { get { throw HiddenData.Missing("constant DALDARA_DebitorsCreditorsAgeingAnalysis_44", 0); } }
    }

    internal static class ldMessages
    {
        /// <summary>
        /// Always throws NotSupportedException, and the message names the member.
        /// </summary>
        internal static string DALDARA_DebitorsCreditorsAgeingAnalysis_Message { get { throw HiddenData.Missing("message DALDARA_DebitorsCreditorsAgeingAnalysis_Message", 0); } }
    }
}

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_POARegister
    {
        /// <summary>
        /// Only null and "" count as empty; whitespace does not.
        /// </summary>
        private static bool IsStringEmptyORNull(string Text) { return string.IsNullOrEmpty(Text); }

        // The client name as the name filter takes it: without surrounding blanks.
        private static string FilterClientName(string ClientName) { return ClientName.Trim(); }
    }
}
