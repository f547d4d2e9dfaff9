using System;
using System.Data;
using Support;

namespace sydaRio.Class.Imports
{
    public sealed partial class DALDARA_ImportMaster
    {
        /// <summary>
        /// The customer shares the LD refresh asks SELVOTEC for; that service is not part of this
        /// source.
        /// </summary>
        private string GetSELVOTECShareByCustID()
        {
            throw new NotSupportedException("The SELVOTEC share service is not part of this source.");
        }
    }

    /// <summary>
    /// The table an import fills from its output file, one row per line.
    /// </summary>
    internal sealed class RowWriter
    {
        internal DataTable Table { get; set; }

        internal void AddRow(string[] Fields)
        {
            Table.Rows.Add(Fields);
        }

        internal void AppendRow(string[] Fields)
        {
            Table.LoadDataRow(Fields, true);
        }
    }

    /// <summary>
    /// Splits an output line on one of the two delimiters of the import files; both are hidden.
    /// </summary>
    internal sealed class Tokenizer
    {
        internal static readonly Tokenizer Instance = new Tokenizer();

        internal string[] SplitOnFirstDelimiter(string Line)
        {
            throw HiddenData.Missing("number", 0);
        }

        internal string[] SplitOnSecondDelimiter(string Line)
        {
            throw HiddenData.Missing("number", 0);
        }
    }
}
