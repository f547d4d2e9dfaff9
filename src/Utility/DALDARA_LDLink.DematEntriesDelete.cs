/*
 * Builds query text from numbered embedded string fragments, the firm number and caller values,
 * then runs it through ExecuteQuery and returns the result as a DataTable or DataSet. Each of the
 * three methods first points the Ora connection fields at the SELVOTEC values, then calls
 * MethodCheck and TryRunQuery, and builds and runs its query only when both succeed. All three
 * share one result convention: null when MethodCheck fails, an empty result with ErrorMsg copied
 * from lastErrorMessage when TryRunQuery fails, and an empty result with an exception message when
 * anything inside the try throws.
 */
using System;
using System.Data;
using System.Web.UI;
using Support;
namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        /// <summary>
        /// Chooses one of two query texts by OptionType, and both end with the firm number and the
        /// Fromdate/ToDate pair; the method returns whatever ExecuteQuery yields for that text.
        /// </summary>
        public DataTable LDDematEntriesDelete(DateTime Fromdate, DateTime ToDate, string OptionType, ref string ErrorMsg)
        {
            try
            {
                // The SELVOTEC values are copied into the Ora fields before any check runs, so
                // every path through the method, including the null return, leaves these fields
                // set to them.
                OraDataString = SELVOTECDataString;
                OraPassword = SELVOTECPassword;
                OraUserName = SELVOTECUserName;
                // When MethodCheck returns false, the method returns null and this code does not
                // write ErrorMsg, so any message comes from MethodCheck itself.
                if (MethodCheck(FiredFrom, SELVOTECFirmNumber, ref ErrorMsg) == true)
                {
                    // TryRunQuery reports into the shared lastErrorMessage field rather than into
                    // ErrorMsg, which is why the else branch copies that field across.
                    if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                    {
                        string strmessage = string.Empty;
                        DataTable dtDALDARAGetDetails = new DataTable();
                        strmessage = strmessage ?? "";
                        int mVarLoginId;
                        // The comparison is exact and case-sensitive, so "daterange" does not
                        // match. Any other value, including null, leaves strmessage empty, and
                        // that empty text still reaches ExecuteQuery.
                        if (OptionType == "DateRange")
                        {
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39405);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39510);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39686);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39836);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39972);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40007);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(35171);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40177);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40258);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40339);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40386);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40550);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40593);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40636);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40685);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40851);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40888);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40977);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41113);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41166);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41215);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41276);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41319);
                            mVarLoginId = SELVOTECFirmNumber;
                            // The firm number is appended as plain digits with no quoting. For
                            // example, a SELVOTECFirmNumber of 12 places "12" directly after
                            // fragment 35400.
                            strmessage = strmessage + EmbeddedStringReader.ReadString(35400) + mVarLoginId.ToString();
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41467);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41534);
                            // Both dates go through string.Format, so each one is rendered in the
                            // current culture's default DateTime format wherever fragment 41589
                            // places its two arguments.
                            strmessage = strmessage + string.Format(EmbeddedStringReader.ReadString(41589), Fromdate, ToDate);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43752);
                        }
                        else if (OptionType == "ActiveEG")
                        {
                            // This branch reuses the DateRange fragments 39836, 39972, 35171,
                            // 40177 through 40593, 41276, 41319 and the same tail. It differs in
                            // its opening fragments, in 42477 in place of 40007, in the run before
                            // 41276, and in 43678 in place of 41467.
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41819);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41898);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41941);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42020);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42115);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42247);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42362);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39836);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(39972);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42477);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(35171);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40177);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40258);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40339);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40386);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40550);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(40593);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42659);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42778);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(42952);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43039);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43179);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43365);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43468);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43567);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41276);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41319);
                            mVarLoginId = SELVOTECFirmNumber;
                            strmessage = strmessage + EmbeddedStringReader.ReadString(35400) + mVarLoginId.ToString();
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43678);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(41534);
                            strmessage = strmessage + string.Format(EmbeddedStringReader.ReadString(41589), Fromdate, ToDate);
                            strmessage = strmessage + EmbeddedStringReader.ReadString(43752);
                        }
                        // Both branches, and the empty-text case, end here, so ErrorMsg after a
                        // successful connection depends only on ExecuteQuery.
                        return ExecuteQuery(strmessage, ref ErrorMsg);
                    }
                    else
                    {
                        ErrorMsg = lastErrorMessage;
                        return new DataTable();
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message follows the DetailsStack label, and the caller receives an empty
                // table, just as it would after a connection failure.
                ErrorMsg = "Exception Found: Please Contact Admin" + Environment.NewLine + "DetailsStack:" + ex.Message;
                return new DataTable();
            }
        }
        /// <summary>
        /// Runs two queries for the given financial year and returns them together as the tables
        /// FinancialTransferTransaction and FinancialTransferTransactionSettle, in that order.
        /// </summary>
        public DataSet FinancialTransfertoLD(string Financialyear, ref string ErrorMsg)
        {
            try
            {
                OraDataString = SELVOTECDataString;
                OraPassword = SELVOTECPassword;
                OraUserName = SELVOTECUserName;
                if (MethodCheck(FiredFrom, SELVOTECFirmNumber, ref ErrorMsg) == true)
                {
                    if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                    {
                        string strmessage = string.Empty;
                        DataSet DsDALDARAGetDetails = new DataSet();
                        DataTable dtDALDARAGetDetails = new DataTable();
                        strmessage = "";
                        strmessage = strmessage + EmbeddedStringReader.ReadString(43844);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(43915);
                        int mVarLoginId = SELVOTECFirmNumber;
                        strmessage = strmessage + EmbeddedStringReader.ReadString(43976) + mVarLoginId.ToString();
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44021);
                        // A null Financialyear becomes an empty string here, and every single
                        // quote is doubled, so a value such as 20'24 is inserted as 20''24.
                        strmessage = strmessage + string.Format(EmbeddedStringReader.ReadString(44074), (Financialyear ?? string.Empty).Replace("'", "''"));
                        dtDALDARAGetDetails = ExecuteQuery(strmessage, ref ErrorMsg);
                        // The table is named and added to the DataSet before the second query
                        // runs, so this name is fixed on the first result.
                        dtDALDARAGetDetails.TableName = "FinancialTransferTransaction";
                        DsDALDARAGetDetails.Tables.Add(dtDALDARAGetDetails);
                        // AcceptChanges is called after the table is added, so its rows are marked
                        // unchanged inside the returned DataSet.
                        dtDALDARAGetDetails.AcceptChanges();
                        strmessage = "";
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44158);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44249);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44298);
                        // Only a slice of the year is used here, with its start and length read
                        // from the embedded blob. A null or too-short Financialyear throws at
                        // Substring, and the catch then returns a new empty DataSet, so the first
                        // table already built is discarded.
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44349) + Financialyear.Substring(EmbeddedBlobReader.ReadInt(3604), EmbeddedBlobReader.ReadInt(3608)).Replace("'", "''");
                        // The variable is reassigned to the second result. The first table stays
                        // in the DataSet under its own name, and this result is added as a second
                        // table.
                        dtDALDARAGetDetails = ExecuteQuery(strmessage, ref ErrorMsg);
                        dtDALDARAGetDetails.TableName = "FinancialTransferTransactionSettle";
                        DsDALDARAGetDetails.Tables.Add(dtDALDARAGetDetails);
                        dtDALDARAGetDetails.AcceptChanges();
                        return DsDALDARAGetDetails;
                    }
                    else
                    {
                        ErrorMsg = lastErrorMessage;
                        // A failed connection gives an empty DataSet with no tables, not the two
                        // named tables.
                        return new DataSet();
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = "Exception Found: Please Contact Admin" +
                    Environment.NewLine + "DetailsStack:" + ex.Message;
                return new DataSet();
            }
        }
        /// <summary>
        /// Takes no filter from the caller. The query text is four fixed fragments followed by the
        /// firm number, and the result of ExecuteQuery is returned unchanged.
        /// </summary>
        public DataTable LDRestrictOutwardDetails(ref string ErrorMsg)
        {
            try
            {
                OraDataString = SELVOTECDataString;
                OraPassword = SELVOTECPassword;
                OraUserName = SELVOTECUserName;
                if (MethodCheck(FiredFrom, SELVOTECFirmNumber, ref ErrorMsg) == true)
                {
                    if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                    {
                        string strmessage = string.Empty;
                        DataTable dtDALDARAGetDetails = new DataTable();
                        strmessage = strmessage ?? "";
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44417);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44514);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44567);
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44626);
                        int mVarLoginId = SELVOTECFirmNumber;
                        // The firm number is the final piece of the text, appended as digits after
                        // fragment 44707.
                        strmessage = strmessage + EmbeddedStringReader.ReadString(44707) + mVarLoginId.ToString();
                        return ExecuteQuery(strmessage, ref ErrorMsg);
                    }
                    else
                    {
                        ErrorMsg = lastErrorMessage;
                        return new DataTable();
                    }
                }
                else
                {
                    // This null return is the only result that tells a caller MethodCheck rejected
                    // the call, since the other failures return an empty table.
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = "Exception Found: Please Contact Admin" + Environment.NewLine + "DetailsStack:" + ex.Message;
                return new DataTable();
            }
        }
    }
}
