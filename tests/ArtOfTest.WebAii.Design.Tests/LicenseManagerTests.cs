using System;
using System.Security.Cryptography;
using Telerik.Licensing;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The user settings keep the passwords of connected services encrypted for the current user.
    /// </summary>
    public class LicenseManagerTests
    {
        [Fact]
        public void Password_EncryptedForTheUser_DecryptsBack()
        {
            string encrypted = LicenseManager.EncryptString("s3cret!");

            Assert.NotEqual("s3cret!", encrypted);
            Assert.Equal("s3cret!", LicenseManager.DecryptString(encrypted));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void NoPassword_IsKeptAsIs(string text)
        {
            Assert.Equal(text, LicenseManager.EncryptString(text));
            Assert.Equal(text, LicenseManager.DecryptString(text));
        }

        [Fact]
        public void TamperedOrForeignText_IsRefused()
        {
            byte[] encrypted = Convert.FromBase64String(LicenseManager.EncryptString("s3cret!"));
            encrypted[encrypted.Length - 1] ^= 0xFF;

            Assert.ThrowsAny<CryptographicException>(() => LicenseManager.DecryptString(Convert.ToBase64String(encrypted)));
            Assert.Throws<FormatException>(() => LicenseManager.DecryptString("not base64!"));
        }

        /// <summary>
        /// The developer tool bars' code-generation check (CanCodeGen): no licence validates here, so the product runs
        /// as a trial and the trial's code generation is refused.
        /// </summary>
        [Fact]
        public void NoLicence_TrialMode_RefusesCodeGeneration()
        {
            Assert.True(LicenseManager.TrialMode);
            Assert.False(new LicenseManager().CanCodeGenerate());
        }
    }
}
