/*
 * Runs two client-master queries against the database and returns their results as DataTables,
 * with success or failure written back through a ref message string. ClientMasterQuery fetches the
 * client list, can drop rows whose login field matches a fixed set of values, inserts two fixed
 * rows, and then sets a flag column on rows named in an XML list tied to the encrypted user name.
 * ClientMasterQueryResult turns a selection table and optional range filters into one SQL
 * statement and runs it. Both methods store the connection credentials, pass MethodCheck, build
 * query text from numbered EmbeddedStringReader entries, and judge each ExecuteQuery by the first
 * two characters of its message.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace sydaRio.Class.Masters
{
    /// <summary>
    /// Adds client-master queries to the connection members inherited from DALDARA_Connection, such
    /// as credentials, MethodCheck, ExecuteQuery and BuildErrorMessage.
    /// </summary>
    public sealed class DALDARA_ClientMasterQuery : DALDARA_Connection
    {
        /// <summary>
        /// Numbers passed one by one to EmbeddedStringReader.ReadString; the texts are joined in
        /// array order, so that order is the order of the query text.
        /// </summary>
        private static readonly int[] ClientMasterQueryParts =
        {
            653947, 654030, 33889, 654151, 654264, 654299, 293613, 654412, 654525, 34046,
            71226, 654560, 654710, 654765, 654828, 654883, 654976, 655071, 655166, 655285,
            655378, 655471, 655586, 655695, 655808, 655919, 656036, 656133, 656226, 656335,
            656434, 656525, 656612, 656727, 656828, 656933, 657030, 657123
        };

        /// <summary>
        /// Each number is read as a string and compared with one column of every row; a row that
        /// equals any of these is removed unless masking is turned off.
        /// </summary>
        private static readonly int[] MaskedLoginFlags =
        {
            657251, 657284, 657311, 657340, 657377, 657404, 657429, 657462, 657505, 657546,
            657589, 657630, 657673, 657714, 657733, 657752, 657777, 657802, 657833, 657864,
            657895, 657926, 657957, 657988, 658031, 658062, 658105, 658136, 658179, 658210,
            658253, 658294, 658337, 658378, 658421
        };

        /// <summary>
        /// Joined in order to form the start of the second query in ClientMasterQuery; the escaped,
        /// encrypted user name is appended after them.
        /// </summary>
        private static readonly int[] PackageQueryParts =
        {
            658625, 658650, 658715, 658766, 658881
        };

        /// <summary>
        /// Joined in order into SelectQuery in ClientMasterQueryResult, with the firm number
        /// appended after the last part.
        /// </summary>
        private static readonly int[] ClientMasterResultQueryParts =
        {
            659617, 659718, 659833, 659985, 660129, 660244, 660396, 660540, 660704, 660880,
            661048, 661159, 661309, 661451, 661562, 661712, 661854, 662010, 662216, 662319,
            662440, 662584, 662778, 662930, 663033, 663150, 663298, 663480, 663640, 663842,
            663961, 664109, 664220, 664370, 664518, 664660, 664804, 664970, 665128, 665251,
            665407, 665555, 665662, 665810, 665956, 666132, 666288, 666460, 666624, 666751,
            666909, 667059, 667158, 667310, 667440, 667539, 667675, 667825, 667952, 668098,
            668254, 668384, 668526, 668645, 668787, 668898
        };

        public DALDARA_ClientMasterQuery()
        {
        }

        /// <summary>
        /// Returns null when MethodCheck fails, an empty table on any other failure, and the
        /// adjusted client table on success, so callers must handle both null and empty results.
        /// </summary>
        public DataTable ClientMasterQuery(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, 
            bool IsDisableMask, ref string ClientMasterQuery_ErrorMessage)
        {
            DataTable result;

            try
            {
                result = new DataTable();
                // Stored on the inherited connection properties before the check and both queries
                // run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ClientMasterQuery_ErrorMessage))
                {
                    return null;
                }

                StringBuilder sbQuery = new StringBuilder();

                foreach (int queryPart in ClientMasterQueryParts)
                {
                    sbQuery.Append(EmbeddedStringReader.ReadString(queryPart));
                }

                result = ExecuteQuery(sbQuery.ToString(), ref ClientMasterQuery_ErrorMessage);

                // Success is judged only by the first two characters of the error message. This
                // assumes ExecuteQuery always leaves a message of at least two characters,
                // because Substring throws on a shorter string and the outer catch then takes
                // over.
                if (string.Compare(ClientMasterQuery_ErrorMessage.Substring(0, 2), EmbeddedStringReader.ReadString(1692)) != 0)
                {
                    // The partly built result is dropped, and the message holds the query error
                    // plus the stack trace at this point.
                    ClientMasterQuery_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(657150), 
                        ClientMasterQuery_ErrorMessage, GetStackTrace());

                    return new DataTable();
                }
                // Reset to the success text because the second query writes to the same ref
                // variable, and its check reads that variable again.
                ClientMasterQuery_ErrorMessage = EmbeddedStringReader.ReadString(1692);

                result.TableName = EmbeddedStringReader.ReadString(657195);

                if (!IsDisableMask)
                {
                    // Matches are gathered first and removed in a second loop, because removing
                    // rows from result.Rows while enumerating it makes the enumerator throw.
                    List<DataRow> matchingRows = new List<DataRow>();
                    foreach (DataRow dataRow in result.Rows)
                    {
                        foreach (int loginFlag in MaskedLoginFlags)
                        {
                            if (dataRow.Field<string>(EmbeddedStringReader.ReadString(657230)) == EmbeddedStringReader.ReadString(loginFlag))
                            {
                                matchingRows.Add(dataRow);
                            }
                        }
                    }

                    foreach (DataRow row in matchingRows)
                    {
                        result.Rows.Remove(row);
                    }
                }

                // Two fixed rows are built with column indexes and values read from the embedded
                // readers and are inserted at positions from EmbeddedBlobReader, so they come
                // before or among the queried rows rather than after them.
                DataRow Data = result.NewRow();

                Data[EmbeddedBlobReader.ReadInt(20560)] = EmbeddedStringReader.ReadString(658462);
                Data[EmbeddedBlobReader.ReadInt(20564)] = EmbeddedStringReader.ReadString(658481);
                Data[EmbeddedBlobReader.ReadInt(20568)] = EmbeddedStringReader.ReadString(408007);
                Data[EmbeddedBlobReader.ReadInt(20572)] = string.Empty;
                Data[EmbeddedBlobReader.ReadInt(20576)] = string.Empty;
                Data[EmbeddedBlobReader.ReadInt(20580)] = EmbeddedStringReader.ReadString(658540);

                result.Rows.InsertAt(Data, EmbeddedBlobReader.ReadInt(20584));

                Data = result.NewRow();

                Data[EmbeddedBlobReader.ReadInt(20588)] = EmbeddedStringReader.ReadString(658543);
                Data[EmbeddedBlobReader.ReadInt(20592)] = EmbeddedStringReader.ReadString(658566);
                Data[EmbeddedBlobReader.ReadInt(20596)] = EmbeddedStringReader.ReadString(408007);
                Data[EmbeddedBlobReader.ReadInt(20600)] = string.Empty;
                Data[EmbeddedBlobReader.ReadInt(20604)] = string.Empty;
                Data[EmbeddedBlobReader.ReadInt(20608)] = EmbeddedStringReader.ReadString(658540);

                result.Rows.InsertAt(Data, EmbeddedBlobReader.ReadInt(20612));

                sbQuery.Clear();
                foreach (int queryPart in PackageQueryParts)
                {
                    sbQuery.Append(EmbeddedStringReader.ReadString(queryPart));
                }
                // The user name is encrypted first and its quotes are then doubled, so the escaped
                // text is what sits between the two fragments.
                sbQuery.Append(EmbeddedStringReader.ReadString(658958) + EscapeSqlValue(SELVOTECDataSecurity.Encrypt(UserName)) + EmbeddedStringReader.ReadString(8258));

                // This overwrites the message left by the first query, so the check below judges
                // the second query alone.
                var Temp2 = ExecuteQuery(sbQuery.ToString(), ref ClientMasterQuery_ErrorMessage);

                try
                {

                    // An early return here still disposes Temp2 through the outer finally.
                    if (string.Compare(ClientMasterQuery_ErrorMessage.Substring(0, 2), EmbeddedStringReader.ReadString(1692)) != 0)
                    {
                        ClientMasterQuery_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(657150),
                            ClientMasterQuery_ErrorMessage, GetStackTrace());

                        return new DataTable();
                    }

                    if (Temp2 != null)
                    {
                        if (Temp2.Rows.Count > 0)
                        {
                            DataTable Adds = new DataTable();
                            try
                            {
                                XmlReaderSettings settings = new XmlReaderSettings { XmlResolver = null };
                                // Only the byte array in the first row is read as XML, and any
                                // other rows are ignored; with XmlResolver set to null, external
                                // resources named in the XML are not fetched.
                                Adds.ReadXml(XmlReader.Create(new MemoryStream(Temp2.Rows[0].Field<byte[]>(EmbeddedStringReader.ReadString(658997))), settings));

                                foreach (DataRow T1 in Adds.Rows)
                                {
                                    // Convert.ToInt32 throws on a DBNull or non-numeric value,
                                    // which sends control to the outer catch, and the caller then
                                    // receives an empty table.
                                    if (Convert.ToInt32(T1[EmbeddedStringReader.ReadString(659010)]) == 1)
                                    {
                                        // Only the first matching client row gets the flag; when
                                        // no row matches, the entry is skipped.
                                        DataRow[] Temp3 = result.Select(string.Format(EmbeddedStringReader.ReadString(659029), T1.Field<string>(EmbeddedStringReader.ReadString(659066))));
                                        if (Temp3.Length != 0)
                                        {
                                            Temp3[0][EmbeddedStringReader.ReadString(659010)] = 1;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if (Adds != null)
                                {
                                    Adds.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (Temp2 != null)
                    {
                        Temp2.Dispose();
                    }
                }

                ClientMasterQuery_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return result;

            }
            catch (Exception ex)
            {
                // Any exception, including a message shorter than two characters, ends here with a
                // built error text and an empty table.
                ClientMasterQuery_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20648),
                    EmbeddedStringReader.ReadString(659087), EmbeddedStringReader.ReadString(657195));
                return new DataTable();
            }
        }

        /// <summary>
        /// Builds one statement from a code list, a fixed select with the firm number, and
        /// condition fragments, then runs it; MethodCheck failure returns null, and every other
        /// failure returns an empty table.
        /// </summary>
        public DataTable ClientMasterQueryResult(string UserName, string Password, string DataString, int FirmNumber, string BranchCode, string FromFamilyCode, 
            string ToFamilyCode, string GroupCode, string FromClientCode, string ToClientCode, object SelectionList, string FiredFrom, 
            ref string ClientMasterQuery_ErrorMessage)
        {
            // Holds the date parsed from a selection value; the name does not refer to a returned
            // table.
            DateTime result;

            try
            {
                var dt = new DataTable();
                // ExecuteQuery reports into this local, so the ref message only ever gets the
                // formatted failure or the success text.
                string ErrorMessage = string.Empty;

                StringBuilder SbQuery = new StringBuilder();
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                if(!this.MethodCheck(FiredFrom, FirmNumber, ref ClientMasterQuery_ErrorMessage))
                {
                    return null;
                }

                // The conversion goes through dynamic, so a SelectionList that is not a DataTable
                // fails at run time, and a null one fails on .Rows; either exception reaches the
                // outer catch.
                DataTable SelectionListDataTable = (DataTable)(dynamic)SelectionList;

                string ClientCode = string.Empty;
                string SelectQuery = string.Empty;
                string Conditions = string.Empty;
                string AC_TYPE = string.Empty;

                foreach (DataRow selection in SelectionListDataTable.Rows)
                {
                    string code = selection.Field<string>(EmbeddedStringReader.ReadString(659066));
                    string segmentCode = selection.Field<string>(EmbeddedStringReader.ReadString(659281));
                    string controlType = selection.Field<string>(EmbeddedStringReader.ReadString(659296));
                    string value = selection.Field<string>(EmbeddedStringReader.ReadString(659382));

                    // Every selection row adds to the code list, even one with a blank segment
                    // code.
                    ClientCode += string.Format(EmbeddedStringReader.ReadString(659219), EscapeSqlValue(code),
                        EscapeSqlValue(selection.Field<string>(EmbeddedStringReader.ReadString(659246))));

                    // Rows with a blank segment code add no condition, and so do rows whose
                    // control type matches none of the three checked.
                    if (!string.IsNullOrWhiteSpace(segmentCode))
                    {
                        if (controlType == EmbeddedStringReader.ReadString(408007))
                        {
                            // Segment codes are compared after ToLower, so differences in case do
                            // not change which format is picked.
                            if (segmentCode.ToLower() == EmbeddedStringReader.ReadString(659315).ToLower() ||
                                segmentCode.ToLower() == EmbeddedStringReader.ReadString(659324).ToLower())
                            {
                                Conditions += string.Format(EmbeddedStringReader.ReadString(659341), EscapeSqlValue(code), EscapeSqlValue(segmentCode), EscapeSqlValue(value));
                            }
                            else if (segmentCode.ToLower() == EmbeddedStringReader.ReadString(659403).ToLower())
                            {
                                Conditions += string.Format(EmbeddedStringReader.ReadString(659420), EscapeSqlValue(code));
                            }
                            else
                            {
                                Conditions += string.Format(EmbeddedStringReader.ReadString(659451), EscapeSqlValue(code), EscapeSqlValue(segmentCode), EscapeSqlValue(value));
                            }
                        }
                        else if (controlType == EmbeddedStringReader.ReadString(3532))
                        {
                            Conditions += string.Format(EmbeddedStringReader.ReadString(659490), EscapeSqlValue(code), EscapeSqlValue(segmentCode), EscapeSqlValue(value));
                        }
                        else if (controlType == EmbeddedStringReader.ReadString(3560))
                        {
                            // The value must match the exact format from the reader under the
                            // invariant culture; the parsed DateTime is then handed to
                            // string.Format, which renders it according to that format item.
                            if (DateTime.TryParseExact(value, EmbeddedStringReader.ReadString(31213), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                            {
                                Conditions += string.Format(EmbeddedStringReader.ReadString(659525), EscapeSqlValue(code), EscapeSqlValue(segmentCode), result);
                            }
                            else
                            {
                                // One bad date stops the whole method and returns the empty table
                                // without running any query.
                                ClientMasterQuery_ErrorMessage = EmbeddedStringReader.ReadString(659588);
                                return dt;
                            }
                        }
                    }
                }

                // Cuts fixed counts from the joined code list, set by EmbeddedBlobReader; an empty
                // selection table leaves ClientCode empty, and then this call can throw into the
                // outer catch.
                ClientCode = ClientCode.Substring(EmbeddedBlobReader.ReadInt(20660), ClientCode.Length - EmbeddedBlobReader.ReadInt(20664));

                foreach (int queryPart in ClientMasterResultQueryParts)
                {
                    SelectQuery += EmbeddedStringReader.ReadString(queryPart);
                }
                SelectQuery = SelectQuery + EmbeddedStringReader.ReadString(669110) + FirmNumber.ToString();

                // CombinedText is read here but is not set in this method; only non-whitespace
                // text adds a condition.
                if (!string.IsNullOrWhiteSpace(CombinedText))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(72369),
                        EscapeSqlValue(CombinedText));
                }

                // Each optional filter adds one escaped condition when it is not blank and is
                // skipped otherwise, so filters can be given in any mix.
                if (!string.IsNullOrWhiteSpace(BranchCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669191), EscapeSqlValue(BranchCode));
                }

                if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669278), EscapeSqlValue(FromFamilyCode));
                }

                if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669367), EscapeSqlValue(ToFamilyCode));
                }

                if (!string.IsNullOrWhiteSpace(GroupCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669456), EscapeSqlValue(GroupCode));
                }

                if (!string.IsNullOrWhiteSpace(FromClientCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669541), EscapeSqlValue(FromClientCode));
                }

                if (!string.IsNullOrWhiteSpace(ToClientCode))
                {
                    Conditions += string.Format(EmbeddedStringReader.ReadString(669630), EscapeSqlValue(ToClientCode));
                }

                // The order is fixed: a leading fragment, the code list, the select with the firm
                // number, AC_TYPE, and then all conditions, so each condition lands after the
                // firm-number clause.
                SbQuery.Append(EmbeddedStringReader.ReadString(669719));
                SbQuery.Append(ClientCode);
                SbQuery.Append(SelectQuery);
                SbQuery.Append(AC_TYPE);
                SbQuery.Append(Conditions);

                var FqueryRes = ExecuteQuery(SbQuery.ToString(), ref ErrorMessage);
                dt = FqueryRes;

                // ErrorMessage starts empty, so if ExecuteQuery leaves it shorter than two
                // characters, Substring throws and the catch below handles it.
                if (string.Compare(ErrorMessage.Substring(0, 2), EmbeddedStringReader.ReadString(1692)) != 0)
                {
                    ClientMasterQuery_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(669754),
                        ErrorMessage, GetStackTrace());
                    return new DataTable();
                }

                ClientMasterQuery_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                // The table name is set only on success, because the failure paths return new
                // unnamed tables.
                dt.TableName = EmbeddedStringReader.ReadString(657195);
                return dt;

            }
            catch(Exception ex)
            {
                ClientMasterQuery_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20680),
                    EmbeddedStringReader.ReadString(659087), EmbeddedStringReader.ReadString(669801));

                return new DataTable();
            }
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil; null is returned as null, and the
        /// caller's format then places an empty value.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Environment.StackTrace is taken on the current thread when this is called, so its top
        /// frames include this helper and the calling method.
        /// </summary>
        private static string GetStackTrace()
        {
            // Where the failure was met, for the error message.
            return Environment.StackTrace;
        }
    }
}
