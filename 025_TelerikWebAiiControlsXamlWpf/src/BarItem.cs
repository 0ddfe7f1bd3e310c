/*
 * Wraps a bar item in the automation tree and reads its look once. When a reference is assigned,
 * the first Rectangle under the item supplies the fill color and the actual width and height, and
 * these are stored in fields. The getters then return the stored values, so later changes in the
 * running application are not seen until AssignReference runs again.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Runtime.CompilerServices;

    public class BarItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color barItemColor;
        private double height;
        private double width;

        public BarItem()
        {
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color BarItemColor
        {
            get
            {
                return this.barItemColor;
            }
        }

        public string BarItemColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.barItemColor);
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }
        }

        public double Width
        {
            get
            {
                return this.width;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "baritem";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // The first Rectangle found supplies every stored value. A fill that is not a
            // SolidColorBrush leaves the color null, but the size is still read.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle rectangle = base.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>();
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush fill = rectangle.Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.barItemColor = (fill == null) ? null : fill.Color;
            this.width = rectangle.ActualWidth;
            this.height = rectangle.ActualHeight;
        }
    }
}
