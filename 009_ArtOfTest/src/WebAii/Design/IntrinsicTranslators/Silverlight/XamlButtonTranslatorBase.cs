using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// What the XAML button, radio button and toggle button translators share: only a click is translated (by
    /// RecordClick: as the generic XAML translator records a click, unless the translator records its own step), other
    /// commands are left to the generic translator; the element is found by its XAML tag and identified as a container.
    /// </summary>
    public abstract class XamlButtonTranslatorBase : XamlActionTranslatorBase
    {
        private IFindExpression[] _findExpressions;

        /// <summary>
        /// The XAML tag of the elements that the translator finds.
        /// </summary>
        protected abstract string LocatorTag { get; }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.Type != XamlCapturedCommand.CommandKind.Click)
            {
                return false;
            }
            return RecordClick(translatorLocatorElement, command, out recordedDescriptor);
        }

        /// <summary>
        /// Records the click: a click at the point, in percent of the element, as the generic XAML translator records it.
        /// </summary>
        protected virtual bool RecordClick(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            return new XamlIntrinsicTranslator().TranslateCommand(translatorLocatorElement, command, out recordedDescriptor);
        }

        public override IFindExpression[] Locators
        {
            get
            {
                if (_findExpressions == null)
                {
                    _findExpressions = new IFindExpression[] { new XamlFindExpression("XamlTag=" + LocatorTag) };
                }
                return _findExpressions;
            }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }
    }
}
