using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Keeps a step's password out of the test file in plain text (SetText and the logon dialog
    /// with "encrypt" on): the text is encrypted with AES under a key derived from a fixed phrase,
    /// so any machine that runs the test can read it back; the cipher is a fresh random IV followed
    /// by the encrypted bytes.
    /// </summary>
    internal static class Encryptor
    {
        private const string Phrase = "ArtOfTest.WebAii.Design.Encryptor";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("WebAii.Design.Steps");

        public static byte[] Encrypt(string text)
        {
            if (text == null)
            {
                return null;
            }

            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return stream.ToArray();
                }
            }
        }

        public static string Decrypt(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (Aes aes = CreateAes())
            {
                int ivLength = aes.BlockSize / 8;
                if (data.Length < ivLength)
                {
                    throw new CryptographicException("The encrypted text is too short.");
                }

                byte[] iv = new byte[ivLength];
                Array.Copy(data, iv, ivLength);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, ivLength, data.Length - ivLength);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Phrase, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
