/*
 * Exposes the box plot shapes inside a series. The tree is searched again on each property read,
 * so the list and the counts reflect the current state.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class BoxPlotSeries : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        public BoxPlotSeries()
        {
        }

        /// <summary>
        /// A new list is built on each call, so a list you keep does not track shapes added later.
        /// </summary>
        public IList<BoxPlotShape> BoxPlotShapes
        {
            get
            {
                return base.Find.AllByType<BoxPlotShape>().ToList<BoxPlotShape>();
            }
        }

        public int BoxPlotShapesCount
        {
            get
            {
                return this.BoxPlotShapes.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "boxplotseries";
            }
        }

        /// <summary>
        /// Counts only shapes whose Visibility is Visible. With five shapes of which two are
        /// collapsed, BoxPlotShapesCount gives 5 and this gives 3.
        /// </summary>
        public int VisibleBoxPlotShapesCount
        {
            get
            {
                return (from shape in base.Find.AllByType<BoxPlotShape>().ToList<BoxPlotShape>()
                    where shape.Visibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible
                    select shape).ToList<BoxPlotShape>().Count;
            }
        }
    }
}
