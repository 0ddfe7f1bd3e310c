/*
 * Lists the BarItem wrappers under a featured measure presenter, using a new type search on each
 * read. Each BarItem holds the color and size captured by its own AssignReference.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class FeaturedMeasurePresenter : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public FeaturedMeasurePresenter()
        {
        }

        public IList<BarItem> BarItems
        {
            get
            {
                return base.Find.AllByType<BarItem>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "featuredmeasurepresenter";
            }
        }

        /// <summary>
        /// Adds nothing beyond the base call.
        /// </summary>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
