/*
 * Describes an item presenter by its visibility, selection and highlight flags and by its arrow,
 * selected-path and pointer-over-path elements.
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
    
    public interface IVisualStatesItemPresenter : IControl
    {
        /// <summary>
        /// All members are read-only.
        /// </summary>
        bool IsVisible { get; }
        FrameworkElement Arrow { get; }
        FrameworkElement SelectedPathElement { get; }
        FrameworkElement PointerOverPathElement { get; }
        bool IsSelected { get; }
        bool IsHighlighted { get; }
    }
}
