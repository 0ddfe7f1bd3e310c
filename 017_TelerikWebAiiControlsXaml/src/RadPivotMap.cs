namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for RadPivotMap (the Silverlight side; the WPF wrapper is part 025's
    /// Telerik.WebAii.Controls.Xaml.Wpf.RadPivotMap): its items and its kind.
    /// </summary>
    public class RadPivotMap : TreeMapControlBase
    {
        public override string XamlTag
        {
            get { return "radpivotmap"; }
        }
    }
}
