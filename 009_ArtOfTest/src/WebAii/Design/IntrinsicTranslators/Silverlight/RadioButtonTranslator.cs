using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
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
    public class RadioButtonTranslator : XamlButtonTranslatorBase
    {
        protected override bool RecordClick(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = new RadioButtonSelectActionDescriptor(translatorLocatorElement);
            return true;
        }

        protected override Type[] AddedControlActionTypes
        {
            get { return new Type[] { typeof(RadioButtonSelectActionDescriptor) }; }
        }

        protected override string LocatorTag
        {
            get { return "radiobutton"; }
        }

        public override string Name
        {
            get { return "RadioButton"; }
        }
    }
}
