// Declared nowhere in the first commit; written from its subclasses (the Silverlight highlight strategy here and
// part 092's WPF one), which pass it their recording manager and technology.
using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// The highlight strategy of the XAML technologies: the element's rectangle and identity come from the
    /// subclass, for the manager that records the technology.
    /// </summary>
    internal abstract class XamlHighlightStrategy : HighlightStrategy
    {
        protected XamlHighlightStrategy(IRecordingManager mgr, TechnologyType technology)
        {
            RecordingManager = mgr;
            Technology = technology;
        }

        public IRecordingManager RecordingManager { get; private set; }

        public TechnologyType Technology { get; private set; }
    }
}
