namespace ItemContainers.Domain.Helpers
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Linq;
    using System.Text;


    public static class EncryptionHelper
    {

        // Constants
        private const int KeySize = 256; // 256-bit key for AES-CBC
        private const int BlockSize = 128; // 16 bytes for AES-CBC
        /// <summary>
        /// Encrypt and Decrypt must share the iterations, key size and salt length, or data stored
        /// earlier stops decrypting.
        /// </summary>
        private const int Iterations = 10000; // Number of iterations for key derivation

        // Encrypt a string and return the encrypted data as a byte array
        public static byte[] Encrypt(string plainText, string password)
        {
            // A fresh salt on each call means the same text and password give different output
            // every time.
            var salt = GenerateRandomSalt();
            // Create an AES cipher object
            using (Aes aes = CreateAes(password ?? "", salt))
            {
                // Create a CryptoStream for encryption
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // Write IV at the beginning of the output and add salt after the IV
                        memoryStream.Write(aes.IV, 0, aes.IV.Length);
                        // Output layout is IV (16 bytes), then salt (16 bytes), then ciphertext,
                        // and Decrypt reads it back in that order. For three ASCII characters the
                        // result is 16 + 16 + 16 = 48 bytes.
                        memoryStream.Write(salt, 0, salt.Length);

                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // The CryptoStream is disposed before this line, which writes the final
                        // padded block. Reading the stream earlier would lose that block.
                        return memoryStream.ToArray();
                    }
                }
            }
        }

        // Decrypt a byte array and return the decrypted data as a string
        public static string Decrypt(byte[] ivAndSaltAndEncryptedData, string password)
        {
            try
            {
                byte[] iv = new byte[16];
                // Input shorter than 32 bytes fails in Array.Copy with an ArgumentException, which
                // the catch below does not handle.
                Array.Copy(ivAndSaltAndEncryptedData, iv, iv.Length);

                // Extract salt that follows the IV in ivAndSaltAndEncryptedData
                byte[] salt = new byte[16];
                Array.Copy(ivAndSaltAndEncryptedData, iv.Length, salt, 0, salt.Length);

                // Create AES with the password, salt, and iv
                using (Aes aes = CreateAes(password ?? "", salt, iv))
                {
                    // Create a CryptoStream for decryption
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            // Everything after the first 32 bytes is ciphertext.
                            var data = ivAndSaltAndEncryptedData.Skip(iv.Length + salt.Length).ToArray();
                            // Disposing this stream removes the PKCS7 padding. A wrong password or
                            // damaged data shows up here as a CryptographicException.
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(data, 0, data.Length);

                            }
                            return Encoding.UTF8.GetString(memoryStream.ToArray());
                        }
                    }
                }
            }
            catch (CryptographicException e)
            {
                // Matches the framework's message text so that padding and length failures map to
                // the single invalidPasswordOrDataCorrupted code.
                if (e.Message.Contains("Padding is invalid and cannot be removed.") || e.Message.Contains("Length of the data to decrypt is invalid."))
                {
                    throw new CryptographicException("invalidPasswordOrDataCorrupted");
                }
                else
                {
                    throw new CryptographicException("Encryption/Decryption error: " + e.Message);
                }
            }
            
        }


        // Method to create an Aes object with the specified password, salt and a random iv
        private static Aes CreateAes(string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                // The key is 32 bytes (256 / 8) derived from the password. The IV is random and is
                // not derived from the password.
                return CreateAes(derivedBytes.GetBytes(KeySize / 8), GenerateRandomIV());
            }
        }


        // Method to create an Aes object with the specified password, salt, and iv
        private static Aes CreateAes(string password, byte[] salt, byte[] iv)
        {
            // On decryption the IV comes from the stored data, so the key and IV used for
            // encryption are rebuilt exactly.
            using (Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                return CreateAes(derivedBytes.GetBytes(KeySize / 8), iv);
            }
        }

        // Method to create an Aes object with the specified key and iv
        private static Aes CreateAes(byte[] key, byte[] iv)
        {
            Aes aes = Aes.Create();
            aes.KeySize = KeySize;
            aes.BlockSize = BlockSize;
            aes.Key = key;
            aes.IV = iv;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        // Method to generate a random salt
        private static byte[] GenerateRandomSalt()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] salt = new byte[16]; // 128-bit salt
                rng.GetBytes(salt);
                return salt;
            }
        }

        // Method to generate a random IV
        private static byte[] GenerateRandomIV()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] iv = new byte[16]; // 128-bit IV
                rng.GetBytes(iv);
                return iv;
            }
        }
    }
}
