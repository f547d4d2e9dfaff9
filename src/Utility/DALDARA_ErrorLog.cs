/*
 * Fetches rows of isec_error_log whose m_date falls in a date range by building the SQL text and
 * passing it to the inherited ExecuteQuery.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Data.Common;
using Support;

namespace sydaRio.Class.Utility
{
    /// <summary>
    /// 錯誤訊息Log設定
    /// </summary>
    public class DALDARA_ErrorLog : DALDARA_Connection
    {
        #region Constructor
        public DALDARA_ErrorLog()
        {
        }
        #endregion
        #region Method
        #region ※Method GetErrorLog 取得資料 : 錯誤訊息Log設定
        /// <summary>
        /// 取得資料 : 錯誤訊息Log設定
        /// </summary>
        /// <param name="LogStartDate"></param>
        /// <param name="LogEndDate"></param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public DataTable GetErrorLog(DateTime LogStartDate, DateTime LogEndDate, ref string ErrorMsg)
        {
            // On any exception this returns null with ErrorMsg filled in; whatever ExecuteQuery
            // returns or sets is passed through unchanged.
            try
            {
                StringBuilder sStrGetErrorLog = new StringBuilder();
                sStrGetErrorLog.Append(" SELECT   isec_key, m_date, update_date, update_time, ad_server, app_server, db_server, app_name, func_name, modules, log_msg ");
                sStrGetErrorLog.Append(" FROM     isec_error_log ");
                sStrGetErrorLog.Append(" WHERE    m_date BETWEEN ");
                // Dates are written as eight-digit yyyyMMdd text with the time dropped, and
                // BETWEEN includes both ends. A start later than the end matches no rows.
                sStrGetErrorLog.Append(string.Format("'{0:yyyyMMdd}' AND '{1:yyyyMMdd}' ", LogStartDate, LogEndDate));

                return this.ExecuteQuery(sStrGetErrorLog.ToString(), ref ErrorMsg);
            }
            catch (Exception ex)
            {
                // The message carries this.ToString() and the current method's signature, so the
                // log shows which class and method failed.
                ErrorMsg = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(2776), this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString());
                return null;
            }
        }
        #endregion
        #endregion
    }
}
