/*
 * Wraps a chart axis label's TextBlock, given to the constructor, and reads its text, its
 * foreground color and its Canvas position from that element. None of the values are cached, so
 * each property reads from the label every time it is accessed.
 */
using System.Linq;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class DataAxisLabel : Control
    {
        /// <summary>
        /// Every property reads through this label, so constructing with null makes each property
        /// throw a NullReferenceException.
        /// </summary>
        public DataAxisLabel(TextBlock label)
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
                return this.Label.Text;
            }
        }
        public Color LabelColor
        {
            get
            {
                SolidColorBrush labelColor = this.Label.Foreground as SolidColorBrush;

                // Returns null when the foreground is unset or is not a SolidColorBrush, such as a
                // gradient.
                return labelColor == null ? null : labelColor.Color;
            }
        }
        public double CanvasLeft
        {
            get
            {
                // Reads the Canvas.Left attached property by its owner type name and property
                // name.
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }
        public double CanvasTop
        {
            get
            {
                return this.Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }
    }
}
