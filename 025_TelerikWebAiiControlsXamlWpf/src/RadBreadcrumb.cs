/*
 * Exposes a breadcrumb's size, its inner bar and split button, and the path text. Height and Width
 * read the base actual sizes on each call, and the child wrappers are found by type on each read.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Runtime.CompilerServices;

    public class RadBreadcrumb : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        private double height;
        private double width;

        public RadBreadcrumb()
        {
        }

        public double Height
        {
            get
            {
                return base.ActualHeight;
            }
        }

        public RadBreadcrumbBar RadBreadcrumbBar
        {
            get
            {
                return base.Find.ByType<RadBreadcrumbBar>();
            }
        }

        public RadSplitButton RadSplitButton
        {
            get
            {
                return base.Find.ByType<RadSplitButton>();
            }
        }

        public double Width
        {
            get
            {
                return base.ActualWidth;
            }
        }

        /// <summary>
        /// Chains two searches: first the split button by type, then the TextBlock named
        /// pathTextBox inside it. Both must be present.
        /// </summary>
        public string PathText
        {
            get
            {
                return this.RadSplitButton.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("pathTextBox").Text;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radbreadcrumb";
            }
        }
    }
}
