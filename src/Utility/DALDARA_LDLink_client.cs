/*
 * Activates a link for one transaction. It loads connection credentials, runs a query keyed on an
 * instance value, and reads the link settings through QueryLinkRow. It then sends a request over a
 * WebClient to an address built from the link IP and receive port. Last, it builds a parameter
 * list and, for matching transaction kinds or sequences, runs a parameterized query whose token
 * output sets the final status. Errors are reported through lastErrorMessage rather than thrown,
 * and each stage is written through ErrorLogger.
 */
using System;
using System.Collections;
using System.Net;
using Support;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        internal void Activate(string TrxKind, string TrxSeq, DateTime TrxDate, string DriverId, string ParmData, int Port, int TimeOver)
        {
            try
            {
                // A null or empty value here ends the method at once, without changing the
                // connection properties or lastErrorMessage.
                if (string.IsNullOrEmpty(InstanceHolder094.Get(this)))
                {
                    return;
                }
                // These inherited connection properties are filled before TryRunQuery runs, and
                // nothing later in the method resets them. lastErrorMessage goes to TryRunQuery by
                // ref, so a failed query can leave its message there.
                this.OraDataString = SingletonHolder011.Get(this);
                this.OraPassword = StaticHolder087.Get(this);
                this.OraUserName = SingletonHolder51.Get(this);
                if (TryRunQuery(InstanceHolder094.Get(this), ref lastErrorMessage))
                {
                    ArrayList sPHeaderList = StaticHolder090.Create();
                    string strLDLinkIp = string.Empty;
                    string strLogTableName = string.Empty;
                    string strReceiveIp = string.Empty;
                    // The receive port starts at a stored default and the three strings start
                    // empty. QueryLinkRow takes all four by ref and may overwrite them, so any it
                    // leaves alone keep these starting values in the address and the log entries
                    // below.
                    int iReceivePort = EmbeddedBlobReader.ReadInt(3144);
                    QueryLinkRow(ref strLDLinkIp, ref strLogTableName, ref strReceiveIp, ref iReceivePort);

                    WebClient wc = SingletonHolder75.Create();
                    try
                    {
                        // The extra call on the WebClient is made only when the value derived from
                        // the log table name is non-empty. It combines that name with the receive
                        // IP.
                        if (!string.IsNullOrEmpty(InstanceHolder006.Invoke(strLogTableName)))
                        {
                            SingletonHolder128.Invoke(wc, SingletonHolder86.Create(strLogTableName, strReceiveIp));
                        }

                        try
                        {
                            // The address is built part by part in a fixed-size array and joined
                            // by InstanceHolder029: fixed text, the link IP, fixed text, the
                            // receive port, fixed text, then a formatted form of DriverId. The
                            // request sends that address and DriverId through the same WebClient.
                            string[] arrAddress = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3148));
                            arrAddress[EmbeddedBlobReader.ReadInt(3152)] = EmbeddedStringReader.ReadString(29763);
                            arrAddress[EmbeddedBlobReader.ReadInt(3156)] = strLDLinkIp;
                            arrAddress[EmbeddedBlobReader.ReadInt(3160)] = EmbeddedStringReader.ReadString(29776);
                            arrAddress[EmbeddedBlobReader.ReadInt(3164)] = iReceivePort.ToString();
                            arrAddress[EmbeddedBlobReader.ReadInt(3168)] = EmbeddedStringReader.ReadString(11482);
                            arrAddress[EmbeddedBlobReader.ReadInt(3172)] = ValueFormatter.Invoke(StaticHolder026.Invoke(DriverId));
                            byte[] arrResponse = InstanceHolder144.Invoke(wc, InstanceHolder029.Invoke(arrAddress), DriverId);
                        }
                        catch (Exception ex)
                        {
                            // A failed request is logged with the exception text, the address
                            // parts and two readings of SingletonHolder96.Current, then recorded
                            // in lastErrorMessage. The return skips the parameter list and the
                            // query, while the finally block still runs.
                            string patchname = SharedInstanceHolder90.Append(InstanceHolder077.Invoke(InstanceHolder002.Invoke()), EmbeddedStringReader.ReadString(29315));
                            string[] erorr_message = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3176));
                            erorr_message[EmbeddedBlobReader.ReadInt(3180)] = SharedInstanceHolder118.Invoke(ex);
                            erorr_message[EmbeddedBlobReader.ReadInt(3184)] = SingletonHolder96.Current();
                            erorr_message[EmbeddedBlobReader.ReadInt(3188)] = EmbeddedStringReader.ReadString(29763);
                            erorr_message[EmbeddedBlobReader.ReadInt(3192)] = strLDLinkIp;
                            erorr_message[EmbeddedBlobReader.ReadInt(3196)] = EmbeddedStringReader.ReadString(29776);
                            erorr_message[EmbeddedBlobReader.ReadInt(3200)] = iReceivePort.ToString();
                            erorr_message[EmbeddedBlobReader.ReadInt(3204)] = EmbeddedStringReader.ReadString(11482);
                            erorr_message[EmbeddedBlobReader.ReadInt(3208)] = ValueFormatter.Invoke(StaticHolder026.Invoke(DriverId));
                            erorr_message[EmbeddedBlobReader.ReadInt(3212)] = SingletonHolder96.Current();
                            ErrorLogger.Write(patchname, InstanceHolder029.Invoke(erorr_message));

                            lastErrorMessage = SharedInstanceHolder118.Invoke(ex);
                            return;
                        }
                    }
                    finally
                    {
                        // The WebClient is passed to SharedInstanceHolder04 on both the normal
                        // path and the early return from the catch.
                        if (wc != null)
                        {
                            SharedInstanceHolder04.Invoke(wc);
                        }
                    }
                    // Reached only after a request that did not throw. This log entry records the
                    // account id, the InstanceHolder083 value and ParmData before the parameter
                    // list is built.
                    string strMsgText = SharedInstanceHolder90.Append(InstanceHolder077.Invoke(InstanceHolder002.Invoke()), EmbeddedStringReader.ReadString(29779));
                    string[] arrTmpPara = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3216));
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3220)] = AccountIdProvider.Get(this);
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3224)] = EmbeddedStringReader.ReadString(29794);
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3228)] = InstanceHolder083.Get(this);
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3232)] = EmbeddedStringReader.ReadString(29794);
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3236)] = ParmData;
                    arrTmpPara[EmbeddedBlobReader.ReadInt(3240)] = SingletonHolder96.Current();
                    ErrorLogger.Write(strMsgText, InstanceHolder029.Invoke(arrTmpPara));
                    // StaticHolder014 is applied to the list before any entries are added. Each
                    // following SingletonHolder50 call adds one entry, mostly fixed text joined
                    // with a value, in this order: account id, InstanceHolder083 value, formatted
                    // TrxDate, ParmData, formatted DriverId, raw DriverId, three fixed entries,
                    // Port, then TimeOver.
                    StaticHolder014.Invoke(sPHeaderList);
                    int iTrailerIndex = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29797), AccountIdProvider.Get(this)));
                    int iTrailerStartHeader = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29832), InstanceHolder083.Get(this)));
                    int iTrailerStartLength = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29873), InstanceHolder0792.Invoke(ref TrxDate, EmbeddedStringReader.ReadString(29904))));
                    int iTrailerHeaderLength = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29927), ParmData));
                    int iTrailerHeaderCount = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29950), ValueFormatter.Invoke(StaticHolder026.Invoke(DriverId))));
                    int iTrailerItemSize = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(29985), DriverId));
                    int iTrailerItemLength = SingletonHolder50.Invoke(sPHeaderList, EmbeddedStringReader.ReadString(30024));
                    int iSystemSps = SingletonHolder50.Invoke(sPHeaderList, EmbeddedStringReader.ReadString(30081));
                    int iTlgDv = SingletonHolder50.Invoke(sPHeaderList, EmbeddedStringReader.ReadString(30114));
                    int iPortIndex = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(30159), Port.ToString()));
                    int iTimeOverIndex = SingletonHolder50.Invoke(sPHeaderList, SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(30202), TimeOver.ToString()));
                    // The query runs when SharedInstanceHolder162 holds for TrxKind or for TrxSeq
                    // against the same fixed string. Otherwise lastErrorMessage and cachedToken
                    // keep the values they already had, and the result log and token check below
                    // still run.
                    if (SharedInstanceHolder162.Invoke(TrxKind, EmbeddedStringReader.ReadString(2536)) || SharedInstanceHolder162.Invoke(TrxSeq, EmbeddedStringReader.ReadString(2536)))
                    {
                        // The query's return value becomes lastErrorMessage, and cachedToken is
                        // updated by ref for the log and check that follow.
                        lastErrorMessage = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(30241), sPHeaderList, ref cachedToken);
                    }
                    // The result log records the current time from SingletonHolder109 and
                    // cachedToken as it stands after the optional query.
                    string strResultLog = SharedInstanceHolder90.Append(InstanceHolder077.Invoke(InstanceHolder002.Invoke()), EmbeddedStringReader.ReadString(30330));
                    string[] arrResult = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3244));
                    arrResult[EmbeddedBlobReader.ReadInt(3248)] = EmbeddedStringReader.ReadString(30369);
                    int iDateIndex = EmbeddedBlobReader.ReadInt(3252);
                    DateTime dtNow = SingletonHolder109.Invoke();
                    arrResult[iDateIndex] = InstanceHolder0792.Invoke(ref dtNow, EmbeddedStringReader.ReadString(30384));
                    arrResult[EmbeddedBlobReader.ReadInt(3256)] = EmbeddedStringReader.ReadString(30425);
                    arrResult[EmbeddedBlobReader.ReadInt(3260)] = cachedToken;
                    arrResult[EmbeddedBlobReader.ReadInt(3264)] = SingletonHolder96.Current();
                    ErrorLogger.Write(strResultLog, InstanceHolder029.Invoke(arrResult));
                    // A slice of cachedToken at a stored offset and length is tested against a
                    // fixed string, and a match replaces lastErrorMessage with a fixed message. A
                    // null or too-short token throws here and is caught below.
                    if (SharedInstanceHolder162.Invoke(cachedToken.Substring(EmbeddedBlobReader.ReadInt(3268), EmbeddedBlobReader.ReadInt(3272)), EmbeddedStringReader.ReadString(1692)))
                    {
                        lastErrorMessage = EmbeddedStringReader.ReadString(30434);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception not handled above, including one raised in the finally block or by
                // the token slice, is kept only as text in lastErrorMessage and is not rethrown.
                lastErrorMessage = SharedInstanceHolder118.Invoke(exception);
            }
        }
    }
}
