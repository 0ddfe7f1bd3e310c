using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadColorPaletteViewItem

    // left out: repeat of IRadColorPaletteViewItem.cs, the interface that the WPF wrapper (part 025) implements as well;
    // this copy adds members of Silverlight types, which the WPF wrapper cannot give
#if false
    /// <summary>
    /// Represents the palette items.
    /// </summary>
    public interface IRadColorPaletteViewItem : IListBoxItem
    {
        /// <summary>
        /// Gets the color of the palette item.
        /// </summary>
        Color Color { get; }

        /// <summary>
        /// Gets the color RGB value of the Palette's color. For example 240:243:23. It calculates the ColorValue from R(Red) G(Green) B(Blue) properties.
        /// </summary>
        string ColorValue { get; }

        /// <summary>
        /// Gets whether the palette item is focused.
        /// </summary>
        bool IsFocused { get; }
    }
#endif
    #endregion

    /// <summary>
    /// Represents the palette items.
    /// </summary>
    public class RadColorPaletteViewItem : ListBoxItem, IRadColorPaletteViewItem
    {
        #region Fields

        private static AutomationProperty isFocusedProperty = new AutomationProperty(
         "IsFocused",
         typeof(bool));

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// Gets the color of the palette item.
        /// </summary>
        public Color Color
        {
            get
            {
                // Uses the first Rectangle's fill. A fill that is not a SolidColorBrush makes the
                // cast null and throws.
                return ((this.Find.ByType<Rectangle>().Fill) as SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the color RGB value of the Palette's color. For example 240:243:23. It calculates the ColorValue from R(Red) G(Green) B(Blue) properties.
        /// </summary>
        public string ColorValue
        {
            get
            {
                var color = this.Color;
                if (color == null)
                {
                    return null;
                }

                // Decimal channels joined by colons, alpha omitted. For example R=240 G=243 B=23
                // gives "240:243:23".
                return color.R.ToString() + ":" + color.G.ToString() + ":" + color.B.ToString();
            }
        }

        /// <summary>
        /// Gets whether the palette item is focused.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return (bool)GetProperty(isFocusedProperty);
            }
        }

        #endregion
    }
}
