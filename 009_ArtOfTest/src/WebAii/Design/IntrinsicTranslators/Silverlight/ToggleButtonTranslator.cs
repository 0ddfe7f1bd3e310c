namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Translator of a XAML toggle button (System.Windows.Controls.Primitives.ToggleButton and the check boxes and toggle buttons derived from it): a click on it is recorded as the generic XAML translator records a click (a click at the point, in percent of the element); other commands are left to the generic translator.
    /// </summary>
    public class ToggleButtonTranslator : XamlButtonTranslatorBase
    {
        protected override string LocatorTag
        {
            get { return "togglebutton"; }
        }

        public override string Name
        {
            get { return "ToggleButton"; }
        }
    }
}
