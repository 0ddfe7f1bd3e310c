namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Translator of a XAML button (System.Windows.Controls.Button and the buttons derived from it): a click on it is recorded as the generic XAML translator records a click (a click at the point, in percent of the element); other commands are left to the generic translator.
    /// </summary>
    public class ButtonTranslator : XamlButtonTranslatorBase
    {
        protected override string LocatorTag
        {
            get { return "button"; }
        }

        public override string Name
        {
            get { return "Button"; }
        }
    }
}
