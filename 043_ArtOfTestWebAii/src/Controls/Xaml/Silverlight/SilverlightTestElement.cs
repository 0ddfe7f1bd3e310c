/*
 * Adds a UseLayoutRounding property, in the Rendering category, to the FrameworkElement automation
 * wrapper. Its getter and setter go through GetProperty and SetProperty, keyed by the static
 * AutomationProperty.
 */
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Silverlight
{
    public class SilverlightTestElement : FrameworkElement
    {
        public SilverlightTestElement()
        {
               
        }

        public static AutomationProperty UseLayoutRoundingProperty = new AutomationProperty(nameof(UseLayoutRounding), typeof(bool));
        [Category("Rendering")]
        public bool UseLayoutRounding
        {
            get => (bool)GetProperty(UseLayoutRoundingProperty);
            set => SetProperty(UseLayoutRoundingProperty, value);
        }
    }
}
