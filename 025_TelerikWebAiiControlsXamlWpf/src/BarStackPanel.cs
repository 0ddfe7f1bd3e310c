/*
 * Reads three range colors from a bar stack panel when a reference is assigned and keeps them for
 * later reads. AssignReference collects all Rectangle elements under the control and takes the
 * fills of the first, second and third, in the order the search returns them. Each color getter
 * and its Value twin then read those stored fields.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class BarStackPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Set only by AssignReference. It is null before that call, or when the matching
        /// rectangle's fill is not a SolidColorBrush.
        /// </summary>
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color firstRangeColor;
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color secondRangeColor;
        private ArtOfTest.WebAii.Controls.Xaml.Wpf.Color thirdRangeColor;

        public BarStackPanel()
        {
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color FirstRangeColor
        {
            get
            {
                return this.firstRangeColor;
            }
        }

        public string FirstRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.firstRangeColor);
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color SecondRangeColor
        {
            get
            {
                return this.secondRangeColor;
            }
        }

        public string SecondRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.secondRangeColor);
            }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color ThirdRangeColor
        {
            get
            {
                return this.thirdRangeColor;
            }
        }

        public string ThirdRangeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.thirdRangeColor);
            }
        }

        public override string XamlTag
        {
            get
            {
                return "barstackpanel";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // The panel must hold at least three rectangles. With only two, reading elements[2]
            // fails: the first two colors are already assigned by then, and the third keeps its
            // earlier value.
            IList<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle> elements = base.Find.AllByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle>();
            // Each fill is tested with 'as', so a gradient or any other brush gives a null color
            // instead of an exception.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush fill = elements[0].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.firstRangeColor = (fill == null) ? null : fill.Color;
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush secondFill = elements[1].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.secondRangeColor = (secondFill == null) ? null : secondFill.Color;
            ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush thirdFill = elements[2].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
            this.thirdRangeColor = (thirdFill == null) ? null : thirdFill.Color;
        }
    }
}
