/*
 * Builds a time-stamped file name and a key from instance values, then fetches a payload, decrypts
 * it and loads it as XML whose selected node is handed back to this connection. The key is only
 * searched for in a remote listing when the provider returns none. TestConnection applies a
 * connection string built from instance values and credentials to a shared connection and reports
 * the outcome through a message and a flag.
 */
using System;
using System.Xml;
using System.Data.SqlClient;
using System.IO;
using Support;

namespace sydaRio.Class.Utility
{
    #region DALDARA_Connection Class
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        internal void Download()
        {
            try
            {
                string key = AccountTypeProvider.Invoke(this);
                byte[] data = PayloadHolder.Payload;
                string fileName;
                System.DateTime now;
                // The prefix comes from InstanceHolder062 when it has a value, otherwise from
                // InstanceHolder053. Both branches add the same clock-formatted suffix, so
                // fileName changes with the time of each call.
                if (string.IsNullOrEmpty(InstanceHolder062.Invoke(this)))
                {
                    string prefix = InstanceHolder006.Apply(Convert.ToString(InstanceHolder053.Invoke(this)));
                    now = InstanceHolder080.Invoke();
                    fileName = SharedInstanceHolder90.Append(prefix, InstanceHolder0792.Invoke(ref now, EmbeddedStringReader.ReadString(1517)));
                }
                else
                {
                    string prefix = InstanceHolder006.Apply(Convert.ToString(InstanceHolder062.Invoke(this)));
                    now = InstanceHolder080.Invoke();
                    fileName = SharedInstanceHolder90.Append(prefix, InstanceHolder0792.Invoke(ref now, EmbeddedStringReader.ReadString(1517)));
                }

                // With no key from the provider, the key is derived from the same source order as
                // the prefix and then replaced from a matching listing entry.
                if (string.IsNullOrEmpty(key))
                {
                    if (!(string.IsNullOrEmpty(InstanceHolder062.Invoke(this))))
                    {
                        key = InstanceHolder006.Apply(Convert.ToString(InstanceHolder062.Invoke(this)));
                    }
                    else
                    {
                        key = Convert.ToString(InstanceHolder053.Invoke(this));
                    }

                    string[] entries = SingletonHolder23.Invoke(SharedInstanceHolder90.Append(connectionString, fileName), EmbeddedStringReader.ReadString(2232) + key + EmbeddedStringReader.ReadString(2237));
                    int index = EmbeddedBlobReader.ReadInt(256);
                    // The break means at most one entry is read, at the index taken from the blob.
                    // If that index is past the array end, the derived key is kept.
                    while (index < StringArrayLength.GetLength(entries))
                    {
                        // The entry text, with the key and its surrounding markers removed,
                        // becomes the new key.
                        key = InstanceHolder123.Invoke(entries[index]).Replace(EmbeddedStringReader.ReadString(2246) + key + EmbeddedStringReader.ReadString(2237), "");
                        break;
                    }
                }

                string remotePath = StaticHolder101.Invoke(SharedInstanceHolder90.Append(connectionString, fileName), string.Format(EmbeddedStringReader.ReadString(1708), key, !string.IsNullOrEmpty(InstanceHolder062.Invoke(this)) ? InstanceHolder006.Apply(Convert.ToString(InstanceHolder062.Invoke(this))) : InstanceHolder006.Apply(Convert.ToString(InstanceHolder053.Invoke(this)))));
                // ProcessFile may replace data through ref. A false result ends Download silently,
                // with nothing loaded.
                if (!(ProcessFile(remotePath, string.Empty, (DALDARA_Connection.CipherDirection)EmbeddedBlobReader.ReadInt(260), ref data)))
                {
                    return;
                }

                System.IO.StreamReader reader = StreamFactory.Invoke(StaticHolder04.Invoke(data));
                string xmlContent = DecryptWithKey(StaticHolder108.Apply(reader), key);
                // The reader is released only after its full content has been read and decrypted.
                SingletonHolder1422.Apply(reader);
                System.Xml.XmlDocument document = SingletonHolder081.Invoke();
                SharedInstanceHolder56.Apply(document, StaticHolder25.Invoke(xmlContent));
                StaticHolder142.Invoke(this, SharedInstanceHolder7.Apply(InstanceHolder115.Apply(document, EmbeddedStringReader.ReadString(2115))));
            }
            catch (System.Exception e)
            {
                // Any failure in Download is passed to this handler instead of propagating, so
                // callers get no exception.
                SingletonHolder111.Invoke(SharedInstanceHolder118.Apply(e));
            }
        }
        private void ClearState()
        {

        }
        internal bool TestConnection(ref string message)
        {
            // The same connection is used on both paths, and StaticHolder102 is applied to it on
            // success and on failure alike.
            System.Data.Common.DbConnection connection = ConnectionFactory.Connection;
            try
            {
                StaticHolder037.Apply(connection, SingletonHolder1312.Invoke(EmbeddedStringReader.ReadString(2249), InstanceHolder0082.Invoke(this), InstanceHolder053.Invoke(this), CredentialProvider.Invoke(this)));
                SharedInstanceHolder120.Apply(connection);
                message = EmbeddedStringReader.ReadString(1692);
                ProtectedInstanceHolder011.Apply(connection);
                StaticHolder102.Apply(connection);
                // The returned flag comes from a stored value, not from the connection's state.
                return (EmbeddedBlobReader.ReadInt(264) != 0);
            }
            catch (System.Exception e)
            {
                StaticHolder102.Apply(connection);
                // On failure the message is built from the exception and stored values, and the
                // flag again comes from a stored value.
                message = BuildErrorMessage(e, EmbeddedBlobReader.ReadInt(268), EmbeddedStringReader.ReadString(2360), EmbeddedStringReader.ReadString(2477));

                return (EmbeddedBlobReader.ReadInt(272) != 0);
            }
        }
    }
    #endregion
}
