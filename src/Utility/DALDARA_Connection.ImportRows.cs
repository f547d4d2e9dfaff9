/*
 * Inserts every row of a DataTable into the BONUSIMPORT table over an Oracle connection, all
 * inside a single transaction, and writes a per-row IMPORT_STATUS back into the table. The
 * connection is kept in the shared OraConnection field and reused on later calls. The method
 * returns an empty string on success, or the result of BuildErrorMessage when any step fails.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Web;
using sydaRio.Class.Utility;


namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {

        internal string ImportRows(DataTable rowArray) {
            System.Data.Common.DbConnection conn = null;
            try {
                conn = new Oracle.ManagedDataAccess.Client.OracleConnection();
                // The stored connection is reused only when it is an OracleConnection. Otherwise a
                // new one is stored in OraConnection, with a connection string built from
                // OraDataString, OraUserName and OraPassword.
                if (OraConnection == null || OraConnection.GetType() != typeof(Oracle.ManagedDataAccess.Client.OracleConnection)) {
                    conn = new Oracle.ManagedDataAccess.Client.OracleConnection();
                    OraConnection = conn;
                    conn.ConnectionString = string.Format("Data Source={0};User Id={1};Password={2};", OraDataString, OraUserName, OraPassword);
                } else {
                    conn = (System.Data.Common.DbConnection)OraConnection;
                }
                // Open is called on both paths; the finally below closes the connection, so a
                // reused one opens again here.
                conn.Open();

                // Create and execute DbCommand
                System.Data.Common.DbCommand cmd = conn.CreateCommand();
                System.Data.Common.DbTransaction gErrorTransaction = default(System.Data.Common.DbTransaction);
                // Every insert shares this transaction, so either all rows are committed or none
                // are.
                gErrorTransaction = conn.BeginTransaction();
                cmd.Transaction = gErrorTransaction;
                System.Data.Common.DbParameter param = null;
                try {
                    // An empty table runs no inserts, commits an empty transaction and returns "".
                    foreach (DataRow row in rowArray.Rows) {
                        cmd.CommandType = CommandType.Text;
                        // Parameter placeholders use the colon prefix, and each is bound by the
                        // ParameterName set below.
                        cmd.CommandText = "INSERT INTO BONUSIMPORT (DATE_IMPORTED, BLOB_USERNAME,";
                        cmd.CommandText = cmd.CommandText + " BLOB_PASSWORD, BLOB_SIZE)";
                        cmd.CommandText = cmd.CommandText + " VALUES (:DATE_IMPORTED,:BLOB_USERNAME,";
                        cmd.CommandText = cmd.CommandText + ":BLOB_PASSWORD,:BLOB_SIZE)";

                        // Date imported
                        param = cmd.CreateParameter();
                        param.ParameterName = "DATE_IMPORTED";
                        param.DbType = DbType.DateTime;
                        param.Value = row.Field<string>("DATE_IMPORTED");
                        param.Direction = ParameterDirection.Input;
                        int rows = cmd.Parameters.Add(param);

                        // Blob username
                        param = cmd.CreateParameter();
                        param.ParameterName = "BLOB_USERNAME";
                        param.DbType = DbType.Binary;
                        param.Value = row.Field<byte[]>("BLOB_USERNAME");
                        param.Direction = ParameterDirection.Input;
                        rows = cmd.Parameters.Add(param);

                        // Blob password
                        param = cmd.CreateParameter();
                        param.ParameterName = "BLOB_PASSWORD";
                        param.DbType = DbType.Int64;
                        // Field<long> throws if the cell is DBNull, which rolls back all rows
                        // through the catch below.
                        param.Value = row.Field<long>("BLOB_PASSWORD");
                        param.Direction = ParameterDirection.Input;
                        rows = cmd.Parameters.Add(param);

                        // Blob Size
                        param = cmd.CreateParameter();
                        param.ParameterName = "BLOB_SIZE";
                        param.DbType = DbType.String;
                        param.Value = row.Field<string>("BLOB_SIZE");
                        param.Direction = ParameterDirection.Input;
                        rows = cmd.Parameters.Add(param);

                        // ExecuteNonQuery returns the count of affected rows. The table must have
                        // an IMPORT_STATUS column for this assignment to succeed.
                        if (cmd.ExecuteNonQuery() > 0) {
                            row["IMPORT_STATUS"] = "Imported";
                        } else {
                            row["IMPORT_STATUS"] = "Not imported";
                        }
                        // The same command is reused for each row, so the parameters are cleared
                        // here to stop a second set with the same names being added on the next
                        // pass.
                        cmd.Parameters.Clear();
                    }
                    gErrorTransaction.Commit();
                } catch (Exception ex) {
                    // Rows marked earlier keep their IMPORT_STATUS in the DataTable even though
                    // their inserts are rolled back here.
                    gErrorTransaction.Rollback();
                    return BuildErrorMessage(ex, 3, "CreateBulkJob", "Unable to create bulk job.");
                } finally {
                    gErrorTransaction.Dispose();
                    cmd.Dispose();
                }
                return "";
            } catch (Exception ex) {
                // Reached for failures outside the row loop, such as opening the connection or
                // beginning the transaction.
                return BuildErrorMessage(ex, 3, "CreateBulkJob", "Unable to create bulk job.");
            } finally {
                if (conn != null) {
                    conn.Close();
                }
            }
        }

    }

}
