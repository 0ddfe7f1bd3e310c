using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Documents.UI.Annotations
{
    /// <summary>
    /// The grey strip at a page's right edge on which the comment balloons stand.
    /// </summary>
    public class CommentsPane : Border
    {
        public CommentsPane()
        {
            this.Background = new SolidColorBrush(Color.FromRgb(0xF2, 0xF2, 0xF2));
            this.IsHitTestVisible = false;
        }
    }
}
