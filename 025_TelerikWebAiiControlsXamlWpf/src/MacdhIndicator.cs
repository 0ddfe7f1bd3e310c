/*
 * Wraps a control that holds bar items and turns every Border found beneath it into a
 * ChartViewBarItem. Nothing is cached: each read of Indicators searches the tree again and builds
 * new wrappers.
 */
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;
using System.Collections.Generic;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Macdh
	/// </summary>
	public class MacdhIndicator : Control
	{
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MacdhIndicator	() {}
		#endregion

		#region Properties
		
	public 		IList<ChartViewBarItem> Indicators
		{
            get
            {
				// Find.AllByType walks this element's subtree, so any Border found there becomes
				// an item, whatever role it plays.
				return Find.AllByType<Border>().Select(border => new ChartViewBarItem(border)).ToList();
            }
        }
		
	public		int IndicatorsCount
		{
			get
			{
				// Runs the full search again just to count, so reading the count and then
				// Indicators costs two searches, and the two can differ if the chart changes in
				// between.
				return Indicators.Count;
			}
		}
		#endregion

		#region XamlTag
		public override string XamlTag
		{
			// Lowercase tag string for this element type.
			get { return "macdhindicator"; }
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Forwards to the base only; the bar items are found on demand, not here.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
			base.AssignReference(reference);
			
        }
		#endregion
	}
}
