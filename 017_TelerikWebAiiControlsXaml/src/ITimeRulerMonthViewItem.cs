/*
 * Describes a month-view time ruler item by its header button, rectangle and expand toggle button,
 * with expand and collapse actions.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface ITimeRulerMonthViewItem : IControl
	{
        IRadButton HeaderButton { get; }
        System.Drawing.Rectangle Rectangle { get; }
        IRadToggleButton ExpandButton { get; }
        /// <summary>
        /// Both actions report their outcome as a bool.
        /// </summary>
        bool ExpandTimeRulerMonthViewItem();
        bool CollapseTimeRulerMonthViewItem();
    }
}
