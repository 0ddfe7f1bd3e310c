/*
 * Describes a tree list view as a grid view data control whose rows are exposed as
 * ITreeListViewRow wrappers.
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

	public interface IRadTreeListView : IGridViewDataControl
	{
        /// <summary>
        /// Each row adds expansion members and a Level to the grid-row members.
        /// </summary>
        IList<ITreeListViewRow> Rows { get; }
    }
}
