using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A test package as the new test dialog (TestTypeSelectorView) lists it: the package, whether the licence's
    /// edition allows its test type, and the name a new test of it gets (the package's name and "Test", as the
    /// older selector named it).
    /// </summary>
    public class PackageModel
    {
        internal PackageModel(ITestStudioPkg package)
        {
            Package = package;
        }

        internal ITestStudioPkg Package { get; private set; }

        public bool IsAllowedBySku { get; set; }

        public string DefaultTestName
        {
            get { return string.Format("{0}Test", Package.Name); }
        }
    }
}
