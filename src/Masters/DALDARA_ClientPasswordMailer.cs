/*
 * Builds and runs a three-step database sequence for one firm and date range, and returns the
 * final rows as a DataTable. ClientPasswordMailer first assembles a filtered query from embedded
 * text fragments and the optional filters, then runs it. It then passes that same query text, the
 * firm number and seven password-rule flags to a parameterized call. Last, it runs a second
 * filtered query and returns its result. Every failure path returns an empty DataTable and reports
 * the reason through the ref error message rather than letting an exception escape.
 */
using sydaRio.Class.Utility;
using Support;
using System;
using System.Data ;
using System.Collections ;

namespace sydaRio.Class.Masters
{
   /// <summary>
   /// Gets the credential fields, MethodCheck, CombinedText, BuildErrorMessage and both query
   /// executors from DALDARA_Connection. The only shared state it writes is the three inherited
   /// credential fields.
   /// </summary>
   public sealed class DALDARA_ClientPasswordMailer : DALDARA_Connection
    {
       public DALDARA_ClientPasswordMailer()
       {

       }

        /// <summary>
        /// A null or empty filter string leaves its clause out, so every optional filter is
        /// independent. FromDate and ToDate are placed into embedded format strings, so their text
        /// form follows those formats and the current culture.
        /// </summary>
        public DataTable ClientPasswordMailer(string UserName, 
        string Password, string DataString,int FirmNumber, DateTime FromDate, 
        DateTime ToDate, bool IsClientCodePassword, bool IsDPInternalRefNoPassword, 
            bool IsPANNoPassword, bool IsLowerCasePassword, bool IsNumericPassword, 
            bool IsUpperCasePassword, string BranchCode, string    FromFamilyCode, 
            string ToFamilyCode, string GroupCode, string UDSClientId, string FromClientName, 
            string ToClientName,
            string FromClientCode, string ToClientCode, bool IsResetPassword, 
            string   FiredFrom,  ref string ClientPasswordMailer_ErrorMessage)
    {

        try
        {
            string ReturnMessage = string.Empty;
            string STR = string.Empty;
            // The credentials are stored before MethodCheck and before any query, so every later
            // execution in this call uses them.
            OraUserName = UserName;
            OraPassword = Password;
            OraDataString = DataString;

            // When the guard fails, nothing has been executed yet and the caller gets an empty
            // table.
            if (!MethodCheck(FiredFrom, FirmNumber, ref ClientPasswordMailer_ErrorMessage))
                return new DataTable();

            STR = "";
            STR = STR + EmbeddedStringReader.ReadString(438833);
            STR = STR + EmbeddedStringReader.ReadString(44514);
            // FirmNumber is an int and is appended without escaping; only the string filters go
            // through EscapeValue.
            STR = STR + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();
            STR = STR + EmbeddedStringReader.ReadString(688509);
            STR = STR + EmbeddedStringReader.ReadString(688596);
            STR = STR + EmbeddedStringReader.ReadString(188855) + FirmNumber.ToString();
            STR = STR + string.Format(EmbeddedStringReader.ReadString(688697), FromDate);
            STR = STR + string.Format(EmbeddedStringReader.ReadString(688843), ToDate);
            // This block of filters is applied to the first query. Each value has its single
            // quotes doubled before insertion.
            if (!string.IsNullOrEmpty(UDSClientId))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(96329), EscapeValue(UDSClientId));
            if (!string.IsNullOrEmpty(FromClientCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(96682), EscapeValue(FromClientCode));
            if (!string.IsNullOrEmpty(ToClientCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(96735), EscapeValue(ToClientCode));
            STR = STR + EmbeddedStringReader.ReadString(688989);
            // Here CombinedText is inserted as it stands, unescaped. The second query applies a
            // replacement to it first.
            if (!string.IsNullOrEmpty(CombinedText))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText);
            if (!string.IsNullOrEmpty(BranchCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(95962), EscapeValue(BranchCode));
            if (!string.IsNullOrEmpty(FromFamilyCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(689044), EscapeValue(FromFamilyCode));
            if (!string.IsNullOrEmpty(ToFamilyCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(689097), EscapeValue(ToFamilyCode));
            if (!string.IsNullOrEmpty(GroupCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(689150), EscapeValue(GroupCode));
            if (!string.IsNullOrEmpty(FromClientName))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(689199), EscapeValue(FromClientName));
            if (!string.IsNullOrEmpty(ToClientName))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(689252), EscapeValue(ToClientName));

            // The rows from this first run are discarded; only ReturnMessage is used, to decide
            // whether to continue.
            ExecuteQuery(STR, ref ReturnMessage);
            // Status check: a slice of ReturnMessage, with start and length read from embedded
            // ints, is compared with an embedded string. Case is ignored when the third embedded
            // int is nonzero. If the message is shorter than the slice, Substring throws and the
            // catch block produces the error.
            if (string.Compare(ReturnMessage.Substring(EmbeddedBlobReader.ReadInt(20796), EmbeddedBlobReader.ReadInt(20800)),
                EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20804) != 0) != 0)
            {
                ClientPasswordMailer_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(689305), ReturnMessage, SingletonHolder96.Current());
                return new DataTable();
            }

            // Each entry joins an embedded prefix and a value. The first entry is an embedded
            // string alone, and the list is built in a fixed order.
            ArrayList objParam = new ArrayList();
            objParam.Add(EmbeddedStringReader.ReadString(630447));
            // The complete first query text is passed as a value, so the parameterized call sees
            // exactly the filters applied in step one.
            objParam.Add(EmbeddedStringReader.ReadString(29672) + STR);
            objParam.Add(EmbeddedStringReader.ReadString(29695) + FirmNumber.ToString());
            objParam.Add(EmbeddedStringReader.ReadString(689358) + Flag(IsClientCodePassword));
            objParam.Add(EmbeddedStringReader.ReadString(689393) + Flag(IsDPInternalRefNoPassword));
            objParam.Add(EmbeddedStringReader.ReadString(689430) + Flag(IsLowerCasePassword));
            objParam.Add(EmbeddedStringReader.ReadString(689463) + Flag(IsNumericPassword));
            objParam.Add(EmbeddedStringReader.ReadString(689500) + Flag(IsUpperCasePassword));
            objParam.Add(EmbeddedStringReader.ReadString(689533) + Flag(IsPANNoPassword));
            objParam.Add(EmbeddedStringReader.ReadString(689562) + Flag(IsResetPassword));
            ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(689595), objParam, ref ReturnMessage);
            // This is the same status check as after the first query. On failure the raw
            // ReturnMessage is reported, without the formatting used for the first failure.
            if (string.Compare(ReturnMessage.Substring(EmbeddedBlobReader.ReadInt(20796), EmbeddedBlobReader.ReadInt(20800)),
                EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(20804) != 0) != 0)
            {
                ClientPasswordMailer_ErrorMessage = ReturnMessage;
                return new DataTable();
            }

            // The second query repeats the firm, date and string filters using different embedded
            // fragments, so each filter has to be kept in step across both queries.
            STR = "";
            STR = STR + EmbeddedStringReader.ReadString(689628);
            STR = STR + EmbeddedStringReader.ReadString(689774);
            STR = STR + EmbeddedStringReader.ReadString(689932);
            STR = STR + EmbeddedStringReader.ReadString(690120);
            STR = STR + EmbeddedStringReader.ReadString(35171);
            STR = STR + EmbeddedStringReader.ReadString(35248);
            STR = STR + EmbeddedStringReader.ReadString(129131);
            STR = STR + EmbeddedStringReader.ReadString(79946);
            STR = STR + EmbeddedStringReader.ReadString(690286);
            STR = STR + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
            STR = STR + string.Format(EmbeddedStringReader.ReadString(317633), FromDate);
            STR = STR + string.Format(EmbeddedStringReader.ReadString(317732), ToDate);
            // Unlike the first query, CombinedText has one embedded substring replaced by another
            // before it is inserted.
            if (!string.IsNullOrEmpty(CombinedText))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(72369),
                    CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
            if (!string.IsNullOrEmpty(UDSClientId))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91694), EscapeValue(UDSClientId));
            if (!string.IsNullOrEmpty(FromClientCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91889), EscapeValue(FromClientCode));
            if (!string.IsNullOrEmpty(ToClientCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91946), EscapeValue(ToClientCode));
            if (!string.IsNullOrEmpty(BranchCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91525), EscapeValue(BranchCode));
            if (!string.IsNullOrEmpty(FromFamilyCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91580), EscapeValue(FromFamilyCode));
            if (!string.IsNullOrEmpty(ToFamilyCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(91637), EscapeValue(ToFamilyCode));
            if (!string.IsNullOrEmpty(GroupCode))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(133963), EscapeValue(GroupCode));
            if (!string.IsNullOrEmpty(FromClientName))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(134016), EscapeValue(FromClientName));
            if (!string.IsNullOrEmpty(ToClientName))
                STR = STR + string.Format(EmbeddedStringReader.ReadString(134073), EscapeValue(ToClientName));

            // Any error from this call goes straight into the ref message with no status check,
            // and the table is returned as ExecuteQuery gives it.
            DataTable objDataTable = ExecuteQuery(STR, ref ClientPasswordMailer_ErrorMessage);
            // The same embedded name is passed to BuildErrorMessage in the catch block.
            objDataTable.TableName = EmbeddedStringReader.ReadString(690391);
            return objDataTable;

        }
        catch (Exception ex)
        {
            // Any exception from the steps above ends here, including Substring range errors, and
            // is turned into a message built from an embedded code, an embedded label and the
            // table name.
            ClientPasswordMailer_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20808), EmbeddedStringReader.ReadString(690432), EmbeddedStringReader.ReadString(690391));
            return new DataTable();
        }
    }

        /// <summary>
        /// Converts each password-rule bool into one of two embedded strings, which is appended to
        /// its parameter prefix.
        /// </summary>
        private static string Flag(bool value)
        {
            return value ? EmbeddedStringReader.ReadString(2536) : EmbeddedStringReader.ReadString(3532);
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside a quoted literal, for example O'Neil
        /// becomes O''Neil. A null value would throw, but every caller checks IsNullOrEmpty first.
        /// </summary>
        private static string EscapeValue(string value)
        {
            return value.Replace("'", "''");
        }
    }
    

}
