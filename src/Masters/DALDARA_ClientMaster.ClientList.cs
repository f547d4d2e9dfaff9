/*
 * Builds one SQL query text from a fixed sequence of stored fragments, then adds a clause for each
 * filter field that is set, with text values quote-escaped. The query runs through ExecuteQuery,
 * which fills clientTable1 and writes its status into clientLookupText1. The status is then
 * rewritten from its prefix and the table's row count. Any exception ends with clientLookupText1
 * holding a BuildErrorMessage result instead.
 */
#region [ USING NAMESPACE ]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using Support;
#endregion

namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        /// <summary>
        /// Fragments are appended strictly in array order and joined into one statement, so
        /// reordering or removing an entry changes the query text.
        /// </summary>
        private static readonly int[] ClientQueryTextIds =
        {
            199711, 199905, 200089, 200259, 200453, 200645, 200845, 201023, 201231, 201425,
            201629, 201819, 202007, 202211, 202401, 202607, 202803, 202991, 203191, 203359,
            203559, 203757, 635817, 204068, 204280, 204512, 204710, 204934, 205144, 205374,
            205578, 205816, 206008, 206174, 206356, 206540, 206720, 206904, 207088, 207278,
            207468, 207652, 207830, 208016, 208274, 208468, 208664, 208882, 209126, 209324,
            209564, 209806, 636005, 210333, 210537, 210751, 210993, 211419, 636285, 317299
        };

        #region[Subroutine for Fetch Client List]
        private void FetchClientList()
        {
            StringBuilder sbQuery = StaticHolder10.Create();
            try
            {
                foreach (int textId in ClientQueryTextIds)
                {
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(textId));
                }
                // ClientId2 is formatted into its template, and this clause is always present,
                // unlike the optional filters below.
                ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(636441), ClientId2));

                // CombinedText goes through a stored-text Replace rather than EscapeSqlText before
                // it is wrapped in its prefix and suffix.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(632537) + CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(212779)) + EmbeddedStringReader.ReadString(286375));
                }
                // Each call adds nothing when its value is null or empty. ClientName is the only
                // filter closed with a different suffix fragment.
                AppendTextFilter(sbQuery, 636492, extraText4, 8258);
                AppendTextFilter(sbQuery, 636539, extraText5, 8258);
                AppendTextFilter(sbQuery, 636588, extraText6, 8258);
                AppendTextFilter(sbQuery, 636637, extraText7, 8258);
                AppendTextFilter(sbQuery, 636682, ClientName, 286375);
                AppendTextFilter(sbQuery, 636731, extraText9, 8258);
                AppendTextFilter(sbQuery, 636792, extraText10, 8258);
                AppendTextFilter(sbQuery, 636853, City2, 8258);
                AppendTextFilter(sbQuery, 636902, ClientPhone, 8258);

                // A date clause is added only when HasValue accepts the field, and the date is
                // formatted into its stored template.
                if (StaticHolder139.HasValue(ref CreatedOn))
                {
                    ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(317633), CreatedOn));
                }
                if (StaticHolder139.HasValue(ref EndDate))
                {
                    ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(317732), EndDate));
                }
                if (!string.IsNullOrEmpty(ClientCode))
                {
                    // The array size and every slot index come from stored integers. Four stored
                    // fragments are interleaved with the escaped FullName, ClientCode and Phone2
                    // values before concatenation. Only ClientCode decides whether the block is
                    // added.
                    string[] codeParts = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(20188));
                    codeParts[EmbeddedBlobReader.ReadInt(20192)] = EmbeddedStringReader.ReadString(636951);
                    codeParts[EmbeddedBlobReader.ReadInt(20196)] = EscapeSqlText(FullName);
                    codeParts[EmbeddedBlobReader.ReadInt(20200)] = EmbeddedStringReader.ReadString(1980);
                    codeParts[EmbeddedBlobReader.ReadInt(20204)] = EscapeSqlText(ClientCode);
                    codeParts[EmbeddedBlobReader.ReadInt(20208)] = EmbeddedStringReader.ReadString(632859);
                    codeParts[EmbeddedBlobReader.ReadInt(20212)] = EscapeSqlText(Phone2);
                    codeParts[EmbeddedBlobReader.ReadInt(20216)] = EmbeddedStringReader.ReadString(8258);
                    ProtectedInstanceHolder102.Append(sbQuery, InstanceHolder029.Concat(codeParts));
                }
                // When active, seven further fragments are appended in order, with ClientId2,
                // ValidFrom and ValidTo formatted into three of them.
                if (IsActive)
                {
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(636968));
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(637019));
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(637082));
                    ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(6829), ClientId2));
                    ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(637163), ValidFrom));
                    ProtectedInstanceHolder102.Append(sbQuery, string.Format(EmbeddedStringReader.ReadString(637270), ValidTo));
                    ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(637377));
                }

                // ExecuteQuery returns the table and updates clientLookupText1 through ref, and
                // the checks below read that updated text.
                clientTable1 = ExecuteQuery(sbQuery.ToString(), ref clientLookupText1);
                // A leading substring of the status is compared with a stored text, and the
                // comparison ignores case when a stored integer is non-zero. If the status is
                // shorter than the substring range, Substring throws and the catch block sets the
                // error message.
                if (string.Compare(clientLookupText1.Substring(EmbeddedBlobReader.ReadInt(20220), EmbeddedBlobReader.ReadInt(20224)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20228) != 0) != 0)
                {
                    clientLookupText1 = string.Format(EmbeddedStringReader.ReadString(637390), clientLookupText1, SingletonHolder96.Current());
                }
                else if (ProtectedInstanceHolder052.Count(SingletonHolder029.Rows(clientTable1)) < EmbeddedBlobReader.ReadInt(20232))
                {
                    clientLookupText1 = string.Format(EmbeddedStringReader.ReadString(637427), SingletonHolder96.Current());
                }
                else
                {
                    // The status is normalised to the exact stored text only when the prefix
                    // matched and enough rows came back.
                    clientLookupText1 = EmbeddedStringReader.ReadString(1692);
                }
                clientTable1.TableName = EmbeddedStringReader.ReadString(228350);
            }
            catch (Exception ex)
            {
                // If ExecuteQuery throws, clientTable1 keeps its previous value, and only the
                // status text reports the failure.
                clientLookupText1 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20236), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(637516));
            }
        }

        /// <summary>
        /// The value is escaped and placed between the prefix and suffix read from their ids.
        /// </summary>
        private static void AppendTextFilter(StringBuilder sbQuery, int prefixId, string value, int suffixId)
        {
            if (!string.IsNullOrEmpty(value))
            {
                ProtectedInstanceHolder102.Append(sbQuery, EmbeddedStringReader.ReadString(prefixId) + EscapeSqlText(value) + EmbeddedStringReader.ReadString(suffixId));
            }
        }

        /// <summary>
        /// Doubling single quotes turns it's into it''s, so the value stays inside one SQL string
        /// literal. A null value is returned as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
