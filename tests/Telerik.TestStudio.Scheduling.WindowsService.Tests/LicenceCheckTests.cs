using System.Reflection;
using Xunit;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    public class LicenceCheckTests
    {
        /// <summary>
        /// The service's own licence check (TestStudioSchedulingService.CheckForLicense, which its start does not call)
        /// refuses: no licence file is found here and the licence stand-in confirms none.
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
