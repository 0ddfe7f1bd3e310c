/*
 * Describes a tool window by its offsets, title and header border, with close and select actions.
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

	public interface IToolWindow : IContentControl
	{
        double HorizontalOffset { get; }
        double VerticalOffset { get; }
        string Title { get; }
        /// <summary>
        /// HeaderElement is typed as the concrete Border element rather than as an interface
        /// wrapper.
        /// </summary>
        Border HeaderElement { get; }
        void Close();
        void SelectToolWindow();
    }
}
