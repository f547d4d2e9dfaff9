namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection
    {
        /// <summary>
        /// Gets the database-server login (user name followed by password) an import was given
        /// for its server-side output
        /// </summary>
        internal string DBServerCredential { get; private set; }

        internal void SetDBServerCredential(string Credential)
        {
            DBServerCredential = Credential;
        }
    }
}
