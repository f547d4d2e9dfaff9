/*
 * Holds connection and user settings as plain properties over private fields, on top of the
 * DALDARA_Connection base, and builds text from embedded strings. BuildSummary assembles a
 * formatted string piece by piece. RunValidation joins selected groups of embedded text into one
 * batch and hands it to ExecuteQuery in a single call. The properties are simple get/set pairs, so
 * each one must be set before it is used; string fields that were never set remain null.
 */
namespace sydaRio.Class.Utility
{
    using Support;
    using System;
    using System.Text;

    public sealed partial class DALDARA_LDLink : DALDARA_Connection
    {
        /// <summary>
        /// Starts as an empty string, so FailureText returns an empty string rather than null when
        /// no message has been stored.
        /// </summary>
        private string lastErrorMessage = string.Empty;
        private string cachedToken = string.Empty;

        /// <summary>
        /// Like the other properties below, this passes straight through to its backing field with
        /// no validation, so null or empty values are stored as given.
        /// </summary>
        public string LDConnectString
        {
            get { return this.connectString; }
            set { this.connectString = value; }
        }

        public int SELVOTECFirmNumber
        {
            get { return this.firmNumberCode; }
            set { this.firmNumberCode = value; }
        }

        public string LDFirmNumber
        {
            get { return this.ldFirmNumberValue; }
            set { this.ldFirmNumberValue = value; }
        }

        public string SELVOTECUserName
        {
            get { return this.userNameValue; }
            set { this.userNameValue = value; }
        }

        public string SELVOTECPassword
        {
            get { return this.passwordValue; }
            set { this.passwordValue = value; }
        }

        public string SELVOTECDataString
        {
            get { return this.dataStringValue; }
            set { this.dataStringValue = value; }
        }

        public string FiredFrom
        {
            get { return this.firedFromValue; }
            set { this.firedFromValue = value; }
        }

        public bool IsNewClientACVerify
        {
            get { return this.isNewClientVerified; }
            set { this.isNewClientVerified = value; }
        }

        /// <summary>
        /// Callers outside the class can only read this value; only code in this class, including
        /// its other partial parts, can change the text it returns.
        /// </summary>
        internal string FailureText
        {
            get { return this.lastErrorMessage; }
        }

        /// <summary>
        /// These backing fields have no initialisers, so the strings start as null, firmNumberCode
        /// at 0 and isNewClientVerified at false until the matching property is set.
        /// </summary>
        private string connectString;
        private int firmNumberCode;
        private string ldFirmNumberValue;
        private string userNameValue;
        private string passwordValue;
        private string dataStringValue;
        private string firedFromValue;
        private bool isNewClientVerified;

        /// <summary>
        /// Adds no setup of its own; all initialisation comes from the base constructor and the
        /// field initialisers above.
        /// </summary>
        public DALDARA_LDLink()
            : base()
        {
        }

