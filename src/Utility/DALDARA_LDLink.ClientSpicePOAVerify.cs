/*
 * Builds a query text from stored text pieces and runs it, returning a DataTable.
 * ClientSpicePOAVerify sets the connection fields, checks FirmAccessChecker.Authorize, then calls
 * TryRunQuery before assembling the text; AppendText joins pieces by id in the order given, and
 * AppendClientFilter adds a client and account block. The failure paths shown return an empty
 * DataTable instead of throwing.
 */
using System;
using System.Data;
using Support;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        public DataTable ClientSpicePOAVerify(ref string ErrorMsg)
        {
            try
            {
                // These three fields are set before Authorize and TryRunQuery run.
                this.OraDataString = SingletonHolder011.Get(this);
                this.OraPassword = StaticHolder087.Get(this);
                this.OraUserName = SingletonHolder51.Get(this);
                // A denied check returns an empty table, and any message reaches the caller only
                // through ErrorMsg.
                if (!FirmAccessChecker.Authorize(this, InstanceHolder1102.Get(this), ClientAddress.Get(this), ref ErrorMsg))
                    return new DataTable();
                // On failure the message left in lastErrorMessage is copied to ErrorMsg below.
                if (TryRunQuery(InstanceHolder094.Get(this), ref lastErrorMessage))
                {
                    string sql = string.Empty;
                    sql = "";
                    // BuildSummary's flag is true only when the looked-up value is nonzero.
                    sql = SharedInstanceHolder90.Append(sql, BuildSummary(EmbeddedBlobReader.Lookup(3612) != 0));
                    sql = AppendText(sql, 44752, 44906, 45056, 33889, 45188, 34909, 34046, 34011, 34944, 45291, 45469, 35248, 45546, 45631, 45704);
                    // The same client filter block follows each of the two groups of pieces.
                    sql = AppendClientFilter(sql);
                    sql = AppendText(sql, 46994, 47160, 44752, 47183, 47296, 45291, 45469, 35248, 45546, 45631, 45704);
                    sql = AppendClientFilter(sql);
                    sql = AppendText(sql, 47470);
                    return ExecuteQuery(sql, ref ErrorMsg);
                }
                ErrorMsg = lastErrorMessage;
                return new DataTable();
            }
            catch (Exception ex)
            {
                // Any exception becomes a message, and the caller gets an empty table.
                ErrorMsg = SharedInstanceHolder90.Append(EmbeddedStringReader.Get(9923), SharedInstanceHolder118.Describe(ex));
                return new DataTable();
            }
        }

        private static string AppendText(string sql, params int[] textIds)
        {
            // Pieces are appended left to right, and an empty textIds returns sql unchanged.
            foreach (int textId in textIds)
                sql = SharedInstanceHolder90.Append(sql, EmbeddedStringReader.Get(textId));
            return sql;
        }

        private string AppendClientFilter(string sql)
        {
            string separator = EmbeddedStringReader.Get(45769);
            int address = ClientAddress.Get(this);
            // The client address is formatted into the text, while account id and type go through
            // string.Format.
            sql = sql + separator + address.ToString();
            sql = AppendText(sql, 45824);
            sql = SharedInstanceHolder90.Append(sql, string.Format(EmbeddedStringReader.Get(45879), AccountIdProvider.Get(this)));
            sql = AppendText(sql, 45938);
            // Within the block, the account values come in the order id, type, type, id.
            sql = SharedInstanceHolder90.Append(sql, string.Format(EmbeddedStringReader.Get(46005), AccountTypeProvider.Get(this)));
            sql = AppendText(sql, 46080, 46195, 46314, 46435);
            sql = SharedInstanceHolder90.Append(sql, string.Format(EmbeddedStringReader.Get(46548), AccountTypeProvider.Get(this)));
            sql = AppendText(sql, 46671);
            sql = SharedInstanceHolder90.Append(sql, string.Format(EmbeddedStringReader.Get(46786), AccountIdProvider.Get(this)));
            sql = AppendText(sql, 46893);
            return sql;
        }
    }
}
