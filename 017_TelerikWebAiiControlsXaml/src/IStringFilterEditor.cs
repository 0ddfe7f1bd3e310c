/*
 * Describes a string filter editor by its input text box and its match-case toggle button.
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

    public interface IStringFilterEditor : IControl
    {
        /// <summary>
        /// The text box is the concrete TextBox type, while MatchCase is an interface wrapper.
        /// </summary>
        TextBox StringFilterEditorTextBox { get; }
        IRadToggleButton MatchCase { get; }
    }
}
