/*
 * Extends the text box interface with the watermark text and a flag telling whether the watermark
 * is currently shown.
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

	public interface IRadWatermarkTextBox : ITextBox
	{
        string WaterMark { get; }
        /// <summary>
        /// Both added members are read-only.
        /// </summary>
        bool IsWatermarkVisible { get; }
    }
}
