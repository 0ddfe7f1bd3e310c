/*
 * Describes a cell that exposes only its text and a Select action.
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

	using Button = ArtOfTest.WebAii.Silverlight.UI.Button;

	#endregion

	public interface ISimpleCell : IControl
	{
        /// <summary>
        /// ISimpleHighlightedCell, ITreeCell and ITreeHighlightedCell declare these same two
        /// members under separate types.
        /// </summary>
        string CellText { get; }
        void Select();
    }
}
