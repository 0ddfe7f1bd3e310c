/*
 * Wraps a single item of a pivot field box, identified by the fieldboxitem tag, and lets a test
 * click it as a user would.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadPivotFieldBoxItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadPivotFieldBoxItem
    {
        public RadPivotFieldBoxItem()
            : base()
        {
        }

        public override string XamlTag
        {
            get
            {
                return "fieldboxitem";
            }
        }

        public void Click()
        {
            // Reinterprets the item as a Button only to reach its user-level mouse click.
            this.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.Button>().User.Click();
        }
    }
}
