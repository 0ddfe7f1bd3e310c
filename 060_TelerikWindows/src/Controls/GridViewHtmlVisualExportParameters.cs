using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents common Html visual parameters of a single GridView cell/header/footer/caption/etc.
    /// Use this class in the GridViewElementExporting event to change the visual aspect of the exported html.
    /// You could also add additional attributes that might be useful in the export:
    /// 
    /// E.g. - add this in the event handler to enable the image export
    /// if (e.Value is bool) {
    ///    args.VisualParameters.Attributes.Add("src", "checked.gif");
    /// } 
    /// </summary>
    public class GridViewHtmlVisualExportParameters
    {
        /// <summary>
        /// Both dictionaries are created on first access and kept afterwards, so anything a handler
        /// adds persists into rendering.
        /// </summary>
        private IDictionary<string, string> styles;
        private IDictionary<string, string> attributes;

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        /// <value>The text alignment.</value>
        public TextAlignment? TextAlignment { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        /// <value>The vertical alignment.</value>
        public VerticalAlignment? VerticalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        /// <value>The background.</value>
        public Color? Background { get; set; }

        /// <summary>
        /// Gets or sets the foreground.
        /// </summary>
        /// <value>The foreground.</value>
        public Color? Foreground { get; set; }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public double? FontSize { get; set; }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        /// <value>The font weight.</value>
        public FontWeight? FontWeight { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public double? Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public double? Height { get; set; }

        /// <summary>
        /// Gets the styles.
        /// </summary>
        /// <value>The styles.</value>
        public IDictionary<string, string> Styles
        {
            // Keys and values are written into the style attribute as is, without escaping, in the
            // form key:value joined by ';'.
            get
            {
                if (this.styles == null)
                {
                    this.styles = new Dictionary<string, string>();
                }

                return this.styles;
            }
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        public IDictionary<string, string> Attributes
        {
            // Attribute values are written inside double quotes without escaping.
            get
            {
                if (this.attributes == null)
                {
                    this.attributes = new Dictionary<string, string>();
                }

                return this.attributes;
            }
        }
    }
}
