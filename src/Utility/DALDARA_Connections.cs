/*
 * Processes one logged request: it prepares a dated output folder, runs a series of queries keyed
 * by LogData_ProcessId_gn, decrypts and parses a stored request payload, and checks it against
 * limits and a list of accepted request types. For an accepted type it writes an XML answer into a
 * StringBuilder, encrypts it, writes it to a file in the dated folder, runs ProcessFile on that
 * file and records the request with the caller's machine details. Each check sets strWarnings
 * first, so an early exit leaves the matching message for the caller. Every return value is a
 * stored integer compared with zero, so which exits report success comes from that data and is not
 * visible here.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Support;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        /// <summary>
        /// Returns a flag and reports details through strWarnings. The method depends on
        /// connectionString and on values read through the holder calls on this, which must be set
        /// before it runs. Any exception inside the try, including a failed Substring on a short
        /// warning, ends in the catch at the bottom.
        /// </summary>
        internal bool ExecuteRequest(string strFileName, string strOrignalSender,
            string strCurrentSender, string strMountPath, int LogData_ProcessId_gn,
            UserComputerDetails userComputerDetails, ref string strWarnings)
        {
            // These three assignments come before the try, so they keep their values even when a
            // later step fails or throws.
            this.OraUserName = strFileName;
            this.OraPassword = strOrignalSender;
            this.OraDataString = strCurrentSender;
            try
            {
                // The message is set before the null test, so a call with no userComputerDetails
                // returns carrying this text.
                strWarnings = EmbeddedStringReader.ReadString(4469);
                if (userComputerDetails == null)
                {
                    return EmbeddedBlobReader.ReadInt(2076) != 0;
                }

                // From here on, strWarnings is cleared after each passed check so that a later
                // message is not mixed with an earlier one.
                strWarnings = string.Empty;
                string strBasePath;
                // The base path comes from InstanceHolder062's value when it is non-empty,
                // otherwise from InstanceHolder053's value; both go through
                // InstanceHolder006.Call.
                if (string.IsNullOrEmpty(InstanceHolder062.Invoke(this)))
                {
                    strBasePath = InstanceHolder006.Call(Convert.ToString(InstanceHolder053.Invoke(this)));
                }
                else
                {
                    strBasePath = InstanceHolder006.Call(Convert.ToString(InstanceHolder062.Invoke(this)));
                }

                // dateNow is passed by ref to the formatter, so it is held in a local rather than
                // passed as a call result.
                DateTime dateNow = InstanceHolder080.Invoke();
                // strSubPath is the base path extended with the current time formatted by stored
                // format 1517, and it names the folder used for the output file further down.
                string strSubPath = SharedInstanceHolder90.Append(strBasePath,
                    InstanceHolder0792.Invoke(ref dateNow, EmbeddedStringReader.ReadString(1517)));

                // The listing is taken under connectionString, using the same InstanceHolder062 or
                // InstanceHolder053 choice as the base path; in the InstanceHolder053 case a
                // stored suffix is appended.
                string[] strPaths = StaticHolder085.Invoke(connectionString,
                    !string.IsNullOrEmpty(InstanceHolder062.Invoke(this))
                        ? InstanceHolder006.Call(Convert.ToString(InstanceHolder062.Invoke(this)))
                        : SharedInstanceHolder90.Append(
                            InstanceHolder006.Call(Convert.ToString(InstanceHolder053.Invoke(this))),
                            EmbeddedStringReader.ReadString(4540)));
                // The start index and step both come from stored integers, so the loop visits
                // strPaths from that index in steps of that size.
                int c = EmbeddedBlobReader.ReadInt(2080);
                while (c < StringArrayLength.GetLength(strPaths))
                {
                    string strPath = strPaths[c];
                    // The time is read again on each pass rather than reused from before the loop,
                    // so each comparison uses the clock at that moment.
                    dateNow = InstanceHolder080.Invoke();
                    // The date text tested here uses the same format string as strSubPath, and
                    // InstanceHolder041 is called only for entries whose path does not end with
                    // it.
                    if (!strPath.EndsWith(InstanceHolder0792.Invoke(ref dateNow, EmbeddedStringReader.ReadString(1517))))
                    {
                        InstanceHolder041.Invoke(strPath, EmbeddedBlobReader.ReadInt(2084) != 0);
                    }

                    c += EmbeddedBlobReader.ReadInt(2088);
                }

                // The combined folder is checked and, when StaticHolder061 reports false, passed
                // to SingletonHolder74; the output file path built later sits under this same
                // combined path.
                if (!StaticHolder061.Invoke(SharedInstanceHolder90.Append(connectionString, strSubPath)))
                {
                    SingletonHolder74.Invoke(SharedInstanceHolder90.Append(connectionString, strSubPath));
                }

                // The first query is formatted with the process id and with the InstanceHolder062
                // value when non-empty, otherwise the InstanceHolder053 value, each passed through
                // SingletonHolder19.
                string strQuerry = string.Format(EmbeddedStringReader.ReadString(4543),
                    LogData_ProcessId_gn,
                    !string.IsNullOrEmpty(InstanceHolder062.Invoke(this))
                        ? InstanceHolder006.Call(SingletonHolder19.Call(InstanceHolder062.Invoke(this)))
                        : SingletonHolder19.Call(InstanceHolder053.Invoke(this)));
                // ExecuteQuery returns its status through strWarnings, and the next lines judge
                // success from that text rather than from the table.
                DataTable dtblRows = ExecuteQuery(strQuerry, ref strWarnings);
                // The status check compares a fixed slice of strWarnings with stored string 1692;
                // the third argument of string.Compare is the ignore-case flag. If strWarnings is
                // shorter than the slice, Substring throws and the outer catch handles it. The
                // same pattern follows each ExecuteQuery call below.
                if (string.Compare(
                        strWarnings.Substring(EmbeddedBlobReader.ReadInt(2092), EmbeddedBlobReader.ReadInt(2096)),
                        EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2100) != 0) != 0)
                {
                    return EmbeddedBlobReader.ReadInt(2104) != 0;
                }

                // The message is set before the row-count test, so it is only left in strWarnings
                // when the count exceeds the stored limit and the method returns.
                strWarnings = EmbeddedStringReader.ReadString(4761);
                if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblRows)) >
                    EmbeddedBlobReader.ReadInt(2108))
                {
                    return EmbeddedBlobReader.ReadInt(2112) != 0;
                }

                strQuerry = string.Empty;
                strWarnings = string.Empty;
                // Only two stored mount path values lead into the main work; any other
                // strMountPath skips to the message set just before the final return of the try
                // block.
                if (string.Compare(strMountPath, EmbeddedStringReader.ReadString(1491),
                        EmbeddedBlobReader.ReadInt(2116) != 0) == 0 ||
                    string.Compare(strMountPath, EmbeddedStringReader.ReadString(1498),
                        EmbeddedBlobReader.ReadInt(2120) != 0) == 0)
                {
                    // strQuerry was cleared just above, so this second query contains only the
                    // formatted text for the process id.
                    strQuerry = SharedInstanceHolder90.Append(strQuerry,
                        string.Format(EmbeddedStringReader.ReadString(4824), LogData_ProcessId_gn));
                    dtblRows = ExecuteQuery(strQuerry, ref strWarnings);
                    if (string.Compare(
                            strWarnings.Substring(EmbeddedBlobReader.ReadInt(2124), EmbeddedBlobReader.ReadInt(2128)),
                            EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2132) != 0) != 0)
                    {
                        return EmbeddedBlobReader.ReadInt(2136) != 0;
                    }

                    // When this query yields fewer rows than the stored minimum, the method
                    // returns with this message.
                    strWarnings = EmbeddedStringReader.ReadString(5132);
                    if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblRows)) <
                        EmbeddedBlobReader.ReadInt(2140))
                    {
                        return EmbeddedBlobReader.ReadInt(2144) != 0;
                    }

                    strWarnings = string.Empty;
                    // The request type, creation time and payload are all read from the row at a
                    // stored index of the same result table.
                    string strRequestType = RowAccessor
                        .Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2148))
                        .Field<string>(EmbeddedStringReader.ReadString(1697));
                    DateTime dtCreated = RowAccessor
                        .Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2152))
                        .Field<DateTime>(EmbeddedStringReader.ReadString(5189));
                    object objPayload = SingletonHolder033.Call(
                        RowAccessor.Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2156)),
                        EmbeddedStringReader.ReadString(5200));
                    // StaticHolder142 receives the value from userComputerDetails via
                    // SingletonHolder1062 when that is non-empty, and otherwise the value of a
                    // column of the same row passed through InstanceHolder0312.
                    StaticHolder142.Invoke(this,
                        string.IsNullOrEmpty(SingletonHolder1062.Call(userComputerDetails))
                            ? InstanceHolder0312.Invoke(SingletonHolder033.Call(
                                RowAccessor.Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2160)),
                                EmbeddedStringReader.ReadString(5217)))
                            : SingletonHolder1062.Call(userComputerDetails));
                    // A request type equal to stored string 5238 returns at once; strWarnings is
                    // still empty here, so this exit carries no message.
                    if (SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(5238)))
                    {
                        return EmbeddedBlobReader.ReadInt(2164) != 0;
                    }

                    // When DBNullAs.AsDBNull yields non-null for the payload, the method stops
                    // with a message formatted with the request type.
                    if (DBNullAs.AsDBNull(objPayload) != null)
                    {
                        strWarnings = string.Format(EmbeddedStringReader.ReadString(5255), strRequestType);
                        return EmbeddedBlobReader.ReadInt(2168) != 0;
                    }

                    // The output file path sits under the dated folder created above; its name is
                    // formatted from the request type and the same InstanceHolder062 or
                    // InstanceHolder053 choice used for the base path.
                    string strOutputFile = StaticHolder101.Invoke(
                        SharedInstanceHolder90.Append(connectionString, strSubPath),
                        string.Format(EmbeddedStringReader.ReadString(5306), strRequestType,
                            !string.IsNullOrEmpty(InstanceHolder062.Invoke(this))
                                ? InstanceHolder006.Call(Convert.ToString(InstanceHolder062.Invoke(this)))
                                : InstanceHolder006.Call(Convert.ToString(InstanceHolder053.Invoke(this)))));
                    // StaticHolder115 is called on the table after the payload object was read
                    // from it, and before that object is used.
                    StaticHolder115.Call(dtblRows);
                    // The payload object is cast to bytes, turned into a string with the encoding
                    // from Support.EncodingProvider, and then passed to DecryptWithHash together
                    // with the request type.
                    string strContent = StaticHolder07.Call(Support.EncodingProvider.Invoke(),
                        ByteArrayCast.CastToByteArray(objPayload));
                    strContent = DecryptWithHash(strContent, strRequestType);
                    XmlDocument xmlRequest = SingletonHolder081.Invoke();
                    // The decrypted text is loaded into xmlRequest through StaticHolder25; every
                    // later node read uses this document.
                    SharedInstanceHolder56.Call(xmlRequest, StaticHolder25.Invoke(strContent));
                    // SingletonHolder049 is given the request type and the text of node 1983; when
                    // it reports true, the method returns with message 5327.
                    if (SingletonHolder049.Invoke(strRequestType, SharedInstanceHolder7.Call(
                            InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(1983)))))
                    {
                        strWarnings = EmbeddedStringReader.ReadString(5327);
                        return EmbeddedBlobReader.ReadInt(2172) != 0;
                    }

                    // From here dateNow no longer holds the current time: it is parsed from node
                    // 5391, and dtRequest is derived from it together with the value read from
                    // node 5424.
                    dateNow = SharedInstanceHolder147.Invoke(SharedInstanceHolder7.Call(
                        InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(5391))));
                    DateTime dtRequest = SharedInstanceHolder52.Invoke(ref dateNow,
                        InstanceHolder117.Invoke(SharedInstanceHolder7.Call(
                            InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(5424)))));
                    // StaticHolder036 compares the row's creation time with the time taken from
                    // the request; when its result exceeds the stored limit, the method returns
                    // with message 5459.
                    if (StaticHolder036.Invoke(dtCreated, dtRequest) > EmbeddedBlobReader.ReadInt(2176))
                    {
                        strWarnings = EmbeddedStringReader.ReadString(5459);
                        return EmbeddedBlobReader.ReadInt(2180) != 0;
                    }

                    // This query and the next are both formatted with the process id and
                    // dtRequest, and each tests the same kind of value taken from its first result
                    // row.
                    strQuerry = string.Format(EmbeddedStringReader.ReadString(5548), LogData_ProcessId_gn,
                        dtRequest);
                    dtblRows = ExecuteQuery(strQuerry, ref strWarnings);
                    if (string.Compare(
                            strWarnings.Substring(EmbeddedBlobReader.ReadInt(2184), EmbeddedBlobReader.ReadInt(2188)),
                            EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2192) != 0) != 0)
                    {
                        return EmbeddedBlobReader.ReadInt(2196) != 0;
                    }

                    strWarnings = EmbeddedStringReader.ReadString(5760);
                    // A null table only skips the count test and does not stop the method; the
                    // test reads a stored column of a stored row and returns when it exceeds a
                    // stored limit.
                    if (dtblRows != null)
                    {
                        if (InstanceHolder137.Invoke(StaticHolder110.Call(
                                RowAccessor.Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2200)),
                                EmbeddedBlobReader.ReadInt(2204))) > EmbeddedBlobReader.ReadInt(2208))
                        {
                            return EmbeddedBlobReader.ReadInt(2212) != 0;
                        }
                    }

                    strQuerry = string.Format(EmbeddedStringReader.ReadString(5805), LogData_ProcessId_gn,
                        dtRequest);
                    dtblRows = ExecuteQuery(strQuerry, ref strWarnings);
                    if (string.Compare(
                            strWarnings.Substring(EmbeddedBlobReader.ReadInt(2216), EmbeddedBlobReader.ReadInt(2220)),
                            EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2224) != 0) != 0)
                    {
                        return EmbeddedBlobReader.ReadInt(2228) != 0;
                    }

                    strWarnings = EmbeddedStringReader.ReadString(6045);
                    // This check is the same as the one above, run on the second dtRequest query,
                    // with its own message and limit.
                    if (dtblRows != null)
                    {
                        if (InstanceHolder137.Invoke(StaticHolder110.Call(
                                RowAccessor.Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2232)),
                                EmbeddedBlobReader.ReadInt(2236))) > EmbeddedBlobReader.ReadInt(2240))
                        {
                            return EmbeddedBlobReader.ReadInt(2244) != 0;
                        }
                    }

                    strWarnings = string.Empty;
                    // strStatus holds a stored string and is written unchanged into the answer
                    // further down.
                    string strStatus = EmbeddedStringReader.ReadString(5386);
                    // elapsed is computed from node 5391 of the request and the row's creation
                    // time, then converted through InstanceHolder120 and SharedInstanceHolder202
                    // before it is handed to InstanceHolder1092.
                    TimeSpan elapsed = SingletonHolder131.Invoke(
                        SharedInstanceHolder147.Invoke(SharedInstanceHolder7.Call(
                            InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(5391)))),
                        dtCreated);
                    InstanceHolder1092.Invoke(this, SharedInstanceHolder202.Invoke(InstanceHolder120.Invoke(ref elapsed)));
                    strQuerry = string.Empty;
                    // The query is built from four stored fragments plus two formatted clauses;
                    // the second clause uses the InstanceHolder062 value or, when that is empty,
                    // strFileName.
                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6092));
                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6173));
                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6278));
                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6355));
                    strQuerry = SharedInstanceHolder90.Append(strQuerry,
                        string.Format(EmbeddedStringReader.ReadString(6424), LogData_ProcessId_gn));
                    strQuerry = SharedInstanceHolder90.Append(strQuerry,
                        string.Format(EmbeddedStringReader.ReadString(6481),
                            !string.IsNullOrEmpty(InstanceHolder062.Invoke(this))
                                ? SingletonHolder19.Call(InstanceHolder062.Invoke(this))
                                : SingletonHolder19.Call(strFileName)));
                    // The extra clause is added only when InstanceHolder083 yields text; the same
                    // value limits the later query of existing rows.
                    if (!string.IsNullOrEmpty(InstanceHolder083.Invoke(this)))
                    {
                        strQuerry = SharedInstanceHolder90.Append(strQuerry,
                            string.Format(EmbeddedStringReader.ReadString(6538), InstanceHolder083.Invoke(this)));
                    }

                    // dtblRows is overwritten here, and this result is the table the answer loop
                    // reads further down.
                    dtblRows = ExecuteQuery(strQuerry, ref strWarnings);
                    if (string.Compare(
                            strWarnings.Substring(EmbeddedBlobReader.ReadInt(2248), EmbeddedBlobReader.ReadInt(2252)),
                            EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2256) != 0) != 0)
                    {
                        return EmbeddedBlobReader.ReadInt(2260) != 0;
                    }

                    strWarnings = EmbeddedStringReader.ReadString(5132);
                    // With rows found, SharedInstanceHolder134 is given a stored flag,
                    // InstanceHolder10 is given whether a column of one row equals stored string
                    // 2536, and InstanceHolder0152 is given a string array with one slot per row
                    // of this same table.
                    if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblRows)) >
                        EmbeddedBlobReader.ReadInt(2264))
                    {
                        SharedInstanceHolder134.Invoke(this, EmbeddedBlobReader.ReadInt(2268) != 0);
                        InstanceHolder10.Invoke(this, SharedInstanceHolder162.Invoke(
                            RowAccessor.Call(SingletonHolder029.Call(dtblRows), EmbeddedBlobReader.ReadInt(2272))
                                .Field<string>(EmbeddedStringReader.ReadString(6601)),
                            EmbeddedStringReader.ReadString(2536)));
                        InstanceHolder0152.Invoke(this, StringArrayFactory.CreateArray(
                            ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblRows))));
                    }
                    else
                    {
                        // With no rows, a separate query is run, and only its matching row sets
                        // InstanceHolder10; the array handed to InstanceHolder0152 is not set in
                        // this branch.
                        strQuerry = string.Empty;
                        strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6630));
                        strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(6772));
                        strQuerry = SharedInstanceHolder90.Append(strQuerry,
                            string.Format(EmbeddedStringReader.ReadString(6829), LogData_ProcessId_gn));
                        strQuerry = SharedInstanceHolder90.Append(strQuerry,
                            string.Format(EmbeddedStringReader.ReadString(6886),
                                !string.IsNullOrEmpty(InstanceHolder062.Invoke(this))
                                    ? SingletonHolder19.Call(InstanceHolder062.Invoke(this))
                                    : SingletonHolder19.Call(strFileName)));
                        DataTable dtblTemp = ExecuteQuery(strQuerry, ref strWarnings);
                        if (string.Compare(
                                strWarnings.Substring(EmbeddedBlobReader.ReadInt(2276), EmbeddedBlobReader.ReadInt(2280)),
                                EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(2284) != 0) != 0)
                        {
                            return EmbeddedBlobReader.ReadInt(2288) != 0;
                        }

                        strWarnings = EmbeddedStringReader.ReadString(5132);
                        if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblTemp)) >
                            EmbeddedBlobReader.ReadInt(2292))
                        {
                            InstanceHolder10.Invoke(this, SharedInstanceHolder162.Invoke(
                                RowAccessor.Call(SingletonHolder029.Call(dtblTemp), EmbeddedBlobReader.ReadInt(2296))
                                    .Field<string>(EmbeddedStringReader.ReadString(6943)),
                                EmbeddedStringReader.ReadString(2536)));
                        }
                    }

                    strWarnings = string.Empty;
                    // A null request type skips the type check and reaches the unknown-type
                    // message, which appends the (null) type.
                    if (strRequestType != null)
                    {
                        // Only request types of one stored length are checked; any other length
                        // falls through to the unknown-type message.
                        int length = SingletonHolder047.Invoke(strRequestType);
                        if (length == EmbeddedBlobReader.ReadInt(2300))
                        {
                            char key = InstanceHolder036.Invoke(strRequestType, EmbeddedBlobReader.ReadInt(2304));
                            bool bKnownType;
                            // The character at a stored position, minus a stored offset, chooses
                            // the group of accepted names to compare against. For example, a
                            // difference of 5 or of 10 has no case, so the default sets false and
                            // the type is reported as unknown.
                            switch (key - EmbeddedBlobReader.ReadInt(2308))
                            {
                                case 0:
                                    bKnownType = SharedInstanceHolder162.Invoke(strRequestType,
                                        EmbeddedStringReader.ReadString(5238));
                                    break;
                                case 1:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7239)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7256));
                                    break;
                                case 2:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(6984)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7001)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7018)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7035));
                                    break;
                                case 3:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7273)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7290)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7307));
                                    break;
                                case 4:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7052)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7069)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7086)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7103)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7120));
                                    break;
                                case 6:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7137)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7154));
                                    break;
                                case 7:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7171)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7188)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7205)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7222));
                                    break;
                                case 8:
                                    bKnownType =
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7324)) ||
                                        SharedInstanceHolder162.Invoke(strRequestType, EmbeddedStringReader.ReadString(7341));
                                    break;
                                case 9:
                                    bKnownType = SharedInstanceHolder162.Invoke(strRequestType,
                                        EmbeddedStringReader.ReadString(7358));
                                    break;
                                default:
                                    bKnownType = false;
                                    break;
                            }

                            // Only a type that matches an entry in its group gets an answer; all
                            // others go on to the message at the end of this branch.
                            if (bKnownType)
                            {
                                // The answer is written by schemeWriter into sbOutput using the
                                // settings from SharedInstanceHolder106; two SingletonHolder60
                                // calls here are matched by the two SingletonHolder71 calls near
                                // the end.
                                StringBuilder sbOutput = StaticHolder10.Invoke();
                                XmlWriter schemeWriter = SharedInstanceHolder146.Invoke(sbOutput,
                                    SharedInstanceHolder106.Invoke());
                                StaticHolder017.Call(schemeWriter);
                                SingletonHolder60.Call(schemeWriter, EmbeddedStringReader.ReadString(7375));
                                SingletonHolder60.Call(schemeWriter, EmbeddedStringReader.ReadString(7384));
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(7391),
                                    strRequestType);
                                // flag is reused as a ref buffer for each boolean value, which
                                // InstanceHolder0102 turns into the value that gets written.
                                bool flag = StaticHolder29.Invoke(this);
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(7400),
                                    InstanceHolder0102.Invoke(ref flag));
                                flag = SingletonHolder40.Invoke(this);
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(7409),
                                    InstanceHolder0102.Invoke(ref flag));
                                // Two request nodes are parsed and stored on this; if either parse
                                // throws, the method returns with the stored prefix followed by
                                // SharedInstanceHolder118's result for the exception.
                                try
                                {
                                    InstanceHolder0282.Invoke(this, StaticHolder030.Invoke(SharedInstanceHolder7.Call(
                                        InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(7440)))));
                                    ValueAssigner.Invoke(this, StaticHolder134.Invoke(SharedInstanceHolder7.Call(
                                        InstanceHolder115.Call(xmlRequest, EmbeddedStringReader.ReadString(7495)))));
                                }
                                catch (Exception ex)
                                {
                                    strWarnings = SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(7530),
                                        SharedInstanceHolder118.Call(ex));
                                    return EmbeddedBlobReader.ReadInt(2312) != 0;
                                }

                                // The check of existing rows runs only when SharedInstanceHolder49
                                // differs from the stored value; that value is also the limit the
                                // row counts are tested against.
                                if (SharedInstanceHolder49.Invoke(this) != EmbeddedBlobReader.ReadInt(2316))
                                {
                                    strQuerry = string.Empty;
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(7535));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(7578));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(7800));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(7893));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(7998));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(8075));
                                    strQuerry = SharedInstanceHolder90.Append(strQuerry,
                                        string.Format(EmbeddedStringReader.ReadString(8144), LogData_ProcessId_gn));
                                    if (!string.IsNullOrEmpty(InstanceHolder083.Invoke(this)))
                                    {
                                        // When InstanceHolder083 yields text, the query is
                                        // replaced by SingletonHolder1302's result over the query,
                                        // two stored strings and that value.
                                        strQuerry = SingletonHolder1302.Invoke(strQuerry,
                                            EmbeddedStringReader.ReadString(8201), InstanceHolder083.Invoke(this),
                                            EmbeddedStringReader.ReadString(8258));
                                    }

                                    strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(8263));
                                    DataTable dtblExisting = ExecuteQuery(strQuerry, ref strWarnings);
                                    // The finally blocks release the tables through
                                    // SharedInstanceHolder04 on every path, including the returns
                                    // inside them.
                                    try
                                    {
                                        if (string.Compare(
                                                strWarnings.Substring(EmbeddedBlobReader.ReadInt(2320), EmbeddedBlobReader.ReadInt(2324)),
                                                EmbeddedStringReader.ReadString(1692),
                                                EmbeddedBlobReader.ReadInt(2328) != 0) != 0)
                                        {
                                            return EmbeddedBlobReader.ReadInt(2332) != 0;
                                        }

                                        // Above the stored threshold, the limit is tested on the
                                        // distinct values of a single stored column, not on the
                                        // raw row count. For example, with a limit of 3 and rows
                                        // holding 4 distinct values, 4 > 3 and the method returns
                                        // with the message formatted with 3.
                                        if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblExisting)) >
                                            EmbeddedBlobReader.ReadInt(2336))
                                        {
                                            DataView viewExisting = CreateDataView.Call(dtblExisting);
                                            int distinct = EmbeddedBlobReader.ReadInt(2340);
                                            string[] columns = StringArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(2344));
                                            columns[EmbeddedBlobReader.ReadInt(2348)] = EmbeddedStringReader.ReadString(8310);
                                            // The distinct flag and the one-entry column array
                                            // come from stored integers, and
                                            // ProtectedInstanceHolder033 builds the new table from
                                            // the view using them.
                                            DataTable dtblDistinct = ProtectedInstanceHolder033.Call(viewExisting,
                                                distinct != 0, columns);
                                            try
                                            {
                                                if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblDistinct)) >
                                                    SharedInstanceHolder49.Invoke(this))
                                                {
                                                    strWarnings = string.Format(
                                                        EmbeddedStringReader.ReadString(8325),
                                                        SharedInstanceHolder49.Invoke(this));
                                                    return EmbeddedBlobReader.ReadInt(2352) != 0;
                                                }
                                            }
                                            finally
                                            {
                                                if (dtblDistinct != null)
                                                {
                                                    SharedInstanceHolder04.Call(dtblDistinct);
                                                }
                                            }
                                        }
                                        else if (ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblExisting)) >
                                                 SharedInstanceHolder49.Invoke(this))
                                        {
                                            strWarnings = string.Format(EmbeddedStringReader.ReadString(8325),
                                                SharedInstanceHolder49.Invoke(this));
                                            return EmbeddedBlobReader.ReadInt(2356) != 0;
                                        }
                                    }
                                    finally
                                    {
                                        if (dtblExisting != null)
                                        {
                                            SharedInstanceHolder04.Call(dtblExisting);
                                        }
                                    }
                                }

                                flag = InstanceHolder0582.Invoke(this);
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(8444),
                                    InstanceHolder0102.Invoke(ref flag));
                                // The loop runs over the rows of the query run just after the
                                // elapsed time was handed on, storing each row's value into the
                                // array from SingletonHolder132 and writing it to the answer; in
                                // the rows-found branch that array was sized from the same table.
                                int i = EmbeddedBlobReader.ReadInt(2360);
                                while (i < ProtectedInstanceHolder052.Call(SingletonHolder029.Call(dtblRows)))
                                {
                                    SingletonHolder132.Invoke(this)[i] = InstanceHolder006.Call(
                                        RowAccessor.Call(SingletonHolder029.Call(dtblRows), i)
                                            .Field<string>(EmbeddedStringReader.ReadString(8465)));
                                    SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(8488),
                                        SingletonHolder132.Invoke(this)[i]);
                                    i += EmbeddedBlobReader.ReadInt(2364);
                                }

                                // The status text and InstanceHolder100's value are written after
                                // the row values, before the writer is closed.
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(8499), strStatus);
                                SharedInstanceHolder192.Call(schemeWriter, EmbeddedStringReader.ReadString(8530),
                                    InstanceHolder100.Invoke(this));
                                // sbOutput is read only after these closing calls on schemeWriter,
                                // so the text passed for encryption is the text written by then.
                                SingletonHolder71.Call(schemeWriter);
                                SingletonHolder71.Call(schemeWriter);
                                SingletonHolder13.Call(schemeWriter);
                                SharedInstanceHolder63.Call(schemeWriter);
                                // The answer text is encrypted with the request type and written
                                // through a StreamWriter that is opened and finished here, before
                                // ProcessFile works on the same path.
                                string strEncrypted = EncryptWithTimestamp(ProtectedInstanceHolder092.Call(sbOutput),
                                    strRequestType);
                                StreamWriter streamWriter = SingletonHolder048.Invoke(strOutputFile);
                                ProtectedInstanceHolder091.Call(streamWriter, strEncrypted);
                                SingletonHolder1382.Call(streamWriter);
                                // fileBytes starts from PayloadHolder.Payload and is passed by ref
                                // to ProcessFile. The second path is strOutputFile with one stored
                                // substring replaced by another, and the direction is a stored
                                // integer cast to CipherDirection.
                                byte[] fileBytes = PayloadHolder.Payload;
                                if (!ProcessFile(strOutputFile,
                                        strOutputFile.Replace(EmbeddedStringReader.ReadString(8557), EmbeddedStringReader.ReadString(2237)),
                                        (CipherDirection)EmbeddedBlobReader.ReadInt(2368), ref fileBytes))
                                {
                                    strWarnings = EmbeddedStringReader.ReadString(1784);
                                    return EmbeddedBlobReader.ReadInt(2372) != 0;
                                }

                                // InstanceHolder129 is given the output file only after
                                // ProcessFile has succeeded.
                                InstanceHolder129.Invoke(strOutputFile);
                                strQuerry = "";
                                strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(8564));
                                strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(8627));
                                strQuerry = SharedInstanceHolder90.Append(strQuerry, EmbeddedStringReader.ReadString(8847));
                                // The record query takes two groups of values: the process id,
                                // file name and two userComputerDetails values, then four more
                                // userComputerDetails values. Each group fills a stored format
                                // through InstanceHolder068.
                                object[] requestValues = ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(2376));
                                requestValues[EmbeddedBlobReader.ReadInt(2380)] = LogData_ProcessId_gn;
                                requestValues[EmbeddedBlobReader.ReadInt(2384)] = SingletonHolder19.Call(strFileName);
                                requestValues[EmbeddedBlobReader.ReadInt(2388)] =
                                    SingletonHolder1062.Call(userComputerDetails);
                                requestValues[EmbeddedBlobReader.ReadInt(2392)] = StaticHolder120.Call(userComputerDetails);
                                strQuerry = SharedInstanceHolder90.Append(strQuerry,
                                    InstanceHolder068.Invoke(EmbeddedStringReader.ReadString(8864), requestValues));
                                object[] userValues = ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(2396));
                                userValues[EmbeddedBlobReader.ReadInt(2400)] =
                                    SharedInstanceHolder105.Call(userComputerDetails);
                                userValues[EmbeddedBlobReader.ReadInt(2404)] =
                                    SharedInstanceHolder82.Call(userComputerDetails);
                                userValues[EmbeddedBlobReader.ReadInt(2408)] =
                                    ProtectedInstanceHolder127.Call(userComputerDetails);
                                userValues[EmbeddedBlobReader.ReadInt(2412)] = UserDetailReader.Call(userComputerDetails);
                                strQuerry = SharedInstanceHolder90.Append(strQuerry,
                                    InstanceHolder068.Invoke(EmbeddedStringReader.ReadString(8947), userValues));
                                // This overload's result is not checked here before the method
                                // returns.
                                ExecuteQuery(strQuerry);
                                return EmbeddedBlobReader.ReadInt(2416) != 0;
                            }
                        }
                    }

                    // Request types that fail the length, group or name checks reach this message,
                    // which has the type appended.
                    strWarnings = SharedInstanceHolder90.Append(EmbeddedStringReader.ReadString(9014), strRequestType);
                    return EmbeddedBlobReader.ReadInt(2420) != 0;
                }

                // Only a strMountPath that matches neither stored value reaches this message.
                strWarnings = EmbeddedStringReader.ReadString(2160);
                return EmbeddedBlobReader.ReadInt(2424) != 0;
            }
            catch (Exception ex)
            {
                // Any exception in the try ends here; the message is built by SingletonHolder1302
                // from a stored prefix, SharedInstanceHolder118 and SingletonHolder42 over the
                // exception, and SingletonHolder96.Current().
                strWarnings = SingletonHolder1302.Invoke(EmbeddedStringReader.ReadString(2201),
                    SharedInstanceHolder118.Call(ex), SingletonHolder96.Current(), SingletonHolder42.Call(ex));
                return EmbeddedBlobReader.ReadInt(2428) != 0;
            }
        }
    }
}
