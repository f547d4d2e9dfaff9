/*
 * Builds a holdings-by-scrip report query from stored text fragments and optional filter values,
 * runs it through the inherited ExecuteQuery, and returns the result as a named DataTable. Both
 * overloads follow the same order: copy the credentials onto this instance, check firm access,
 * assemble the query text, execute it, test the ref message, then name the table. The longer
 * overload writes into a StringBuilder and adds closing-date and ISIN filters. The shorter one
 * builds a string and filters only on branch, family range and group. Every failure returns a new
 * empty DataTable rather than null or an exception, so the ref message is the caller's only
 * signal.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reports {
  /// <summary>
  /// Sealed, with no state of its own; connection fields, ExecuteQuery and BuildErrorMessage are
  /// inherited from DALDARA_Connection.
  /// </summary>
  public sealed class DALDARA_ScripWiseHolding : DALDARA_Connection{
    public DALDARA_ScripWiseHolding(){
    }

    /// <summary>
    /// Each string filter is optional: a null or empty value adds no fragment, so that filter is
    /// left out of the query. HoldingDate and FirmNumber are always written in, and ClosingDate is
    /// used only when IsClosingDate is true.
    /// </summary>
    public DataTable ScripWiseHolding(string UserName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingDate, bool IsClosingDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSISINCode, string FromISINName, string ToISINName, string FromISINCode, string ToISINCode, int FirmNumber, string FiredFrom, ref string ScripWiseHolding_ErrorMessage){
      try{
        // These are assigned before anything else, so later calls on this instance, starting with
        // the access check that receives this, see the caller's credentials.
        this.OraUserName = UserName;
        this.OraPassword = Password;
        this.OraDataString = DataString;

        DataTable ScripWiseHoldingDataTable = new DataTable();
        string strResult = string.Empty;

        // When the check fails, no query is built and the caller gets an empty table, with the
        // message left as Authorize set it.
        if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ScripWiseHolding_ErrorMessage) == false){
          return new DataTable();
        }

        // From here on, fragments are appended in a fixed order. Fixed parts go through
        // SingletonHolder79 with an argument array, and value parts go through
        // SharedInstanceHolder1222 with one value. Moving a step changes the query text.
        StringBuilder StringBulder = StaticHolder10.Create();
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(83290), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9892)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(325684), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9896)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(325838), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9900)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(325994), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9904)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326101), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9908)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326182), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9912)));

        // CombinedText is not a parameter of this method. When it is set, it is rewritten by one
        // Replace and then inserted.
        if (string.IsNullOrEmpty(CombinedText) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
        }

        // Each caller-supplied filter value passes through the same Replace and
        // InstanceHolder006.Encode before it is formatted into its fragment. The family-code and
        // group blocks below repeat this pattern.
        if (string.IsNullOrEmpty(BranchCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(108374), InstanceHolder006.Encode(BranchCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(FromFamilyCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326263), InstanceHolder006.Encode(FromFamilyCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(ToFamilyCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326342), InstanceHolder006.Encode(ToFamilyCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(GroupCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(108633), InstanceHolder006.Encode(GroupCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }
        // FirmNumber is written here and again further down, so both places that take it get the
        // same firm.
        SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326421), FirmNumber);

        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326486), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9916)));
        // The current time comes from CurrentDateProvider, so two runs of the same report can
        // produce different query text.
        SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(274693), CurrentDateProvider.Now());
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326517), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9920)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326546), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9924)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326730), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9928)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(326874), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9932)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(81102), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9936)));

        // The closing-date switch picks between two fixed fragments here and one alternative
        // otherwise. Later it adds one more fragment and the ClosingDate value.
        if (IsClosingDate == true){
          SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327074), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9940)));
          SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327169), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9944)));
        }
        else{
          SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(81408), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9948)));
        }

        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327301), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9952)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327388), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9956)));

        // This extra fragment is added only for closing-date runs; the false branch has no
        // counterpart here.
        if (IsClosingDate == true){
          SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327513), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9960)));
        }

        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327570), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9964)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327655), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9968)));
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327752), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9972)));
        SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327839), FirmNumber);

        // ClosingDate is formatted in only under this flag, so its value is ignored when
        // IsClosingDate is false.
        if (IsClosingDate == true){
          SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(81843), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9976)));
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327892), ClosingDate);
        }

        // HoldingDate goes in unconditionally, after the closing-date part, whatever the flag is.
        SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(86648), HoldingDate);

        // These ISIN code and name filters exist only in this overload. From and To values are
        // added independently, so giving just one bound adds only that side.
        if (string.IsNullOrEmpty(UDSISINCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(327991), InstanceHolder006.Encode(UDSISINCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(FromISINCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(328066), InstanceHolder006.Encode(FromISINCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(ToISINCode) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(328141), InstanceHolder006.Encode(ToISINCode.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(FromISINName) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(328216), InstanceHolder006.Encode(FromISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        if (string.IsNullOrEmpty(ToISINName) == false){
          SharedInstanceHolder1222.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(328299), InstanceHolder006.Encode(ToISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980))));
        }

        // This closing fragment is appended after all optional filters, so any new filter has to
        // be inserted above it.
        SingletonHolder79.AppendFormat(StringBulder, EmbeddedStringReader.ReadString(328382), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(9980)));

        // The built text is taken out through ProtectedInstanceHolder092.ToText. ExecuteQuery
        // returns its table and reports its outcome through the ref message.
        ScripWiseHoldingDataTable = ExecuteQuery(ProtectedInstanceHolder092.ToText(StringBulder), ref ScripWiseHolding_ErrorMessage);

        // A fixed slice of the message is compared with a stored text, and case is ignored when
        // the stored number is non-zero. Any mismatch returns an empty table. A message too short
        // for the slice, or a null one, throws and ends in the catch below.
        if (string.Compare(ScripWiseHolding_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(9984), EmbeddedBlobReader.ReadInt(9988)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(9992) != 0) != 0){
          return new DataTable();
        }

        // The table is named only on the success path; every empty table returned above keeps its
        // default name.
        ScripWiseHoldingDataTable.TableName = EmbeddedStringReader.ReadString(328493);

        return ScripWiseHoldingDataTable;
      }
      catch (Exception ex){
        // Any exception, including one raised by the checks above, replaces the ref message with
        // the text from BuildErrorMessage, and an empty table is returned.
        ScripWiseHolding_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(9996), EmbeddedStringReader.ReadString(328526), EmbeddedStringReader.ReadString(328493));

        return new DataTable();
      }
    }

    /// <summary>
    /// This shorter overload takes only a holding date, branch, family range and group. It has no
    /// closing-date or ISIN options, and CombinedText is still consulted.
    /// </summary>
    public DataTable ScripWiseHolding(string UserName, string Password, string DataString, DateTime HoldingDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber, string FiredFrom, ref string ScripWiseHolding_ErrorMessage){
      try{
        this.OraUserName = UserName;
        this.OraPassword = Password;
        this.OraDataString = DataString;

        DataTable ScripWiseHoldingDataTable = new DataTable();
        string strResult = string.Empty;

        if (FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ScripWiseHolding_ErrorMessage) == false){
          return new DataTable();
        }

        // The query is grown by reassigning strResult with SharedInstanceHolder90.Append instead
        // of using a StringBuilder.
        strResult = "";
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(328666));
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(328852));
        // FirmNumber is joined with plain concatenation after a stored text, not through Append,
        // and uses the default ToString of the int.
        strResult = strResult + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();
        // HoldingDate is formatted into its fragment with string.Format, so its text depends on
        // that format string and the current culture.
        strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(82011), HoldingDate));
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(82088));
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(328913));
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(329008));
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(329101));

        // The same CombinedText check is made as in the longer overload, but here the replacement
        // uses a different stored text.
        if (string.IsNullOrEmpty(CombinedText) == false){
          strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
        }

        // In this overload each filter value goes into its format text as given, without the
        // Replace and Encode step used above. Empty values are skipped.
        if (string.IsNullOrEmpty(BranchCode) == false){
          strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(329194), BranchCode));
        }

        if (string.IsNullOrEmpty(FromFamilyCode) == false){
          strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(329271), FromFamilyCode));
        }

        if (string.IsNullOrEmpty(ToFamilyCode) == false){
          strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(329350), ToFamilyCode));
        }

        if (string.IsNullOrEmpty(GroupCode) == false){
          strResult = SharedInstanceHolder90.Append(strResult, string.Format(EmbeddedStringReader.ReadString(329429), GroupCode));
        }

        // This final fragment is always appended last, after the optional filters.
        strResult = SharedInstanceHolder90.Append(strResult, EmbeddedStringReader.ReadString(83009));

        // The finished string goes straight to ExecuteQuery, and the outcome again comes back
        // through the ref message.
        ScripWiseHoldingDataTable = ExecuteQuery(strResult, ref ScripWiseHolding_ErrorMessage);
        // This is the same prefix test as in the longer overload, but its slice bounds and case
        // flag are read from their own stored numbers.
        if (string.Compare(ScripWiseHolding_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10000), EmbeddedBlobReader.ReadInt(10004)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10008) != 0) != 0){
          return new DataTable();
        }

        // The name given here is read from a different stored text than the longer overload's
        // table name.
        ScripWiseHoldingDataTable.TableName = EmbeddedStringReader.ReadString(329504);

        return ScripWiseHoldingDataTable;
      }
      catch (Exception ex){
        // The same failure handling applies: the message is rebuilt from the exception and an
        // empty table is returned.
        ScripWiseHolding_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(10012), EmbeddedStringReader.ReadString(328526), EmbeddedStringReader.ReadString(328493));

        return new DataTable();
      }
    }
  }
}
