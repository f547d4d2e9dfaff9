/*
 * Runs a SQL statement that returns no rows. When no shared DBConnection exists, or it is not
 * Oracle-typed, the method opens its own OracleConnection from the stored data source, user name
 * and password. It runs the text wrapped in line breaks and closes that connection. Otherwise the
 * wrapped text is passed to the shared DBConnection as its command properties. Any failure is
 * rethrown as a new Exception whose message comes from BuildErrorMessage with code 310.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        internal void ExecuteQuery(string vsSql)
        {
            try
            {
                // The null test comes first, so ConnectionType is only read on an existing
                // DBConnection.
                if (DBConnection == null || DBConnection.ConnectionType != typeof(OracleConnection))
                {
                    using (DbConnection oConnection = new OracleConnection())
                    {
                        // OraConnection keeps a reference to this connection, which the using
                        // block disposes when it ends.
                        OraConnection = oConnection;
                        oConnection.ConnectionString = string.Concat(new string[]
                        {
                            "",
                            OraDataString,
                            "",
                            OraUserName,
                            "",
                            OraPassword,
                            ""
                        });
                        oConnection.Open();

                        using (DbCommand cmdSelvotecSqlPup = oConnection.CreateCommand())
                        {
                            cmdSelvotecSqlPup.CommandType = CommandType.Text;
                            cmdSelvotecSqlPup.CommandText = "" + Environment.NewLine;
                            cmdSelvotecSqlPup.CommandText = cmdSelvotecSqlPup.CommandText + vsSql;
                            cmdSelvotecSqlPup.CommandText = cmdSelvotecSqlPup.CommandText + "" + Environment.NewLine;
                            // The affected-row count returned by ExecuteNonQuery is discarded.
                            cmdSelvotecSqlPup.ExecuteNonQuery();
                        }

                        oConnection.Close();
                    }
                }
                else
                {
                    DBConnection.SetDBCommonProperties(CommandType.Text, string.Concat(new string[]
                    {
                        "",
                        Environment.NewLine,
                        vsSql,
                        "",
                        Environment.NewLine
                    }));
                }
            }
            catch (Exception ex)
            {
                // The caught exception goes only to BuildErrorMessage and is not set as
                // InnerException.
                throw new Exception(BuildErrorMessage(ex, 310, "", "[E310]"));
            }
        }
    }
}
