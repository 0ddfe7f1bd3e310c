using System.Reflection;
using Xunit;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    public class LicenceCheckTests
    {
        /// <summary>
        /// The service's own licence check (TestStudioSchedulingService.CheckForLicense, which its start does not call)
        /// refuses: it asks 009's LicenseManager.SchedulingCheckForLicense, a stand-in that looks at no file and always
        /// refuses, reporting the licence file as not found.
        /// </summary>
        [Fact]
        public void TheLicenceCheckOfTheServiceRefuses()
        {
            MethodInfo check = typeof(TestStudioSchedulingService).GetMethod("CheckForLicense", BindingFlags.NonPublic | BindingFlags.Static);
            object[] args = { false };

            Assert.False((bool)check.Invoke(null, args));
            Assert.True((bool)args[0]);
        }
    }
}
