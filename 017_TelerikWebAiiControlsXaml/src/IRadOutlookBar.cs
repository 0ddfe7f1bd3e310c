using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents the Silverlight RadOutlookBar control.
    /// </summary>
    public interface IRadOutlookBar : IRadTabControl
    {
        /// <summary>
        /// Gets the header text.
        /// </summary>
        string HeaderText { get; }

        /// <summary>
        /// Gets a collection of all elements in the control.
        /// </summary>
        IList<IRadOutlookBarItem> ItemElements { get; }

        /// <summary>
        /// Drags the splitter vertically. It may resize a part of the OutlookBar, adding visible space for items.
        /// </summary>
        /// <param name="verticalOffset">The distance (px) to drag the pins vertically.</param>
        void DragHorizontalSplitter(int verticalOffset);
    }
}
