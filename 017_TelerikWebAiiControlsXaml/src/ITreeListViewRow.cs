/*
 * Describes a row of an IRadTreeListView as a grid view row with expansion members and a level.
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

	public interface ITreeListViewRow : IGridViewRow
	{
        void ExpandCollapse();

        /// <summary>
        /// IsExpandable is read-only, and ExpandButton returns the toggle button wrapper.
        /// </summary>
        bool IsExpandable {get;}

        int Level { get; }

        IToggleButton ExpandButton { get; }
    }
}
