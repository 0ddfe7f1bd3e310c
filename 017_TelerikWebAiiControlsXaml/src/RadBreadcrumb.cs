/*
 * Wraps a breadcrumb control for UI tests. It stores nothing on assignment: its size, split
 * button, bar and path text are each looked up or read from the live control on every access.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with RadBreadcrumb.</summary>
	public class RadBreadcrumb : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
		private double height;
		private double width;
		#endregion

		#region Public Properties

        public double Width
		{
			get
			{
                // Reads the live ActualWidth on every access, so the value follows layout changes.
                return this.ActualWidth;
			}
		}

        public double Height
		{
			get
			{
                return this.ActualHeight;
			}
		}

        public RadSplitButton RadSplitButton
		{
			get
			{
				return Find.ByType<RadSplitButton>();
			}
		}

        public RadBreadcrumbBar RadBreadcrumbBar
		{
			get
			{
				return Find.ByType<RadBreadcrumbBar>();
			}
		}

        public string PathText
        {
            get
            {
                // Finds the TextBlock named pathTextBox inside the first RadSplitButton, so each
                // read performs two searches.
                return RadSplitButton.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.TextBlock>("pathTextBox").Text;
            }
        }
        public override string XamlTag
		{
			get
			{
				return "radbreadcrumb";
			}
		}
		#endregion

	}
}
