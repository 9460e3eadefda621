/*
 * Encrypts and decrypts strings with DES to and from Base64 text, using a fixed class constant as
 * the key and the caller's key string as the initialisation vector. EncryptString encodes the text
 * as UTF-8 and returns Base64 cipher text; DecryptString reverses this, so a value round-trips
 * only with the same key string. Both return an empty string on any failure instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace TALDETOR.Utils
{
    public class Encrypt
    {
        private const string CKEY = "CHANGEME";
        public Encrypt()
        {
        }
        public static string EncryptString(string Value, string key)
        {
            try
            {
                // Key and IV bytes come from ASCII text; DES needs 8 bytes for each, so a key
                // string of another length makes CreateEncryptor throw and the method returns an
                // empty string.
                using (SymmetricAlgorithm des = new DESCryptoServiceProvider())
                using (ICryptoTransform ct = des.CreateEncryptor(Encoding.ASCII.GetBytes(CKEY), Encoding.ASCII.GetBytes(key)))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(Value);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write))
                        {
                            cs.Write(bytes, 0, bytes.Length);
                            // FlushFinalBlock writes the final padded block; reading the memory
                            // stream before it would miss the last bytes.
                            cs.FlushFinalBlock();
                            cs.Close();
                            return Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            }
            catch
            {
                return "";
            }
        }

        public static string DecryptString(string Value, string key)
        {
            try
            {
                using (SymmetricAlgorithm des = new DESCryptoServiceProvider())
                using (ICryptoTransform ct = des.CreateDecryptor(Encoding.ASCII.GetBytes(CKEY), Encoding.ASCII.GetBytes(key)))
                {
                    // Text that is not valid Base64, or whose padding does not check out after
                    // decryption, throws and yields an empty string.
                    byte[] bytes = Convert.FromBase64String(Value);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write))
                        {
                            cs.Write(bytes, 0, bytes.Length);
                            cs.FlushFinalBlock();
                            cs.Close();
                            return Encoding.UTF8.GetString(ms.ToArray());
                        }
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
