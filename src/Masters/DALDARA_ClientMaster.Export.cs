/*
 * Builds two read queries as text, runs each through ExecuteQuery and keeps the returned table and
 * a status string in fields of the partial class. Both methods take the same path: a fixed prefix
 * from EmbeddedStringReader, then a fragment formatted with ClientId2, then optional filters
 * driven by ClientName, City2, ClientPhone, ClientCode, CreatedOn and EndDate. Each text value in
 * those filters goes through EscapeSqlLiteral before it is spliced in. ExportClientMaster fills
 * clientTable4 and clientLookupText4, and ExportClientDetails fills clientTable5 and
 * clientLookupText5, so the filter members must be set before either is called. Neither method
 * lets an exception escape; BuildErrorMessage turns it into the status text.
 */
using System;
using System.Text;
using Support;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Masters {
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection {

        private void ExportClientMaster()
            { try { StringBuilder _SqlPattern = new StringBuilder();
                // Append returns the same builder, so every _SqlPatternWhere variable here aliases
                // _SqlPattern. The fragments are joined in call order, and reordering these lines
                // reorders the query text.
                StringBuilder _SqlPatternWhere = _SqlPattern.Append(EmbeddedStringReader.Get(638894));
                StringBuilder _SqlPatternWhere1 = _SqlPattern.Append(EmbeddedStringReader.Get(638973));
                StringBuilder _SqlPatternWhere2 = _SqlPattern.Append(EmbeddedStringReader.Get(639012));
                StringBuilder _SqlPatternWhere3 = _SqlPattern.Append(EmbeddedStringReader.Get(639045));
                StringBuilder _SqlPatternWhere4 = _SqlPattern.Append(EmbeddedStringReader.Get(639152));
                // ClientId2 is placed through string.Format, so this fragment must hold a {0}
                // placeholder, or the value is dropped.
                StringBuilder _SqlPatternWhere5 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(639239), ClientId2));
                // Each text filter is added only when its member is neither null nor empty, so a
                // whitespace-only value still adds the filter. The escaped value sits between an
                // opening fragment and a closing fragment.
                if (!string.IsNullOrEmpty(ClientName)) { StringBuilder _SqlPatternWhere6 = _SqlPattern.Append(EmbeddedStringReader.Get(636682) + EscapeSqlLiteral(ClientName) + EmbeddedStringReader.Get(286375)); }
                if (!string.IsNullOrEmpty(City2)) { StringBuilder _SqlPatternWhere7 = _SqlPattern.Append(EmbeddedStringReader.Get(636853) + EscapeSqlLiteral(City2) + EmbeddedStringReader.Get(8258)); }
                if (!string.IsNullOrEmpty(ClientPhone)) { StringBuilder _SqlPatternWhere8 = _SqlPattern.Append(EmbeddedStringReader.Get(636902) + EscapeSqlLiteral(ClientPhone) + EmbeddedStringReader.Get(8258)); }
                // The array's size and slot positions come from EmbeddedBlobReader. Its slots
                // alternate between fixed fragments and the escaped FullName, ClientCode and
                // Phone2 values, and string.Concat joins them in slot order. Only ClientCode is
                // tested; FullName and Phone2 are placed as they are.
                if (!string.IsNullOrEmpty(ClientCode)) { string[] _DynamicData = StringArrayFactory.CreateArray(EmbeddedBlobReader.Lookup(20336));
                    _DynamicData[EmbeddedBlobReader.Lookup(20340)] = EmbeddedStringReader.Get(632848); _DynamicData[EmbeddedBlobReader.Lookup(20344)] = EscapeSqlLiteral(FullName);
                    _DynamicData[EmbeddedBlobReader.Lookup(20348)] = EmbeddedStringReader.Get(1980); _DynamicData[EmbeddedBlobReader.Lookup(20352)] = EscapeSqlLiteral(ClientCode);
                    _DynamicData[EmbeddedBlobReader.Lookup(20356)] = EmbeddedStringReader.Get(632859); _DynamicData[EmbeddedBlobReader.Lookup(20360)] = EscapeSqlLiteral(Phone2);
                    _DynamicData[EmbeddedBlobReader.Lookup(20364)] = EmbeddedStringReader.Get(29552); StringBuilder _SqlPatternWhere9 = _SqlPattern.Append(string.Concat(_DynamicData)); }
                // The date block is added once if either bound is set: an opening fragment, a
                // ClientId2 fragment, each bound that is present, then a closing fragment. With
                // only EndDate set, just the EndDate piece goes between the opening and closing
                // parts.
                if (CreatedOn.HasValue || EndDate.HasValue) { StringBuilder _SqlPatternWhere10 = _SqlPattern.Append(EmbeddedStringReader.Get(637724));
                    StringBuilder _SqlPatternWhere11 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(639294), ClientId2));
                    // The nullable dates are formatted by string.Format using the current
                    // culture's default DateTime text, so the query text depends on the thread
                    // culture.
                    if (CreatedOn.HasValue) { StringBuilder _SqlPatternWhere12 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(317633), CreatedOn)); } if (EndDate.HasValue) { StringBuilder _SqlPatternWhere13 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(317732), EndDate)); } StringBuilder _SqlPattern2 = _SqlPattern.Append(EmbeddedStringReader.Get(176898)); }
                // ExecuteQuery gets the status field by ref and can replace it. Substring throws
                // if that status is null or shorter than the looked-up range, and a null table
                // fails two lines down; each of these cases lands in the catch below.
                clientTable4 = ExecuteQuery(_SqlPattern.ToString(), ref clientLookupText4); if (string.Compare(clientLookupText4.Substring(EmbeddedBlobReader.Lookup(20368), EmbeddedBlobReader.Lookup(20372)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(20376) != 0) != 0) { clientLookupText4 = string.Format(EmbeddedStringReader.Get(639347), clientLookupText4, SingletonHolder96.Current()); }
                clientLookupText4 = EmbeddedStringReader.Get(1692);
                // This fixed fragment names the result table, and it differs from the one
                // ExportClientDetails uses.
                clientTable4.TableName = EmbeddedStringReader.Get(635588);
            } catch (Exception ex1) {
                // On any failure the status field holds BuildErrorMessage's text. clientTable4
                // keeps its earlier value, or whatever ExecuteQuery returned if the failure came
                // after that call.
                clientLookupText4 = BuildErrorMessage(ex1, EmbeddedBlobReader.Lookup(20380), EmbeddedStringReader.Get(635696), EmbeddedStringReader.Get(639380)); } }
        /// <summary>
        /// Builds the detail query in the same way as ExportClientMaster, but with a longer fixed
        /// prefix and its own ClientId2 fragment, and writes to clientTable5 and clientLookupText5.
        /// </summary>
        private void ExportClientDetails() { try { StringBuilder _SqlPattern = new StringBuilder();
                // As in ExportClientMaster, every Append returns the same builder, so the order of
                // these lines is the order of the query text.
                StringBuilder _SqlPatternWhere = _SqlPattern.Append(EmbeddedStringReader.Get(224311));
                StringBuilder _SqlPatternWhere1 = _SqlPattern.Append(EmbeddedStringReader.Get(224457));
                StringBuilder _SqlPatternWhere2 = _SqlPattern.Append(EmbeddedStringReader.Get(224582));
                StringBuilder _SqlPatternWhere3 = _SqlPattern.Append(EmbeddedStringReader.Get(224716));
                StringBuilder _SqlPatternWhere4 = _SqlPattern.Append(EmbeddedStringReader.Get(224936));
                StringBuilder _SqlPatternWhere5 = _SqlPattern.Append(EmbeddedStringReader.Get(639401));
                StringBuilder _SqlPatternWhere6 = _SqlPattern.Append(EmbeddedStringReader.Get(639522));
                StringBuilder _SqlPatternWhere7 = _SqlPattern.Append(EmbeddedStringReader.Get(165194));
                StringBuilder _SqlPatternWhere8 = _SqlPattern.Append(EmbeddedStringReader.Get(639605));
                StringBuilder _SqlPatternWhere9 = _SqlPattern.Append(EmbeddedStringReader.Get(639674));
                StringBuilder _SqlPatternWhere10 = _SqlPattern.Append(EmbeddedStringReader.Get(639731));
                StringBuilder _SqlPatternWhere11 = _SqlPattern.Append(EmbeddedStringReader.Get(639800));
                StringBuilder _SqlPatternWhere12 = _SqlPattern.Append(EmbeddedStringReader.Get(639851));
                StringBuilder _SqlPatternWhere13 = _SqlPattern.Append(EmbeddedStringReader.Get(639920));
                StringBuilder _SqlPatternWhere14 = _SqlPattern.Append(EmbeddedStringReader.Get(639959));
                StringBuilder _SqlPatternWhere15 = _SqlPattern.Append(EmbeddedStringReader.Get(640028));
                StringBuilder _SqlPatternWhere16 = _SqlPattern.Append(EmbeddedStringReader.Get(640069));
                StringBuilder _SqlPatternWhere17 = _SqlPattern.Append(EmbeddedStringReader.Get(640138));
                StringBuilder _SqlPatternWhere18 = _SqlPattern.Append(EmbeddedStringReader.Get(166553));
                StringBuilder _SqlPatternWhere19 = _SqlPattern.Append(EmbeddedStringReader.Get(640197));
                StringBuilder _SqlPatternWhere20 = _SqlPattern.Append(EmbeddedStringReader.Get(640228));
                StringBuilder _SqlPatternWhere21 = _SqlPattern.Append(EmbeddedStringReader.Get(225305));
                StringBuilder _SqlPatternWhere22 = _SqlPattern.Append(EmbeddedStringReader.Get(225447));
                StringBuilder _SqlPatternWhere23 = _SqlPattern.Append(EmbeddedStringReader.Get(225522));
                StringBuilder _SqlPatternWhere24 = _SqlPattern.Append(EmbeddedStringReader.Get(225575));
                // The fixed prefix ends here. The filter fragments below use the same ids as
                // ExportClientMaster, so keeping the two queries filtering alike means editing
                // both methods.
                StringBuilder _SqlPatternWhere25 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(640293), ClientId2));
                if (!string.IsNullOrEmpty(ClientName)) { StringBuilder _SqlPatternWhere26 = _SqlPattern.Append(EmbeddedStringReader.Get(636682) + EscapeSqlLiteral(ClientName) + EmbeddedStringReader.Get(286375)); }
                if (!string.IsNullOrEmpty(City2)) { StringBuilder _SqlPatternWhere27 = _SqlPattern.Append(EmbeddedStringReader.Get(636853) + EscapeSqlLiteral(City2) + EmbeddedStringReader.Get(8258)); }
                if (!string.IsNullOrEmpty(ClientPhone)) { StringBuilder _SqlPatternWhere28 = _SqlPattern.Append(EmbeddedStringReader.Get(636902) + EscapeSqlLiteral(ClientPhone) + EmbeddedStringReader.Get(8258)); }
                // Same clause layout as the master method, with the slot size and positions taken
                // from this method's own EmbeddedBlobReader entries.
                if (!string.IsNullOrEmpty(ClientCode)) { string[] _DynamicData = StringArrayFactory.CreateArray(EmbeddedBlobReader.Lookup(20384));
                    _DynamicData[EmbeddedBlobReader.Lookup(20388)] = EmbeddedStringReader.Get(632848); _DynamicData[EmbeddedBlobReader.Lookup(20392)] = EscapeSqlLiteral(FullName);
                    _DynamicData[EmbeddedBlobReader.Lookup(20396)] = EmbeddedStringReader.Get(1980); _DynamicData[EmbeddedBlobReader.Lookup(20400)] = EscapeSqlLiteral(ClientCode);
                    _DynamicData[EmbeddedBlobReader.Lookup(20404)] = EmbeddedStringReader.Get(632859); _DynamicData[EmbeddedBlobReader.Lookup(20408)] = EscapeSqlLiteral(Phone2);
                    _DynamicData[EmbeddedBlobReader.Lookup(20412)] = EmbeddedStringReader.Get(29552); StringBuilder _SqlPatternWhere29 = _SqlPattern.Append(string.Concat(_DynamicData)); }
                if (CreatedOn.HasValue || EndDate.HasValue) { StringBuilder _SqlPatternWhere30 = _SqlPattern.Append(EmbeddedStringReader.Get(637724));
                    // The opening, date and closing fragments match the master method, but
                    // ClientId2 is formatted into a different fragment here.
                    StringBuilder _SqlPatternWhere31 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(638686), ClientId2));
                    if (CreatedOn.HasValue) { StringBuilder _SqlPatternWhere32 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(317633), CreatedOn)); } if (EndDate.HasValue) { StringBuilder _SqlPatternWhere33 = _SqlPattern.Append(string.Format(EmbeddedStringReader.Get(317732), EndDate)); } StringBuilder _SqlPattern2 = _SqlPattern.Append(EmbeddedStringReader.Get(176898)); }
                // The same status check as in ExportClientMaster, with its own wrap format; a
                // short or null status throws into the catch.
                clientTable5 = ExecuteQuery(_SqlPattern.ToString(), ref clientLookupText5); if (string.Compare(clientLookupText5.Substring(EmbeddedBlobReader.Lookup(20416), EmbeddedBlobReader.Lookup(20420)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(20424) != 0) != 0) { clientLookupText5 = string.Format(EmbeddedStringReader.Get(225740), clientLookupText5, SingletonHolder96.Current()); }
                clientLookupText5 = EmbeddedStringReader.Get(1692);
                // One fragment both names this table and is passed to BuildErrorMessage below,
                // whereas the master method passes a different fragment for its error.
                clientTable5.TableName = EmbeddedStringReader.Get(198471);
            } catch (Exception ex1) {
                // On failure clientLookupText5 carries the error text, and clientTable5 is left as
                // it was or as ExecuteQuery set it.
                clientLookupText5 = BuildErrorMessage(ex1, EmbeddedBlobReader.Lookup(20428), EmbeddedStringReader.Get(635696), EmbeddedStringReader.Get(198471)); } }
    }
}
