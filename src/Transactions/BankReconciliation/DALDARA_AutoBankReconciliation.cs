/*
 * Builds two bank-voucher listings for one firm and bank account and returns them together as a
 * DataSet. The public entry point copies the connection credentials and filter values into
 * instance fields, then runs the two private query builders as parallel tasks. Each task reads
 * those fields, composes a SQL string, runs it through the inherited ExecuteQuery, and writes its
 * result table or error text back into fields. Once both tasks finish, the entry point either
 * reports the stored error or names the two tables and packages them. Overlapping calls on one
 * instance would overwrite each other's inputs and results.
 */
namespace sydaRio.Class.Transactions.BankReconciliation
{
    using System;
    using System.Data;
    using System.Threading.Tasks;
    using sydaRio.Class.Utility;

    public class DALDARA_AutoBankReconciliation : DALDARA_Connection
    {
        /// <summary>
        /// Filter values are copied from the AutoBankReconciliation arguments before the tasks
        /// start, and the two query builders read them from here instead of taking parameters.
        /// </summary>
        private int aDALDARA_FirmNumber;
        private string aDALDARA_BankCode;
        private DALDARA_AutoBankReconciliation.ReconciliationType aDALDARA_RecoType;
        private string aDALDARA_FinancialYear;
        /// <summary>
        /// Result tables are replaced by the worker tasks with whatever ExecuteQuery returns, so
        /// the fresh tables created before the tasks start survive only when a worker stops before
        /// assigning.
        /// </summary>
        private DataTable aDALDARA_ReconciliiedData;
        private DataTable aDALDARA_UnReconciliiedData;
        /// <summary>
        /// Empty means both workers succeeded, and a failing worker assigns its message rather than
        /// appending it.
        /// </summary>
        private string aDALDARA_ErrorMessage = string.Empty;

        public DALDARA_AutoBankReconciliation()
        {
        }

        /// <summary>
        /// Returns null when MethodCheck rejects the call. Returns an empty DataSet, with the
        /// reason in AutoBankReconciliationErrorMessage, when a query fails or an exception is
        /// thrown. Otherwise returns tables "Reconciliied" and "UnReconciliied" with the message
        /// set to "Successfull".
        /// </summary>
        public DataSet AutoBankReconciliation(string UserName, string Password, string DataString, int FirmNumber, string BankCode, DALDARA_AutoBankReconciliation.ReconciliationType RecoType, string FinancialYear, string FiredFrom, ref string AutoBankReconciliationErrorMessage)
        {
            try
            {
                // Credentials go into the inherited connection properties before MethodCheck runs,
                // and MethodCheck receives the caller tag FiredFrom and the firm number.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref AutoBankReconciliationErrorMessage))
                {
                    return null;
                }
                this.aDALDARA_FirmNumber = FirmNumber;
                this.aDALDARA_BankCode = BankCode;
                this.aDALDARA_RecoType = RecoType;
                this.aDALDARA_FinancialYear = FinancialYear;
                // Everything is reset on each call, so a reused instance does not hand back the
                // previous call's tables or error.
                this.aDALDARA_ReconciliiedData = new DataTable();
                this.aDALDARA_UnReconciliiedData = new DataTable();
                this.aDALDARA_ErrorMessage = string.Empty;
                // Both queries run concurrently and WaitAll blocks until both end. An exception
                // thrown inside either task surfaces here as an AggregateException, which the
                // catch below handles.
                Task[] array = new Task[2];
                array[0] = Task.Factory.StartNew(new Action(this.pC_AutoReconcilie));
                array[1] = Task.Factory.StartNew(new Action(this.pC_AutoUnReconcilie));
                Task.WaitAll(array);
                // Any non-empty error discards both tables, even if one query succeeded.
                if (!string.IsNullOrEmpty(this.aDALDARA_ErrorMessage))
                {
                    AutoBankReconciliationErrorMessage = this.aDALDARA_ErrorMessage;
                    return new DataSet();
                }
                // The table names let callers look up each result by name in the returned DataSet.
                this.aDALDARA_ReconciliiedData.TableName = "Reconciliied";
                this.aDALDARA_UnReconciliiedData.TableName = "UnReconciliied";
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(this.aDALDARA_ReconciliiedData);
                dataSet.Tables.Add(this.aDALDARA_UnReconciliiedData);
                AutoBankReconciliationErrorMessage = "Successfull";
                return dataSet;
            }
            catch (Exception ex)
            {
                // The inherited BuildErrorMessage turns the exception into the outgoing message,
                // and the method returns an empty DataSet rather than null.
                AutoBankReconciliationErrorMessage = this.BuildErrorMessage(ex, 0, "DALDARA_AutoBankReconciliation", "sydaRio");
                return new DataSet();
            }
        }

