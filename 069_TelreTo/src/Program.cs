/*
 * Signs one file with a certificate from the Windows certificate stores and a timestamp server,
 * both named on the command line. Main parses the options and exits with code 1 on failure. It
 * then looks the certificate up by thumbprint in the current user's personal store, then the
 * machine's, and calls SignFile, retrying only after a CryptographicException.
 */
namespace TelreTo
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;

    using CommandLine;

    using Microsoft.Build.Tasks.Deployment.ManifestUtilities;

    internal class Program
    {
        private const int ErrorCode = 1;
        private const int MaxRetryCount = 10;
        private const int RetryTimeInMilliseconds = 1000;

        /// <summary>
        /// Returns a certificate only when the thumbprint matches exactly one entry; no match or
        /// several give null. Passing false to Find also accepts certificates that fail validation.
        /// </summary>
        private static X509Certificate2 GetCertificate(StoreName storeName, StoreLocation storeLocation, string thumbprint)
        {
            var store = new X509Store(storeName, storeLocation);

            try
            {
                store.Open(OpenFlags.ReadOnly);

                var certificates = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (certificates != null &&
                    certificates.Count == 1)
                {
                    return certificates[0];
                }
                
                return null;
            }
            finally
            {
                // The finally closes the store even when Open or Find throws.
                store.Close();
            }
        }

        private static X509Certificate2 GetCertificate(string thumbprint)
        {
            X509Certificate2 certificate = null;

            certificate = certificate ?? GetCertificate(StoreName.My, StoreLocation.CurrentUser, thumbprint);
            // The machine store is searched only when the current user's store gave null.
            certificate = certificate ?? GetCertificate(StoreName.My, StoreLocation.LocalMachine, thumbprint);
            
            return certificate;
        }

        private static void Main(string[] args)
        {
            var options = new Options();
            var success = Parser.Default.ParseArguments(args, options);
            
            if (!success)
            {
                Environment.Exit(ErrorCode);
            }

            var filePath = Path.GetFullPath(options.File);

            var timestampUri = new Uri(options.Timestamp);
            var certificate = GetCertificate(options.Thumbprint);
            // A null certificate is still passed on to SignFile below.
            if (certificate != null)
            {
                certificate.SignatureAlgorithm.FriendlyName = string.Empty;
            }

            // Do retry since the signing might fail due to file locking done by the official TFS build,
            // on the same file by different assemblies. :-)
            var retryCount = 0;
            while (true)
            {
                try
                {
                    SecurityUtilities.SignFile(certificate, timestampUri, filePath);
                    break;
                }
                catch (CryptographicException)
                {
                    retryCount += 1;
                    // Each failure adds one before this check, so eleven attempts run in total:
                    // the tenth failure still sleeps 1000 ms and retries, while the eleventh
                    // rethrows. Any other exception type ends the program at once.
                    if (retryCount > MaxRetryCount)
                    {
                        throw;
                    }

                    Console.WriteLine("Could not sign \"{0}\". Beginning retry {1} in {2}ms.", filePath, retryCount, RetryTimeInMilliseconds);
                    Thread.Sleep(RetryTimeInMilliseconds); // Give it some time to get unlocked and signed by the corresponding project.
                }
            }
        }
    }
}
