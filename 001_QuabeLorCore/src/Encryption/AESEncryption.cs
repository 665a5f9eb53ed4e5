/*
 * Encrypts strings, or any object serialized to JSON with Newtonsoft.Json, with AES and returns
 * Base64 text, and Decrypt reverses it. Each Encrypt draws a fresh random IV and appends it after
 * the ciphertext. Decrypt splits those last 16 bytes off again and rebuilds the same cipher with
 * that IV. Both directions get their cipher from GetAesManaged using the stored key and settings,
 * so text decrypts only with an instance built from the same key and options.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace QuabeLor.Core.Encryption
{
    public class AESEncryption
    {
        private byte[] _key;
        private CipherMode _mode = CipherMode.CBC;
        private int _keySize = 256;
        private int _blockSize = 128;
        private PaddingMode _padding = PaddingMode.PKCS7;

        public AESEncryption(string keyString, CipherMode mode = CipherMode.CBC, int keySize = 256, int blockSize = 128, PaddingMode padding = PaddingMode.PKCS7)
        {
            if (keyString == null || keyString.Length <= 0)
                throw new ArgumentNullException("keyString");

            // The key is the raw UTF-8 bytes of the string, not a derived key, so its byte count
            // must be one AesManaged accepts: 16, 24 or 32, e.g. a 32-character ASCII string for
            // AES-256.
            _key = System.Text.Encoding.UTF8.GetBytes(keyString);
            _mode = mode;
            _keySize = keySize;
            _blockSize = blockSize;
            _padding = padding;
        }

        private AesManaged GetAesManaged()
        {
            // Key is assigned after KeySize, so AesManaged resizes KeySize to the key's real
            // length; a key of unsupported length throws CryptographicException here, on every
            // Encrypt and Decrypt.
            var aesManaged = new System.Security.Cryptography.AesManaged()
            {
                Mode = this._mode,
                KeySize = this._keySize,
                BlockSize = this._blockSize,
                Padding = this._padding,
                Key = this._key
            };
            return aesManaged;
        }

        public string Encrypt<T>(T source)
        {
            // Even a null source serializes to the non-empty text null, so it passes the empty
            // check in Encrypt(string).
            return Encrypt(Newtonsoft.Json.JsonConvert.SerializeObject(source));
        }

        public T Decrypt<T>(string source)
        {
            var json = Decrypt(source);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        public string Encrypt(string plaintext)
        {
            if (plaintext == null || plaintext.Length <= 0)
                throw new ArgumentNullException("plainText");

            using (var aesManaged = GetAesManaged())
            {
                // A new random IV per call makes the same plaintext give different output each
                // time; the IV is not secret and travels with the ciphertext.
                aesManaged.GenerateIV();
                var iv = aesManaged.IV;
                var encryptor = aesManaged.CreateEncryptor(aesManaged.Key, iv);
                using (var ms = new MemoryStream())
                {
                    // The CryptoStream must be disposed before ms.ToArray is read, because
                    // disposal writes the final PKCS7-padded block; read earlier, the output would
                    // lack that block.
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (var sw = new StreamWriter(cs))
                        {
                            sw.Write(plaintext);
                        }
                    }

                    var list = new System.Collections.Generic.List<byte>(ms.ToArray());
                    // Layout is ciphertext then IV, e.g. a 5-byte ASCII plaintext pads to one
                    // 16-byte block, plus the 16-byte IV gives 32 bytes, or 44 Base64 characters.
                    list.AddRange(iv);

                    return Convert.ToBase64String(list.ToArray());
                }
            }
        }

        public string Decrypt(string base64String)
        {
            if (string.IsNullOrWhiteSpace(base64String))
                throw new ArgumentNullException("base64String");

            var bytes = System.Convert.FromBase64String(base64String);
            // The IV length is fixed at 16 bytes to match the 128-bit block; input decoding to
            // fewer than 16 bytes makes BlockCopy throw, and exactly 16 leaves an empty ciphertext
            // rejected below.
            byte[] iv = new byte[16];

            System.Buffer.BlockCopy(bytes, bytes.Length - 16, iv, 0, 16);
            bytes = bytes.Take(bytes.Length - 16).ToArray();

            return DecryptStringFromBytesAes(bytes, iv);
        }

        private string DecryptStringFromBytesAes(byte[] cipherText, byte[] iv)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (iv == null || iv.Length ==  0)
                throw new ArgumentNullException("iv");

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // Create an Aes object
            // with the specified key and IV.
            using (AesManaged aesAlg = GetAesManaged())
            {
                // Only the IV differs from the encrypting setup; key, mode and padding must match
                // Encrypt for padding removal to succeed.
                aesAlg.IV = iv;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }

            return plaintext;
        }
    }
}
