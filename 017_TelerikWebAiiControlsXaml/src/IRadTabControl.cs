/*
 * Describes a tab control for UI tests. It offers settable layout and drag options, the drop-down
 * and scroll button elements, and the list of IRadTabItem wrappers, with actions to scroll the tab
 * strip and toggle the drop-down.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	using Button = ArtOfTest.WebAii.Silverlight.UI.Button;

	#endregion // Imports

	public interface IRadTabControl : IControl
	{
        int SelectedIndex { get; set; }
        ArtOfTest.WebAii.Silverlight.UI.Orientation TabOrientation { get; set; }
        /// <summary>
        /// TabPosition has only a getter and returns the Position enum, whose values are Top,
        /// Bottom, Left and Right.
        /// </summary>
        Position TabPosition { get; }
        ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundVisibility { get; set; }
        bool AllowDragOverTab { get; set; }
        bool AllowDragReorder { get; set; }
        bool ReorderTabRows { get; set; }
        bool AllTabsEqualHeight { get; set; }
        FrameworkElement DropDownButtonFrameworkElement { get; }
        FrameworkElement LeftScrollButtonElement { get; }
        FrameworkElement RightScrollButtonElement { get; }

        /// <summary>
        /// Each element is an IRadTabItem, which also reports its own index and selection.
        /// </summary>
        IList<IRadTabItem> TabItemElements { get; }
        void ScrollLeft();
        void ScrollRight();
        void ToggleDropDown();
    }
}