        /// <summary>
        /// Builds the first listing: voucher rows for the firm and bank account, each joined into
        /// one '#'-separated text value and split into the text before the first '#' (DATE_1) and
        /// the remainder (REST). Unlike the second query, it applies no financial-year, book-type
        /// or cheque filter.
        /// </summary>
        private void pC_AutoReconcilie()
        {
            string text = string.Empty;
            string text2 = string.Empty;
            text = "";
            text = text + "	SELECT LEFT ( V,  CHARINDEX('#',V+'#') - 1 ) AS DATE_1,RIGHT(V, LEN(V) - CHARINDEX('#',V+'#')) AS REST " + Environment.NewLine;
            text = text + " FROM (" + Environment.NewLine;
            text = text + "	SELECT REPLACE(REPLACE(REPLACE(CONVERT ( NVARCHAR (MAX), ( SELECT CONVERT(NVARCHAR (MAX ), MODE)+'#'+LTRIM(RTRIM(BK.NAME))+'#'+LTRIM(RTRIM(BK.HOLDERNAME))+'#'+LTRIM(RTRIM(BK.ACCNT_NO))+'#'+EX.DESCRIPTION+'#'+CONVERT(NVARCHAR (30), CONVERT (MONEY, EX.AMOUNT, 1))+'#'+CONVERT(NVARCHAR (30),AX.DATE,105)+'#'+LTRIM(RTRIM(EX.CHEQUE_NO))+'#'+CONVERT(NVARCHAR (MAX ),EX.CHEQUE_ID)+'#'+CONVERT(NVARCHAR (30), EX.BY_ACCOUNT)+'#'+CONVERT(NVARCHAR (MAX),EX.GROUP_CODE)+'#'+EX.COST_CENTRE+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKTYPE)+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKCODE)+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKNO)+'#'+CONVERT(NVARCHAR (MAX),EX.SR)+'#'+CONVERT(NVARCHAR (MAX),EX.GUID)+'#'+CONVERT(NVARCHAR (MAX),EX.lgID)+'#'+EX.CR_DR" + Environment.NewLine;
            text = text + "			FROM DETAILS2011..EXCONVOUCHER EX WITH(NOLOCK)" + Environment.NewLine;
            text = text + "			LEFT OUTER JOIN DETAILS2011..ACMAST AX WITH(NOLOCK) ON AX.CODE =EX.LGID " + Environment.NewLine;
            text = text + "			LEFT OUTER JOIN DETAILS2011..ACMAST BK WITH(NOLOCK) ON BK.CODE=EX.BY_ACCOUNT" + Environment.NewLine;
            text = text + "			WHERE 1=1 " + Environment.NewLine;
            // The firm number is an int and is appended directly, while the bank code is a string
            // and goes through pF_EscapeSql first.
            text = text + "			AND EX.FIRM=" + this.aDALDARA_FirmNumber.ToString();
            text = text + "			AND EX.BY_ACCOUNT='" + DALDARA_AutoBankReconciliation.pF_EscapeSql(this.aDALDARA_BankCode) + "'";
            // OnlyReconcilied adds AUTO_REC='1', OnlyUnreconcilied adds AUTO_REC='0', and
            // AllEntries adds nothing.
            switch (this.aDALDARA_RecoType)
            {
                case DALDARA_AutoBankReconciliation.ReconciliationType.OnlyReconcilied:
                    text = text + "		AND EX.AUTO_REC='1'" + Environment.NewLine;
                    break;
                case DALDARA_AutoBankReconciliation.ReconciliationType.OnlyUnreconcilied:
                    text = text + "		AND EX.AUTO_REC='0'" + Environment.NewLine;
                    break;
                case DALDARA_AutoBankReconciliation.ReconciliationType.AllEntries:
                    break;
            }
            this.aDALDARA_ReconciliiedData = this.ExecuteQuery(text, ref text2);
            // Success is recognised when the message's first 11 characters equal "Successfull".
            // Any other message is stored so AutoBankReconciliation can report it.
            if (text2.Substring(0, 11) != "Successfull")
            {
                this.aDALDARA_ErrorMessage = text2 + Environment.NewLine;
                return;
            }
        }

