// Stands in for NUnit 2's NUnit.Core.TestContext (nunit.core.dll), whose Out writer the sample test 103 hands
// to the framework's log: it writes to the running NUnit 3 test's output.
using System.IO;

namespace NUnit.Core
{
    public static class TestContext
    {
        public static TextWriter Out
        {
            get { return NUnit.Framework.TestContext.Out; }
        }
    }
}
