/*
 * Runs the transaction-holding reconciliation procedure for one firm and date, then loads the
 * pipe-delimited text file it produces into a DataTable. The method stores the connection
 * credentials and checks the call with MethodCheck. It then passes prefixed parameter strings to
 * ExecuteParameterizedQuery and reads the output file from the server path, or, when that path is
 * blank, downloads it to a local path first. Every failure after MethodCheck returns the table
 * from the SYMEREL.DALDARA_GET_MATCH_DTLS procedure instead, with error text in the ref argument.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

using System.IO;



using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Reconcile
{
    public sealed class DALDARA_Transactions_Holding : DALDARA_Connection
    {
        /// <summary>
        /// Set from FirmNumber on each call and used both as a procedure parameter and by
        /// DownloadFile.
        /// </summary>
        private int firmNumber;

        /// <summary>
        /// Runs the firm's system procedures on this connection
        /// </summary>
        private DBInterface DBInterface
        {
            // A new DBInterface is built on every access, bound to this connection object.
            get { return new DBInterface(this); }
        }

        public DataTable RecoTransactionHolding(string UserName, string Password, string DataString, int FirmNumber, DateTime AsonDate, string FiredFrom, string ServerOutPutPath, string LocalOutPutPath, string DBServerUserName, string DBServerUserPassword, ref string TransactionHoldingErrorMessage)
        {
            try
            {
                //Transaction Holding Reconciliation
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                this.firmNumber = FirmNumber;


                // A false result returns null here, the only null return. The ref message holds
                // whatever MethodCheck left in it.
                if (MethodCheck(FiredFrom, FirmNumber, ref TransactionHoldingErrorMessage) == false)
                {
                    return null;
                }

                string strErrorMessage = string.Empty;

                ArrayList alTransactionHoldingRecoSP = new ArrayList();

                // The same tick value goes to the file name parameter and builds the path read
                // back below, so both refer to "<ticks>_TransactionHolding.txt".
                string strOutputFileName = string.Format("{0}", DateTime.Now.Ticks);

                alTransactionHoldingRecoSP.Add(TransactionHolding_RecoSP.MatchNumber);
                alTransactionHoldingRecoSP.Add(TransactionHolding_RecoSP.MatchCount);
                // Each entry is a parameter constant with its value appended, so firm 12 becomes
                // TransactionHolding_RecoSP.FirmNumber followed by "12". The first two entries
                // carry no value.
                alTransactionHoldingRecoSP.Add(string.Concat(TransactionHolding_RecoSP.FirmNumber, this.firmNumber.ToString()));
                // Gives a two-digit day, the full month name and a four-digit year, joined by
                // hyphens.
                alTransactionHoldingRecoSP.Add(string.Concat(TransactionHolding_RecoSP.AsonDate, AsonDate.ToString("dd-MMMM-yyyy")));
                alTransactionHoldingRecoSP.Add(string.Concat(TransactionHolding_RecoSP.MatchDescription, CurrentDateProvider.CurrentDate));
                alTransactionHoldingRecoSP.Add(string.Concat(TransactionHolding_RecoSP.FileName, strOutputFileName));

                // The returned string replaces whatever the ref argument held.
                strErrorMessage = ExecuteParameterizedQuery(TransactionHolding_RecoSP.LIBRARYNAME, alTransactionHoldingRecoSP, ref strErrorMessage);

                // Substring(0, 2) assumes the returned message has at least two characters. A
                // shorter or null message throws here and goes to the catch block.
                if (strErrorMessage.Substring(0, 2) == DALDARA_Enum.ErrorType.ED.ToString())
                {
                    TransactionHoldingErrorMessage = strErrorMessage;
                    return DBInterface.EXEC_DALDARA_SYSTEM_SP("SYMEREL.DALDARA_GET_MATCH_DTLS");
                }

                // This is set even when the procedure succeeds: DataStringLib.ED followed by the
                // message's first three characters. A message shorter than three characters throws
                // into the catch.
                TransactionHoldingErrorMessage = string.Concat(DataStringLib.ED, strErrorMessage.Substring(0, 3));

                string[] ArrOldPath;

                // A null ServerOutPutPath throws here and lands in the catch block.
                if (string.IsNullOrEmpty(ServerOutPutPath.Trim()))
                {
                    // Only the local path gets a trailing separator. A server path is joined
                    // directly to the file name, so it must already end with one.
                    if (LocalOutPutPath.EndsWith("\\") == false)
                    {
                        LocalOutPutPath = LocalOutPutPath + "\\";
                    }

                    strErrorMessage = DownloadFile(this.firmNumber, LocalOutPutPath, string.Concat(strOutputFileName, "_TransactionHolding.txt"));

                    if (strErrorMessage.Substring(0, 3) == DataStringLib.ED)
                    {
                        TransactionHoldingErrorMessage = strErrorMessage;
                        return DBInterface.EXEC_DALDARA_SYSTEM_SP("SYMEREL.DALDARA_GET_MATCH_DTLS");
                    }

                    ArrOldPath = File.ReadAllLines(string.Format("{0}{1}_TransactionHolding.txt", LocalOutPutPath, strOutputFileName));
                }
                else if (File.Exists(string.Format("{0}{1}_TransactionHolding.txt", ServerOutPutPath, strOutputFileName)))
                {
                    ArrOldPath = File.ReadAllLines(string.Format("{0}{1}_TransactionHolding.txt", ServerOutPutPath, strOutputFileName));
                }
                else
                {
                    //File Not Found
                    return DBInterface.EXEC_DALDARA_SYSTEM_SP("SYMEREL.DALDARA_GET_MATCH_DTLS");
                }



                // Columns are positional, so each line's fields fill them from left to right.
                DataTable dt = new DataTable("TransactionHoldingReport");

                DataColumn dc1 = dt.Columns.Add("DP - Client ID");
                DataColumn dc2 = dt.Columns.Add("Column 2");
                DataColumn dc3 = dt.Columns.Add("Demat Holdings (DALDARA)");
                DataColumn dc4 = dt.Columns.Add("Transac Qty (DALDARA)");
                DataColumn dc5 = dt.Columns.Add("Quantity(OLD)");
                DataColumn dc6 = dt.Columns.Add("Changed Qty(DALDARA)");
                DataColumn dc7 = dt.Columns.Add("Results");
                DataColumn dc8 = dt.Columns.Add("ACMK");

                var result = from y in ArrOldPath
                     let split = y.Split('|')
                     select split;

                // Each line's string array becomes one row. A line with more than eight fields
                // makes Rows.Add throw into the catch, while a line with fewer fields leaves the
                // last columns empty.
                result.ToList().ForEach(xy => dt.Rows.Add(xy));

                return dt;
            }
            catch (Exception e)
            {
                // The message comes from BuildErrorMessage with P_ERRCODE and OP, then the
                // match-details table is returned, as on the other failure paths.
                TransactionHoldingErrorMessage = BuildErrorMessage(e, TransactionHolding_RecoSP.P_ERRCODE, DataStringLib.OP, "TransactionHoldingReport");
                return DBInterface.EXEC_DALDARA_SYSTEM_SP("SYMEREL.DALDARA_GET_MATCH_DTLS");
            }
        }

    }


}
