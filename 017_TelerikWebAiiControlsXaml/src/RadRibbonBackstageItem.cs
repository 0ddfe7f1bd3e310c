using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one backstage item, exposing its state flags and how its selected and outer visuals
    /// look.
    /// </summary>
    public class RadRibbonBackstageItem : ContentControl, IRadRibbonBackstageItem
    {
        /// <summary>
        /// Shared descriptors for the item's boolean properties; each getter casts the value
        /// straight to bool.
        /// </summary>
        static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
        static AutomationProperty isSelectableProperty = new AutomationProperty("IsSelectable", typeof(bool));

        /// <summary>
        /// Constructor
        /// </summary>
        public RadRibbonBackstageItem() : base() { }

        /// <summary>
        /// Returns the SelectedVisual color of the RadRibbonBackstageItem.
        /// </summary>
        public IColor SelectedVisualStateColor
        {
            get
            {
                // Takes the first rectangle inside the SelectedVisualState grid; if the grid or
                // rectangle is missing the chain throws before the null check.
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush t = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Grid>("SelectedVisualState").Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Fill as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (t == null)
                    return null;
                else
                    return t.Color;
            }
        }

        /// <summary>
        /// Returns the SelectedVisual opacity of the RadRibbonBackstageItem.
        /// </summary>
        public double SelectedVisualStateOpacity { get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Grid>("SelectedVisualState").Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Opacity; } }

        /// <summary>
        /// Returns the SelectedVisual Visibility of the RadRibbonBackstageItem.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility SelectedVisualStateVisibility { get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Grid>("SelectedVisualState").Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Visibility; } }

        /// <summary>
        /// Returns the OuterBorder color of the RadRibbonBackstageItem.
        /// </summary>
        public IColor OuterBorderColor
        {
            get
            {
                // Reads the OuterBorder background here, not its border brush, unlike the gallery
                // item.
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush t = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("OuterBorder").Background as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (t == null)
                    return null;
                else
                    return t.Color;
            }
        }

        /// <summary>
        /// Returns the OuterBorder opacity of the RadRibbonBackstageItem.
        /// </summary>
        public double OuterBorderOpacity { get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("OuterBorder").Opacity; } }

        /// <summary>
        /// Returns the OuterBorder Visibility of the RadRibbonBackstageItem.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility OuterBorderVisibility { get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("OuterBorder").Visibility; } }

        /// <summary>
        /// Passes back the value of the IsSelected property for the RadRibbonBackstageItem.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetProperty(isSelectedProperty); }
            // Writes IsSelected back to the control, so tests can change selection without
            // clicking.
            set { SetProperty(isSelectedProperty, value); }
        }

        /// <summary>
        /// Passes back the value of the IsFocused property for the RadRibbonBackstageItem.
        /// </summary>
        public bool IsFocused
        {
            // Read only; focus cannot be set through this wrapper.
            get { return (bool)GetProperty(isFocusedProperty); }
        }

        /// <summary>
        /// Passes back the value of the IsSelectable property for the RadRibbonBackstageItem.
        /// </summary>
        public bool IsSelectable
        {
            get { return (bool)GetProperty(isSelectableProperty); }
        }
    }
}
