using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base class of WPF application tests: a BaseTest whose steps reach the application under
    /// test (the generated coded steps of a WPF test name ActiveApplication).
    /// </summary>
    public abstract class BaseWpfTest : BaseTest
    {
        public WpfApplication ActiveApplication { get { return Manager.ActiveApplication; } }
    }
}
