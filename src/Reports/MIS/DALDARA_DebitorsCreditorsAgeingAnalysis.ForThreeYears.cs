/*
 * Produces a debtor or creditor ageing report for one firm as of AgeingDate by running three SQL
 * statements in order on the connection inherited from DALDARA_Connection. The first returns one
 * row per bill line with its open balance spread over due-date buckets, from due on or before
 * AgeingDate to due more than 1095 days after it. The second sums the same buckets over the firm's
 * bills into a single row. The third writes that row's numbers into SQL as literals and selects
 * four labelled summary rows from Dual, which are passed to CopyData with the detail table after
 * an empty row is appended. Each query runs only when the previous one reported a message starting
 * with "Success", and the third runs only when the rounded grand total is not zero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Builds the three-year ageing report for one firm, as a bill-wise detail list followed by
    /// summary rows, over Oracle.
    /// </summary>
    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis:DALDARA_Connection
    {
        /// <summary>
        /// Returns the detail rows, plus an added empty row and the summary rows when the firm's
        /// rounded open total is not zero. DrCr filters detail rows by a substring of Type_Name and
        /// picks the debit branch below when it equals "Dr" exactly. FirmNumber is an integer
        /// written straight into the SQL. On full success ErrorMessage ends empty; otherwise it
        /// holds the MethodCheck text, an ExecuteQuery text, or the BuildErrorMessage text.
        /// </summary>
        public DataTable DebitorsCreditorsAgeingAnalysisForThreeYears(string UserName,string Password,string DataString,Int32 FirmNumber,DateTime AgeingDate,string DrCr,string FiredFrom,ref string ErrorMessage)
        {
            // This table is returned on every path, so callers always get a table; it has no
            // columns or rows when validation fails or an exception occurs before the first query
            // finishes.
            DataTable dtbl = new DataTable();

            try
            {
                // The three connection settings are stored on the instance before MethodCheck and
                // any ExecuteQuery call, so those later calls on this object run with the caller's
                // values.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                // When validation fails, an empty table is returned and the message from
                // MethodCheck is left in place.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ErrorMessage))
                {
                    return dtbl;
                }

                // ErrorMessage is cleared here; each ExecuteQuery call below is judged a failure
                // when its message does not start with "Success".
                ErrorMessage = ""; 

                // Single quotes are doubled so DrCr stays inside the quoted Like pattern below,
                // for example a'b becomes a''b. A null DrCr becomes an empty string, giving the
                // pattern '%%', which matches every non-null Type_Name.
                string safeDrCr = (DrCr ?? "").Replace("'", "''");

                // The same builder is emptied and reused for the summary query, so the detail SQL
                // must be executed before it is cleared.
                StringBuilder strQuery = new StringBuilder();

                // Column order in this select list matters: the Order By refers to columns 3 and
                // 13 by position, and the Group By must list every non-aggregated column here with
                // the same expression.
                strQuery.Append("Select V.Account_Number, V.Individual_Account_Name, ");
                
                // Both branches give date text of the form YYYY-MM-DD: To_Char with that mask, or
                // Convert style 120 cut to its first ten characters by varchar(10). The expression
                // chosen here must match the one repeated in the Group By below.
                if (DataBaseType == System.Convert.ToInt16(DataBaseTypes.Oracle))
                {
                    strQuery.Append("To_Char(V.Account_Date,'YYYY-MM-DD') Account_Date, ");
                    strQuery.Append("To_Char(V.Last_Transacction_Date,'YYYY-MM-DD') Last_Transacction_Date, ");
                }
                else
                {
                    strQuery.Append("Convert(varchar(10),V.Account_Date,120) Account_Date, ");
                    strQuery.Append("Convert(varchar(10),V.Last_Transacction_Date,120) Last_Transacction_Date, ");
                }

                strQuery.Append("V.Type_Name, V.Party_Or_Agent, V.Series_Number, V.Trn_No, V.Bill_Reference, ");

                if (DataBaseType == System.Convert.ToInt16(DataBaseTypes.Oracle))
                {
                    // Bill dates use the same two forms as the account dates, and the Group By
                    // repeats these expressions as well.
                    strQuery.Append("To_Char(V.Bill_Date,'YYYY-MM-DD') Bill_Date, ");
                    strQuery.Append("To_Char(V.Bill_Due_Date,'YYYY-MM-DD') Bill_Due_Date, ");
                }
                else
                {
                    strQuery.Append("Convert(varchar(10),V.Bill_Date,120) Bill_Date, ");
                    strQuery.Append("Convert(varchar(10),V.Bill_Due_Date,120) Bill_Due_Date, ");
                }

                // Grouping on these columns makes each output row one bill line. Bill_Amount_DrCr
                // is grouped and BalanceAmount_DrCr is the same value, so every row in a group has
                // the same side.
                strQuery.Append("V.Bill_Amount, V.Bill_Amount_DrCr, V.Adjusted_Amount, V.BalanceAmount, V.Bill_Adjusted_DrCr, ");
                // BalanceAmount adds a Dr balance and subtracts a Cr one. Each bucket column adds a
                // row's balance the same way when its due date falls in the bucket, and 0 otherwise.
                strQuery.Append("Sum(Case When V.BalanceAmount_DrCr ='Dr' ");
                // The outer Where keeps only rows with Account_Date on or before AgeingDate, so
                // this test always holds for rows that reach the sum: a Dr row adds its balance
                // and any other side, NULL included, subtracts it. Example: a group holding two Cr
                // rows with balance 150 sums to -300.
                strQuery.Append("And V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("Then V.BalanceAmount ");
                strQuery.Append("Else 0-V.BalanceAmount ");
                strQuery.Append("End) BalanceAmount, ");
                // BalanceAmount1 collects balances already due, with Due_Date on or before
                // AgeingDate. Decode turns the side into a sign, 1 for 'Dr' and -1 for anything
                // else, so a Cr balance of 500 due 10 days before AgeingDate adds -500 here.
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount1, ");
                // Each further bucket is a range after AgeingDate, exclusive at its lower bound
                // and inclusive at its upper, so a due date lands in exactly one bucket. Example:
                // a bill due 30 days after AgeingDate goes to BalanceAmount2, one due 31 days
                // after goes to BalanceAmount3.
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +" ");
                // A \' inside a C# string is a plain quote, so the SQL reads INTERVAL '30' DAY,
                // added to the date expression that FormatDate yields.
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'30\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount2, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'30\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'60\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount3, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'60\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'90\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount4, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'90\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'120\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount5, ");
                // The bounds continue at 120, 365, 730 and 1095 days; a due date 400 days after
                // AgeingDate falls in BalanceAmountGt1YD, since 400 > 365 and 400 <= 730.
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'120\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'365\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt120D, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'365\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'730\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt1YD, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'730\' DAY ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'1095\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt2YD, ");
                // This bucket has no upper bound, so the nine bucket columns from BalanceAmount1
                // to BalanceAmountGt3YD cover every Due_Date, and with the same sign rule their
                // sum equals the row's signed BalanceAmount sum.
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'1095\' DAY ");
                strQuery.Append("Then Decode(V.BalanceAmount_DrCr,'Dr',1,-1)*V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt3YD, ");
                // BalanceAmount6 and BalanceAmount7 split the already-due balance by side without
                // a sign, 6 for 'Cr' and 7 for 'Dr'. When every side is 'Dr' or 'Cr',
                // BalanceAmount1 equals BalanceAmount7 minus BalanceAmount6; for example due Dr
                // 500 and due Cr 200 give 300.
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.BalanceAmount_DrCr = 'Cr' ");
                strQuery.Append("Then V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount6, ");
                strQuery.Append("Sum(Case When V.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And V.BalanceAmount_DrCr ='Dr' ");
                strQuery.Append("Then V.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount7 ");
                // V is the union of two bill sources; the outer query groups and buckets its rows,
                // so every column the outer select names must come from both branches.
                strQuery.Append("From ( ");
                // Distinct drops duplicate rows produced by this branch's joins; Union All then
                // keeps every row of both branches, including rows that repeat across them.
                strQuery.Append("Select Distinct A.Account_Number, A.Individual_Account_Name, ");
                strQuery.Append("S.Account_Date, T.Last_Transacction_Date, ");
                strQuery.Append("Y.Type_Name, Y.Party_Or_Agent, R.Series_Number, R.Trn_No, R.Bill_Reference, ");
                // The open amount goes under BalanceAmount and its side under BalanceAmount_DrCr,
                // which the sums above read. The constant columns (0 Adjusted_Amount, 'Dr'
                // Bill_Adjusted_DrCr) keep both Union All branches at the same column count and
                // order, which Union All requires. Any column added to one branch must be added to
                // the other in the same position.
                strQuery.Append("R.Bill_Date, R.Bill_Due_Date, R.Bill_Amount, R.Bill_Amount_DrCr, 0 Adjusted_Amount, S.Transaction_Amount-R.Bill_Amount BalanceAmount, 'Dr' Bill_Adjusted_DrCr, ");
                // Due_Date is the later of the bill due date and the account date, and a missing
                // bill due date falls back to the account date. Example: a bill due 20 days before
                // its account date, or one with no due date, is aged from its account date.
                strQuery.Append("Case When NVL(R.Bill_Due_Date,S.Account_Date)>S.Account_Date ");
                strQuery.Append("Then NVL(R.Bill_Due_Date,S.Account_Date) ");
                strQuery.Append("Else S.Account_Date ");
                // R.Sequence is carried out of V so the outer Order By can sort each group by its
                // lowest sequence.
                strQuery.Append("End Due_Date, R.Sequence, R.Bill_Amount_DrCr BalanceAmount_DrCr ");
                // This first branch ties each bill-wise detail to its Narration row by firm, CPU
                // and document number, and takes that narration's Sequence to match the
                // transaction's Sequence_Number.
                strQuery.Append("From Account_Master A,Account_Transaction S,Types Y, ");
                // T reduces the firm's Ledger_Transaction rows with Status 1 to one row per
                // series, transaction number, description, type and time stamp, keeping the latest
                // Trn_Date as Last_Transacction_Date. It is matched to S on series,
                // Milliseconds_Time and type, not on Trn_No.
                strQuery.Append("(Select T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time, Max(T.Trn_Date) Last_Transacction_Date ");
                strQuery.Append("From Ledger_Transaction T ");
                // FirmNumber is an Int32, so it is written as a plain number; each subquery and
                // table is restricted to this firm on its own.
                strQuery.Append("Where T.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And T.Status=1 ");
                strQuery.Append("Group By T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time) T, ");
                strQuery.Append("(Select R.Series_Number, R.Trn_No, R.Bill_Reference, R.Bill_Date, R.Bill_Due_Date, R.Bill_Amount, R.Bill_Amount_DrCr, N.Sequence ");
                strQuery.Append("From Ledger_Bill_Wise_Details R, Narration N ");
                strQuery.Append("Where R.Narration_Firm_Number = N.Firm_Number ");
                strQuery.Append("And R.Narration_CPU_Number = N.CPU_Number ");
                strQuery.Append("And R.Narration_Document_Number = N.Document_Number ");
                strQuery.Append(")R ");
                strQuery.Append("Where A.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And A.Status = 1 ");
                strQuery.Append("And S.Firm_Number=A.Firm_Number ");
                strQuery.Append("And S.Account_CPU_Number=A.CPU_Number ");
                strQuery.Append("And S.Account_Number=A.Account_Number ");
                // Transactions with a zero amount are skipped, so they never reach any sum.
                strQuery.Append("And S.Transaction_Amount<>0 ");
                strQuery.Append("And Y.Firm_Number=S.Firm_Number ");
                strQuery.Append("And Y.CPU_Number=S.Type_CPU_Number ");
                strQuery.Append("And Y.Type_Number=S.Transaction_Type ");
                // This is the filter that uses DrCr: only rows whose Type_Name contains the text
                // are kept.
                strQuery.Append("And Y.Type_Name Like '%" + safeDrCr + "%' ");
                strQuery.Append("And T.Series_Number=S.Series_Number ");
                strQuery.Append("And T.Milliseconds_Time=S.Milliseconds_Time ");
                strQuery.Append("And T.Trn_Type_Number=S.Transaction_Type ");
                // A bill detail joins only when its Sequence equals the transaction's
                // Sequence_Number and the series and transaction numbers match, so a bill with no
                // matching transaction line does not appear.
                strQuery.Append("And R.Sequence=S.Sequence_Number ");
                strQuery.Append("And R.Series_Number=S.Series_Number ");
                strQuery.Append("And R.Trn_No=S.Trn_No ");
                strQuery.Append("And S.Trn_Type_Firm_Number =" + FirmNumber + " ");
                strQuery.Append("Union All ");
                // The second branch reports Bill_Amount as 0 while still computing BalanceAmount
                // from R.Bill_Amount, so its rows add open balance without adding to the billed
                // figure.
                strQuery.Append("Select Distinct A.Account_Number, A.Individual_Account_Name,  S.Account_Date, T.Last_Transacction_Date, ");
                strQuery.Append("Y.Type_Name, Y.Party_Or_Agent, R.Series_Number, R.Trn_No, R.Bill_Reference, ");
                strQuery.Append("R.Bill_Date, R.Bill_Due_Date, 0 Bill_Amount, R.Bill_Amount_DrCr, 0 Adjusted_Amount, S.Transaction_Amount-R.Bill_Amount BalanceAmount, 'Dr' Bill_Adjusted_DrCr, ");
                strQuery.Append("Case When NVL(R.Bill_Due_Date,S.Account_Date)>S.Account_Date Then NVL(R.Bill_Due_Date,S.Account_Date) ");
                strQuery.Append("Else S.Account_Date ");
                strQuery.Append("End Due_Date, R.Sequence, R.Bill_Amount_DrCr BalanceAmount_DrCr ");
                strQuery.Append("From Account_Master A,Account_Transaction S, ");
                strQuery.Append("(Select T.Series_Number,T.Trn_No,T.Description,T.Trn_Type_Number,T.Milliseconds_Time,Max(T.Trn_Date) Last_Transacction_Date ");
                strQuery.Append("From Ledger_Transaction T ");
                strQuery.Append("Where T.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And T.Status=1 ");
                strQuery.Append("Group By T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time) T,Types Y, ");
                strQuery.Append("(Select R.Series_Number, R.Trn_No, Bill_Reference, R.Bill_Date, R.Bill_Due_Date,R.Bill_Amount,R.Bill_Amount_DrCr,N.Sequence ");
                strQuery.Append("From Ledger_Bill_Wise_Details R, ");
                // Here Sequence is the sum of Dr narration amounts with SubAc_Method 0 or 12, one
                // sum per group of the listed narration keys, and that sum is what must equal
                // S.Sequence_Number.
                strQuery.Append("(Select 	Sum(N.Amount) Sequence,N.Narration_CPU_Number,N.Narration_Firm_Number,N.Narration_Document_Number ");
                strQuery.Append("From Narration AS N ");
                strQuery.Append("Where Amount_DrCr='Dr' ");
                strQuery.Append("And N.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And N.SubAc_Method in(0,12) ");
                strQuery.Append("Group By N.CPU_Number, N.Firm_Number, N.Document_Number,N.Narration_CPU_Number,N.Narration_Firm_Number,N.Narration_Document_Number) N ");
                strQuery.Append("Where R.Narration_Firm_Number = N.Narration_Firm_Number ");
                strQuery.Append("And R.Narration_CPU_Number = N.Narration_CPU_Number ");
                strQuery.Append("And R.Narration_Document_Number = N.Narration_Document_Number ");                
                strQuery.Append(") R ");
                // This branch has no A.Status = 1 test, so accounts of any status can contribute
                // rows here.
                strQuery.Append("Where S.Account_CPU_Number=A.CPU_Number ");
                strQuery.Append("And S.Account_Number=A.Account_Number ");
                strQuery.Append("And A.Firm_Number="+ FirmNumber +" ");
                strQuery.Append("And S.Firm_Number=A.Firm_Number ");
                strQuery.Append("And S.Transaction_Amount<>0 ");
                strQuery.Append("And Y.Firm_Number=S.Firm_Number ");
                strQuery.Append("And Y.CPU_Number=S.Type_CPU_Number ");
                strQuery.Append("And Y.Type_Number=S.Transaction_Type ");
                strQuery.Append("And Y.Type_Name Like '%"+ safeDrCr +"%' ");
                strQuery.Append("And T.Series_Number=S.Series_Number ");
                strQuery.Append("And T.Milliseconds_Time=S.Milliseconds_Time ");
                strQuery.Append("And T.Trn_Type_Number=S.Transaction_Type ");
                strQuery.Append("And R.Sequence=S.Sequence_Number ");
                strQuery.Append("And R.Series_Number=S.Series_Number ");
                strQuery.Append("And R.Trn_No=S.Trn_No ");
                strQuery.Append("And S.Trn_Type_Firm_Number =" + FirmNumber + " ");
                strQuery.Append(") V ");
                // Rows with an Account_Date after AgeingDate are removed before grouping, which is
                // why the Account_Date tests inside the sums always hold.
                strQuery.Append("Where V.Account_Date<=" + FormatDate(AgeingDate) + " ");

                // Each Group By item repeats the select-list expression exactly, dates included,
                // because a grouped query may select only grouped expressions or aggregates; a
                // format changed above must be changed here too.
                if (DataBaseType == System.Convert.ToInt16(DataBaseTypes.Oracle))
                {
                    strQuery.Append("Group By V.Account_Number, V.Individual_Account_Name, ");
                    strQuery.Append("To_Char(V.Account_Date,'YYYY-MM-DD'),To_Char(V.Last_Transacction_Date,'YYYY-MM-DD'), V.Type_Name, V.Party_Or_Agent, V.Series_Number, V.Trn_No, V.Bill_Reference,  To_Char(V.Bill_Date,'YYYY-MM-DD'), To_Char(V.Bill_Due_Date,'YYYY-MM-DD'), V.Bill_Amount, V.Bill_Amount_DrCr, V.Adjusted_Amount, V.BalanceAmount, V.Bill_Adjusted_DrCr ");
                }
                else
                {
                    strQuery.Append("Group By V.Account_Number, V.Individual_Account_Name, ");
                    strQuery.Append("Convert(varchar(10),V.Account_Date,120),Convert(varchar(10),V.Last_Transacction_Date,120), V.Type_Name, V.Party_Or_Agent, V.Series_Number, V.Trn_No, V.Bill_Reference,Convert(varchar(10),V.Bill_Date,120), Convert(varchar(10),V.Bill_Due_Date,120), V.Bill_Amount, V.Bill_Amount_DrCr, V.Adjusted_Amount, V.BalanceAmount, V.Bill_Adjusted_DrCr ");
                }

                // Ordinal 13 is the thirteenth column of the select list above, Bill_Amount_DrCr,
                // and ordinal 3 is the grouped Account_Date. Adding, removing or reordering any of
                // the first thirteen columns silently changes these sort keys, so recount when the
                // column list changes. Sequence is not grouped, so its lowest value is the key.
                strQuery.Append("Order By V.Account_Number, 13 Desc, V.Account_Number, 3,V.Series_Number,V.Trn_No,Min(V.Sequence)");

                // ExecuteQuery sets ErrorMessage; the table it returns becomes the method's
                // result, and later steps only add rows to it.
                dtbl=ExecuteQuery(strQuery.ToString(),ref ErrorMessage);

                // On failure the detail table is returned as ExecuteQuery gave it, with
                // ErrorMessage holding its text.
                if (!ErrorMessage.StartsWith("Success"))
                {
                    return dtbl;
                }

                strQuery.Remove(0,strQuery.Length);

                // With no Group By, this aggregate query yields exactly one row even when no bill
                // matches, which is why dt.Rows[0] can be read below. Its column names must match
                // the names read from dt.Rows[0].
                strQuery.Append("Select Sum(Case When B.BalanceAmount_DrCr ='Dr' ");
                strQuery.Append("Then B.BalanceAmount ");
                strQuery.Append("Else 0-B.BalanceAmount ");
                strQuery.Append("End) Totalbalanceamount, ");
                // Bucket bounds and signs repeat those of the detail query, so a bound changed
                // there must be changed here as well.
                strQuery.Append("Sum(Case When B.Account_Date <= "+FormatDate(AgeingDate)+" ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount1, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'30\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount2, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'30\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'60\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount3, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'60\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'90\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount4, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'90\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'120\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount5, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'120\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'365\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt120D, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'365\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'730\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt1YD, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'730\' DAY ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +"+INTERVAL \'1095\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt2YD, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date > "+ FormatDate(AgeingDate) +"+INTERVAL \'1095\' DAY ");
                strQuery.Append("Then Decode(B.BalanceAmount_DrCr,'Dr',1,-1)*B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmountGt3YD, ");
                // BalanceAmount6, the due Cr amount, drives the Case tests of the debit row below;
                // BalanceAmount7, the due Dr amount, decides the label of the count row.
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.BalanceAmount_DrCr = 'Cr' ");
                strQuery.Append("Then B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount6, ");
                strQuery.Append("Sum(Case When B.Account_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.Due_Date <= "+ FormatDate(AgeingDate) +" ");
                strQuery.Append("And B.BalanceAmount_DrCr ='Dr' ");
                strQuery.Append("Then B.BalanceAmount ");
                strQuery.Append("Else 0 ");
                strQuery.Append("End) BalanceAmount7 ");
                strQuery.Append("From ( ");
                // Each branch selects only the columns the sums read plus Trn_Date_Time, and
                // Distinct applies to just these five, so two bills with equal account date, time,
                // due date, balance and side count once here.
                strQuery.Append("Select Distinct S.Account_Date, T.Trn_Date_Time, Case When NVL(R.Bill_Due_Date,S.Account_Date)>S.Account_Date Then NVL(R.Bill_Due_Date,S.Account_Date) Else S.Account_Date End Due_Date,  ");
                strQuery.Append("S.Transaction_Amount-R.Bill_Amount  BalanceAmount, R.Bill_Amount_DrCr BalanceAmount_DrCr ");
                // Neither branch of this query joins Types, so the DrCr text does not narrow these
                // totals; they cover the firm's bill-wise balances as of AgeingDate.
                strQuery.Append("From Account_Master A,Account_Transaction S, ");
                strQuery.Append("(Select T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time, Min(T.Trn_Date) Trn_Date_Time ");
                strQuery.Append("From Ledger_Transaction T ");
                strQuery.Append("Where T.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And T.Status=1 ");
                strQuery.Append("Group By T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time) T, ");
                strQuery.Append("(Select R.Bill_Due_Date, R.Series_Number, R.Trn_No, R.Bill_Amount, R.Bill_Amount_DrCr, N.Sequence ");
                strQuery.Append("From Ledger_Bill_Wise_Details As R, Narration As N ");
                strQuery.Append("Where R.Narration_Firm_Number = N.Firm_Number ");
                strQuery.Append("And R.Narration_CPU_Number = N.CPU_Number ");
                strQuery.Append("And R.Narration_Document_Number = N.Document_Number ");
                strQuery.Append(") As R ");
                strQuery.Append("Where A.Firm_Number = "+ FirmNumber +" ");
                strQuery.Append("And A.Status = 1 ");
                strQuery.Append("And S.Firm_Number=A.Firm_Number ");
                strQuery.Append("And S.Account_CPU_Number=A.CPU_Number ");
                strQuery.Append("And S.Account_Number=A.Account_Number ");
                strQuery.Append("And S.Transaction_Amount<>0 ");
                strQuery.Append("And T.Series_Number=S.Series_Number ");
                strQuery.Append("And T.Milliseconds_Time=S.Milliseconds_Time ");
                strQuery.Append("And T.Trn_Type_Number=S.Transaction_Type ");
                strQuery.Append("And R.Sequence=S.Sequence_Number ");
                strQuery.Append("And R.Series_Number=S.Series_Number ");
                strQuery.Append("And R.Trn_No=S.Trn_No ");
                strQuery.Append("And S.Trn_Type_Firm_Number =" + FirmNumber + " "); 
                strQuery.Append("Union All ");
                strQuery.Append("Select Distinct S.Account_Date, T.Trn_Date_Time, Case When NVL(R.Bill_Due_Date,S.Account_Date)>S.Account_Date Then NVL(R.Bill_Due_Date,S.Account_Date) Else S.Account_Date End Due_Date,  ");
                strQuery.Append("S.Transaction_Amount-R.Bill_Amount  BalanceAmount, R.Bill_Amount_DrCr BalanceAmount_DrCr ");
                strQuery.Append("From Account_Master A, Account_Transaction S, ");
                strQuery.Append("(Select T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time, Min(T.Trn_Date) Trn_Date_Time ");
                strQuery.Append("From Ledger_Transaction T ");
                strQuery.Append("Where T.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And T.Status=1 ");
                strQuery.Append("Group By T.Series_Number, T.Trn_No, T.Description, T.Trn_Type_Number, T.Milliseconds_Time) T, ");
                strQuery.Append("(Select R.Bill_Due_Date, R.Series_Number, R.Trn_No, R.Bill_Amount, R.Bill_Amount_DrCr, N.Sequence ");
                // As in the detail query, this second branch matches S.Sequence_Number against the
                // summed Dr narration amount.
                strQuery.Append("From Ledger_Bill_Wise_Details As R, ");
                strQuery.Append("(Select Sum(N.Amount) Sequence, N.Narration_CPU_Number, N.Narration_Firm_Number, N.Narration_Document_Number ");
                strQuery.Append("From Narration As N ");
                strQuery.Append("Where Amount_DrCr='Dr' ");
                strQuery.Append("And N.Firm_Number = " + FirmNumber + " ");
                strQuery.Append("And N.SubAc_Method in(0,12) ");
                strQuery.Append("Group By N.CPU_Number, N.Firm_Number, N.Document_Number, N.Narration_CPU_Number, N.Narration_Firm_Number, N.Narration_Document_Number) N ");
                strQuery.Append("Where R.Narration_Firm_Number = N.Narration_Firm_Number ");
                strQuery.Append("And R.Narration_CPU_Number = N.Narration_CPU_Number ");
                strQuery.Append("And R.Narration_Document_Number = N.Narration_Document_Number) R ");
                strQuery.Append("Where S.Account_CPU_Number=A.CPU_Number ");
                strQuery.Append("And S.Account_Number=A.Account_Number ");
                strQuery.Append("And A.Firm_Number="+ FirmNumber+" ");
                strQuery.Append("And S.Firm_Number=A.Firm_Number ");
                strQuery.Append("And S.Transaction_Amount<>0 ");
                strQuery.Append("And T.Series_Number=S.Series_Number ");
                strQuery.Append("And T.Milliseconds_Time=S.Milliseconds_Time ");
                strQuery.Append("And T.Trn_Type_Number=S.Transaction_Type ");
                strQuery.Append("And R.Sequence=S.Sequence_Number ");
                strQuery.Append("And R.Series_Number=S.Series_Number ");
                strQuery.Append("And R.Trn_No=S.Trn_No ");
                strQuery.Append("And S.Trn_Type_Firm_Number =" + FirmNumber + " ");
                strQuery.Append(") B ");
                // As in the detail query, only rows with an Account_Date on or before AgeingDate
                // are summed.
                strQuery.Append("Where B.Account_Date <= "+ FormatDate(AgeingDate) +" ");

                // dt holds the single total row whose columns feed every summary row below.
                DataTable dt = ExecuteQuery(strQuery.ToString(), ref ErrorMessage);

                if (!ErrorMessage.StartsWith("Success"))
                {
                    return dtbl;
                }

                // Convert.ToInt32 on a decimal rounds to the nearest whole number, halves going to
                // the even one, so a total of 0.4 or -0.5 counts as zero and only the detail rows
                // are returned. On this path ErrorMessage still holds the second query's text
                // starting with "Success", not an empty string.
                if (System.Convert.ToInt32(Clean.ToDecimal(dt.Rows[0]["Totalbalanceamount"]))==0)
                {
                    return dtbl;
                }

                // Rows.Add with no values appends a row of default values to the detail table
                // before the summary rows are handled.
                dtbl.Rows.Add();

                // The summary SQL only reshapes numbers already in dt: each value is written into
                // the text with ToString and selected from Oracle's one-row Dual table, so all
                // four Union All branches must list eleven columns in the same order.
                StringBuilder strQuery2 = new StringBuilder();

                strQuery2.Append("Select '(-) Credit Value', ");

                // The first summary row copies the totals unchanged under the label '(-) Credit
                // Value'.
                strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount1"].ToString()+" BalanceAmount1, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount2"].ToString()+" BalanceAmount2, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount3"].ToString()+" BalanceAmount3, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount4"].ToString()+" BalanceAmount4, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount5"].ToString()+" BalanceAmount5, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt120D"].ToString()+" BalanceAmountGt120D, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt1YD"].ToString()+" BalanceAmountGt1YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt2YD"].ToString()+" BalanceAmountGt2YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt3YD"].ToString()+" BalanceAmountGt3YD ");

                // Grouping the single Dual row by constants still leaves one group, so this branch
                // returns one row.
                strQuery2.Append("From Dual Group By '(Totalbalanceamount)', ");

                strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount1"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount2"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount3"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount4"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount5"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt120D"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt1YD"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt2YD"].ToString()+", ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt3YD"].ToString()+" ");

                strQuery2.Append("Union All ");

                // The nine builders each produce one column of the debit row; they are appended
                // below in column order, which is not their numeric order.
                StringBuilder strQuery0 = null;
                StringBuilder strQuery1 = null;
                StringBuilder strQuery3 = null;
                StringBuilder strQuery4 = null;
                StringBuilder strQuery5 = null;
                StringBuilder strQuery6 = null;
                StringBuilder strQuery7 = null;
                StringBuilder strQuery8 = null;
                StringBuilder strQuery9 = null;

                // The comparison is exact and case-sensitive, and a null DrCr goes to the else
                // branch. Both branches select the same expressions apart from spacing and
                // brackets, so either gives the same debit row.
                if (DrCr == "Dr")
                {
                    strQuery2.Append("Select '(+) Debit Value', ");

                    strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount, ");

                    strQuery0 = new StringBuilder();

                    // BalanceAmount1 of the debit row is 0 when both the due Cr amount,
                    // BalanceAmount6, and bucket 1 are 0, and the grand total otherwise. Example:
                    // BalanceAmount6 = 0 and BalanceAmount1 = 300 give the grand total.
                    strQuery0.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmount1"].ToString()+" = 0 Then 0 ");
                    strQuery0.Append(" Else "+ dt.Rows[0]["Totalbalanceamount"].ToString() +" End) BalanceAmount1, ");

                    strQuery1 = new StringBuilder();

                    // From here each column is BalanceAmount6 plus the previous bucket, or
                    // BalanceAmount6 itself, then 0, when both BalanceAmount6 and this bucket are
                    // 0. Example: BalanceAmount6 = 100 and BalanceAmount1 = 300 give 400 in
                    // BalanceAmount2; BalanceAmount6 = 0 and BalanceAmount2 = 0 give 0.
                    strQuery1.Append(" (Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount2"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" ");
                    strQuery1.Append("Else "+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmount1"].ToString() +" End) BalanceAmount2, ");

                    strQuery9 = new StringBuilder();

                    strQuery9.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And ");
                    strQuery9.Append(dt.Rows[0]["BalanceAmount3"].ToString()+" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else "+ dt.Rows[0]["BalanceAmount6"].ToString()+"+");
                    strQuery9.Append(dt.Rows[0]["BalanceAmount2"].ToString()+" End) BalanceAmount3, ");  
                    
                    strQuery3 = new StringBuilder();

                    strQuery3.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmount4"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +"  Else ");
                    strQuery3.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmount3"].ToString() +")");
                    strQuery3.Append(" End) BalanceAmount4, ");

                    strQuery4 = new StringBuilder();

                    strQuery4.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmount5"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +"  Else ");
                    strQuery4.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmount4"].ToString() +")");
                    strQuery4.Append(" End) BalanceAmount5, ");

                    strQuery5 = new StringBuilder();

                    strQuery5.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmountGt120D"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery5.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmount5"].ToString() +")");
                    strQuery5.Append(" End) BalanceAmountGt120D, ");

                    strQuery6 = new StringBuilder();

                    strQuery6.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmountGt1YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery6.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmountGt120D"].ToString() +")");
                    strQuery6.Append(" End) BalanceAmountGt1YD, ");

                    strQuery7 = new StringBuilder();

                    strQuery7.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmountGt2YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery7.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmountGt1YD"].ToString() +")");
                    strQuery7.Append(" End) BalanceAmountGt2YD, ");

                    strQuery8 = new StringBuilder();

                    // The last column adds BalanceAmountGt2YD, so each debit-row column carries
                    // the bucket one position before its own name.
                    strQuery8.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString()+" = 0 And "+ dt.Rows[0]["BalanceAmountGt3YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery8.Append(" ("+ dt.Rows[0]["BalanceAmount6"].ToString()+"+"+ dt.Rows[0]["BalanceAmountGt2YD"].ToString() +")");
                    strQuery8.Append(" End) BalanceAmountGt3YD ");

                    // Appending in this order lines the columns up with the credit row's
                    // BalanceAmount1 through BalanceAmountGt3YD; strQuery9 supplies the third
                    // column.
                    strQuery2.Append(strQuery0.ToString());
                    strQuery2.Append(strQuery1.ToString());
                    strQuery2.Append(strQuery9.ToString());
                    strQuery2.Append(strQuery3.ToString());
                    strQuery2.Append(strQuery4.ToString());
                    strQuery2.Append(strQuery5.ToString());
                    strQuery2.Append(strQuery6.ToString());
                    strQuery2.Append(strQuery7.ToString());
                    strQuery2.Append(strQuery8.ToString());

                    strQuery2.Append(" From Dual ");
                    // A single row of Dual needs no Group By.
                }
                else
                {
                    // The expressions here match the Dr branch, so a change to one branch needs
                    // the same change in the other to keep the debit row identical.
                    strQuery2.Append("Select '(+) Debit Value', ");

                    strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount, ");
                    
                    strQuery0 = new StringBuilder();

                    strQuery0.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount1"].ToString() +" = 0 Then 0 ");
                    strQuery0.Append(" Else "+ dt.Rows[0]["Totalbalanceamount"].ToString() +" End) BalanceAmount1, ");
                  
                    strQuery1 = new StringBuilder();  

                    strQuery1.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount2"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" ");
                    strQuery1.Append(" Else "+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmount1"].ToString() +" End) BalanceAmount2, ");

                    strQuery9 = new StringBuilder();

                    strQuery9.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount3"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery9.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmount2"].ToString() +")");
                    strQuery9.Append(" End) BalanceAmount3, ");  
                    
                    strQuery3 = new StringBuilder();

                    strQuery3.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount4"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +"  Else ");
                    strQuery3.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmount3"].ToString() +")");
                    strQuery3.Append(" End) BalanceAmount4, ");
                    
                    strQuery4 = new StringBuilder();

                    strQuery4.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmount5"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +"  Else ");
                    strQuery4.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmount4"].ToString() +")");
                    strQuery4.Append(" End) BalanceAmount5, ");

                    strQuery5 = new StringBuilder();

                    strQuery5.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmountGt120D"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery5.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmount5"].ToString() +")");
                    strQuery5.Append(" End) BalanceAmountGt120D, ");

                    strQuery6 = new StringBuilder();

                    strQuery6.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmountGt1YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery6.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmountGt120D"].ToString() +")");
                    strQuery6.Append(" End) BalanceAmountGt1YD, ");

                    strQuery7 = new StringBuilder();

                    strQuery7.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmountGt2YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery7.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmountGt1YD"].ToString() +")");
                    strQuery7.Append(" End) BalanceAmountGt2YD, ");

                    strQuery8 = new StringBuilder();

                    strQuery8.Append("(Case When "+ dt.Rows[0]["BalanceAmount6"].ToString() +" = 0 And "+ dt.Rows[0]["BalanceAmountGt3YD"].ToString() +" = 0 Then "+ dt.Rows[0]["BalanceAmount6"].ToString() +" Else ");
                    strQuery8.Append("("+ dt.Rows[0]["BalanceAmount6"].ToString() +"+"+ dt.Rows[0]["BalanceAmountGt2YD"].ToString() +")");
                    strQuery8.Append(" End) BalanceAmountGt3YD ");

                    strQuery2.Append(strQuery0.ToString());
                    strQuery2.Append(strQuery1.ToString());
                    strQuery2.Append(strQuery9.ToString());
                    strQuery2.Append(strQuery3.ToString());
                    strQuery2.Append(strQuery4.ToString());
                    strQuery2.Append(strQuery5.ToString());
                    strQuery2.Append(strQuery6.ToString());
                    strQuery2.Append(strQuery7.ToString());
                    strQuery2.Append(strQuery8.ToString());

                    strQuery2.Append(" From Dual ");
                }

                // Each further branch is joined by Union All, so a missing separator or a stray
                // comma breaks the whole summary statement.
                strQuery2.Append("Union All ");

                // This row's label joins the bill count into text of the form '(' … ':' count ')'.
                // When BalanceAmount7 is zero, the Case supplies NULL in place of
                // 'Sequence_Bills_Due'. The row is a single row of Dual, so it has no Group By.
                strQuery2.Append("Select '('||(Case When "+ dt.Rows[0]["BalanceAmount7"].ToString() +" <> 0 Then 'Sequence_Bills_Due' Else NULL End)||':'||Cast(Count(*) As VarChar(30))||')' BalanceAmount, ");
                // Count(*) over Dual is 1, so with BalanceAmount7 = 250 the label reads
                // (Sequence_Bills_Due:1), and with 0 it reads (:1), since Oracle's || treats NULL
                // as empty text. The label and the next column are both aliased BalanceAmount, and
                // BalanceAmount1 of this row carries the grand total, not bucket 1.
                strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount, ");

                strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount1, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount2"].ToString()+" BalanceAmount2, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount3"].ToString()+" BalanceAmount3, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount4"].ToString()+" BalanceAmount4, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount5"].ToString()+" BalanceAmount5, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt120D"].ToString()+" BalanceAmountGt120D, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt1YD"].ToString()+" BalanceAmountGt1YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt2YD"].ToString()+" BalanceAmountGt2YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt3YD"].ToString()+" BalanceAmountGt3YD ");
            
                strQuery2.Append("From Dual ");

                strQuery2.Append("Union All ");
            
                // The final row repeats dt's totals unchanged under the label Totalbalanceamount,
                // so it carries the same figures as the credit row.
                strQuery2.Append("Select 'Totalbalanceamount', ");
                strQuery2.Append(dt.Rows[0]["Totalbalanceamount"].ToString()+" BalanceAmount,  ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount1"].ToString()+" BalanceAmount1, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount2"].ToString()+" BalanceAmount2, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount3"].ToString()+" BalanceAmount3, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount4"].ToString()+" BalanceAmount4, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmount5"].ToString()+" BalanceAmount5, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt120D"].ToString()+" BalanceAmountGt120D, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt1YD"].ToString()+" BalanceAmountGt1YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt2YD"].ToString()+" BalanceAmountGt2YD, ");
                strQuery2.Append(dt.Rows[0]["BalanceAmountGt3YD"].ToString()+" BalanceAmountGt3YD ");
                strQuery2.Append("From Dual ");

                // dt1 holds the four summary rows in union order: credit, debit, bill count,
                // total.
                DataTable dt1 = ExecuteQuery(strQuery2.ToString(), ref ErrorMessage);

                if (!ErrorMessage.StartsWith("Success"))
                {
                    return dtbl;
                }

                // The summary rows are passed to CopyData together with dtbl; when the third query
                // fails above, dtbl keeps only the detail rows and the empty row.
                CopyData(dt1, dtbl, 1, 0);

                // AcceptChanges marks every row Unchanged, so rows added here do not show as Added
                // to a caller that reads RowState.
                dtbl.AcceptChanges();

                // An empty message signals success here; the "Success" text from ExecuteQuery is
                // not passed on.
                ErrorMessage = "";

                return dtbl;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while reading dt or building SQL text,
                // replaces ErrorMessage with the BuildErrorMessage text, and dtbl is returned as
                // far as it was built, which may already hold the detail rows.
                ErrorMessage=BuildErrorMessage(ex,0,"sydaRio.Class.Reports.MIS.DebitorsCreditorsAgeingAnalysis.FindDetails()","");
                
                return dtbl;
            }
        }
    }
}
