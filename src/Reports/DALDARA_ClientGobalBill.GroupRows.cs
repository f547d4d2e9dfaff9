/*
 * Collapses one group of report rows into a single aggregated row, either a summary row or a total
 * row, shaped by the shared reportTable. Each builder creates a blank row and fills a fixed list
 * of columns in turn. Key and detail columns take the group's largest value, one column its
 * smallest, one amount column the decimal sum, one column the row count, and the rest fixed
 * integers from the embedded store. The readers that pull each column out of a source row are
 * created as delegates on first use and kept in static fields of ColumnSelectors, so every later
 * group reuses them.
 */
using System;
using System.Data;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using System.IO;

using Support;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientGobalBill : Utility.DALDARA_Connection
    {



        /// <summary>
        /// This function create summary rowfor all client . 
        /// </summary>
        /// <param name="clientWiseBill"></param>  
        /// <returns>return  row .</returns>
        private DataRow BuildGroupSummaryRow(IGrouping<object, DataRow> clientWiseBill)
        {

            // The row gets its columns from reportTable, and this method only fills it and returns
            // it, so the caller decides where it goes.
            DataRow rw = SingletonHolder67.CreateRow(reportTable);

            // Taking Max over the group makes the result independent of row order. Max with an
            // object selector uses the default comparer, so the values must be comparable with
            // each other, and null values are skipped. The ?? assignment builds the delegate only
            // when the static field is still null, so it is created on the first call and reused
            // after that.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197329), clientWiseBill.Max(ColumnSelectors.GroupKeySelector ?? (ColumnSelectors.GroupKeySelector = ColumnSelectors.Instance.GetGroupKey)));

            // The secondary and tertiary keys are each maximised across the group and then passed
            // as the first and second arguments of a format string read from the store, which
            // merges them into one text value.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197352), string.Format(EmbeddedStringReader.ReadString(197385), clientWiseBill.Max(ColumnSelectors.SecondaryKeySelector ?? (ColumnSelectors.SecondaryKeySelector = ColumnSelectors.Instance.GetSecondaryKey)), clientWiseBill.Max(ColumnSelectors.TertiaryKeySelector ?? (ColumnSelectors.TertiaryKeySelector = ColumnSelectors.Instance.GetTertiaryKey))));

            // This column gets a fixed integer from the embedded store rather than anything
            // derived from the group's rows.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197406), EmbeddedBlobReader.ReadInt(6748));

            // These four detail columns each keep the largest value found across the group,
            // compared the same way as the key column.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197425), clientWiseBill.Max(ColumnSelectors.ValueSelectorOne ?? (ColumnSelectors.ValueSelectorOne = ColumnSelectors.Instance.ReadFirstValue)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197446), clientWiseBill.Max(ColumnSelectors.ValueSelectorTwo ?? (ColumnSelectors.ValueSelectorTwo = ColumnSelectors.Instance.ReadSecondValue)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197485), clientWiseBill.Max(ColumnSelectors.ValueSelectorThree ?? (ColumnSelectors.ValueSelectorThree = ColumnSelectors.Instance.ReadThirdValue)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197512), clientWiseBill.Max(ColumnSelectors.ValueSelectorFour ?? (ColumnSelectors.ValueSelectorFour = ColumnSelectors.Instance.ReadFourthValue)));

            // Sum uses a decimal reader, so every row's value must convert to decimal. For
            // example, rows holding 10.50, 4.25 and 0 give 14.75.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197547), clientWiseBill.Sum(ColumnSelectors.AmountSelectorOne ?? (ColumnSelectors.AmountSelectorOne = ColumnSelectors.Instance.ReadFirstAmount)));

            // The number of rows in the group is written into the same column that GetRowCount
            // reads.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197568), SingletonHolder98.CountRows(clientWiseBill));


            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197591), clientWiseBill.Max(ColumnSelectors.ValueSelectorFive ?? (ColumnSelectors.ValueSelectorFive = ColumnSelectors.Instance.ReadFifthValue)));

            // This is the one column kept at its smallest value. For example, rows holding 3, 1
            // and 2 give 1.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197610), clientWiseBill.Min(ColumnSelectors.MinSelectorOne ?? (ColumnSelectors.MinSelectorOne = ColumnSelectors.Instance.ReadSixthValue)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197653), clientWiseBill.Max(ColumnSelectors.ValueSelectorSix ?? (ColumnSelectors.ValueSelectorSix = ColumnSelectors.Instance.ReadSeventhValue)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197692), clientWiseBill.Max(ColumnSelectors.ValueSelectorSeven ?? (ColumnSelectors.ValueSelectorSeven = ColumnSelectors.Instance.ReadEighthValue)));

            // From here to the end, each column gets its own fixed integer from the store, so none
            // of these values depend on the group.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197717), EmbeddedBlobReader.ReadInt(6752));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197738), EmbeddedBlobReader.ReadInt(6756));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197763), EmbeddedBlobReader.ReadInt(6760));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197784), EmbeddedBlobReader.ReadInt(6764));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197809), EmbeddedBlobReader.ReadInt(6768));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197830), EmbeddedBlobReader.ReadInt(6772));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197855), EmbeddedBlobReader.ReadInt(6776));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197876), EmbeddedBlobReader.ReadInt(6780));

            // The summary row writes this last column, but BuildGroupTotalRow never sets it, so on
            // total rows it keeps whatever CreateRow gave it.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(177847), EmbeddedBlobReader.ReadInt(6784));

            // The row is returned filled in; nothing in this method adds it to reportTable.
            return rw;

        }


        /// <summary>
        /// This function create total row for all client . 
        /// </summary>
        /// <param name="clientWiseBill"></param>  
        /// <returns>return total row .</returns>
        private DataRow BuildGroupTotalRow(IGrouping<object, DataRow> clientWiseBill)
        {

            // The total row starts from the same table shape as the summary row, so both kinds fit
            // the same report.
            DataRow rw = SingletonHolder67.CreateRow(reportTable);

            // This writes the same first column as the summary row but through a different reader,
            // so a group's summary and total rows can hold different values here.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197329), clientWiseBill.Max(ColumnSelectors.GroupCountSelector ?? (ColumnSelectors.GroupCountSelector = ColumnSelectors.Instance.ReadTenthValue)));

            // The total row puts a fixed text from the store in the column where the summary row
            // puts the formatted pair of keys.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197352), EmbeddedStringReader.ReadString(197901));
            // This is a fixed integer, read from a different offset than the summary row's value
            // for the same column.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197406), EmbeddedBlobReader.ReadInt(6788));

            // These detail columns mirror the summary row's, each using its own alternative reader
            // and keeping the group maximum.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197425), clientWiseBill.Max(ColumnSelectors.ValueSelectorEight ?? (ColumnSelectors.ValueSelectorEight = ColumnSelectors.Instance.ReadFirstValueAlt)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197446), clientWiseBill.Max(ColumnSelectors.ValueSelectorNine ?? (ColumnSelectors.ValueSelectorNine = ColumnSelectors.Instance.ReadSecondValueAlt)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197485), clientWiseBill.Max(ColumnSelectors.ValueSelectorTen ?? (ColumnSelectors.ValueSelectorTen = ColumnSelectors.Instance.ReadThirdValueAlt)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197512), clientWiseBill.Max(ColumnSelectors.ValueSelectorEleven ?? (ColumnSelectors.ValueSelectorEleven = ColumnSelectors.Instance.ReadFourthValueAlt)));

            // The amount is summed through a second decimal reader, so the total row can add up a
            // different source value than the summary row.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197547), clientWiseBill.Sum(ColumnSelectors.AmountSelectorTwo ?? (ColumnSelectors.AmountSelectorTwo = ColumnSelectors.Instance.ReadSecondAmount)));

            // The row count is computed exactly as in the summary row.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197568), SingletonHolder98.CountRows(clientWiseBill));


            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197591), clientWiseBill.Max(ColumnSelectors.ValueSelectorTwelve ?? (ColumnSelectors.ValueSelectorTwelve = ColumnSelectors.Instance.ReadFifthValueAlt)));

            // This mirrors the summary row's single minimum column, using the alternative reader.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197610), clientWiseBill.Min(ColumnSelectors.MinSelectorTwo ?? (ColumnSelectors.MinSelectorTwo = ColumnSelectors.Instance.ReadSixthValueAlt)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197653), clientWiseBill.Max(ColumnSelectors.ValueSelectorThirteen ?? (ColumnSelectors.ValueSelectorThirteen = ColumnSelectors.Instance.ReadSeventhValueAlt)));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197692), clientWiseBill.Max(ColumnSelectors.ValueSelectorFourteen ?? (ColumnSelectors.ValueSelectorFourteen = ColumnSelectors.Instance.ReadEighthValueAlt)));

            // The fixed integers come from offsets separate from the summary row's, so each column
            // can hold a different constant on the two row kinds.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197717), EmbeddedBlobReader.ReadInt(6792));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197738), EmbeddedBlobReader.ReadInt(6796));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197763), EmbeddedBlobReader.ReadInt(6800));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197784), EmbeddedBlobReader.ReadInt(6804));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197809), EmbeddedBlobReader.ReadInt(6808));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197830), EmbeddedBlobReader.ReadInt(6812));

            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197855), EmbeddedBlobReader.ReadInt(6816));

            // This is the last column the total row writes, one fewer than the summary row.
            StaticHolder082.SetValue(rw, EmbeddedStringReader.ReadString(197876), EmbeddedBlobReader.ReadInt(6820));

            return rw;

        }

        [Serializable]
        internal sealed partial class ColumnSelectors
        {
            /// <summary>
            /// These fields form a lazy cache of column readers, each filled on first use by the
            /// builders' ?? assignment. They are not readonly, so assigning one from elsewhere
            /// changes what every later row reads for that column.
            /// </summary>
            public static Func<DataRow, object> RowKeySelector;
            public static Func<DataRow, object> GroupKeySelector;
            public static Func<DataRow, object> SecondaryKeySelector;
            public static Func<DataRow, object> TertiaryKeySelector;
            public static Func<DataRow, object> ValueSelectorOne;
            public static Func<DataRow, object> ValueSelectorTwo;
            public static Func<DataRow, object> ValueSelectorThree;
            public static Func<DataRow, object> ValueSelectorFour;
            public static Func<DataRow, decimal> AmountSelectorOne;
            public static Func<DataRow, object> ValueSelectorFive;
            public static Func<DataRow, object> MinSelectorOne;
            public static Func<DataRow, object> ValueSelectorSix;
            public static Func<DataRow, object> ValueSelectorSeven;
            public static Func<DataRow, object> UnusedSelector;
            public static Func<DataRow, object> GroupCountSelector;
            public static Func<DataRow, object> ValueSelectorEight;
            public static Func<DataRow, object> ValueSelectorNine;
            public static Func<DataRow, object> ValueSelectorTen;
            public static Func<DataRow, object> ValueSelectorEleven;
            public static Func<DataRow, decimal> AmountSelectorTwo;
            public static Func<DataRow, object> ValueSelectorTwelve;
            public static Func<DataRow, object> MinSelectorTwo;
            public static Func<DataRow, object> ValueSelectorThirteen;
            public static Func<DataRow, object> ValueSelectorFourteen;

            /// <summary>
            /// This is the single shared instance that every cached delegate is bound to. It is
            /// created once, when the class's static fields are initialised.
            /// </summary>
            public static readonly ColumnSelectors Instance = InstanceHolder1082.Create();

            /// <summary>
            /// This reads the row-count column by name, the same name the builders write the group
            /// count into.
            /// </summary>
            internal object GetRowCount(DataRow row)
            {
                return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197568));
            }

            /// <summary>
            /// This reads the column that both builders also write as their first value, so the
            /// aggregated rows carry the key under the same name as the source rows.
            /// </summary>
            internal object GetGroupKey(DataRow row)
            {
                return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(197329));
            }

            /// <summary>
            /// This reads a column that neither builder writes directly; its value reaches the
            /// report only through the summary row's combined text column.
            /// </summary>
            internal object GetSecondaryKey(DataRow row)
            {
                return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(750501));
            }

            /// <summary>
            /// Like the secondary key, this value appears only as the second argument of the
            /// summary row's formatted text.
            /// </summary>
            internal object GetTertiaryKey(DataRow row)
            {
                return SingletonHolder033.GetValue(row, EmbeddedStringReader.ReadString(750558));
            }
        }

    }
}
