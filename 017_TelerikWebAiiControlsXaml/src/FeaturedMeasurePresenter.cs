/*
 * Wraps a featured measure presenter for UI tests. It holds no state and exposes the BarItem
 * elements found beneath it.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with FeaturedMeasurePresenter.</summary>
	public class FeaturedMeasurePresenter : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
		#endregion

		#region Public Properties

        public System.Collections.Generic.IList<BarItem> BarItems
        {
            get
            {
                // Each read runs a new search rather than returning a stored list, so bars added
                // or removed since the last read show up.
                return Find.AllByType<BarItem>();
            }
        }
        public override string XamlTag
		{
			get
			{
				return "featuredmeasurepresenter";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
