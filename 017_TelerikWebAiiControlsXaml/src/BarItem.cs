/*
 * Wraps a bar item element for UI tests. When a reference is assigned, it takes the first
 * Rectangle under the item and stores that rectangle's solid fill color and its rendered width and
 * height. The getters return these stored values unchanged until the next assignment.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with BarItem.</summary>
	public class BarItem : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
        private double width;
        private double height;
        private Color barItemColor;
        #endregion

		#region Public Properties
        public Color BarItemColor
		{
			get
			{
				return barItemColor;
			}
		}
        public string BarItemColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(barItemColor);
            }
        }

        public double Width
		{
			get
			{
				return width;
			}
		}
        public double Height
		{
			get
			{
				return height;
			}
		}

        public override string XamlTag
		{
			get
			{
				return "baritem";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle item = Find.ByType<Rectangle>();
            // A fill that is not a SolidColorBrush leaves the color null.
            barItemColor = (item.Fill as SolidColorBrush == null) ? null : (item.Fill as SolidColorBrush).Color;

            // Rendered sizes are read once here and do not follow later layout changes.
            width = item.ActualWidth;
            height = item.ActualHeight;
        }
    }
}
