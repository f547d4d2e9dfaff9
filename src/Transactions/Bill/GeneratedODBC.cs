namespace sydaRio.Class.Transactions.Bill
{
    /// <summary>
    /// The head of the re-bill query. Its text is not part of this source: the generated names
    /// hint at its parts but do not give them, so every getter throws.
    /// </summary>
    internal sealed class GeneratedODBC
    {
        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_COLUMN_1
        {
            get { throw Support.HiddenData.Missing("string", 0); }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_401_COLUMN_2
        {
            get { throw Support.HiddenData.Missing("string", 0); }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_COLUMN_3
        {
            get { throw Support.HiddenData.Missing("string", 0); }
        }

        internal string Generated_GETDISTINCT_BILL_BILTRA_BILTD_BILTM_BILED_CASE_WHEN_FSSAITT_BILTM_FSSAITT_402_WHERE
        {
            get { throw Support.HiddenData.Missing("string", 0); }
        }
    }
}
