/*
 * Automation wrapper for one indicator element that adds only its XAML tag to
 * ContinuousSeriesBase.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a TrueRange
	/// </summary>
	public class TrueRangeIndicator : ContinuousSeriesBase
	{
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public TrueRangeIndicator() {}
		#endregion

		#region XamlTag
		/// <summary>
		/// Fixed lowercase tag string naming this indicator's element type.
		/// </summary>
		public override string XamlTag
		{
			get { return "truerangeindicator"; }
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Only calls the base, so binding sets up nothing extra in this type.
		/// </summary>
		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
			base.AssignReference(reference);
			
        }
		#endregion
	}
}
