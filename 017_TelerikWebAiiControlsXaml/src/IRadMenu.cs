using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadMenu.
    /// </summary>
    public interface IRadMenu : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement, IRadMenuBase
    {
        /// <summary>
        /// Gets a collection with all the menu items.
        /// </summary>
        IList<IRadMenuItem> ItemElements { get;}

        /// <summary>
        /// Gets the orientation of the RadMenu.
        /// </summary>
        Orientation Orientation { get;}
    }
}
