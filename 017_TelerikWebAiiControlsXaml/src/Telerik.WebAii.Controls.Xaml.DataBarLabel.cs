using System.Linq;
using System.Text;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps an existing TextBlock. LabelText returns only the part of the text before the first
    /// '.'.
    /// </summary>
    public class DataBarLabel : Control
    {
        public DataBarLabel(TextBlock label)
        {
            this.Label = label;
        }
        /// <summary>
        /// Gets the node from which this class wraps all its properties. 
        /// </summary>
        public TextBlock Label
        {
            get;
            private set;
        }
        public string LabelText
        {
            get
            {
                StringBuilder retValue = new StringBuilder();

                string labelInnerText = this.Label.Text;

                // Copies characters up to, but not including, the first '.'. For example, "42.75"
                // gives "42". Text with no '.' is returned whole, and a leading '.' gives an empty
                // string.
                for (int i = 0; i < labelInnerText.Length; i++)
                {
                    char item = labelInnerText[i];

                    if (item == '.')
                    {
                        break;
                    }

                    retValue.Append(item);
                }

                return retValue.ToString();
            }
        }
        public Color LabelColor
        {
            get
            {
                SolidColorBrush labelColor = this.Label.Foreground as SolidColorBrush;

                // Returns null when the foreground is not a solid colour brush.
                return labelColor == null ? null : labelColor.Color;
            }
        }
        /// <summary>
        /// Gets a double value that represents the Canvas.Left of this Label
        /// </summary>
        public double CanvasLeft
        {
            get
            {
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }
        /// <summary>
        /// Gets a double value that represents the Canvas.Top of this Label
        /// </summary>
        public double CanvasTop
        {
            get
            {
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }
    }
}
