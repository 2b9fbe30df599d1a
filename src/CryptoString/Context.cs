/*
 * Encrypts and decrypts strings with AES-CBC under a key derived from a secret by PBKDF2, and
 * packs salt, IV and ciphertext into one Base64 string. Encrypt writes the layout that Decrypt
 * slices apart, so both must agree on the 16-byte salt, the 16-byte IV and the iteration count.
 * Each call records "OK" or the exception text in the shared static status and returns null on
 * failure.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace syraVo.Util.CryptoString.Core
{
    static class Context
    {
        public static String GetStatus { get; private set; }

        public static String Encrypt(String plainText, String secret)
        {
            try
            {
                byte[] salt = RandomNumberGenerator.GetBytes(16);

                using (Aes aes = Aes.Create())
                {
                    aes.Key = Rfc2898DeriveBytes.Pbkdf2(secret, salt, 100000, HashAlgorithmName.SHA256, 32);
                    // Aes.Create supplies a random IV, which together with the random salt makes
                    // every output differ.
                    byte[] cipherBytes = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);

                    GetStatus = "OK";
                    // For "Hello World", 11 UTF-8 bytes pad to 16 cipher bytes, giving 48 bytes
                    // and 64 Base64 characters.
                    return Convert.ToBase64String(salt.Concat(aes.IV).Concat(cipherBytes).ToArray());
                }
            }
            catch (Exception ex)
            {
                GetStatus = ex.Message;
                return null;
            }
        }

        public static String Decrypt(String cipherText, String secret)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(cipherText);

                using (Aes aes = Aes.Create())
                {
                    aes.Key = Rfc2898DeriveBytes.Pbkdf2(secret, bytes[..16], 100000, HashAlgorithmName.SHA256, 32);
                    byte[] plainBytes = aes.DecryptCbc(bytes[32..], bytes[16..32]);

                    GetStatus = "OK";
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
            catch (Exception ex)
            {
                GetStatus = ex.Message;
                return null;
            }
        }
    }
}
