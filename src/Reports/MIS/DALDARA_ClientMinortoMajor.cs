/*
 * Builds a query string from stored text fragments and the caller's filters, runs it through the
 * inherited ExecuteQuery, and returns the resulting DataTable with a status message in the ref
 * parameter. The steps run in a fixed order: the credentials are written onto the instance,
 * FirmAccessChecker must pass, and only then is the query built and executed. The branch,
 * CombinedText and date-range filters are added only when their inputs are present. Every path
 * returns a DataTable instead of throwing.
 */
using System;
using System.Data;
using Support;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Reports.MIS
{
public sealed class DALDARA_ClientMinortoMajor : DALDARA_Connection
{
public DALDARA_ClientMinortoMajor()
{
}
public DataTable ClientMinortoMajor(string UserName,string Password,string DataString,int FirmNumber,string BranchCode,string ClientStatus, DateTime? MajorFromDate, DateTime? MajorToDate, string FiredFrom,ref string ClientMinortoMajor_ErrorMessage)
{
DataTable ldtbl_ClientMinortoMajor = new DataTable();
string ls_sql = string.Empty;
string ls_UnKNownErrMSg = string.Empty;       
try
{
// The credentials are set before the access check because the check receives this same instance,
// and ExecuteQuery later runs on it.
this.OraUserName = UserName;
this.OraPassword = Password;
this.OraDataString = DataString;
if(FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ClientMinortoMajor_ErrorMessage) == false)return new DataTable();
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(387854));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388004));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388113));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388208));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388319));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388436));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388541));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388646));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388751));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388856));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(388957));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(389074));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(389177));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(35171));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(35248));
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(389278));
ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(389325), ClientStatus));
ls_sql=ls_sql + EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
ls_sql=SharedInstanceHolder90.Append(ls_sql, EmbeddedStringReader.Get(389392));
// CombinedText is instance state, not an argument. The result therefore depends on what was set on
// this object before the call.
if(string.IsNullOrEmpty(CombinedText)==false)ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(80157), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(83910))));
if(string.IsNullOrEmpty(BranchCode)==false)ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(389463), BranchCode));
// The date filter needs both bounds. With only one bound set, no date restriction is added at all.
if(StaticHolder139.HasValue(ref MajorFromDate) && StaticHolder139.HasValue(ref MajorToDate))ls_sql=SharedInstanceHolder90.Append(ls_sql, string.Format(EmbeddedStringReader.Get(389524), (object)MajorFromDate, (object)MajorToDate));
ldtbl_ClientMinortoMajor = ExecuteQuery(ls_sql,ref ls_UnKNownErrMSg);
// The query counts as successful when a slice of ExecuteQuery's message matches the text that is
// later assigned as the success message. The slice offsets and the case-sensitivity flag come from
// looked-up values.
if(string.Compare(ls_UnKNownErrMSg.Substring(EmbeddedBlobReader.Lookup(10536), EmbeddedBlobReader.Lookup(10540)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(10544) != 0) != 0)
{
ClientMinortoMajor_ErrorMessage = string.Format(EmbeddedStringReader.Get(389694), ls_UnKNownErrMSg, SingletonHolder96.Current());
return ldtbl_ClientMinortoMajor;
}
ldtbl_ClientMinortoMajor.TableName = EmbeddedStringReader.Get(389743);
ClientMinortoMajor_ErrorMessage = EmbeddedStringReader.Get(1692);
return ldtbl_ClientMinortoMajor;
}
catch (Exception ex)
{
// The returned table is whatever had been assigned before the exception. That can be the fresh
// empty table or a query result.
ClientMinortoMajor_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(10548), EmbeddedStringReader.Get(389780), EmbeddedStringReader.Get(389743));
return ldtbl_ClientMinortoMajor;} 
}

}
}
