/*
 * Wraps one chart indicator element for automation: it inherits its behaviour from
 * ContinuousSeriesBase and supplies only its XAML tag.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a ExponentialMovingAverage
	/// </summary>
	public class ExponentialMovingAverageIndicator : ContinuousSeriesBase
	{
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ExponentialMovingAverageIndicator() {}
		#endregion

		#region XamlTag
		/// <summary>
		/// Lowercase tag string naming this indicator's element type.
		/// </summary>
		public override string XamlTag
		{
			get { return "exponentialmovingaverageindicator"; }
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Only calls the base, so binding sets up no extra state in this type.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
			base.AssignReference(reference);
			
        }
		#endregion
	}
}
