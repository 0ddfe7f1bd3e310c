/*
 * Describes a toolbar for UI tests by its band placement, orientation, visible and overflow item
 * lists, and an action that toggles the overflow drop-down.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion

	public interface IRadToolBar : IControl
	{
        bool IsOverflowPopupOpen { get; }
        int Band { get; }
        int BandIndex { get; }
        bool HasOverflowItems { get; }
        Orientation Orientation { get; set; }
        void ToggleOverflowDropDown();
        /// <summary>
        /// Items and OverflowItems are plain FrameworkElement lists, not typed wrappers.
        /// </summary>
        IList<FrameworkElement> Items { get; }
        IList<FrameworkElement> OverflowItems { get; }
    }
}