        /// <summary>
        /// Builds the second listing with the same row layout, except that the group-code field
        /// falls back to the ledger account's CATEGORY when GROUP_CODE has length 0. Rows are
        /// limited to bank-type accounts with a non-empty cheque number other than 'MISC', a
        /// non-empty bank code, AUTO_REC not '1', one of the listed book types, and the given
        /// financial year.
        /// </summary>
        private void pC_AutoUnReconcilie()
        {
            string text = string.Empty;
            string text2 = string.Empty;
            text = "";
            text = text + "	SELECT LEFT ( V,  CHARINDEX('#',V+'#') - 1 ) AS DATE_1,RIGHT(V, LEN(V) - CHARINDEX('#',V+'#')) AS REST " + Environment.NewLine;
            text = text + " FROM (" + Environment.NewLine;
            text = text + "	SELECT REPLACE(REPLACE(REPLACE(CONVERT ( NVARCHAR (MAX), ( SELECT CONVERT(NVARCHAR (MAX ), MODE)+'#'+LTRIM(RTRIM(BK.NAME))+'#'+LTRIM(RTRIM(BK.HOLDERNAME))+'#'+LTRIM(RTRIM(BK.ACCNT_NO))+'#'+EX.DESCRIPTION+'#'+CONVERT(NVARCHAR (30), CONVERT (MONEY, EX.AMOUNT, 1))+'#'+CONVERT(NVARCHAR (30),AX.DATE,105)+'#'+LTRIM(RTRIM(EX.CHEQUE_NO))+'#'+CONVERT(NVARCHAR (MAX ),EX.CHEQUE_ID)+'#'+CONVERT(NVARCHAR (30), EX.BY_ACCOUNT)+'#'+CONVERT(NVARCHAR (MAX),IIF(LEN(EX.GROUP_CODE)=0,AX.CATEGORY,EX.GROUP_CODE))+'#'+EX.COST_CENTRE+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKTYPE)+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKCODE)+'#'+CONVERT(NVARCHAR (MAX),EX.BOOKNO)+'#'+CONVERT(NVARCHAR (MAX),EX.SR)+'#'+CONVERT(NVARCHAR (MAX),EX.GUID)+'#'+CONVERT(NVARCHAR (MAX),EX.lgID)+'#'+EX.CR_DR" + Environment.NewLine;
            text = text + "			FROM DETAILS2011..EXCONVOUCHER EX WITH(NOLOCK)" + Environment.NewLine;
            text = text + "			LEFT OUTER JOIN DETAILS2011..ACMAST AX WITH(NOLOCK) ON AX.CODE =EX.LGID " + Environment.NewLine;
            text = text + "			LEFT OUTER JOIN DETAILS2011..ACMAST BK WITH(NOLOCK) ON BK.CODE=EX.BY_ACCOUNT" + Environment.NewLine;
            text = text + "			WHERE 1=1 " + Environment.NewLine;
            text = text + "			AND BK.TYPE='BANK'" + Environment.NewLine;
            text = text + "			AND CHEQUE_NO!='' " + Environment.NewLine;
            text = text + "			AND BANK_CODE!='' " + Environment.NewLine;
            text = text + "			AND AUTO_REC!='1' " + Environment.NewLine;
            text = text + "			AND CHEQUE_NO!='MISC' " + Environment.NewLine;
            text = text + "			AND EX.BOOKTYPE IN (7,8,9,10,12,50,60,69)" + Environment.NewLine;
            text = text + "			AND EX.FIRM=" + this.aDALDARA_FirmNumber.ToString();
            // The same escaped bank code is matched against both BY_ACCOUNT and BANK_CODE.
            text = text + "			AND EX.FINANCIAL_YEAR='" + DALDARA_AutoBankReconciliation.pF_EscapeSql(this.aDALDARA_FinancialYear) + "'";
            text = text + "			AND EX.BY_ACCOUNT='" + DALDARA_AutoBankReconciliation.pF_EscapeSql(this.aDALDARA_BankCode) + "'";
            text = text + "			AND EX.BANK_CODE='" + DALDARA_AutoBankReconciliation.pF_EscapeSql(this.aDALDARA_BankCode) + "'";
            // This uses the same AUTO_REC switch as the first query, and it combines with the
            // fixed AUTO_REC!='1' condition above.
            switch (this.aDALDARA_RecoType)
            {
                case DALDARA_AutoBankReconciliation.ReconciliationType.OnlyReconcilied:
                    text = text + "		AND EX.AUTO_REC='1'" + Environment.NewLine;
                    break;
                case DALDARA_AutoBankReconciliation.ReconciliationType.OnlyUnreconcilied:
                    text = text + "		AND EX.AUTO_REC='0'" + Environment.NewLine;
                    break;
                case DALDARA_AutoBankReconciliation.ReconciliationType.AllEntries:
                    break;
            }
            // Rows are sorted by the absolute book type, then by the absolute EXTERNAL_UID.
            text = text + "           ORDER BY ABS(EX.BOOKTYPE),ABS(EXTERNAL_UID)												" + Environment.NewLine;
            this.aDALDARA_UnReconciliiedData = this.ExecuteQuery(text, ref text2);
            if (text2.Substring(0, 11) != "Successfull")
            {
                this.aDALDARA_ErrorMessage = text2 + Environment.NewLine;
                return;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value like AB'C becomes AB''C inside a quoted SQL literal,
        /// and null yields an empty string.
        /// </summary>
        private static string pF_EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Selects the AUTO_REC filter that both queries add, with AllEntries (0) adding none.
        /// </summary>
        public enum ReconciliationType
        {
            AllEntries = 0,
            OnlyReconcilied = 1,
            OnlyUnreconcilied = 2,
        }
    }
}
