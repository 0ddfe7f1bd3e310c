/*
 * Wraps a bar stack panel for UI tests. On reference assignment it records the solid fill colors
 * of its first three Rectangle descendants as the first, second and third range colors. The
 * getters return these stored colors, and the Value variants pass them through Helper for a string
 * form. All values reflect the panel as it was when the reference was assigned.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with BarStackPanel.</summary>
	public class BarStackPanel : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		
        private Color firstRangeColor;
        private Color secondRangeColor;
        private Color thirdRangeColor;
        #endregion

		#region Public Properties
        public Color FirstRangeColor
		{
			get
			{
				return firstRangeColor;
			}
		}
        public string FirstRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(firstRangeColor);
            }
        }
        public Color SecondRangeColor
		{
			get
			{
				return secondRangeColor;
			}
		}
        public string SecondRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(secondRangeColor);
            }
        }
        public Color ThirdRangeColor
		{
			get
			{
				return thirdRangeColor;
			}
		}
        public string ThirdRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(thirdRangeColor);
            }
        }

        public override string XamlTag
		{
			get
			{
				return "barstackpanel";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Rectangles are taken by position in the order Find returns them, so the panel needs
            // at least three. Index 0 becomes the first range, index 1 the second and index 2 the
            // third.
            IList<Rectangle> rectangles = Find.AllByType<Rectangle>();
            // Each range gets a color only from a SolidColorBrush fill; any other fill gives a
            // null color.
            firstRangeColor = (rectangles[0].Fill as SolidColorBrush == null) ? null : (rectangles[0].Fill as SolidColorBrush).Color;
            secondRangeColor = (rectangles[1].Fill as SolidColorBrush == null) ? null : (rectangles[1].Fill as SolidColorBrush).Color;
            thirdRangeColor = (rectangles[2].Fill as SolidColorBrush == null) ? null : (rectangles[2].Fill as SolidColorBrush).Color;
        }
    }
}
