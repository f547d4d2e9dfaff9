/*
 * Builds a per-client holdings valuation report from an Oracle database and returns it as a
 * DataTable. GlobalHolding stores the credentials in inherited fields and runs MethodCheck. It
 * then calls a package procedure whose rows later supply a display caption. Next it runs one
 * SELECT that values each client's latest holdings at the latest closing rate. Last, it adds a
 * remarks column, captions and a computed total. Exceptions are caught and reported through the
 * ref message string, and text values pass through EscapeQuote before going into SQL.
 */
using System;
using System.Linq;
using System.Data;

namespace sydaRio.Class.Reports {
    /// <summary>
    /// MethodCheck, ExecuteQuery, BuildErrorMessage, CombinedText and the Ora connection fields are
    /// not declared in this sealed class, so they come from DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_GlobalHolding : sydaRio.Class.Utility.DALDARA_Connection {
        public DALDARA_GlobalHolding() {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty literal.
        /// </summary>
        private static string EscapeQuote(string value) {
            return (value ?? string.Empty).Replace("'", "''");
        }

        // For Globalholding
        public DataTable GlobalHolding(string UserName, string Password, string DataString, int FirmNumber, DateTime HoldingDate, DateTime ClosingDate, int[] HoldingType, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string[] ClientList, string FinancialYear, string FiredFrom, ref string GlobalHolding_ErrorMessage) {

            DataTable dtHolding = new DataTable();
            try {
                OraUserName = UserName; OraPassword = Password; OraDataString = DataString;
                // The check runs before any query; if it fails, the caller gets an empty
                // table and the message that MethodCheck set.
                if (!MethodCheck(FiredFrom, FirmNumber, ref (GlobalHolding_ErrorMessage))) {
                    return dtHolding;
                }
                string _SelectQuery = string.Empty;
                string _ErrorMesssage = string.Empty;
                // Holding types are joined with commas, e.g. {1, 3} becomes "1,3". The same text
                // goes quoted to the procedure and unquoted into the HOLDINGTYPE IN filter further
                // down.
                string _MultiClient = string.Join(",", HoldingType);

                DataTable _dtReturn = new DataTable();

                _SelectQuery += "BEGIN ";
                _SelectQuery += string.Format("PKG_RPTNSDL_HOLDINGVALUE.PRC_SEARCHINVESTOR_NOFILTER ( '{0}' ); END;", _MultiClient);
                // _dtReturn is kept for the caption lookup after the main query, where it needs a
                // row whose COLUMNNAME is HOLDINGVALUE.
                _dtReturn = ExecuteQuery(_SelectQuery, ref _ErrorMesssage);
                // Only the first seven characters are compared, ignoring case, so any message
                // starting with Success passes.
                if (string.Compare(_ErrorMesssage.Substring(0, 7), "Success", true) != 0) {
                    GlobalHolding_ErrorMessage = string.Format("GlobalHolding Error  {0}: {1}", _ErrorMesssage, DateTime.Now);
                    return dtHolding;
                }
                _SelectQuery = string.Empty;

                _SelectQuery += "SELECT C.CLIENTCODE, C.CLIENTNAME, C.FAMILYCODE, ";
                _SelectQuery += "C.BRANCHCODE, C.GROUPCODE, ";
                _SelectQuery += "X.ISIN, X.SCRIPNAME, X.HOLDINGTYPE, ";
                _SelectQuery += "X.QUANTITY, X.CLOSINGRATE, ";
                _SelectQuery += "X.HOLDINGVALUE ";
                _SelectQuery += "FROM CLIENTMASTER C, ";
                _SelectQuery += "( SELECT H.CLIENTCODE, H.ISIN, S.SCRIPNAME, H.HOLDINGTYPE, ";
                _SelectQuery += "SUM(H.QUANTITY) AS QUANTITY, ";
                _SelectQuery += "NVL(MAX(R.CLOSINGRATE), 0) AS CLOSINGRATE, ";
                // Quantities of all rows on the chosen holding date are summed per client, ISIN,
                // scrip and type, e.g. rows of 50 and 30 at rate 12.5 give QUANTITY 80 and
                // HOLDINGVALUE 1000. If R has several rates for one ISIN, MAX takes the highest.
                _SelectQuery += "SUM(H.QUANTITY) * NVL(MAX(R.CLOSINGRATE), 0) AS HOLDINGVALUE ";
                _SelectQuery += "FROM SELVOTEC_HOLDING H, ";
                _SelectQuery += "SCRIPMASTER S, ";
                // R gives, per ISIN, the closing rate on the latest RATEDATE not after ClosingDate
                // for this firm, financial year, rate type C and primary exchanges.
                _SelectQuery += "( SELECT ISIN, CLOSINGRATE ";
                _SelectQuery += "FROM SELVOTEC_CLOSINGRATE CR ";
                _SelectQuery += "WHERE CR.RATEDATE = ( SELECT MAX(RATEDATE) ";
                _SelectQuery += "FROM SELVOTEC_CLOSINGRATE ";
                _SelectQuery += "WHERE ISIN = CR.ISIN ";
                _SelectQuery = _SelectQuery + "AND FIRMNUMBER = " + FirmNumber;
                _SelectQuery += string.Format(" AND FINANCIALYEAR = '{0}' ", EscapeQuote(FinancialYear));
                _SelectQuery += "AND RATETYPE = 'C' ";
                _SelectQuery += "AND EXCHANGE IN ( SELECT EXCHANGE ";
                _SelectQuery += "FROM EXCHANGEMASTER ";
                _SelectQuery += "WHERE PRIMARYFLAG = 'Y' ) ";
                // Dates go in as yyyyMMdd text, so the time of day in ClosingDate and HoldingDate
                // is dropped.
                _SelectQuery += string.Format("AND RATEDATE <= TO_DATE('{0:yyyyMMdd}', 'YYYYMMDD') ) ", ClosingDate);
                _SelectQuery += ") R ";
                _SelectQuery += "WHERE H.ISIN = S.ISIN ";
                // The (+) outer join keeps holdings that have no rate in R; NVL then makes their
                // rate and value 0.
                _SelectQuery += "AND H.ISIN = R.ISIN(+) ";
                _SelectQuery += "AND ";
                _SelectQuery += "H.CLIENTCODE IS NOT NULL ";
                _SelectQuery += "AND ";
                _SelectQuery += "H.QUANTITY <> 0 ";
                // Each client, ISIN and holding type uses only its latest HOLDINGDATE on or before
                // HoldingDate within the firm.
                _SelectQuery += "AND H.HOLDINGDATE = ( SELECT MAX(HOLDINGDATE) ";
                _SelectQuery += "FROM SELVOTEC_HOLDING ";
                _SelectQuery += "WHERE CLIENTCODE = H.CLIENTCODE ";
                _SelectQuery += "AND ISIN = H.ISIN ";
                _SelectQuery += "AND HOLDINGTYPE = H.HOLDINGTYPE ";
                _SelectQuery = _SelectQuery + "AND FIRMNUMBER = " + FirmNumber;
                _SelectQuery += string.Format(" AND HOLDINGDATE <= TO_DATE('{0:yyyyMMdd}', 'YYYYMMDD') ) ", HoldingDate);
                _SelectQuery += string.Format("AND H.HOLDINGTYPE IN ({0}) ", _MultiClient);
                _SelectQuery += "GROUP BY H.CLIENTCODE, H.ISIN, ";
                _SelectQuery += "S.SCRIPNAME, H.HOLDINGTYPE ) X ";
                _SelectQuery += "WHERE C.CLIENTCODE = X.CLIENTCODE ";
                _SelectQuery += "AND X.QUANTITY <> 0 ";
                _SelectQuery += "AND C.CLIENTCODE IS NOT NULL ";
                _SelectQuery = _SelectQuery + "AND C.FIRMNUMBER = " + FirmNumber;
                // Commas in CombinedText become quoted separators, e.g. A,B gives IN ('A','B').
                if (!string.IsNullOrEmpty(CombinedText)) {
                    _SelectQuery += string.Format(" AND C.CLIENTCODE IN ('{0}') ", EscapeQuote(CombinedText).Replace(",", "','"));
                }
                if (!string.IsNullOrWhiteSpace(BranchCode)) {
                    _SelectQuery += string.Format(" AND C.BRANCHCODE = '{0}' ", EscapeQuote(BranchCode));
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyCode)) {
                    // Both family bounds are inclusive string comparisons on trimmed values, and
                    // either may be given alone.
                    _SelectQuery += string.Format(" AND C.FAMILYCODE >= '{0}' ", EscapeQuote(FromFamilyCode.Trim()));
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyCode)) {
                    _SelectQuery += string.Format(" AND C.FAMILYCODE <= '{0}' ", EscapeQuote(ToFamilyCode.Trim()));
                }
                if (!string.IsNullOrWhiteSpace(GroupCode)) {
                    _SelectQuery += string.Format(" AND C.GROUPCODE = '{0}' ", EscapeQuote(GroupCode));
                }
                // A non-null but empty array still adds the filter, as IN ('').
                if (ClientList != null) {
                    _SelectQuery += string.Format(" AND C.CLIENTCODE IN ('{0}') ", string.Join("','", ClientList.Select(EscapeQuote)));
                }

                dtHolding = ExecuteQuery(_SelectQuery, ref _ErrorMesssage);
                if (string.Compare(_ErrorMesssage.Substring(0, 7), "Success", true) != 0) {
                    GlobalHolding_ErrorMessage = string.Format("GlobalHolding Error  {0}: {1}", _ErrorMesssage, DateTime.Now);
                    return dtHolding;
                }
                // REMARKS is added as an empty string column, so every row has it blank.
                dtHolding.Columns.Add("REMARKS");
                dtHolding.Columns["CLIENTNAME"].Caption = "Client Name";
                string _TotalExpression = string.Empty;
                for (int i = 0; i < dtHolding.Columns.Count; i++) {
                    // A caption defaults to the column name, so this matches the HOLDINGVALUE
                    // column and swaps in the DESCRIPTION from the procedure result.
                    if (dtHolding.Columns[i].Caption == "HOLDINGVALUE") {
                        dtHolding.Columns[i].Caption = _dtReturn.Select("COLUMNNAME = '" + dtHolding.Columns[i].Caption + "'")[0]["DESCRIPTION"].ToString();
                        if (string.IsNullOrEmpty(dtHolding.Columns[i].Caption)) {
                            dtHolding.Columns[i].Caption = "Holding Value";
                        }
                        _TotalExpression += string.Format("[{0}] + ", dtHolding.Columns[i].ColumnName);
                    }
                }
                if (!string.IsNullOrEmpty(_TotalExpression)) {
                    // The trailing "0" closes the dangling "+", e.g. "[HOLDINGVALUE] + 0". The
                    // total column is computed, so it follows edits to the source column.
                    DataColumn dtColumn = dtHolding.Columns.Add("TOTALVALUE", typeof(double), _TotalExpression + "0");
                }
                // Success is reported as NO ERROR, and the table is named after the message
                // parameter.
                GlobalHolding_ErrorMessage = "NO ERROR";
                dtHolding.TableName = "GlobalHolding_ErrorMessage";
                return dtHolding;
            } catch (Exception ex) {
                // Any exception becomes a formatted message with code 20731, and whatever
                // dtHolding holds at that point is returned.
                GlobalHolding_ErrorMessage = BuildErrorMessage(ex, 20731, "GlobalHolding", "GlobalHolding_ErrorMessage"); return dtHolding;
            }
        }
    }
}
