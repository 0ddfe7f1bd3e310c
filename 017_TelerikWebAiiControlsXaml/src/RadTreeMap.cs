namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadTreeMap (the Silverlight side; the WPF wrapper is part 025's
    /// Telerik.WebAii.Controls.Xaml.Wpf.RadTreeMap): its items and its kind.
    /// </summary>
    public class RadTreeMap : TreeMapControlBase
    {
        public override string XamlTag
        {
            get { return "radtreemap"; }
        }
    }
}
