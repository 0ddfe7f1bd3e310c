/*
 * Describes a tile by settable selection, display index, content and group values.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	/// <summary>
	/// It extends no other interface, and Content and Group are typed as plain object.
	/// </summary>
	public interface ITile
	{
        bool IsSelected { get; set; }
        int DisplayIndex { get; set; }
        object Content { get; set; }
        object Group { get; set; }
    }
}
