/*
 * Describes one item of an IRadTileView. It reports three read-only state flags, its index and
 * position, a settable minimized size, its header text, and the toggle-state button, with a
 * ToggleState action.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System.Windows.Forms;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

    public interface IRadTileViewItem : IContentControl
    {
        bool IsMaximized { get; }
        bool IsMinimized { get; }
        bool IsRestored { get; }
        int ItemIndex { get; }
        /// <summary>
        /// This Position is an int property, distinct from the Position enum in the same namespace.
        /// </summary>
        int Position { get; }
        double MinimizedWidth { get; set; }
        double MinimizedHeight { get; set; }
        string HeaderText { get; }

        FrameworkElement ToggleStateButtonElement { get; }
        void ToggleState();
    }
}
