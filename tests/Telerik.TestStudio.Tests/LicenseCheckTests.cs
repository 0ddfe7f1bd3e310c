using System;
using System.IO;
using Telerik.Licensing;
using Xunit;

namespace Telerik.TestStudio.Tests
{
    /// <summary>
    /// The licence check of the IDE's main window (LmCheck): with the licence store of this machine (the stand-in,
    /// a folder of licence files) and no licence server, the check refuses, so the start ends in the shut-down path.
    /// </summary>
    public class LicenseCheckTests
    {
        [Fact]
        public void TheIdesLicenceCheckRefusesWithItsReason()
        {
            var manager = new LicenseManager();
            manager.SetPrdCode("TESTSTUDIO");

            Assert.False(manager.ValidateLicense());
            Assert.Contains("TESTSTUDIO", manager.ErrorMessage);
        }
    }
}
