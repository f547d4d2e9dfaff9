/*
 * Builds and runs a longer query than DALDARA_ClientMinortoMajor, using the same sequence of
 * steps. The credentials are set on the instance, FirmAccessChecker must pass, the text is built
 * from stored fragments and the caller's filters, and ExecuteQuery's result comes back with a
 * status message in the ref parameter. Both classes use the same two opening fragments, the same
 * status, firm, CombinedText and branch templates, and the same success marker. The body
 * fragments, closing fragment, date template and table name differ. Exceptions become a message
 * and do not propagate.
 */
using System;
using System.Data;
using Support;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Reports.MIS
{
public sealed class DALDARA_ClientNomineeMinortoMajor : DALDARA_Connection
{
public DALDARA_ClientNomineeMinortoMajor()
{
}
/// <summary>
/// Callers must read the ref message because it is the only error signal. An unauthorized call, a
/// failed query and an exception all still return a DataTable, and for an unauthorized call that
/// table is always a new empty one.
/// </summary>
public DataTable ClientNomineeMinortoMajor(string UserName, string Password, string DataString, int FirmNumber, string BranchCode, string ClientStatus, DateTime? MajorFromDate, DateTime? MajorToDate, string FiredFrom,ref string ClientNomineeMinortoMajor_ErrorMessage)
{
DataTable ldtbl_ClientNomineeMinortoMajor = new DataTable();
string ls_sql = string.Empty;
string ls_UnKNownErrMSg = string.Empty;       
try
{
// These values go onto the instance before Authorize because Authorize is passed this instance,
// and ExecuteQuery runs on it afterwards.
this.OraUserName = UserName;
this.OraPassword = Password;
this.OraDataString = DataString;
if(FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ClientNomineeMinortoMajor_ErrorMessage) == false)return new DataTable();
// The fragments are joined in a fixed order. Inserting, dropping or reordering one changes the
// query text that ExecuteQuery receives.
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(387854));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388004));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(389922));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390025));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390144));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390237));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390346));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390455));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390564));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390673));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390778));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(390891));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391016));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391121));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391242));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391363));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391484));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391605));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391722));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391835));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(391960));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392065));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392186));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392307));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392428));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392549));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392666));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392779));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392904));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(392999));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(35171));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(35248));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(129131));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(79946));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(52836));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(54626));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(393195));
// ClientStatus is formatted into the text as given. The firm number that follows is concatenated
// directly and does not go through Append.
ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(389325), ClientStatus));
ls_sql=ls_sql + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(393256));
// CombinedText comes from the instance, not from the arguments. One substring inside it is
// replaced before it is formatted into the filter.
if(string.IsNullOrEmpty(CombinedText)==false)ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(80157), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(83910))));
// The branch filter is skipped for a null or empty BranchCode, so the query then covers every
// branch.
if(string.IsNullOrEmpty(BranchCode)==false)ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(389463), BranchCode));
// This date template differs from the one in the minor-to-major class. As there, both bounds must
// have values, otherwise no date filter is added.
if(StaticHolder139.HasValue(ref MajorFromDate) && StaticHolder139.HasValue(ref MajorToDate))ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(393335), (object)MajorFromDate, (object)MajorToDate));
ldtbl_ClientNomineeMinortoMajor = ExecuteQuery(ls_sql,ref ls_UnKNownErrMSg);
// A slice of the query message is compared with the text later stored as the success message. On a
// mismatch, the raw query result is returned with a formatted message that embeds that query
// message and SingletonHolder96.Current().
if(string.Compare(ls_UnKNownErrMSg.Substring(EmbeddedBlobReader.Lookup(10552), EmbeddedBlobReader.Lookup(10556)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(10560) != 0) != 0)
{
ClientNomineeMinortoMajor_ErrorMessage = string.Format(EmbeddedStringReader.Get(393513), ls_UnKNownErrMSg, SingletonHolder96.Current());
return ldtbl_ClientNomineeMinortoMajor;
}
// The table is renamed only on the success path. Error paths return it with whatever name
// ExecuteQuery gave it.
ldtbl_ClientNomineeMinortoMajor.TableName = EmbeddedStringReader.Get(393576);
ClientNomineeMinortoMajor_ErrorMessage = EmbeddedStringReader.Get(1692);
return ldtbl_ClientNomineeMinortoMajor;
}
catch (Exception ex)
{
// BuildErrorMessage receives the same table-name text that the success path assigns. The table
// returned here may still be the initial empty one.
ClientNomineeMinortoMajor_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(10564), EmbeddedStringReader.Get(393627), EmbeddedStringReader.Get(393576));
return ldtbl_ClientNomineeMinortoMajor;} 
}

}
}
