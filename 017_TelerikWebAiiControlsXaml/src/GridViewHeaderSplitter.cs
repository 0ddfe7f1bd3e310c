/*
 * Drives a grid view column header splitter so a test can resize a column by dragging it.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System.Drawing;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Controls.Xaml
{
    public class GridViewHeaderSplitter : Control
    {
        public override string XamlTag
        {
            get
            {
                return Mappings.Get("gridviewheadersplitter");
            }
        }
        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("gridviewheadersplitter", "gridviewheadersplitter");
        }

        /// <summary>
        /// Hovers over the top-left corner of the splitter's screen rectangle, then drags with
        /// widthOffset as the horizontal argument and zero as the vertical one, so the drag is
        /// purely horizontal.
        /// </summary>
        public void Resize(int widthOffset)
        {
            System.Drawing.Rectangle clientRect = this.GetScreenRectangle();
            this.User.HoverOver(new System.Drawing.Point(clientRect.Location.X, clientRect.Location.Y));
            this.User.DragTo(widthOffset, 0);
        }
    }
}
