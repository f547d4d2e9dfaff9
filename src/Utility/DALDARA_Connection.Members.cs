using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        #region variable
        // ProcessFile reports its outcome as a bool: only a read or write that went through is a
        // success.
        private const bool READ_SUCCESS = true;
        private const bool READ_CRYPTO_FAIL = false;
        private const bool READ_CFG_CRYPTO_KEY_ARY_IS_NULL = false;
        private const bool READ_CFG_CRYPTO_IV_ARY_IS_NULL = false;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the party of the day's response file (Clientid wins over the user)
        /// </summary>
        internal string Clientid { get; set; }

        /// <summary>
        /// Gets or sets what the licence response holds, filled by MethodCheck
        /// </summary>
        internal string ResponseCode { get; set; }
        internal string[] ClientLocalFileNames { get; set; }
        internal string ResponseLocation { get; set; }
        internal string ResponseRemarks { get; set; }
        internal string DataResult { get; set; }

        /// <summary>
        /// Gets or sets the name shown as clientinfo in the error log
        /// </summary>
        internal string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the account type the jobs filter on (Bank, Cash ...)
        /// </summary>
        internal string AccountType { get; set; }

        /// <summary>
        /// Gets or sets a wrapper connection; while it is null every executor takes the Oracle path
        /// </summary>
        internal DALDARA_DbConnection DBConnection { get; set; }

        /// <summary>
        /// Gets the last procedure run by ExecuteParameterizedQuery and its parameters, for the
        /// error log
        /// </summary>
        internal string DALDARA_ProcedureName { get; private set; }
        internal string DALDARA_ProcedureParameterValues { get; private set; }
        /// <summary>
        /// Codes a job passes to BuildErrorMessage for the way it failed
        /// </summary>
        internal static class CodeConvention
        {
            internal enum ExceptionAction
            {
                RerurnNull
            }
        }
        #endregion

        #region function
        /// <summary>
        /// Runs the stored procedure strProcedureName. The first item of arlParameters is the
        /// procedure's message (OUT); each other item is passed IN, in list order, as the text
        /// after its first "=" (the whole item when it has none, NULL when that text is empty).
        /// Never throws: returns the procedure's message, also left in ErrorMsg, or the failure.
        /// </summary>
        internal string ExecuteParameterizedQuery(string strProcedureName, ArrayList arlParameters, ref string ErrorMsg)
        {
            DALDARA_ProcedureName = strProcedureName;
            DALDARA_ProcedureParameterValues = string.Join(",", arlParameters.ToArray());
            LogMessage(strProcedureName + " " + DALDARA_ProcedureParameterValues);
            try
            {
                using (DbConnection objConnection = new OracleConnection())
                {
                    objConnection.ConnectionString = string.Format("Data Source={0};User Id={1};Password={2};", OraDataString, OraUserName, OraPassword);
                    using (DbCommand objCommand = objConnection.CreateCommand())
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.CommandText = strProcedureName;
                        for (int i = 0; i < arlParameters.Count; i++)
                        {
                            string strItem = Convert.ToString(arlParameters[i]);
                            string strValue = strItem.Substring(strItem.IndexOf('=') + 1);
                            DbParameter objParam = objCommand.CreateParameter();
                            objParam.ParameterName = "p" + i;
                            objParam.DbType = DbType.String;
                            objParam.Size = 4000;
                            objParam.Direction = i == 0 ? ParameterDirection.Output : ParameterDirection.Input;
                            objParam.Value = (i == 0 || strValue.Length == 0) ? (object)DBNull.Value : strValue;
                            objCommand.Parameters.Add(objParam);
                        }
                        objConnection.Open();
                        objCommand.ExecuteNonQuery();
                        ErrorMsg = Convert.ToString(objCommand.Parameters[0].Value);
                    }
                }
            }
            catch (Exception exp)
            {
                ErrorMsg = BuildErrorMessage(exp, 0, "DALDARA_Connection.cs", "ExecuteParameterizedQuery");
            }
            return ErrorMsg;
        }
        #endregion
    }

    /// <summary>
    /// A connection other than Oracle's, run through its own commands: the wrapper that the
    /// executors' second branch expects.
    /// </summary>
    internal sealed class DALDARA_DbConnection
    {
        internal DbConnection Connection { get; set; }

        internal Type ConnectionType
        {
            get { return Connection == null ? null : Connection.GetType(); }
        }

        internal DbCommand GetSqlStringCommand(string strQuery)
        {
            DbCommand objCommand = Connection.CreateCommand();
            objCommand.CommandText = strQuery;
            return objCommand;
        }

        internal DataSet ExecuteDataSet(DbCommand objCommand)
        {
            DataSet objDS = new DataSet();
            using (DbDataReader objReader = objCommand.ExecuteReader())
            {
                objDS.Load(objReader, LoadOption.OverwriteChanges, "Table");
            }
            return objDS;
        }

        // No wrapper is ever created (the jobs run the Oracle path), so nothing is kept here.
        internal void SetDBCommonProperties(CommandType enmType, string strQuery)
        {
        }
    }

    internal static class DALDARA_Instance
    {
        /// <summary>
        /// The connection that an FTP or error-log call runs its queries on: the object itself.
        /// </summary>
        internal static DALDARA_Connection DALDARA_GetInstance(this DALDARA_FTPConnect objFTPConnect)
        {
            return objFTPConnect as DALDARA_Connection;
        }
    }

    internal static class DataAccess
    {
        internal static DateTime GetCurrentDate()
        {
            return DateTime.Now;
        }
    }

    internal static class Global
    {
        internal static string TrimAll(string strText)
        {
            return strText == null ? null : strText.Trim();
        }

        internal static object DoNothing()
        {
            return null;
        }
    }

}