        /// <summary>
        /// Builds the text with eight appends into one StringBuilder, and the result keeps the
        /// pieces in the order of the calls.
        /// </summary>
        private string BuildSummary(bool includeExtra)
        {
            StringBuilder builder = new StringBuilder();
            // Each of these seven appends pairs a format string from EmbeddedStringReader with an
            // argument array that ObjectArrayFactory builds from an integer read out of
            // EmbeddedBlobReader.
            builder.AppendFormat(EmbeddedStringReader.ReadString(23232), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3068)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23271), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3072)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23338), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3076)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23371), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3080)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23442), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3084)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23479), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3088)));
            builder.AppendFormat(EmbeddedStringReader.ReadString(23554), ObjectArrayFactory.CreateArray(EmbeddedBlobReader.ReadInt(3092)));
            // The last piece gets a single argument: another embedded string when includeExtra is
            // true, otherwise an empty string, so the placeholder in its format renders as
            // nothing.
            builder.AppendFormat(EmbeddedStringReader.ReadString(23605), includeExtra ? EmbeddedStringReader.ReadString(23720) : "");
            return builder.ToString();
        }

        /// <summary>
        /// Each flag adds one fixed group of text to a single batch. For example, with
        /// runFirstCheck and runFourthCheck true and the other two false, text becomes six pieces
        /// plus SingletonHolder96.Current(), then two more pieces plus Current() again, and
        /// ExecuteQuery runs once on that combined string.
        /// </summary>
        private void RunValidation(bool runFirstCheck, bool runSecondCheck, bool runThirdCheck, bool runFourthCheck)
        {
            try
            {
                string text = string.Empty;
                // The groups are checked in this fixed order, so in the batch they always appear
                // first, second, third, fourth, whichever flags are set.
                if (runFirstCheck)
                {
                    text += EmbeddedStringReader.ReadString(23723);
                    text += EmbeddedStringReader.ReadString(23770);
                    text += EmbeddedStringReader.ReadString(23958);
                    text += EmbeddedStringReader.ReadString(24132);
                    text += EmbeddedStringReader.ReadString(24332);
                    text += EmbeddedStringReader.ReadString(24480);
                    // Every selected group closes by appending SingletonHolder96.Current(), so
                    // that value follows each group's text.
                    text += SingletonHolder96.Current();
                }
                if (runSecondCheck)
                {
                    text += EmbeddedStringReader.ReadString(24533);
                    text += EmbeddedStringReader.ReadString(24584);
                    text += EmbeddedStringReader.ReadString(24778);
                    text += EmbeddedStringReader.ReadString(24954);
                    text += EmbeddedStringReader.ReadString(25140);
                    text += SingletonHolder96.Current();
                }
                if (runThirdCheck)
                {
                    // The third group is the longest, twenty-two pieces added one at a time with
                    // +=.
                    text += EmbeddedStringReader.ReadString(25199);
                    text += EmbeddedStringReader.ReadString(25254);
                    text += EmbeddedStringReader.ReadString(25444);
                    text += EmbeddedStringReader.ReadString(25646);
                    text += EmbeddedStringReader.ReadString(25826);
                    text += EmbeddedStringReader.ReadString(26014);
                    text += EmbeddedStringReader.ReadString(26214);
                    text += EmbeddedStringReader.ReadString(26406);
                    text += EmbeddedStringReader.ReadString(26584);
                    text += EmbeddedStringReader.ReadString(26764);
                    text += EmbeddedStringReader.ReadString(26956);
                    text += EmbeddedStringReader.ReadString(27146);
                    text += EmbeddedStringReader.ReadString(27330);
                    text += EmbeddedStringReader.ReadString(27512);
                    text += EmbeddedStringReader.ReadString(27692);
                    text += EmbeddedStringReader.ReadString(27894);
                    text += EmbeddedStringReader.ReadString(28098);
                    text += EmbeddedStringReader.ReadString(28304);
                    text += EmbeddedStringReader.ReadString(28512);
                    text += EmbeddedStringReader.ReadString(28720);
                    text += EmbeddedStringReader.ReadString(28916);
                    text += EmbeddedStringReader.ReadString(29003);
                    text += SingletonHolder96.Current();
                }
                if (runFourthCheck)
                {
                    text += EmbeddedStringReader.ReadString(29064);
                    text += EmbeddedStringReader.ReadString(29133);
                    text += SingletonHolder96.Current();
                }
                // The batch runs only when the accumulated text is not empty.
                // With all four flags false, text stays empty and that empty string is what gets
                // tested.
                if (!string.IsNullOrEmpty(text))
                    ExecuteQuery(text);
            }
            catch (Exception ex)
            {
                // Exceptions from building the text or from ExecuteQuery are caught and passed to
                // ErrorLogger.Log instead of being rethrown from here.
                ErrorLogger.Log(SharedInstanceHolder90.Append(InstanceHolder077.Invoke(InstanceHolder002.Invoke()), EmbeddedStringReader.ReadString(29315)), SharedInstanceHolder90.Append(SharedInstanceHolder118.Invoke(ex), SingletonHolder96.Current()));
            }
        }
    }
}
