/*
 * Reads every row of an XMLTransaction table from a data file through the same provider the
 * class's OpenDALDARA_Connection returns, and packs the rows' XMLData values into a message
 * string. It also holds paired helpers that TripleDES-encrypt a string with a key made from an MD5
 * hash. EncryptWithTimestamp and DecryptWithKey mix the local date into that key, while
 * EncryptWithKey and DecryptWithHash do not. Each encrypt pairs only with the matching decrypt.
 * Every method catches all exceptions and reports failure through its return value rather than
 * throwing.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Security.Cryptography;


namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        #region Methods
        #region Public
        #region TransactionInventory

        /// <summary>
        /// Returns true with the row text in csReceiveMessasge when rows are found, and false with
        /// an explanatory message otherwise; exceptions never escape.
        /// </summary>
        internal bool TryRunQuery(string csXMLDataFile, ref string csReceiveMessasge)
        {
            #region Vars

            DataTable ldata;

            #endregion Vars

            try
            {
                #region Loads

                ldata = new DataTable();

                #endregion Loads

                #region Processing

                ldata = new DataTable();

                #region Direct

                // The call is bound at runtime through dynamic, so the connection's concrete
                // provider type is whatever that method returns.
                DbConnection connection = (DbConnection)((dynamic)this).OpenDALDARA_Connection();

                // Closing comes first because a connection string cannot be replaced while the
                // connection is open.
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }

                DbCommand command = connection.CreateCommand();
                // The file path becomes the Data Source, so the caller's path decides which file
                // is read.
                connection.ConnectionString = String.Concat("Data Source=", csXMLDataFile);
                connection.Open();

                command.CommandText = "select * from XMLTransaction";

                command.CommandType = System.Data.CommandType.Text;

                command.Connection = connection;

                // Builds the adapter by reflection from the connection's own assembly and type
                // name, so no provider is referenced directly. A type named XConnection maps to
                // XDataAdapter, and Replace changes every "Connection" in the full name, namespace
                // included.
                DbDataAdapter adapter =
                       (DbDataAdapter)Activator.CreateInstance(
                            connection.GetType().Assembly.FullName,
                            connection.GetType().FullName.Replace("Connection", "DataAdapter")).Unwrap();

                adapter.SelectCommand = command;

                int count = adapter.Fill(ldata);

                connection.Close();

                if (ldata.Rows.Count < 0)
                {
                    csReceiveMessasge = String.Format("Unable to source XML file. Pickup Einvoice failed. {0}", ldata.Rows.Count.ToString());
                    return false;
                }

                // With two rows holding "a" and "b", the message becomes "Records: 2", "a", "b" on
                // three lines. A null XMLData adds an empty line.
                if (ldata.Rows.Count != 0)
                {
                    csReceiveMessasge = String.Concat("Records: ", ldata.Rows.Count.ToString());

                    int liIdx = 0;

                    while (liIdx < ldata.Rows.Count)
                    {
                        csReceiveMessasge = String.Concat(csReceiveMessasge, Environment.NewLine, System.Data.DataRowExtensions.Field<string>(ldata.Rows[liIdx], "XMLData"));
                        liIdx = liIdx + 1;
                    }
                    return true;
                }

                // On an empty table this filter matches nothing, so the method returns false with
                // "Null Result sets0".
                if (ldata.Select("XMLData <> '1'").Length == 0)
                {
                    csReceiveMessasge = String.Concat("Null Result sets", ldata.Rows.Count.ToString());
                    return false;
                }

                if (ldata.Select("XMLData = '0'").Length == 0)
                {
                    csReceiveMessasge = String.Concat("Unspecified Error", ldata.Rows.Count.ToString());
                    return false;
                }

                #endregion Direct

                #endregion Processing

                #region finalize

                return true;

                #endregion finalize
            }
            catch (Exception lex)
            {
                // The full exception text, stack trace included, goes back to the caller.
                csReceiveMessasge = String.Format("Connection Pickup Einvoice failed. {0}", lex.ToString());
                return false;
            }
        }

        #endregion TransactionInventory
        #endregion Public
        #region Private

        /// <summary>
        /// The plaintext is a fixed prefix, then the value, then four tick digits. The key is MD5
        /// of the prefix, the key and today's local date as yyyyMMdd. Only DecryptWithKey on the
        /// same calendar day can reverse it.
        /// </summary>
        private string EncryptWithTimestamp(string strValue, string strKey)
        {
            try
            {
                Encoding lecoding = Encoding.UTF8;
                string lsTitle = "ocisdefault4n2078";
                string lsChar = strValue;
                Byte[] ldataBytes;
                string lResult;
                Byte[] ldataByteTemps;

                DateTime lcdateRandomized = DateTime.Now;
                long llDateMargin = lcdateRandomized.Ticks;

                // Takes the first four decimal digits of DateTime.Now.Ticks as four trailing ASCII
                // bytes, which the decrypt methods later strip.
                ldataBytes = lecoding.GetBytes(lsTitle + lsChar + llDateMargin.ToString().Substring(0, 4));

                lsTitle = "ocisdefault4n2078";
                lsChar = strKey;

                lcdateRandomized = DateTime.Now;
                lResult = lsTitle + lsChar + lcdateRandomized.ToString("yyyyMMdd");

                // MD5 yields 16 bytes, which TripleDES accepts as a two-key 3DES key.
                var md5 = new MD5CryptoServiceProvider();
                ldataByteTemps = md5.ComputeHash(lecoding.GetBytes(lResult));
                md5.Clear();

                var tripleEncode = new TripleDESCryptoServiceProvider();
                tripleEncode.Key = ldataByteTemps;
                tripleEncode.Mode = CipherMode.ECB;
                // ECB with PKCS7 pads the plaintext to a multiple of 8 bytes. The decrypt methods
                // must use the same settings.
                tripleEncode.Padding = PaddingMode.PKCS7;

                var lbytes = tripleEncode.CreateEncryptor().TransformFinalBlock(ldataBytes, 0, ldataBytes.Length);
                return Convert.ToBase64String(lbytes, 0, lbytes.Length);
            }
            catch (Exception)
            {
                // Any failure, such as a null argument, returns an empty string, so callers cannot
                // tell a failure from an empty result.
                return string.Empty;
            }
        }

        /// <summary>
        /// Reverses EncryptWithTimestamp. The key depends on today's date, so text encrypted on
        /// another day fails padding checks and yields an empty string.
        /// </summary>
        private string DecryptWithKey(string strValue, string strKey)
        {
            try
            {
                byte[] ldataBytes = Convert.FromBase64String(strValue);

                string lsTitle = "ocisdefault4n2078";
                string lsChar = strKey;
                string lResult;
                byte[] ldataByteTemps;

                DateTime lcdateRandomized = DateTime.Now;
                lResult = lsTitle + lsChar + lcdateRandomized.ToString("yyyyMMdd");

                var md5 = new MD5CryptoServiceProvider();
                ldataByteTemps = md5.ComputeHash(Encoding.UTF8.GetBytes(lResult));
                md5.Clear();

                var tripleDecrypt = new TripleDESCryptoServiceProvider();
                tripleDecrypt.Key = ldataByteTemps;
                tripleDecrypt.Mode = CipherMode.ECB;
                tripleDecrypt.Padding = PaddingMode.PKCS7;

                var lbytes = tripleDecrypt.CreateDecryptor().TransformFinalBlock(ldataBytes, 0, ldataBytes.Length);
                // Drops the first 21 and last 4 bytes of the plaintext. For a 30-byte plaintext,
                // it decodes bytes 21 through 25. A plaintext shorter than 25 bytes throws and
                // returns an empty string.
                return Encoding.UTF8.GetString(lbytes, 21, lbytes.Length - 25);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Works like EncryptWithTimestamp, but its key has no date, so the output stays
        /// decryptable on any day by DecryptWithHash with the same key. It is static and internal,
        /// so it needs no instance.
        /// </summary>
        internal static string EncryptWithKey(string strValue, string strKey)
        {
            try
            {
                Encoding lecoding = Encoding.UTF8;
                string lsTitle = "ocisdefault4n2078";
                string lsChar = strValue;
                Byte[] ldataBytes;
                string lResult;
                Byte[] ldataByteTemps;

                DateTime lcdateRandomized = DateTime.Now;
                long llDateMargin = lcdateRandomized.Ticks;

                ldataBytes = lecoding.GetBytes(lsTitle + lsChar + llDateMargin.ToString().Substring(0, 4));

                lsTitle = "ocisdefault4n2078";
                lsChar = strKey;

                lResult = lsTitle + lsChar;

                var md5 = new MD5CryptoServiceProvider();
                ldataByteTemps = md5.ComputeHash(lecoding.GetBytes(lResult));
                md5.Clear();

                var tripleEncode = new TripleDESCryptoServiceProvider();
                tripleEncode.Key = ldataByteTemps;
                tripleEncode.Mode = CipherMode.ECB;
                tripleEncode.Padding = PaddingMode.PKCS7;

                var lbytes = tripleEncode.CreateEncryptor().TransformFinalBlock(ldataBytes, 0, ldataBytes.Length);
                return Convert.ToBase64String(lbytes, 0, lbytes.Length);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Counterpart of EncryptWithKey. It uses the same dateless MD5 key and strips the same 21
        /// leading and 4 trailing bytes.
        /// </summary>
        private string DecryptWithHash(string strValue, string strKey)
        {
            try
            {
                byte[] ldataBytes = Convert.FromBase64String(strValue);

                string lsTitle = "ocisdefault4n2078";
                string lsChar = strKey;
                string lResult;
                byte[] ldataByteTemps;

                lResult = lsTitle + lsChar;

                var md5 = new MD5CryptoServiceProvider();
                ldataByteTemps = md5.ComputeHash(Encoding.UTF8.GetBytes(lResult));
                md5.Clear();

                var tripleDecrypt = new TripleDESCryptoServiceProvider();
                tripleDecrypt.Key = ldataByteTemps;
                tripleDecrypt.Mode = CipherMode.ECB;
                tripleDecrypt.Padding = PaddingMode.PKCS7;

                var lbytes = tripleDecrypt.CreateDecryptor().TransformFinalBlock(ldataBytes, 0, ldataBytes.Length);
                return Encoding.UTF8.GetString(lbytes, 21, lbytes.Length - 25);
            }
            catch (Exception)
            {
                // Bad base64, a wrong key or a short plaintext all end here as an empty string.
                return string.Empty;
            }
        }

        #endregion Private
        #endregion Methods
    }
}
