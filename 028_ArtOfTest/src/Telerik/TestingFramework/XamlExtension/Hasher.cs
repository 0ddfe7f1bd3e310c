using System.Security.Cryptography;
using System.Text;
using System;

namespace Telerik.TestingFramework.XamlExtension
{
	class Hasher
	 {
        public static string GetHash(string toHash)
        {
            // The parameterless HMACSHA1 uses a new random key on each call, so the same input
            // gives a different result each time.
            HMACSHA1 hmac = new HMACSHA1();
            byte[] hash = hmac.ComputeHash(UTF8Encoding.UTF8.GetBytes(toHash));
            string base64New = Convert.ToBase64String(hash);
            return base64New;
        }
    }

}
