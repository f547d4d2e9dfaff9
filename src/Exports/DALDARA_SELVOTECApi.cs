/*
 * Talks to a remote service over HTTP to upload a batch file and check how it was processed,
 * writing outcomes to a daily text log and to the database through LoadLog. The constructor keeps
 * the API type, firm, dp id and batch, builds an optional proxy, and sets process-wide TLS
 * settings. UploadFile reads the firm's credentials and endpoints, posts the file as Base64, and
 * then makes two more posts; the third carries the key returned by the second. If all three pass,
 * it starts SendStatusRequest on a background task with the key and iv. CheckStatus instead reads
 * a saved batch response and, when it holds an iv, sends the same status request synchronously.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace sydaRio.Class.Exports
{
    /// <summary>
    /// gets and uploads bene txn and pledge/rep file to selvotec
    /// </summary>
    public sealed partial class DALDARA_SELVOTECApi : DALDARA_Connection
    {
        /// <summary>
        /// Type of api
        /// </summary>
        private readonly SELVOTECApiTypes apiType;

        /// <summary>
        /// firm id
        /// </summary>
        private readonly int firmNo;

        /// <summary>
        /// batch id
        /// </summary>
        private readonly long batchNo;

        /// <summary>
        /// dpid
        /// </summary>
        private readonly string dpId = "";

        /// <summary>
        /// proxy
        /// </summary>
        private readonly WebProxy proxy;

        /// <summary>
        /// initilaize member variables
        /// </summary>
        /// <param name="apitype"></param> type of api
        /// <param name="firmno"></param> firm no
        /// <param name="dpid"></param> dpid
        /// <param name="batch"></param> batch no
        public DALDARA_SELVOTECApi(SELVOTECApiTypes apitype, int firmno, string dpid, long batch)
        {
            // The four values kept here drive every later call: apiType gates all work, firmNo
            // selects the credentials row, dpId is sent as a header, and batchNo goes into URLs,
            // file names and log rows.
            this.apiType = apitype;
            this.firmNo = firmno;
            this.dpId = dpid;
            this.batchNo = batch;
            // With a debugger attached, the proxy address and credentials are replaced by stored
            // values before the proxy is built.
            if (Debugger.IsAttached)
            {
                this.ProxyURL = EmbeddedStringReader.ReadString(749241);
                this.ProxyUser = EmbeddedStringReader.ReadString(749288);
                this.ProxPass = EmbeddedStringReader.ReadString(749288);
            }
            // A proxy is built only when an address is set; while it stays null, each WebClient in
            // this class keeps its default proxy setting. Credentials are attached only when a
            // user name is present.
            if (!string.IsNullOrEmpty(this.ProxyURL))
            {
                this.proxy = new WebProxy(this.ProxyURL);
                if (!string.IsNullOrEmpty(this.ProxyUser))
                {
                    WebProxy webProxy = this.proxy;
                    NetworkCredential credential = new NetworkCredential();
                    credential.UserName = this.ProxyUser;
                    credential.Password = this.ProxPass;
                    webProxy.Credentials = credential;
                }
            }
            // ServicePointManager settings are process-wide, so this handler and the protocol line
            // below affect every HTTP connection in the process, not just this instance. The
            // handler accepts a server certificate only when standard validation reported no
            // policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            // The enabled protocol set comes from a stored integer cast to SecurityProtocolType.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)EmbeddedBlobReader.ReadInt(24228);
        }
        /// <summary>
        /// use file name c2b && pledge/rep to upload file
        /// return true for seccus 
        /// </summary>
        /// <param name="filenamewithpath">filename with path</param>
        /// <returns></returns>
        public bool UploadFile(string filenamewithpath)
        {
            // The result starts as a stored integer compared with zero. Every early return or
            // caught exception hands back this starting value; it changes only at the end of a
            // fully passed upload sequence.
            bool s = EmbeddedBlobReader.ReadInt(23816) != 0;
            string t = filenamewithpath;
            try
            {
                // One WebClient carries all three posts of the upload sequence, so headers added
                // to it before a post go out with that post.
                using (WebClient client = new WebClient())
                {
                    if (this.proxy != null)
                    {
                        client.Proxy = this.proxy;
                    }

                    // These all start empty and are filled from the credentials row only on the
                    // uploadbene path.
                    string dpid = string.Empty;
                    string userId = string.Empty;
                    string password = string.Empty;
                    string dpidEncr = string.Empty;
                    string baseUrl = string.Empty;
                    string url = string.Empty;
                    // Only the uploadbene type does any work; any other type skips straight to
                    // returning the starting result.
                    if (this.apiType == SELVOTECApiTypes.uploadbene)
                    {
                        string error = string.Empty;
                        // Reads the firm's connection details with the same query text that
                        // CheckStatus uses. ExecuteQuery reports problems through the error string
                        // rather than by throwing.
                        using (DataTable table = this.ExecuteQuery(Convert.ToString(string.Format(EmbeddedStringReader.ReadString(746860), this.firmNo)), ref error))
                        {
                            // A query failure is recognised by comparing a fixed slice of the
                            // error text with a stored marker. On a match, the failure goes to
                            // both the database log and the text log, and the upload stops before
                            // any web call.
                            if (error.Substring(EmbeddedBlobReader.ReadInt(23820), EmbeddedBlobReader.ReadInt(23824)) == EmbeddedStringReader.ReadString(1692))
                            {
                                this.LoadLog(new FileInfo(t).Name, this.batchNo, EmbeddedStringReader.ReadString(747060), error, EmbeddedStringReader.ReadString(3532));
                                this.WriteLog(error);
                                return s;
                            }

                            // With no row for the firm there are no credentials, so the upload
                            // stops and a stored message is logged instead.
                            if (table == null || table.Rows.Count == 0)
                            {
                                this.LoadLog(new FileInfo(t).Name, this.batchNo, EmbeddedStringReader.ReadString(747060), EmbeddedStringReader.ReadString(747067), EmbeddedStringReader.ReadString(3532));
                                this.WriteLog(EmbeddedStringReader.ReadString(747067));
                                return s;
                            }

                            // Only the first row is used, so any extra rows for the firm are
                            // ignored.
                            userId = table.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747116));
                            password = table.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747133));
                            dpidEncr = table.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747158));
                            baseUrl = table.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747173));
                            url = table.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747186));
                            // With a debugger attached, both endpoints from the table are replaced
                            // by stored values; CheckStatus does the same.
                            if (Debugger.IsAttached)
                            {
                                baseUrl = EmbeddedStringReader.ReadString(747199);
                                url = EmbeddedStringReader.ReadString(747276);
                            }
                        }


                        // The dp id comes from the constructor, not from the table, while the
                        // other header values come from the row read above.
                        dpid = this.dpId;
                        client.Headers.Add(EmbeddedStringReader.ReadString(747428), url);
                        client.Headers.Add(EmbeddedStringReader.ReadString(747445), dpid);
                        client.Headers.Add(EmbeddedStringReader.ReadString(747460), userId);
                        client.Headers.Add(EmbeddedStringReader.ReadString(747475), password);
                        client.Headers.Add(EmbeddedStringReader.ReadString(747490), dpidEncr);
                        // First post: the address joins baseUrl, a stored path segment and the
                        // batch number with no separators. The second argument is the HTTP method,
                        // and the body is the whole file read into memory and Base64-encoded.
                        string response = client.UploadString(string.Concat(baseUrl, EmbeddedStringReader.ReadString(747503), this.batchNo.ToString()), EmbeddedStringReader.ReadString(747522), Convert.ToBase64String(File.ReadAllBytes(t)));
                        this.WriteLog(response);
                        // JavaScriptSerializer maps the JSON fields onto
                        // ClientMaintenanceResponse; this one serializer instance parses all three
                        // replies.
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        ClientMaintenanceResponse result = serializer.Deserialize<ClientMaintenanceResponse>(response);
                        // A reply whose status code equals the stored stop code ends the sequence.
                        // It is logged with the flag value SendStatusRequest uses when no records
                        // were rejected, and the starting result is returned.
                        if (result.StatusCode == EmbeddedStringReader.ReadString(747531))
                        {
                            this.LoadLog(new FileInfo(t).Name, this.batchNo, result.StatusCode, result.StatusMessage, EmbeddedStringReader.ReadString(3532));
                            return s;
                        }

                        result = MaintenanceResponseHolder.MaintenanceResponse;
                        // Second post: same method and batch, a different path segment and an
                        // empty body; it relies on the headers already on the client.
                        response = client.UploadString(string.Concat(baseUrl, EmbeddedStringReader.ReadString(747538), this.batchNo.ToString()), EmbeddedStringReader.ReadString(747522), "");
                        this.WriteLog(response);
                        result = serializer.Deserialize<ClientMaintenanceResponse>(response);
                        if (result.StatusCode == EmbeddedStringReader.ReadString(747531))
                        {
                            this.LoadLog(new FileInfo(t).Name, this.batchNo, result.StatusCode, result.StatusMessage, EmbeddedStringReader.ReadString(3532));
                            return s;
                        }

                        // The key from the second reply is added as a header so that the third
                        // post carries it.
                        client.Headers.Add(EmbeddedStringReader.ReadString(747551), result.Key);
                        result = MaintenanceResponseHolder.MaintenanceResponse;
                        response = client.UploadString(string.Concat(baseUrl, EmbeddedStringReader.ReadString(747568), this.batchNo.ToString()), EmbeddedStringReader.ReadString(747522), "");
                        this.WriteLog(response);
                        result = serializer.Deserialize<ClientMaintenanceResponse>(response);
                        // The third reply is checked against the stop code and one more stored
                        // code. Either one ends the sequence and is logged with the flag
                        // SendStatusRequest uses for rejected or error records.
                        if (result.StatusCode == EmbeddedStringReader.ReadString(747531) || result.StatusCode == EmbeddedStringReader.ReadString(747583))
                        {
                            this.LoadLog(new FileInfo(t).Name, this.batchNo, result.StatusCode, result.StatusMessage, EmbeddedStringReader.ReadString(2536));
                            return s;
                        }

                        // Reaching this point means all three replies passed, so the third reply's
                        // status is logged before the status check starts.
                        this.LoadLog(new FileInfo(t).Name, this.batchNo, result.StatusCode, result.StatusMessage, EmbeddedStringReader.ReadString(3532));
                        // The status check runs on the thread pool. The anonymous object's member
                        // names must match the dynamic reads in SendStatusRequest exactly, because
                        // a renamed member fails only at run time; additionaldatajson carries
                        // baseUrl.
                        Task statusTask = Task.Factory.StartNew(new Action<object>(this.OnStatusTask), new
                        {
                            url = url,
                            dpid = dpid,
                            userid = userId,
                            password = password,
                            dpidencr = dpidEncr,
                            key = result.Key,
                            iv = result.Iv,
                            batch = this.batchNo,
                            filename = new FileInfo(t).Name,
                            additionaldatajson = baseUrl
                        });
                        // Blocks the calling thread for a stored number of milliseconds. The task
                        // is never awaited, so UploadFile's result does not depend on how the
                        // status check ends.
                        Thread.Sleep(EmbeddedBlobReader.ReadInt(23848));
                        // The only place the result changes, reached only after every check above
                        // has passed.
                        s = EmbeddedBlobReader.ReadInt(23852) != 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query, file read, web calls or JSON parsing is written to
                // the text log along with its inner message. The result keeps whatever value it
                // had when the exception occurred.
                this.WriteLog(ex.Message);
                if (ex.InnerException != null)
                {
                    this.WriteLog(ex.InnerException.Message);
                }
            }
            return s;
        }
        /// <summary>
        /// check status for uploaded file
        /// return true for success
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns></returns>
        public bool CheckStatus(string filename)
        {
            // Uses the same starting-result scheme as UploadFile: early returns hand back this
            // stored value, and only SendStatusRequest can replace it.
            bool s = EmbeddedBlobReader.ReadInt(23856) != 0;

            // Types other than uploadbene return the starting result without any query or web
            // call.
            if (this.apiType == SELVOTECApiTypes.uploadbene)
            {
                string error = string.Empty;
                // Looks for a stored record matching the firm, the escaped file name and the
                // batch. Its rows are never read; only their presence is required before going on.
                using (DataTable statusTable = this.ExecuteQuery(Convert.ToString(string.Format(EmbeddedStringReader.ReadString(747590), this.firmNo, EscapeSql(filename), this.batchNo)), ref error))
                {
                    // Same error-marker test as in UploadFile, but here failures go only to the
                    // text log, not to the database log.
                    if (error.Substring(EmbeddedBlobReader.ReadInt(23860), EmbeddedBlobReader.ReadInt(23864)) == EmbeddedStringReader.ReadString(1692))
                    {
                        this.WriteLog(error);
                        return s;
                    }

                    if (statusTable == null || statusTable.Rows.Count == 0)
                    {
                        this.WriteLog(EmbeddedStringReader.ReadString(747876));
                        return s;
                    }
                }

                // Same credentials query as UploadFile, reusing the error string from the first
                // query.
                using (DataTable apiTable = this.ExecuteQuery(Convert.ToString(string.Format(EmbeddedStringReader.ReadString(746860), this.firmNo)), ref error))
                {
                    if (error.Substring(EmbeddedBlobReader.ReadInt(23868), EmbeddedBlobReader.ReadInt(23872)) == EmbeddedStringReader.ReadString(1692))
                    {
                        this.WriteLog(error);
                        return s;
                    }

                    if (apiTable == null || apiTable.Rows.Count == 0)
                    {
                        this.WriteLog(EmbeddedStringReader.ReadString(747067));
                        return s;
                    }

                    string userId = apiTable.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747116));
                    string password = apiTable.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747133));
                    string dpidEncr = apiTable.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747158));
                    string baseUrl = apiTable.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747173));
                    string url = apiTable.Rows[0].Field<string>(EmbeddedStringReader.ReadString(747186));
                    if (Debugger.IsAttached)
                    {
                        baseUrl = EmbeddedStringReader.ReadString(747199);
                        url = EmbeddedStringReader.ReadString(747276);
                    }

                    using (WebClient client = new WebClient())
                    {
                        if (this.proxy != null)
                        {
                            client.Proxy = this.proxy;
                        }

                        // Downloads a batch-specific response and saves it in the application's
                        // base directory, under a name built from the padded batch number. The
                        // padding width and fill character come from stored integers, and PadLeft
                        // leaves a batch number that is already at least that wide unchanged.
                        client.DownloadFile(string.Concat(baseUrl, string.Format(EmbeddedStringReader.ReadString(747925), this.batchNo.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23896), (char)EmbeddedBlobReader.ReadInt(23900)))), string.Concat(AppDomain.CurrentDomain.BaseDirectory, string.Format(EmbeddedStringReader.ReadString(747988), this.batchNo.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23904), (char)EmbeddedBlobReader.ReadInt(23908)))));
                    }



                    // Reads back the file just saved, using the same name format and padding, so
                    // this path and the download target must stay in step.
                    string response = File.ReadAllText(string.Concat(AppDomain.CurrentDomain.BaseDirectory, string.Format(EmbeddedStringReader.ReadString(747988), this.batchNo.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23912), (char)EmbeddedBlobReader.ReadInt(23916)))));
                    ClientMaintenanceResponse result = new JavaScriptSerializer().Deserialize<ClientMaintenanceResponse>(response);
                    // A reply without an iv cannot feed SendStatusRequest. It is logged with the
                    // rejection flag and a stored message, and the starting result is returned.
                    if (result.Iv == null)
                    {
                        this.LoadLog(filename, this.batchNo, result.StatusCode, EmbeddedStringReader.ReadString(748007), EmbeddedStringReader.ReadString(2536));
                        this.WriteLog(EmbeddedStringReader.ReadString(748007));
                        return s;
                    }

                    // Has the same member names and meanings as the object UploadFile hands to the
                    // background task, except that filename is the caller's argument rather than a
                    // name taken from a path.
                    var request = new
                    {
                        url = url,
                        dpid = this.dpId,
                        userid = userId,
                        password = password,
                        dpidencr = dpidEncr,
                        key = result.Key,
                        iv = result.Iv,
                        batch = this.batchNo,
                        filename = filename,
                        additionaldatajson = baseUrl
                    };
                    // Runs synchronously, so CheckStatus returns the status outcome. Exceptions
                    // from the download, file read or status call are not caught in this method
                    // and reach the caller.
                    s = this.SendStatusRequest(request);
                }
            }
            return s;
        }
        /// <summary>
        /// post to check status and resend to bactch status
        /// </summary>
        /// <param name="request">request data</param>
        /// <returns></returns>
        private bool SendStatusRequest(object request)
        {
            // The result starts from a stored integer and is replaced by the status-code test
            // below.
            bool s = EmbeddedBlobReader.ReadInt(23920) != 0;
            // Members are read late-bound, so both callers must supply every one of these names
            // with values convertible to the declared types; a missing member throws at run time.
            dynamic data = request;
            string url = data.url;
            string dpid = data.dpid;
            string userId = data.userid;
            string password = data.password;
            string dpidEncr = data.dpidencr;
            string key = data.key;
            string iv = data.iv;
            long batch = data.batch;
            string filename = data.filename;
            string baseUrl = data.additionaldatajson;
            using (WebClient client = new WebClient())
            {
                // Sends the same five credential headers as the upload posts, plus the key
                // returned during the upload.
                client.Headers.Add(EmbeddedStringReader.ReadString(747428), url);
                client.Headers.Add(EmbeddedStringReader.ReadString(747445), dpid);
                client.Headers.Add(EmbeddedStringReader.ReadString(747460), userId);
                client.Headers.Add(EmbeddedStringReader.ReadString(747475), password);
                client.Headers.Add(EmbeddedStringReader.ReadString(747490), dpidEncr);
                client.Headers.Add(EmbeddedStringReader.ReadString(747551), key);
                if (this.proxy != null)
                {
                    client.Proxy = this.proxy;
                }

                // A GET to baseUrl, a stored segment, the iv, a stored separator and the batch
                // number, joined in that order.
                string response = client.DownloadString(string.Concat(baseUrl, EmbeddedStringReader.ReadString(748248), iv, EmbeddedStringReader.ReadString(11482), batch.ToString()));
                this.WriteLog(response);
                ClientMaintenanceResponse result = new JavaScriptSerializer().Deserialize<ClientMaintenanceResponse>(response);
                // Success means the status code is in a one-element set of accepted codes.
                s = new string[] { EmbeddedStringReader.ReadString(748261) }.Contains(result.StatusCode);
                // The flag becomes the rejection value when RejectedRecords is non-empty;
                // otherwise the next line still picks it when ErrorRecords is non-empty. For
                // example, empty RejectedRecords with text in ErrorRecords gives the rejection
                // value, and both empty gives the other value.
                string rejected = !string.IsNullOrEmpty(result.RejectedRecords) ? EmbeddedStringReader.ReadString(2536) : EmbeddedStringReader.ReadString(3532);
                rejected = string.Equals(rejected, EmbeddedStringReader.ReadString(3532)) ? !string.IsNullOrEmpty(result.ErrorRecords) ? EmbeddedStringReader.ReadString(2536) : EmbeddedStringReader.ReadString(3532) : rejected;
                // Every status reply is logged, whether or not it counts as success.
                this.LoadLog(filename, batch, result.StatusCode, result.StatusMessage, rejected);
            }
            return s;
        }
        /// <summary>
        /// load log
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="batchid"></param>
        /// <param name="statuscode"></param>
        /// <param name="statusmessage"></param>
        /// <param name="rejasiscode"></param>
        private void LoadLog(string filename, long batchid, string statuscode, string statusmessage, string rejasiscode = "N")
        {
            // Builds one SQL batch from stored fragments. Both formatted parts receive the same
            // eight values in the same order: current time, firm, api type name, file name, batch,
            // status code, status message and flag.
            StringBuilder query = new StringBuilder();
            query.Append(EmbeddedStringReader.ReadString(748268));
            query.Append(EmbeddedStringReader.ReadString(748279));
            // Each text value goes through EscapeSql, so an apostrophe in a file name or message
            // does not end its quoted literal.
            query.AppendFormat(EmbeddedStringReader.ReadString(748565), DateTime.Now, this.firmNo, this.apiType.ToString(), EscapeSql(filename), batchid, EscapeSql(statuscode), EscapeSql(statusmessage), EscapeSql(rejasiscode));
            query.Append(EmbeddedStringReader.ReadString(748682));
            query.Append(EmbeddedStringReader.ReadString(748701));
            query.AppendFormat(EmbeddedStringReader.ReadString(748754), DateTime.Now, this.firmNo, this.apiType.ToString(), EscapeSql(filename), batchid, EscapeSql(statuscode), EscapeSql(statusmessage), EscapeSql(rejasiscode));
            query.Append(EmbeddedStringReader.ReadString(749178));
            // Runs the batch through the overload without an error string; its outcome is not
            // checked here.
            this.ExecuteQuery(query.ToString());
        }
        /// <summary>
        /// doubles single quotes of a value put into a query
        /// </summary>
        /// <param name="value">value</param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s. Null stays null, and string.Format
            // then renders it as an empty string in LoadLog.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// log uplaod function
        /// </summary>
        /// <param name="message">message</param>
        private void WriteLog(string message)
        {
            try
            {
                // Writes one file per day: its name is formatted from today's date inside a stored
                // subfolder of the base directory, and each entry combines the message with the
                // current time.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EmbeddedStringReader.ReadString(749187), string.Format(EmbeddedStringReader.ReadString(749198), DateTime.Today)), string.Format(EmbeddedStringReader.ReadString(10533), message, DateTime.Now));
            }
            catch (Exception ex)
            {
                // Logging failures, such as a missing log folder, are printed to the console and
                // swallowed, so they never interrupt an upload or status check.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// check status after upload, run as a background task
        /// </summary>
        /// <param name="request">request data</param>
        private void OnStatusTask(object request)
        {
            // Entry point for the background task started by UploadFile. The status outcome is
            // discarded, and any exception stays inside the task because UploadFile never waits on
            // it.
            bool s = this.SendStatusRequest(request);
        }
    }
}
