/*
 * Runs a SQL text and returns its rows as a DataTable, using a direct Oracle adapter or the
 * command methods of DBConnection, depending on what DBConnection holds. On success it may write
 * the table to an XML file when an app setting is present and matches, then sets errmsg. On
 * failure it builds an error message, appends it with the SQL to a log file and still returns the
 * table, which may be empty or partly filled. The caller's StringBuilder is cleared on every exit
 * where it is not null.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection: DALDARA_FTPConnect
    {
        /// <summary>
        /// Returns null for null or empty SQL, or when the outer handler catches an error; a
        /// non-null table alone does not prove that the query succeeded.
        /// </summary>
        internal DataTable RunQueryToTable(StringBuilder strSql, ref string errmsg)
        {
            try
            {
                if (strSql == null)
                    return null;

                if (strSql.Length == 0)
                {
                    return null;
                }

                LogMessage(strSql.ToString());
                DataTable dt = new DataTable();

                // This path is taken when no DBConnection is set or it is an OracleConnection; the
                // adapter then builds its own connection from the stored data source and
                // credentials instead of using DBConnection.
                if (DBConnection == null || DBConnection.GetType() == typeof(OracleConnection))
                {
                    try
                    {
                        string connString = "" + OraDataString + "" + OraUserName + "" + OraPassword + "";
                        using (OracleDataAdapter adapter = new OracleDataAdapter(strSql.ToString(), connString))
                        {
                            // Fill opens and closes the adapter's connection itself, so no
                            // explicit Open is needed.
                            adapter.Fill(dt);
                        }

                        DumpQueryResult(dt);
                        errmsg = string.Format("", dt.Rows.Count, OraUserName);
                        return dt;
                    }
                    catch (Exception ex)
                    {
                        // The codes 1, 2 and 3 passed to BuildErrorMessage tell the Oracle path,
                        // the DBConnection path and the outer handler apart.
                        errmsg = BuildErrorMessage(ex, 1, "", "");
                        LogQueryFailure(strSql, errmsg);
                        return dt;
                    }
                }
                else
                {
                    try
                    {
                        using (DbCommand cmd = DBConnection.GetSqlStringCommand(strSql.ToString()))
                        {
                            using (DataSet ds = DBConnection.ExecuteDataSet(cmd))
                            {
                                // If the DataSet has no tables, dt stays the empty table created
                                // above.
                                if (ds.Tables.Count > 0)
                                    dt = ds.Tables[0];
                            }
                        }

                        DumpQueryResult(dt);
                        errmsg = string.Format("", dt.Rows.Count, OraUserName);
                        return dt;
                    }
                    catch (Exception ex)
                    {
                        errmsg = BuildErrorMessage(ex, 2, "", "");
                        LogQueryFailure(strSql, errmsg);
                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when LogMessage, or the failure logging inside an inner catch, throws.
                errmsg = BuildErrorMessage(ex, 3, "", "");
                return null;
            }
            finally
            {
                // Clearing the caller's builder means its SQL cannot be run again after this call.
                if (strSql != null)
                    strSql.Clear();
            }
        }

        private void DumpQueryResult(DataTable dt)
        {
            // Dumping requires the setting to exist and to match; the tick count in the file name
            // gives each dump its own file.
            if (ConfigurationManager.AppSettings[""] != null)
            {
                if (ConfigurationManager.AppSettings[""] == "")
                {
                    dt.TableName = "";
                    // WriteSchema stores column types with the data, so ReadXml can rebuild the
                    // table.
                    dt.WriteXml(AppDomain.CurrentDomain.BaseDirectory + "" + DateTime.Now.Ticks.ToString() + "", XmlWriteMode.WriteSchema);
                }
            }
        }

        private void LogQueryFailure(StringBuilder strSql, string errmsg)
        {
            // The folder is created first because File.AppendAllText creates the file but not a
            // missing folder.
            string logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "");
            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);

            // The log file name is formatted from DateTime.Today, and each failure is appended to
            // it.
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "", string.Format("", DateTime.Today));
            File.AppendAllText(logFile, string.Format("", DateTime.Now, this.ToString(), errmsg, strSql));
        }

    }
}
