using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml
{
    /// <summary>
    /// Locates a control's VirtualizingStackPanel (the panel of a virtualized items control, its
    /// subclasses name the control whose panel it is as parent locator): a virtualizing panel, for
    /// the quick identification of its items; it records no actions of its own.
    /// </summary>
    public class VirtualizingStackPanelTranslator : XamlActionTranslatorBase
    {
        private IFindExpression[] findExpressions;

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        public override bool IsVirtualizingPanel
        {
            get { return true; }
        }

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                    findExpressions = new IFindExpression[] { new XamlFindExpression("XamlTag=virtualizingstackpanel") };
                return findExpressions;
            }
        }

        public override string Name
        {
            get { return "VirtualizingStackPanel"; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }
    }
}
