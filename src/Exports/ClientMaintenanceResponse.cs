/*
 * Holds the values of one client maintenance response as plain string properties, with no logic,
 * validation or derived values. Callers fill it through setters and read it back through getters,
 * and no property affects another.
 */
namespace sydaRio.Class.Exports
{
    public class ClientMaintenanceResponse
    {
        /// <summary>
        /// Backing fields for the explicit properties below; each starts null and is reached only
        /// through its matching property.
        /// </summary>
        private string _StatusCode;
        private string _StatusDescription;
        private string _TokenValue;
        private string _SecretKey;
        private string _BatchNo;
        private string _AcknowledgementNumber;
        private string _ErrorFileName;
        private string _OutFileName;
        private string _VRErrorFileName;
        private string _VROutFileName;

        /// <summary>
        /// The empty constructor leaves every value null, so a new instance carries no status until
        /// a caller sets one.
        /// </summary>
        public ClientMaintenanceResponse()
        {

        }

        public string StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }

        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }
        public string TokenValue
        {
            get { return _TokenValue; }
            set { _TokenValue = value; }
        }
        public string SecretKey
        {
            get { return _SecretKey; }
            set { _SecretKey = value; }
        }
        public string BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }
        public string AcknowledgementNumber
        {
            get { return _AcknowledgementNumber; }
            set { _AcknowledgementNumber = value; }
        }
        public string ErrorFileName
        {
            get { return _ErrorFileName; }
            set { _ErrorFileName = value; }
        }
        public string OutFileName
        {
            get { return _OutFileName; }
            set { _OutFileName = value; }
        }

        /// <summary>
        /// A pair of file names stored apart from ErrorFileName and OutFileName; nothing here links
        /// the two pairs.
        /// </summary>
        public string VRErrorFileName
        {
            get { return _VRErrorFileName; }
            set { _VRErrorFileName = value; }
        }

        public string VROutFileName
        {
            get { return _VROutFileName; }
            set { _VROutFileName = value; }
        }

        /// <summary>
        /// Auto-properties with implicit storage, behaving like the explicit properties above and
        /// also starting null.
        /// </summary>
        public string StatusMessage { get; set; }
        public string Key { get; set; }
        public string Iv { get; set; }
        public string RejectedRecords { get; set; }
        public string ErrorRecords { get; set; }
    }
}
