/*
 * Wraps a qualitative range container for UI tests. It holds no state and gives access to the
 * BarStackPanel beneath it.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with QualitativeRangeContainer.</summary>
	public class QualitativeRangeContainer : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
		#endregion

		#region Public Properties

        public BarStackPanel BarStackPanel
		{
			get
			{
				// Searches again on each read and returns the first BarStackPanel found under this
				// container.
				return Find.ByType<BarStackPanel>();
			}
		}

        public override string XamlTag
		{
			get
			{
				return "qualitativerangecontainer";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
