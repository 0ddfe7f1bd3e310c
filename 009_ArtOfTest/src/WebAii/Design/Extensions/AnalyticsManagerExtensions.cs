/*
 * Tracks an analytics event, deriving the category from the design SKU and turning the label into
 * a string.
 */
using ArtOfTest.Common.Design;
using TestStudio = Telerik.TestStudio;

namespace ArtOfTest.WebAii.Design.Extensions
{
	internal static class AnalyticsManagerExtensions
	{
		public static void TrackEvent(this TestStudio.Analytics.AnalyticsManager manager, DesignSKU designSKU, 
			string action, object label, int value = 1)
		{
			// Standalone maps to ProjectView; every other SKU maps to SolutionExp.
			string category = 
			   (designSKU == DesignSKU.Standalone) ? "ProjectView" :  "SolutionExp";
			
			manager.TrackEvent(
				category: category, 
				action: action, 
				label: (label != null) ? label.ToString() : null, 
				value: value);
		}
	}
}
