using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadOutlookBarItem control.
    /// </summary>
    public class RadOutlookBarItem : RadTabItem, IRadOutlookBarItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadOutlookBarItem" /> class.
        /// </summary>
        public RadOutlookBarItem()
        {
        }

        /// <summary>
        /// Refreshes the parent <see cref="RadOutlookBar" /> object.
        /// </summary>
        internal override void RefreshParent()
        {
            // Parent may not be found; then no refresh happens.
            RadOutlookBar parent = Parent<RadOutlookBar>();
            if (parent != null)
            {
                parent.Refresh();
            }
        }       
    }
}
