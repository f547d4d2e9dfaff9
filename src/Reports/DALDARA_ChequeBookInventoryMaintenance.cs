/*
 * Builds the cheque book inventory maintenance report for one firm over a date range by running
 * two SQL queries through the inherited connection and returning the second query's rows as a
 * DataTable. The public method first validates the credentials and caller details, then runs a
 * first query that produces a single decimal count. That count is inserted into the second query
 * together with the firm number and dates. Every failure path reports its reason through the ref
 * error message, and the same message receives a fixed success text when the report completes.
 */
using System;
using System.Data;
using System.Reflection;
using Support;

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// The DALDARA_ChequeBookInventoryMaintenance class provides the cheque book inventory maintenance report.
    /// </summary>
    public sealed partial class DALDARA_ChequeBookInventoryMaintenance : Utility.DALDARA_Connection
    {
        /// <summary>
        /// initializes a new instance of DALDARA_ChequeBookInventoryMaintenance class
        /// </summary>
        public DALDARA_ChequeBookInventoryMaintenance()
        {
        }

        /// <summary>
        /// Cheque Book Inventory to generate all entry in demat cheque securities inventory maintenance.
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <param name="Password">Password</param>
        /// <param name="DataString">Security Authentication String</param>
        /// <param name="FirmNumber">Members DPID</param>
        /// <param name="FromDate">Report From Date</param>
        /// <param name="ToDate">Report To Date</param>
        /// <param name="FiredFrom">Fired From Number</param>
        /// <param name="ChequeBookInventoryMaintenance_ErrorMessage">Description of Execution or Description of Any Exception</param>
        ///  <returns>Result data table</returns>
        public DataTable ChequeBookInventoryMaintenance(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string FiredFrom, ref string ChequeBookInventoryMaintenance_ErrorMessage)
        {

            #region Local Variable(s)
            // Created up front so that the catch block always has a table to return, even when an
            // exception occurs before either query runs.
            DataTable daldaRa_ChequeBookInventoryMaintenance_ResultDataSet = new DataTable();
            string daldaRa_ChequeBookInventoryMaintenance_SQLString;
            string daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage;
            // Holds the decimal read from the first query, and is the only value carried from the
            // first query into the second.
            decimal daldaRa_ChequeBookInventoryMaintenance_iCount = 0;
            #endregion
            try
            {

                #region Check Local Parameters
                // Each check runs only while the message is still empty, so the first failing
                // parameter decides the message: UserName, then Password, then DataString.
                this.fFieldMessage = this.aDALDARA_Commen.fCheckStringParameter("User Name", UserName);
                if (this.fFieldMessage == String.Empty)
                    this.fFieldMessage = this.aDALDARA_Commen.fCheckStringParameter("Password", Password);
                if (this.fFieldMessage == String.Empty)
                    this.fFieldMessage = this.aDALDARA_Commen.fCheckStringParameter("Data String", DataString);
                // MethodCheck runs only when all three string checks passed; if it returns false,
                // its own message is passed back through the ref parameter and the method returns
                // null.
                if (this.fFieldMessage == String.Empty && !MethodCheck(FiredFrom, FirmNumber, ref this.fFieldMessage))
                {
                    ChequeBookInventoryMaintenance_ErrorMessage = this.fFieldMessage;
                    return null;
                }

                #endregion
                // Reached after a string check has failed, because in that case MethodCheck was
                // skipped; the stored message is returned with null.
                if (this.fFieldMessage != String.Empty)
                {
                    ChequeBookInventoryMaintenance_ErrorMessage = this.fFieldMessage;
                    return null;
                }

                #region Cheque Book Inventory

                #region Check Data Availability
                // Clears the builders before composing the first query, which filters on
                // FirmNumber and FromDate, each appended twice.
                daldaRa_ChequeBookInventoryMaintenance_SQLString = string.Empty;
                daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage = string.Empty;
                daldaRa_ChequeBookInventoryMaintenance_iCount = 0;
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(87876);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(87993);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88195);
                // FirmNumber is concatenated as its decimal text, and the same prefix fragment is
                // used again for the second occurrence.
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88280) + FirmNumber.ToString();
                // FromDate is placed by string.Format, so its text comes from the current
                // culture's default date format unless the fragment sets a format specifier.
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(88343), FromDate);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88442);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88483);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88602);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88280) + FirmNumber.ToString();
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(88675), FromDate);
                // The connection's result message is returned through the ref argument and is
                // inspected below, rather than relying on an exception.
                daldaRa_ChequeBookInventoryMaintenance_ResultDataSet = base.ExecuteQuery(daldaRa_ChequeBookInventoryMaintenance_SQLString, ref daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage);
                // A slice of the returned message is compared with the same text this method later
                // returns on success, with case sensitivity taken from a stored flag; any mismatch
                // is treated as a failed query.
                if (string.Compare(daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5372), EmbeddedBlobReader.ReadInt(5376)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5380) != 0) != 0)
                {
                    // Reports the failing query's message together with the current method name
                    // through a shared message format, and returns null.
                    ChequeBookInventoryMaintenance_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(88772), daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage, MethodBase.GetCurrentMethod().Name);
                    return null;
                }

                // Takes the count from a single column of one row of the first result; this value
                // is formatted into the second query twice.
                daldaRa_ChequeBookInventoryMaintenance_iCount = daldaRa_ChequeBookInventoryMaintenance_ResultDataSet.Rows[EmbeddedBlobReader.ReadInt(5384)].Field<decimal>(EmbeddedStringReader.ReadString(88845));
                #endregion

                #region Execute Query
                // Starts the second query, which uses the count from the first query, FirmNumber
                // twice, and the FromDate and ToDate range twice each.
                daldaRa_ChequeBookInventoryMaintenance_SQLString = String.Empty;
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(88860);
                // The decimal count is formatted into the text, so for example a count of 12 is
                // inserted as "12".
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(88957), daldaRa_ChequeBookInventoryMaintenance_iCount);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(89129), daldaRa_ChequeBookInventoryMaintenance_iCount);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89176);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89370);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89582);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89671);
                // Uses a different fragment from the first query for the firm filter, with the
                // same decimal-text concatenation.
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89774) + FirmNumber.ToString();
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(89855), FromDate);
                // This method does not compare FromDate with ToDate; both are formatted as given.
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(89974), ToDate);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90093);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90176);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90235);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90427);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(89774) + FirmNumber.ToString();
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(90518), FromDate);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += string.Format(EmbeddedStringReader.ReadString(90633), ToDate);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90748);
                daldaRa_ChequeBookInventoryMaintenance_SQLString += EmbeddedStringReader.ReadString(90829);
                // Overwrites the first query's table, so only the second query's rows are
                // returned.
                daldaRa_ChequeBookInventoryMaintenance_ResultDataSet = base.ExecuteQuery(daldaRa_ChequeBookInventoryMaintenance_SQLString, ref daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage);
                // Uses the same success test as the first query, with the slice bounds and case
                // flag read from their own stored positions.
                if (string.Compare(daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage.Substring(EmbeddedBlobReader.ReadInt(5388), EmbeddedBlobReader.ReadInt(5392)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(5396) != 0) != 0)
                {
                    ChequeBookInventoryMaintenance_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(88772), daldaRa_ChequeBookInventoryMaintenance_ResultErrorMessage, MethodBase.GetCurrentMethod().Name);
                    return null;
                }
                #endregion

                #endregion
                // The table name is reused as an argument to the error builder in the catch block.
                daldaRa_ChequeBookInventoryMaintenance_ResultDataSet.TableName = EmbeddedStringReader.ReadString(90896);
                // A successful run sets the success text that the result checks above compare
                // against.
                ChequeBookInventoryMaintenance_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return daldaRa_ChequeBookInventoryMaintenance_ResultDataSet;
            }
            catch (Exception ex)
            {
                // BuildErrorMessage combines the exception with a stored code and two stored
                // strings, one of which is the report's table name.
                ChequeBookInventoryMaintenance_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(5400), EmbeddedStringReader.ReadString(90957), EmbeddedStringReader.ReadString(90896));
                // Unlike the checked failures, which return null, this path returns whatever the
                // local table holds: the empty table created at the start, or the result of the
                // last query that completed.
                return daldaRa_ChequeBookInventoryMaintenance_ResultDataSet;
            }
        }
    }
}
