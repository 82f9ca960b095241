namespace DatabrowserAPI.Utility.Crypto
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    public class CryptUtility
    {
        private const int KeySize = 256;
        private const int Iterations = 10000;

        // Encrypts the text with a key derived from the given key and salt (a random salt when
        // none is given) and a random IV. The result is Base64 of salt (16 bytes), IV (16 bytes)
        // and ciphertext, so it fits on one line and holds what a decryption needs.
        public string Encrypt(string text, string key, byte[] salt)
        {
            salt ??= RandomNumberGenerator.GetBytes(16);
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = KeySize;
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(key ?? "", salt, Iterations, HashAlgorithmName.SHA1, KeySize / 8);
                aes.GenerateIV();
                using (var memoryStream = new MemoryStream())
                {
                    memoryStream.Write(salt, 0, salt.Length);
                    memoryStream.Write(aes.IV, 0, aes.IV.Length);
                    using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(text);
                    }
                    return Convert.ToBase64String(memoryStream.ToArray());
                }
            }
        }
    }
}
