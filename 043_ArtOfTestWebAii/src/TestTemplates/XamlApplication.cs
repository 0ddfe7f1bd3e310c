using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base of the generated applications (009's code generator): the WPF application whose
    /// windows the generated window containers wait for.
    /// </summary>
    public abstract class XamlApplication
    {
        private readonly WpfApplication ownerApplication;

        public XamlApplication(WpfApplication application)
        {
            this.ownerApplication = application;
        }

        public WpfApplication OwnerApplication
        {
            get { return ownerApplication; }
        }
    }
}
