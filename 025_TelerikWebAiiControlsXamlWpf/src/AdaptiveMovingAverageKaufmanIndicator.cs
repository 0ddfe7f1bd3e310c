/*
 * Automation wrapper for one chart indicator element: every other member comes from
 * ContinuousSeriesBase, and this type adds only its own XAML tag.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a AdaptiveMovingAverageKaufman
	/// </summary>
	public class AdaptiveMovingAverageKaufmanIndicator : ContinuousSeriesBase
	{
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public AdaptiveMovingAverageKaufmanIndicator	() {}
		#endregion

		#region XamlTag
		/// <summary>
		/// Fixed lowercase tag string that identifies this indicator's element type.
		/// </summary>
		public override string XamlTag
		{
			get { return "adaptivemovingaveragekaufmanindicator"; }
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Only forwards to the base, so binding to an element sets up no extra state in this type.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
			base.AssignReference(reference);
			
        }
		#endregion
	}
}
