/*
 * Encrypts and decrypts UTF-8 text with RSA keys given as .NET RSA XML strings, producing and
 * reading Base64. Each call builds a throwaway provider, imports the key, and clears
 * PersistKeyInCsp in finally so the imported key is not kept in a key container.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuabeLor.Core.Encryption
{
    public class RSAEncryption
    {
        public static string Encrypt(string strText, string publicKey)
        {
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(strText);

            using (var rsaProvider = new RSACryptoServiceProvider(1024))
            {
                try
                {
                    rsaProvider.FromXmlString(publicKey.ToString());
                    // true selects OAEP padding with SHA-1, which caps the input: a 1024-bit key
                    // fits at most 86 bytes of UTF-8.
                    byte[] encryptedBytes = rsaProvider.Encrypt(inputBytes, true);
                    string result = Convert.ToBase64String(encryptedBytes);
                    return result;
                }
                finally
                {
                    rsaProvider.PersistKeyInCsp = false;
                }
            }
        }


        public static string Decrypt(string strText, string privateKey)
        {
            using (var rsaProvider = new RSACryptoServiceProvider(1024))
            {
                try
                {
                    // The XML must hold the private parameters, and the ciphertext must have been
                    // made with OAEP.
                    rsaProvider.FromXmlString(privateKey);
                    byte[] decryptedBytes = Convert.FromBase64String(strText);
                    byte[] output = rsaProvider.Decrypt(decryptedBytes, true);
                    string result = UTF8Encoding.UTF8.GetString(output);
                    return result.ToString();
                }
                finally
                {
                    rsaProvider.PersistKeyInCsp = false;
                }
            }
        }
    }
}
