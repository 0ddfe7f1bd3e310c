/*
 * Describes a tile view control by its grid limits, minimized sizes and dragging and animation
 * switches, all settable, plus the list of IRadTileViewItem wrappers it contains.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

    using System.Collections;
    using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface IRadTileView : IControl
	{
        /// <summary>
        /// MaxColumns and MaxRows are ints, while the minimized sizes are doubles.
        /// </summary>
        int MaxColumns { get; set; }
        int MaxRows { get; set; }
        double MinimizedColumnWidth { get; set; }
        double MinimizedRowHeight { get; set; }
        bool IsItemDraggingEnabled { get; set; }
        bool IsItemsAnimationEnabled { get; set; }

        IList<IRadTileViewItem> TileViewItemElements { get; }
    }
}
