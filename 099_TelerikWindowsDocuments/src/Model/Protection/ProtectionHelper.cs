using System;
using System.Security.Cryptography;
using System.Text;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The salt and the password hash of document protection: the hash of the salt and the UTF-16 password, hashed
    /// again spin-count times with the iteration's number (4 bytes, little-endian) after it; both kept as Base64.
    /// </summary>
    internal static class ProtectionHelper
    {
        private const int SaltLength = 16;

        public static string GenerateSaltBase64()
        {
            byte[] salt = new byte[SaltLength];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(salt);
            }

            return Convert.ToBase64String(salt);
        }

        public static string GeneratePasswordHashBase64(string saltBase64, string password, HashingAlgorithm algorithm, int spinCount)
        {
            if (algorithm != HashingAlgorithm.SHA1)
            {
                throw new NotSupportedException("Hashing algorithm not supported: " + algorithm);
            }

            byte[] salt = Convert.FromBase64String(saltBase64);
            byte[] passwordBytes = Encoding.Unicode.GetBytes(password ?? string.Empty);
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] buffer = new byte[salt.Length + passwordBytes.Length];
                Buffer.BlockCopy(salt, 0, buffer, 0, salt.Length);
                Buffer.BlockCopy(passwordBytes, 0, buffer, salt.Length, passwordBytes.Length);
                byte[] hash = sha1.ComputeHash(buffer);

                byte[] iterationBuffer = new byte[hash.Length + 4];
                for (int i = 0; i < spinCount; i++)
                {
                    Buffer.BlockCopy(hash, 0, iterationBuffer, 0, hash.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(i), 0, iterationBuffer, hash.Length, 4);
                    hash = sha1.ComputeHash(iterationBuffer);
                }

                return Convert.ToBase64String(hash);
            }
        }
    }
}
