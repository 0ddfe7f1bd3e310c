/*
 * Describes a time ruler lines panel that exposes only its current-time indicator element.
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

	public interface ITimeRulerLinesPanel : IControl
	{
        /// <summary>
        /// ITimeRulerPanel declares a property with the same name and type.
        /// </summary>
        FrameworkElement CurrentTimeIndicator { get; }
    }
}
