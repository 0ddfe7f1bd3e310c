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
    /// Handles automation requests for RadGalleryItem objects.
    /// </summary>
    public class RadGalleryItem : ContentControl, IRadGalleryItem
    {
        /// <summary>
        /// Property descriptors are shared by all instances and name the control's properties read
        /// by GetProperty.
        /// </summary>
        static AutomationProperty isHighlightedProperty = new AutomationProperty("IsHighlighted", typeof(bool));
        static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        /// <summary>
        /// Constructor
        /// </summary>
        public RadGalleryItem()
            : base()
        {
        }

        /// <summary>
        /// Returns true if the menu/combo element is highlighted (mouse hover/keyboard mode)
        /// </summary>
        public bool IsHighlighted
        {
            // The value is cast straight to bool, so a missing or non-boolean value throws instead
            // of giving false.
            get { return (bool)GetProperty(isHighlightedProperty); }
        }

        /// <summary>
        /// Returns true if the menu/combo element is selected
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetProperty(isSelectedProperty); }
        }

        /// <summary>
        /// Returns the HeaderBackground border color
        /// </summary>
        public IColor HeaderBackgroundBorderColor
        {
            get
            {
                // Only a solid brush gives a colour; gradient or other brushes, or no brush, give
                // null.
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Header_Background").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the HeaderBackground border opacity
        /// </summary>
        public double HeaderBackgroundBorderOpacity
        {
            // No null check here, so if the named Header_Background border is absent this getter
            // throws instead of returning a default.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Header_Background").Opacity; }
        }

        /// <summary>
        /// Returns the HeaderBackground border visibility
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility HeaderBackgroundBorderVisibility
        {
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Header_Background").Visibility; }
        }

        /// <summary>
        /// Returns the BackgroundSelected color
        /// </summary>
        public IColor BackgroundSelectedColor
        {
            get
            {
                // Despite the name, the colour comes from the border brush of Background_Selected,
                // not its background.
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Background_Selected").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the BackgroundSelected opacity
        /// </summary>
        public double BackgroundSelectedOpacity
        {
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Background_Selected").Opacity; }
        }

        /// <summary>
        /// Returns the BackgroundSelected visibility
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility BackgroundSelectedVisibility
        {
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Background_Selected").Visibility; }
        }

        /// <summary>
        /// Returns the BorderThickness
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Thickness BorderThickness
        {
            get
            {
                // Hides the inherited member only to expose it on this class; it returns the same
                // value.
                return base.BorderThickness;
            }
        }

        /// <summary>
        /// Returns the Border brush color
        /// </summary>
        public IColor BorderBrushColor
        {
            get
            {
                // Reads the inner element named Border, not the control's own border brush.
                ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush color = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Border").BorderBrush as ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
                if (color != null)
                    return color.Color;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the Border opacity
        /// </summary>
        public double BorderOpacity
        {
            // Like the other opacity and visibility getters, this throws if the named part is
            // missing.
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Border").Opacity; }
        }

        /// <summary>
        /// Returns the Border visibility
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Visibility BorderVisibility
        {
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("Border").Visibility; }
        }
    }
}
