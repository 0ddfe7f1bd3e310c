using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadPanelBar.
    /// </summary>
    public interface IRadPanelBar : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets or sets the orientation of the RadPanelBar.
        /// </summary>
        Orientation Orientation { get; set; }

        /// <summary>
        /// Gets a collection with all the panel bar items.
        /// </summary>
        IList<IRadPanelBarItem> ItemElements { get; }
    }
}
