using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadContextMenu in Silverlight.
    /// </summary>
    public interface IRadContextMenu : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement, IRadMenuBase
    {
        /// <summary>
        /// Gets the horizontal offset of the control from the upper left corner of the parent.
        /// </summary>
        double HorizontalOffset { get; }

        /// <summary>
        /// Gets the vertical offset of the control from the upper left corner of the parent.
        /// </summary>
        double VerticalOffset { get; }

        /// <summary>
        /// Gets a collection of all menu items.
        /// </summary>
        IList<IRadMenuItem> ItemElements
        { get; }

        /// <summary>
        /// Gets a Boolean value that determines whether the ContextMenu closes after the user clicks other 
        /// element than the ContextMenu.
        /// </summary>
        bool StaysOpen { get; }

        /// <summary>
        /// Gets a Boolean value that determines whether the ContextMenu is open.
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the horizontal mouse position (in pixels) when right click occurs.
        /// The value is always in number of pixels.
        /// </summary>
        int XMousePosition { get; }

        /// <summary>
        /// Gets the vertical mouse position (in pixels) when right click occurs.
        /// The value is always in number of pixels.
        /// </summary>
        int YMousePosition { get; }

        /// <summary>
        /// Gets the name of the event (left click or right click) which opens the menu.
        /// </summary>
        string EventName { get; }
    }
}
