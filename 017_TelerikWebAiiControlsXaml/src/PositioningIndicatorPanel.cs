/*
 * Wraps a positioning indicator panel for UI tests. It adds no members beyond its XAML tag, and
 * its AssignReference override only defers to the base, so it stores no state of its own.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with PositioningIndicatorPanel.</summary>
	public class PositioningIndicatorPanel : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
		#endregion

		#region Public Properties

        public override string XamlTag
		{
			get
			{
				return "positioningindicatorpanel";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
