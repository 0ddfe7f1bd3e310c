using System.Security.Cryptography;
using System.Text;
using System;

namespace Telerik.TestingFramework.XamlExtension
{
	class Hasher
	 {
        public static string GetHash(string toHash)
        {
            // SHA1 is unkeyed, so the same input gives the same result on each call.
            SHA1 hmac = SHA1.Create();
            byte[] hash = hmac.ComputeHash(UTF8Encoding.UTF8.GetBytes(toHash));
            return Convert.ToBase64String(hash);
        }
    }

}
