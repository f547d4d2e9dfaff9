/*
 * Encrypts a file into another file, or decrypts a file into a byte array, using Rijndael with its
 * default mode and padding. The key and IV both come from one MD5 hash of the same resource
 * string. ProcessFile calls BuildKey and BuildIv first, then reads the whole input into memory
 * before any cipher work. The builders return null on any exception, and ProcessFile turns a null
 * or a thrown error into one of its READ_ result constants, so callers only ever get a bool.
 */
using System;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using Support;

namespace sydaRio.Class.Utility
{
    public partial class DALDARA_Connection : DALDARA_FTPConnect
    {
        #region ※Enum CipherDirection - 加解密方向
        /// <summary>
        /// 加解密方向
        /// </summary>
        private enum CipherDirection : int
        {
            Encrypt = 0,
            Decrypt = 1,
        }
        #endregion
        #region ※Method ProcessFile - 加解密檔案
        /// <summary>
        /// 加解密檔案
        /// </summary>
        /// <param name="sInputFilename">輸入檔案名稱</param>
        /// <param name="sOutputFilename">輸出檔案名稱</param>
        /// <param name="cDirection">加解密方向</param>
        /// <param name="bText">解密後內容</param>
        /// <returns></returns>
        private bool ProcessFile(string sInputFilename, string sOutputFilename, CipherDirection cDirection, ref byte[] bText)
        {
            // bText is set only after a successful decrypt; on encrypt or on failure it keeps
            // whatever the caller passed in.
            try
            {
                byte[] sKey = BuildKey();
                byte[] sIVArray = BuildIv();

                // A null here means the derivation threw; the caller gets false
                // instead of an exception.
                if (sKey == null)
                    return READ_CFG_CRYPTO_KEY_ARY_IS_NULL;

                if (sIVArray == null)
                    return READ_CFG_CRYPTO_IV_ARY_IS_NULL;

                // The input file must already exist; a missing file throws here and comes back as
                // READ_CRYPTO_FAIL.
                FileStream fsInputFile = File.Open(sInputFilename, FileMode.Open, FileAccess.Read);
                byte[] bytBuffer = new byte[1];

                // The key and IV lengths must fit Rijndael's sizes, or CreateEncryptor or
                // CreateDecryptor throws into the catch below.
                RijndaelManaged DataEncryptKey = new RijndaelManaged();

                if (cDirection == CipherDirection.Encrypt)
                {
                    bytBuffer = new byte[fsInputFile.Length];
                    int intRead = fsInputFile.Read(bytBuffer, 0, bytBuffer.Length);
                    // The input is closed before the output is opened, so both names may refer to
                    // the same file.
                    fsInputFile.Close();

                    FileStream fsWrite = File.Open(sOutputFilename
                        , FileMode.OpenOrCreate, FileAccess.Write);
                    // OpenOrCreate does not truncate, so the length is reset; otherwise an older,
                    // longer file would keep stale bytes after the new ciphertext.
                    fsWrite.SetLength(0);
                    CryptoStream cryptoStreamForWrite = new CryptoStream(fsWrite
                        , DataEncryptKey.CreateEncryptor(sKey, sIVArray)
                        , CryptoStreamMode.Write);
                    try
                    {
                        cryptoStreamForWrite.Write(bytBuffer, 0, bytBuffer.Length);
                        // Closing the CryptoStream writes the final padded block and also closes
                        // fsWrite, and closing it again in the finally has no further effect.
                        cryptoStreamForWrite.Close();
                        fsWrite.Close();
                        return READ_SUCCESS;
                    }
                    finally
                    {
                        if (cryptoStreamForWrite != null)
                            cryptoStreamForWrite.Close();
                    }
                }
                else if (cDirection == CipherDirection.Decrypt)
                {
                    bytBuffer = new byte[fsInputFile.Length];
                    int intRead = fsInputFile.Read(bytBuffer, 0, bytBuffer.Length);
                    fsInputFile.Close();

                    // sOutputFilename is not used on this path; the plaintext collects in memory
                    // and is returned through bText.
                    MemoryStream msParse = new MemoryStream();
                    try
                    {
                        CryptoStream cryptoStreamForRead = new CryptoStream(msParse
                            , DataEncryptKey.CreateDecryptor(sKey, sIVArray)
                            , CryptoStreamMode.Write);
                        try
                        {
                            cryptoStreamForRead.Write(bytBuffer, 0, bytBuffer.Length);
                            // Close must come before ToArray, because the last block is decrypted
                            // and its padding checked only on close. A wrong key or a damaged file
                            // fails here and returns READ_CRYPTO_FAIL.
                            cryptoStreamForRead.Close();
                            bText = msParse.ToArray();
                            return READ_SUCCESS;
                        }
                        finally
                        {
                            if (cryptoStreamForRead != null)
                                cryptoStreamForRead.Close();
                        }
                    }
                    finally
                    {
                        if (msParse != null)
                            msParse.Close();
                    }
                }

                return READ_SUCCESS;
            }
            catch (Exception ex)
            {
                return READ_CRYPTO_FAIL;
            }
        }
        #endregion
        #region ※Method BuildKey - 加密金鑰陣列
        /// <summary>
        /// 加密金鑰陣列
        /// </summary>
        /// <returns></returns>
        private byte[] BuildKey()
        {
            try
            {
                // Each character becomes one byte, and Convert.ToByte throws for a character above
                // 255, which makes this method return null.
                char[] sKey = Resource1._8c5234f127acd94a65c9ba65155a5e48().ToCharArray();
                byte[] btmpKey = new byte[sKey.Length];

                for (int i = 0; i < sKey.Length; i++)
                {
                    btmpKey[i] = Convert.ToByte(sKey[i]);
                }

                byte[] decode = MD5.Create().ComputeHash(btmpKey);
                byte[] keyByte = new byte[EmbeddedBlobReader.ReadInt(2732)];
                // MD5 gives 16 bytes, so this bound must keep i under 16 and under the key length,
                // or the index throws and null is returned. Only even positions are copied, each
                // to the same index, so odd positions stay zero.
                for (int i = 0; i <= EmbeddedBlobReader.ReadInt(2744); i += 2)
                {
                    keyByte[i] = decode[i];
                }

                return keyByte;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion
        #region ※Method BuildIv - 加密演算法陣列
        /// <summary>
        /// 加密演算法陣列
        /// </summary>
        /// <returns></returns>
        private byte[] BuildIv()
        {
            try
            {
                // This reads the same string as BuildKey, so the key and IV come from one hash and
                // every call yields the same IV.
                char[] sIV = Resource1._8c5234f127acd94a65c9ba65155a5e48().ToCharArray();
                byte[] btmpIV = new byte[sIV.Length];

                for (int i = 0; i < sIV.Length; i++)
                {
                    btmpIV[i] = Convert.ToByte(sIV[i]);
                }

                byte[] decode = MD5.Create().ComputeHash(btmpIV);
                byte[] ivByte = new byte[EmbeddedBlobReader.ReadInt(2756)];
                // Writing to i - 2 shifts the copy: hash byte 2 goes to index 0, byte 4 to index
                // 2, and so on, and odd indexes stay zero.
                for (int i = 2; i <= EmbeddedBlobReader.ReadInt(2772); i += 2)
                {
                    ivByte[i - 2] = decode[i];
                }

                return ivByte;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion
    }
}
