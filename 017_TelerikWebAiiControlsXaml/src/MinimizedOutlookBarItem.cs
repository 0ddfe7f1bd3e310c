using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik MinimizedOutlookBarItem control.
    /// </summary>
    public class MinimizedOutlookBarItem : ListBoxItem, IMinimizedOutlookBarItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MinimizedOutlookBarItem" /> class.
        /// </summary>
        public MinimizedOutlookBarItem()
        {
        }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        /// <value>The index of the item.</value>
        public int ItemIndex
        {
            get
            {
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Selects the current instance of the <see cref="MinimizedOutlookBarItem" />.
        /// </summary>
        public void Select()
        {
            User.Click();
            // Refreshes the enclosing RadOutlookBar, not this area, since selection changes that
            // bar's content; it assumes the bar exists and throws if it does not.
            Parent<RadOutlookBar>().Refresh();
        }
    }
}
