/*
 * Wraps a ribbon radio button so tests can read its size, its two text rows and the appearance of
 * its four state visuals. The state visuals are the borders named NormalVisual, PressedVisual,
 * CheckedVisual and MouseOverVisual. Each getter searches the button's subtree at the time it is
 * called, so values reflect the current visual state, and nothing is cached. The colour getters
 * return null when a border's background is not a solid colour brush. The text getters return an
 * empty string when a row is not found.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using Popup = ArtOfTest.WebAii.Controls.Xaml.Wpf.Popup;
using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonRadioButton : RadRadioButton, IRadRibbonViewRadioButton
    {
        #region Fields

        /// <summary>
        /// Shared by all instances. The size and collapse properties further down instead build a
        /// new AutomationProperty on every read.
        /// </summary>
        private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof (string));

        #endregion

        #region Public Properties

        public string CurrentSize
        {
            get { return GetProperty(CurrentSizeProperty).ToString(); }
        }

        public string Text1
        {
            get
            {
                // A missing textRow1 element gives an empty string rather than null, so callers
                // can compare the text directly. Text2 follows the same rule for textRow2.
                TextBlock firstrow = Find.ByName<TextBlock>("textRow1");
                if (firstrow == null) return string.Empty;
                return firstrow.Text;
            }
        }

        public string Text2
        {
            get
            {
                TextBlock secondrow = Find.ByName<TextBlock>("textRow2");
                if (secondrow == null) return string.Empty;
                return secondrow.Text;
            }
        }

        public IColor BackgroundDecoratorColor
        {
            get
            {
                // The as cast leaves the brush null for any background that is not a
                // SolidColorBrush, such as a gradient, and the getter then returns null instead of
                // a colour. The pressed, checked and hover colour getters follow the same pattern.
                SolidColorBrush backgrounddecoratorbrush =
                    Find.ByName<Border>("NormalVisual").Background as SolidColorBrush;
                if (backgrounddecoratorbrush != null)
                {
                    return backgrounddecoratorbrush.Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Opacity and visibility are read from the same NormalVisual border as the colour, found
        /// again by this separate lookup.
        /// </summary>
        public double BackgroundDecoratorOpacity
        {
            get { return Find.ByName<Border>("NormalVisual").Opacity; }
        }

        public Visibility BackgroundDecoratorVisibility
        {
            get { return Find.ByName<Border>("NormalVisual").Visibility; }
        }

        public IColor BackgroundPressedColor
        {
            get
            {
                SolidColorBrush backgrounddecoratorbrush =
                    Find.ByName<Border>("PressedVisual").Background as SolidColorBrush;
                if (backgrounddecoratorbrush != null)
                {
                    return backgrounddecoratorbrush.Color;
                }
                return null;
            }
        }

        public double BackgroundPressedOpacity
        {
            get { return Find.ByName<Border>("PressedVisual").Opacity; }
        }

        public Visibility BackgroundPressedVisibility
        {
            get { return Find.ByName<Border>("PressedVisual").Visibility; }
        }

        public IColor BackgroundCheckedColor
        {
            get
            {
                SolidColorBrush backgrounddecoratorbrush =
                    Find.ByName<Border>("CheckedVisual").Background as SolidColorBrush;
                if (backgrounddecoratorbrush != null)
                {
                    return backgrounddecoratorbrush.Color;
                }
                return null;
            }
        }

        public double BackgroundCheckedOpacity
        {
            get { return Find.ByName<Border>("CheckedVisual").Opacity; }
        }

        public Visibility BackgroundCheckedVisibility
        {
            get { return Find.ByName<Border>("CheckedVisual").Visibility; }
        }

        public IColor BackgroundHoverColor
        {
            get
            {
                SolidColorBrush backgrounddecoratorbrush =
                    Find.ByName<Border>("MouseOverVisual").Background as SolidColorBrush;
                if (backgrounddecoratorbrush != null)
                {
                    return backgrounddecoratorbrush.Color;
                }
                return null;
            }
        }

        public double BackgroundHoverOpacity
        {
            get { return Find.ByName<Border>("MouseOverVisual").Opacity; }
        }

        public Visibility BackgroundHoverVisibility
        {
            get { return Find.ByName<Border>("MouseOverVisual").Visibility; }
        }

        public double MinHeight
        {
            // Read as a double through a fresh automation property, then unboxed. MinWidth works
            // the same way.
            get { return (double) GetProperty(new AutomationProperty("MinHeight", typeof (double))); }
        }

        public double MinWidth
        {
            get { return (double) GetProperty(new AutomationProperty("MinWidth", typeof (double))); }
        }

        public string CollapseToMedium
        {
            // The value is requested as a CollapseThreshold, and the caller receives its text
            // through ToString rather than the enum value. CollapseToSmall works the same way.
            get { return GetProperty(new AutomationProperty("CollapseToMedium", typeof (CollapseThreshold))).ToString(); }
        }

        public string CollapseToSmall
        {
            get { return GetProperty(new AutomationProperty("CollapseToSmall", typeof (CollapseThreshold))).ToString(); }
        }

        public IPopup DropDownPopup
        {
            get { return Find.ByName<Popup>("DropDownPopup"); }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Underlying values run from 0 for Never through 2 for WhenGroupIsSmall. For example, a
        /// stored value of 1 corresponds to WhenGroupIsMedium.
        /// </summary>
        public enum CollapseThreshold
        {
            Never = 0,
            WhenGroupIsMedium = 1,
            WhenGroupIsSmall = 2,
        }

        #endregion
    }
}
