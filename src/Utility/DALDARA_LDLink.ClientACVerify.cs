/*
 * Verifies a client account by assembling one query from stored text templates and running it over
 * the LD connection, returning the rows as a DataTable. The method first points the inherited
 * connection fields at the SELVOTEC credentials, then must pass MethodCheck and TryRunQuery before
 * any text is built. Templates come from EmbeddedStringReader by offset, and argument-array
 * lengths come from EmbeddedBlobReader. ChkWhichEnv on the LD connect string picks between two
 * variants at two points. Every failure path returns an empty DataTable, not null, and reports
 * through the ref ErrorMsg.
 */
using System;
using System.Data;
using System.Text;
using Support;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        //**-----------------===============================
        //** AC Verify
        //**-----------------===============================

        /// <summary>
        /// AC 認證
        /// </summary>
        public DataTable ClientACVerify(ref string ErrorMsg)
        {
            // Any exception below, including a failed template read or a FormatException from
            // AppendFormat, lands in the catch and becomes an empty table plus a message.
            try
            {
                // These assignments change instance state and are not undone, so they stay in
                // effect for later calls on this object even when the method returns early.
                this.OraUserName = this.SELVOTECUserName;
                this.OraPassword = this.SELVOTECPassword;
                this.OraDataString = this.SELVOTECDataString;

                // 判斷並修正 DALDARA 連線資訊
                if (!this.MethodCheck(this.FiredFrom, this.SELVOTECFirmNumber, ref ErrorMsg))
                {
                    // MethodCheck receives ErrorMsg by reference, so on this early return the
                    // caller gets whatever message it left, and no query text is built.
                    return new DataTable();
                }

                // TryRunQuery writes its error into the instance field lastErrorMessage rather
                // than the caller's ErrorMsg, and the else branch copies it across.
                if (this.TryRunQuery(this.LDConnectString, ref this.lastErrorMessage))
                {
                    // 字串產生器
                    StringBuilder sbQuery = new StringBuilder();

                    // The summary part opens the query text; its flag is true for any nonzero
                    // stored integer.
                    sbQuery.Append(this.BuildSummary(EmbeddedBlobReader.ReadInt(3424) != 0));
                    // Each call like this passes a new object array whose length is read from the
                    // blob and whose elements are all null, so any placeholder in the template
                    // formats as empty text. For example, a length of 2 gives {null, null}. The
                    // blob offsets step by 4 per call, from 3424 upward.
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31382), new object[EmbeddedBlobReader.ReadInt(3428)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31425), new object[EmbeddedBlobReader.ReadInt(3432)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31631), new object[EmbeddedBlobReader.ReadInt(3436)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31754), new object[EmbeddedBlobReader.ReadInt(3440)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31803), new object[EmbeddedBlobReader.ReadInt(3444)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31922), new object[EmbeddedBlobReader.ReadInt(3448)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31979), new object[EmbeddedBlobReader.ReadInt(3452)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32036), new object[EmbeddedBlobReader.ReadInt(3456)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32093), new object[EmbeddedBlobReader.ReadInt(3460)]);

                    // Both branches read the same template offsets except for their second call,
                    // which uses 32176 here and 32506 in the else.
                    if (this.ChkWhichEnv(this.LDConnectString) == true)
                    {
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31754), new object[EmbeddedBlobReader.ReadInt(3464)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32176), new object[EmbeddedBlobReader.ReadInt(3468)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32299), new object[EmbeddedBlobReader.ReadInt(3472)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31979), new object[EmbeddedBlobReader.ReadInt(3476)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32366), new object[EmbeddedBlobReader.ReadInt(3480)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32433), new object[EmbeddedBlobReader.ReadInt(3484)]);
                    }
                    else
                    {
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31754), new object[EmbeddedBlobReader.ReadInt(3488)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32506), new object[EmbeddedBlobReader.ReadInt(3492)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32299), new object[EmbeddedBlobReader.ReadInt(3496)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(31979), new object[EmbeddedBlobReader.ReadInt(3500)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32366), new object[EmbeddedBlobReader.ReadInt(3504)]);
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32433), new object[EmbeddedBlobReader.ReadInt(3508)]);
                    }

                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32603), new object[EmbeddedBlobReader.ReadInt(3512)]);
                    // This second environment split swaps a single template, 32722 against 32771.
                    // It applies the same test to the same connect string as the first split.
                    if (this.ChkWhichEnv(this.LDConnectString) == true)
                    {
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32722), new object[EmbeddedBlobReader.ReadInt(3516)]);
                    }
                    else
                    {
                        sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32771), new object[EmbeddedBlobReader.ReadInt(3520)]);
                    }
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32806), new object[EmbeddedBlobReader.ReadInt(3524)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32895), new object[EmbeddedBlobReader.ReadInt(3528)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(32972), new object[EmbeddedBlobReader.ReadInt(3532)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33041), new object[EmbeddedBlobReader.ReadInt(3536)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33118), new object[EmbeddedBlobReader.ReadInt(3540)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33171), new object[EmbeddedBlobReader.ReadInt(3544)]);
                    // The firm numbers here and AccountType two lines down are the only real
                    // format arguments in the query, and they are placed into it as formatted
                    // text. The (object) cast selects the single-argument overload.
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33240), (object)this.SELVOTECFirmNumber);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33307), this.LDFirmNumber);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33370), new object[EmbeddedBlobReader.ReadInt(3548)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33437), this.AccountType);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33520), new object[EmbeddedBlobReader.ReadInt(3552)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33559), new object[EmbeddedBlobReader.ReadInt(3556)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33759), new object[EmbeddedBlobReader.ReadInt(3560)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33889), new object[EmbeddedBlobReader.ReadInt(3564)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(33916), new object[EmbeddedBlobReader.ReadInt(3568)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34011), new object[EmbeddedBlobReader.ReadInt(3572)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34046), new object[EmbeddedBlobReader.ReadInt(3576)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34081), new object[EmbeddedBlobReader.ReadInt(3580)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34140), new object[EmbeddedBlobReader.ReadInt(3584)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34225), new object[EmbeddedBlobReader.ReadInt(3588)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34280), new object[EmbeddedBlobReader.ReadInt(3592)]);
                    sbQuery.AppendFormat(EmbeddedStringReader.ReadString(34341), new object[EmbeddedBlobReader.ReadInt(3596)]);

                    // ExecuteQuery receives the finished text and the caller's ErrorMsg, so its
                    // table and any message it sets pass straight back.
                    return this.ExecuteQuery(sbQuery.ToString(), ref ErrorMsg);
                }
                else
                {
                    // Hands the connection failure from the shared field to the caller.
                    ErrorMsg = this.lastErrorMessage;

                    return new DataTable();
                }
            }
            catch (Exception ex)
            {
                // The message combines the exception text with Strings.MethodName, and the empty
                // table below matches the other failure returns.
                ErrorMsg = DALDARA_ErrMsg_Handler.ExceptionMsg(Strings.MethodName, DALDARA_ErrMsg_Handler.GetErrorMsg(ex));

                return new DataTable();
            }
        }
    }
}
