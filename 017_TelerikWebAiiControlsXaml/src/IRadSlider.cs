/*
 * Declares a slider as a range control with an optional selection range, an orientation, and
 * Increase and Decrease calls that take a number of clicks.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadSlider : IRangeBase, IControl, IFrameworkElement, ITargetElement
	{
		bool IsSelectionRangeEnabled { get; }
		double SelectionStart { get; }
		double SelectionEnd { get; }                                 
 		Orientation Orientation { get; }

		void Increase(int numberOfClicks);
		void Decrease(int numberOfClicks);
	}
}
