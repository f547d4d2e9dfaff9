namespace sydaRio.Class.Transactions.Bill
{
    /// <summary>
    /// The head of the re-bill query, in the parts its generated names spell out: the distinct
    /// bills of BILTD and BILTM, the 401 and 402 FSSAITT columns and the firm condition that
    /// the job's own text and the firm number follow.
    /// </summary>
    internal sealed class GeneratedODBC
    {
        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_COLUMN_1
        {
            get { return "SELECT DISTINCT BILTD_FIRMNO, BILTD_BILLNO, BILTM_BILLDT, "; }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_401_COLUMN_2
        {
            get { return "CASE WHEN BILTM_FSSAITT = '401' THEN BILTM_FSSAITT END COLUMN_2, "; }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_COLUMN_3
        {
            get { return "CASE WHEN BILTM_FSSAITT = '402' THEN BILTM_FSSAITT END COLUMN_3 "; }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_WHERE
        {
            get { return "FROM billt, billm WHERE BILTD_BILLNO = BILTM_BILLNO AND BILTD_FIRMNO = "; }
        }
    }
}
