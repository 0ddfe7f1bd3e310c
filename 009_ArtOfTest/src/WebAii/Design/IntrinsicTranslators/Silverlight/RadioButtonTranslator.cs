using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Translator of a XAML radio button (System.Windows.Controls.RadioButton and the radio buttons
    /// derived from it): a click on it is recorded as the selection of the radio button; other
    /// commands are left to the generic translator.
    /// </summary>
    public class RadioButtonTranslator : XamlActionTranslatorBase
    {
        private IFindExpression[] _findExpressions;

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.Type != XamlCapturedCommand.CommandKind.Click)
            {
                return false;
            }
            recordedDescriptor = new RadioButtonSelectActionDescriptor(translatorLocatorElement);
            return true;
        }

        protected override Type[] AddedControlActionTypes
        {
            get { return new Type[] { typeof(RadioButtonSelectActionDescriptor) }; }
        }

        public override IFindExpression[] Locators
        {
            get
            {
                if (_findExpressions == null)
                {
                    _findExpressions = new IFindExpression[] { new XamlFindExpression("XamlTag=radiobutton") };
                }
                return _findExpressions;
            }
        }

        public override string Name
        {
            get { return "RadioButton"; }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }
    }
}
