/*
 * Describes a time ruler panel by its read-only orientation, its two item lists, a text lookup and
 * the current-time indicator.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

    using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface ITimeRulerPanel : IControl
	{
        Orientation Orientation { get; }
        
        IList<ITimeRulerItem> TimeRulerItems { get; }

        IList<ITimeRulerMonthViewItem> TimeRulerMonthViewItems { get; }

        /// <summary>
        /// The lookup takes the text and an isExactMatch flag and returns a single ITimeRulerItem.
        /// </summary>
        ITimeRulerItem GetTimeRulerByText(string timeRulerText, bool isExactMatch);

        FrameworkElement CurrentTimeIndicator { get; }
    }
}
