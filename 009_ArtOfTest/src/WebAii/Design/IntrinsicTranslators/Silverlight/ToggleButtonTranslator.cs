using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Translator of a XAML toggle button (System.Windows.Controls.Primitives.ToggleButton and the check boxes and toggle buttons derived from it): a click on it is recorded as the generic XAML translator records a click (a click at the point, in percent of the element); other commands are left to the generic translator.
    /// </summary>
    public class ToggleButtonTranslator : XamlActionTranslatorBase
    {
        private IFindExpression[] _findExpressions;

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.Type != XamlCapturedCommand.CommandKind.Click)
            {
                return false;
            }
            return new XamlIntrinsicTranslator().TranslateCommand(translatorLocatorElement, command, out recordedDescriptor);
        }

        public override IFindExpression[] Locators
        {
            get
            {
                if (_findExpressions == null)
                {
                    _findExpressions = new IFindExpression[] { new XamlFindExpression("XamlTag=togglebutton") };
                }
                return _findExpressions;
            }
        }

        public override string Name
        {
            get { return "ToggleButton"; }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }
    }
}
