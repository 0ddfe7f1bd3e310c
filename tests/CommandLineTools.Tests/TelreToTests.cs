using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CommandLineTools.Tests
{
    /// <summary>
    /// Signing needs Windows' signing tools: here a run ends in the error that SignFile raises,
    /// after the certificate lookup in the current user's and the machine's stores.
    /// </summary>
    public class TelreToTests : ToolTests
    {
        // A self-signed public certificate (CN=Sample Signer) without its private key.
        private const string PublicCertificate = "MIIDETCCAfmgAwIBAgIUFycXYmuu84gnQVRUsvLKUYZ1HPswDQYJKoZIhvcNAQELBQAwGDEWMBQGA1UEAwwNU2FtcGxlIFNpZ25lcjAeFw0yNjEyMTMxMDE3MDhaFw0yNzAxMTIxMDE3MDhaMBgxFjAUBgNVBAMMDVNhbXBsZSBTaWduZXIwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQDBMvsLZWcdPDqQh+x+Qea9UuAMws/2zHLrPo0aaONbXfDHGLTrFtCxHr2IOBQX2pVQaTmBMMDkBrgFrY+/kEkTnqJ+9QMTT/QNAJ+9J0mQfELrU9o7uzR+N/ashuyCcAfSanmValvPYvcqdwe5D28EVOG52zGJJvzwzusMc1wmX/M2EI5QcrxO9jvyRjcg5D9F64jzZh6Cz7HTsDzVk1PGBgqyQYa6lDzmOd9tZvVBRkmfZ+EInL0gKS11qS0igmfWgKm+7pJ+AMDLgmu/Z8HbBha2q9rOJvxwlSl7NcHaPf0+uEPgjoOjUdrlgTApLlmsXyYL801MkUbpM4jM2PFpAgMBAAGjUzBRMB0GA1UdDgQWBBRMrcglAfxl1+ZZKmMYH7KmvQ37IzAfBgNVHSMEGDAWgBRMrcglAfxl1+ZZKmMYH7KmvQ37IzAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4IBAQCFAUhPEPW5q1KU8mJKRM1butdy7yBbAo6Lt2GwLUkFVOk6eh2MXIde8TO4U6kBWQq0nS/h5ng+db1cp4WKAG7NBTfi2tP0YliE8AgJZ3tD9NXZya9DLVzkCuIK67BYZ3NngxApAsnrl9Xgr11nDuV14EBZLiTV5DiJxf6HxTdRAv7rSr9QwIMLOt4HjoEhU8LAo5TUMvFBY7g2FKluawSAKULu0RmQuZOFblcxz5t/zg/B28VBpTwimvC80dzGGLcOq5E8vc41xmb/EWmv/OLRhSuQ3cGZ1E38RQS262WvctdI4xk/ZUUXti1misAr1wroCvcynvtLrlL/yVsciiex";
        private const string Thumbprint = "791142DC5630BC6D8FE4806194EC00371EA6DD71";

        private static Tool Run(string home, params string[] args)
        {
            // The runtime's certificate stores live under the home folder.
            var environment = new Dictionary<string, string> { { "HOME", home }, { "XDG_CONFIG_HOME", Path.Combine(home, ".config") } };
            return Tool.Run("069_TelreTo", "TelreTo", home, environment, args);
        }

        [Fact]
        public void ACertificateThatIsNotInTheStoresLeavesSignFileWithoutOne()
        {
            var home = Tool.TempDir();
            Tool.Write(Path.Combine(home, "file.bin"), "data");

            var run = Run(home, "--File", "file.bin", "--Timestamp", "http://127.0.0.1:9/timestamp", "--Thumbprint", Thumbprint);

            Assert.NotEqual(0, run.ExitCode);
            Assert.Contains("System.ArgumentNullException", run.Error);
            Assert.Contains("Parameter name: cert", run.Error);
            Assert.Contains("TelreTo.Program.Main", run.Error);
        }

        [Fact]
        public void ACertificateFoundByThumbprintIsHandedToSignFile()
        {
            var home = Tool.TempDir();
            Tool.Write(Path.Combine(home, "file.bin"), "data");
            var store = Path.Combine(home, ".config", ".mono", "certs", "My");
            Directory.CreateDirectory(store);
            File.WriteAllBytes(Path.Combine(store, "signer.cer"), System.Convert.FromBase64String(PublicCertificate));

            var run = Run(home, "--File", "file.bin", "--Timestamp", "http://127.0.0.1:9/timestamp", "--Thumbprint", Thumbprint);

            // Without its private key the certificate is refused for signing.
            Assert.NotEqual(0, run.ExitCode);
            Assert.Contains("System.ApplicationException", run.Error);
            Assert.Contains("SecurityUtilities.SignFile", run.Error);
            Assert.DoesNotContain("ArgumentNullException", run.Error);
        }

        [Fact]
        public void MissingThumbprintShowsUsageAndExitsWithOne()
        {
            var home = Tool.TempDir();

            var run = Run(home, "--File", "file.bin", "--Timestamp", "http://127.0.0.1:9/timestamp");

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("Specifies certificate's thumbprint.", run.Error);
        }
    }
}
