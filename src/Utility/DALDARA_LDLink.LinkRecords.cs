/*
 * Uploads a local file to a remote host whose address and login come from the database and records
 * the upload, refreshes a stored link date, and lists firm numbers. Each method copies the
 * SELVOTEC settings into the inherited Ora connection fields before calling TryRunQuery, then runs
 * queries whose text comes from EmbeddedStringReader. Failures are reported through
 * lastErrorMessage or an ErrorMsg argument instead of being thrown. cachedToken carries the status
 * text of the most recent query, and a fixed slice of it is compared with a stored string to
 * decide whether that query succeeded.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using Support;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        /// <summary>
        /// Runs in a fixed order: fetch the host details, upload the file, log, then write the
        /// record only when a flag matches. A failed upload returns before any record is written.
        /// </summary>
        internal void UploadLinkRecord(string pFlagA, string pFlagB, DateTime pRecordDate, string pFilePath, string pRecordID, Int32 pTypeA, Int32 pTypeB)
        {
            try
            {
                // With no connect string the method does nothing and leaves lastErrorMessage
                // untouched.
                if (string.IsNullOrEmpty(LDConnectString))
                {
                    return;
                }
                OraDataString = SELVOTECDataString;
                OraUserName = SELVOTECUserName;
                OraPassword = SELVOTECPassword;

                if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                {
                    ArrayList aryNameVal = new ArrayList();
                    string strSELVOTECHost = string.Empty;
                    string strSELVOTECUserID = string.Empty;
                    string strNSDLPWD = string.Empty;
                    // The port starts from a stored default and is passed by ref, so QueryLinkRow
                    // can replace it with the value it reads.
                    int intSELVOTECPort = EmbeddedBlobReader.ReadInt(3276);
                    QueryLinkRow(ref strSELVOTECHost, ref strSELVOTECUserID, ref strNSDLPWD, ref intSELVOTECPort);

                    WebClient svc = new WebClient();
                    try
                    {
                        // Credentials are attached only when the user ID has a non-whitespace
                        // character; otherwise the request carries none.
                        if (!string.IsNullOrEmpty(strSELVOTECUserID.Trim()))
                        {
                            svc.Credentials = new NetworkCredential(strSELVOTECUserID, strNSDLPWD);
                        }
                        try
                        {
                            // Only the file-name part of pFilePath goes into the remote address,
                            // so the local folder is dropped: for C:\out\a.txt the remote name
                            // ends in a.txt.
                            svc.UploadFile(
                                EmbeddedStringReader.ReadString(29763) + strSELVOTECHost +
                                EmbeddedStringReader.ReadString(29776) + intSELVOTECPort.ToString() +
                                EmbeddedStringReader.ReadString(11482) + new FileInfo(pFilePath).Name,
                                pFilePath);
                        }
                        catch (Exception exErr)
                        {
                            // The log file name is the method name plus a suffix; the entry
                            // repeats the target address so the failed host and port can be seen.
                            string strErrorMessageFile = MethodBase.GetCurrentMethod().Name + EmbeddedStringReader.ReadString(29315);
                            ErrorLogger.WriteLog(
                                strErrorMessageFile,
                                exErr.Message + Environment.NewLine +
                                EmbeddedStringReader.ReadString(29763) + strSELVOTECHost +
                                EmbeddedStringReader.ReadString(29776) + intSELVOTECPort.ToString() +
                                EmbeddedStringReader.ReadString(11482) + new FileInfo(pFilePath).Name +
                                Environment.NewLine);
                            lastErrorMessage = exErr.Message;
                            // Returning here skips the record write, and lastErrorMessage holds
                            // the upload exception's message.
                            return;
                        }
                    }
                    finally
                    {
                        // Disposing in finally releases the client on success and also on the
                        // early return from the catch.
                        if (svc != null)
                        {
                            svc.Dispose();
                        }
                    }

                    string strErrorMessageFilenameDB = MethodBase.GetCurrentMethod().Name + EmbeddedStringReader.ReadString(29779);
                    // Reached only after a successful upload; logs firm number, user name and
                    // record ID.
                    ErrorLogger.WriteLog(
                        strErrorMessageFilenameDB,
                        LDFirmNumber + EmbeddedStringReader.ReadString(29794) +
                        SELVOTECUserName + EmbeddedStringReader.ReadString(29794) +
                        pRecordID + Environment.NewLine);

                    aryNameVal.Clear();
                    // Each entry is a name prefix joined to its value, passed in this order to
                    // ExecuteParameterizedQuery; the three entries after the file path carry no
                    // appended value.
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29797) + LDFirmNumber);
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29832) + SELVOTECUserName);
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29873) + pRecordDate.ToString(EmbeddedStringReader.ReadString(29904)));
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29927) + pRecordID);
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29950) + new FileInfo(pFilePath).Name);
                    aryNameVal.Add(EmbeddedStringReader.ReadString(29985) + pFilePath);
                    aryNameVal.Add(EmbeddedStringReader.ReadString(30024));
                    aryNameVal.Add(EmbeddedStringReader.ReadString(30081));
                    aryNameVal.Add(EmbeddedStringReader.ReadString(30114));
                    aryNameVal.Add(EmbeddedStringReader.ReadString(30539) + pTypeA.ToString());
                    aryNameVal.Add(EmbeddedStringReader.ReadString(30570) + pTypeB.ToString());

                    // When neither flag matches, nothing is written and cachedToken keeps whatever
                    // value it already had, which the check below then reads.
                    if ((pFlagA == EmbeddedStringReader.ReadString(2536)) || (pFlagB == EmbeddedStringReader.ReadString(2536)))
                    {
                        lastErrorMessage = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(30615), aryNameVal, ref cachedToken);
                    }

                    string strErrorMessageFilenameOLK = MethodBase.GetCurrentMethod().Name + EmbeddedStringReader.ReadString(30716);
                    ErrorLogger.WriteLog(
                        strErrorMessageFilenameOLK,
                        EmbeddedStringReader.ReadString(30369) +
                        DateTime.Now.ToString(EmbeddedStringReader.ReadString(30384)) +
                        EmbeddedStringReader.ReadString(30425) +
                        cachedToken + Environment.NewLine);

                    // If cachedToken is shorter than the slice being read, Substring throws and
                    // the outer catch stores that message in lastErrorMessage.
                    if (cachedToken.Substring(EmbeddedBlobReader.ReadInt(3400), EmbeddedBlobReader.ReadInt(3404)) == EmbeddedStringReader.ReadString(1692))
                    {
                        lastErrorMessage = EmbeddedStringReader.ReadString(30747);
                    }
                }
            }
            catch (Exception exErr)
            {
                // Any failure, including from QueryLinkRow or the logger, ends up as
                // lastErrorMessage; the method never throws.
                lastErrorMessage = exErr.Message;
            }
        }

        /// <summary>
        /// Reads a date for pLinkKey and, if the read succeeded and returned enough rows, writes
        /// that date back along with SELVOTECFirmNumber.
        /// </summary>
        internal void RefreshLinkState(string pLinkKey)
        {
            try
            {
                if (string.IsNullOrEmpty(LDConnectString))
                {
                    return;
                }
                OraDataString = SELVOTECDataString;
                OraUserName = SELVOTECUserName;
                OraPassword = SELVOTECPassword;

                if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                {
                    string strSQLString = string.Empty;
                    ArrayList aryNameVal = new ArrayList();
                    DataTable dt = new DataTable();

                    strSQLString = "";
                    strSQLString += EmbeddedStringReader.ReadString(30840);
                    strSQLString += EmbeddedStringReader.ReadString(30929);
                    // Single quotes are doubled so the key stays inside its SQL literal, e.g.
                    // O'Neil becomes O''Neil; a null key becomes empty.
                    strSQLString += string.Format(EmbeddedStringReader.ReadString(31002), (pLinkKey ?? string.Empty).Replace("'", "''"));
                    strSQLString += EmbeddedStringReader.ReadString(31049);
                    dt = ExecuteQuery(strSQLString, ref cachedToken);

                    if (cachedToken.Substring(EmbeddedBlobReader.ReadInt(3408), EmbeddedBlobReader.ReadInt(3412)) == EmbeddedStringReader.ReadString(1692))
                    {
                        if (dt.Rows.Count > EmbeddedBlobReader.ReadInt(3416))
                        {
                            // One row is picked by a stored index; a null date in that column
                            // makes Field<DateTime> throw, which the catch below turns into
                            // lastErrorMessage.
                            DateTime dtLastDate = dt.Rows[EmbeddedBlobReader.ReadInt(3420)].Field<DateTime>(EmbeddedStringReader.ReadString(31136));
                            aryNameVal.Clear();
                            aryNameVal.Add(EmbeddedStringReader.ReadString(29647));
                            aryNameVal.Add(EmbeddedStringReader.ReadString(31157));
                            aryNameVal.Add(EmbeddedStringReader.ReadString(29695) + SELVOTECFirmNumber.ToString());
                            aryNameVal.Add(EmbeddedStringReader.ReadString(31182) + dtLastDate.ToString(EmbeddedStringReader.ReadString(31213)));
                            // The write's result replaces cachedToken rather than
                            // lastErrorMessage, so a failure here shows only in cachedToken.
                            cachedToken = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(31234), aryNameVal, ref cachedToken);
                        }
                    }
                }
                else
                {
                    // Overwrites whatever TryRunQuery put in lastErrorMessage with a stored prefix
                    // plus FailureText.
                    lastErrorMessage = EmbeddedStringReader.ReadString(1692) + FailureText;
                }
            }
            catch (Exception exErr)
            {
                lastErrorMessage = exErr.Message;
            }
        }

        /// <summary>
        /// Always returns a DataTable, empty on a failed check, a failed connection or an
        /// exception. Unlike the two methods above it does not test LDConnectString first;
        /// MethodCheck gates it instead.
        /// </summary>
        public DataTable LDFirmnumbersList(ref string ErrorMsg)
        {

            try
            {
                // Get database connection information
                OraDataString = SELVOTECDataString;
                OraUserName = SELVOTECUserName;
                OraPassword = SELVOTECPassword;
                // ErrorMsg is passed by ref, so the message MethodCheck sets is what the caller
                // sees on this early return.
                if (!MethodCheck(FiredFrom, SELVOTECFirmNumber, ref ErrorMsg))
                {
                    return new DataTable();
                }

                if (TryRunQuery(LDConnectString, ref lastErrorMessage))
                {
                    string strSQLString = string.Empty;
                    strSQLString = "";
                    strSQLString += EmbeddedStringReader.ReadString(31281);

                    return ExecuteQuery(strSQLString, ref ErrorMsg);
                }

                // The connection error is copied into ErrorMsg so the caller gets it through the
                // same argument as query errors.
                ErrorMsg = lastErrorMessage;
                return new DataTable();
            }
            catch (Exception exErr)
            {
                ErrorMsg = exErr.Message;
                return new DataTable();
            }

        }
    }
}
