using System;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    /// <summary>
    /// The intrinsic translator group of HTML: the translators of the plain HTML controls that ship with
    /// the designer (number and range inputs, text inputs, text boxes, check boxes, tables, audio and video
    /// players). It is the translation manager's default group for HTML, the group of a match that no other group makes, and the one group the user
    /// cannot switch off. Its order is the lowest, so any other group that knows an element wins.
    /// </summary>
    public class HtmlTranslatorGroup : TranslatorGroup
    {
        public override void LoadLocators()
        {
            Translators.Add(new HtmlInputNumberProvider());
            Translators.Add(new HtmlInputTextVerificationProvider());
            Translators.Add(new HtmlTextBoxVerificationProvider());
            Translators.Add(new HtmlCheckVerificationProvider());
            Translators.Add(new HtmlTableVerificationProvider());
            Translators.Add(new HtmlInputRangeProvider());
            Translators.Add(new HtmlAudioTranslator());
            Translators.Add(new HtmlVideoTranslator());
        }

        public override string Name
        {
            get { return "Html Intrinsic Translators"; }
        }

        public override int Order
        {
            get { return 0; }
        }

        public override string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }
    }
}
