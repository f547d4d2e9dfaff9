/*
 * Runs a query and returns its rows as a DataTable, filling it through an Oracle adapter built
 * from the configured credentials or through DBConnection's command and dataset calls. When the
 * PlanCode setting is "DALDARA", the table is also saved as an XML file named by a tick value. A
 * static counter keeps that value unique across threads. Failures set ErrorMsg, append to a daily
 * log, and still return the table.
 */
using System;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Configuration;
using System.IO;
using System.Data.Common;
using System.Threading;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        /// <summary>
        /// Last tick value used in an export file name, shared by every instance and thread.
        /// </summary>
        private static long lastExportTicks;

        internal DataTable ExecuteQuery(string strQuery, ref String ErrorMsg)
        {
            LogMessage(strQuery);
            DataTable objDT = new DataTable();

            // With no DBConnection, or one that is an OracleConnection, the query goes through a
            // fresh Oracle adapter.
            bool useOracleAdapter = this.DBConnection == null || this.DBConnection.GetType() == typeof(OracleConnection);
            try
            {
                if (useOracleAdapter)
                {
                    using (OracleDataAdapter objOraDA = new OracleDataAdapter(strQuery, string.Format("Data Source={0};User Id={1};Password={2};", this.OraDataString, this.OraUserName, this.OraPassword)))
                    {
                        objOraDA.Fill(objDT);
                    }
                }
                else
                {
                    using (DbCommand objCommand = this.DBConnection.GetSqlStringCommand(strQuery))
                    {
                        using (DataSet objDS = this.DBConnection.ExecuteDataSet(objCommand))
                        {
                            if (objDS.Tables.Count > 0)
                            {
                                // Copy gives a table that outlives the DataSet disposed below.
                                objDT = objDS.Tables[0].Copy();
                            }
                            strQuery = null;
                        }
                    }
                }

                if (ConfigurationManager.AppSettings["PlanCode"] != null)
                {
                    if (ConfigurationManager.AppSettings["PlanCode"].Equals("DALDARA"))
                    {
                        objDT.TableName = "Export";
                        DateTime dtNow = DateTime.Now;
                        long lngTicks;
                        long lngLast;
                        do
                        {
                            lngLast = Interlocked.Read(ref lastExportTicks);
                            // Ticks only grow: if the last value was 1000 and now is also 1000,
                            // this call takes 1001.
                            lngTicks = Math.Max(dtNow.Ticks, lngLast + 1);
                        } while (Interlocked.CompareExchange(ref lastExportTicks, lngTicks, lngLast) != lngLast);
                        // IgnoreSchema writes rows only, without the XSD schema.
                        objDT.WriteXml(AppDomain.CurrentDomain.BaseDirectory + "\\Export_" + lngTicks.ToString() + ".xml", XmlWriteMode.IgnoreSchema);
                    }
                }

                ErrorMsg = string.Format("Success: {0} row(s) returned for {1}", objDT.Rows.Count, this.OraUserName);
                return objDT;

            }
            catch (Exception exp)
            {
                ErrorMsg = BuildErrorMessage(exp, 0, "DALDARA_Connection.cs", "Run Time ERROR");
                if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog")))
                {
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog"));
                }
                string strLogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog", string.Format("ErrorLog_{0:yyyyMMdd}.txt", DateTime.Today));
                File.AppendAllText(strLogFile, string.Format("{0}\tDatabase Execution Error\tclientinfo:[{1}]\n{2}\n{3}\n", DateTime.Now, this.ApplicationName, ErrorMsg, strQuery));
                // Returns the empty table, or its rows if only the export step failed.
                return objDT;
            }
        }
    }
}
