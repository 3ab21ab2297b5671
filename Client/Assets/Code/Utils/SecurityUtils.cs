/*
 * Encrypts or decrypts byte arrays with AES in CBC mode and PKCS7 padding. Secure derives the key
 * and IV from a password and passes them to Encryptor or Decryptor, which share their setup in
 * Create.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Code.Utils
{
    public class SecurityUtils
    {
        /// <summary>
        /// Key and IV are the UTF-8 bytes of the strings, so their lengths must be valid key and IV
        /// sizes for the cipher.
        /// </summary>
        private static RijndaelManaged Create(string key, string iv)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
            rijndaelCipher.IV = Encoding.UTF8.GetBytes(iv);

            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            return rijndaelCipher;
        }

        public static byte[] Encryptor(byte[] bs, string key, string iv)
        {
            ICryptoTransform cTransform = Create(key, iv).CreateEncryptor();
            // Processes the whole array in one call, adding padding on encrypt and removing it on
            // decrypt.
            return cTransform.TransformFinalBlock(bs, 0, bs.Length);
        }

        public static byte[] Decryptor(byte[] bs, string key, string iv)
        {
            ICryptoTransform cTransform = Create(key, iv).CreateDecryptor();
            return cTransform.TransformFinalBlock(bs, 0, bs.Length);
        }

        /// <summary>
        /// Encrypt or decrypt a data using AES algorithm.
        /// </summary>
        /// <param name="encrypt">To decide if encrypt or decrypt</param>
        /// <param name="bs">Data to encrypt or decrypt.</param>
        /// <param name="password">Password used in encrypt or decrypt.</param>
        public static byte[] Secure(bool encrypt, byte[] bs, string password)
        {
            StringBuilder passwordResult = new StringBuilder();
            // The MD5 digest becomes 32 hex characters, giving a 32-byte key; the IV is the 16
            // characters starting at index 8, exactly one block, so a given password always yields
            // the same key and IV.
            byte[] rawResult = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));
            foreach (byte b in rawResult)
            {
                passwordResult.Append(b.ToString("X2"));
            }
            string key = passwordResult.ToString();
            string iv = key.Substring(8, 16);
            if (encrypt)
            {
                return Encryptor(bs, key, iv);
            }
            else
            {
                return Decryptor(bs, key, iv);
            }
        }
    }
}
