using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight SelectionIndicator control.
    /// </summary>
    public class SelectionIndicator : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectionIndicator class.
        /// </summary>
        public SelectionIndicator()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a <see cref="Color"/> instance that can be used to verify the color  of a selection indicator.
        /// </summary>
        /// <remarks>Use <see cref="Element.BorderBrush" /> to obtain a <see cref="SolidColorBrush"/>  instance corresponding to the border color of a SelectionIndicator.</remarks>
        public Color Color
        {
            get
            {
                // The color comes from the border brush, not the background.
                SolidColorBrush background = this.BorderBrush as SolidColorBrush;
                if (background != null)
                {
                    return background.Color;
                }
                // Null when the border brush is missing or not a solid color.
                return null;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "selectionindicator";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current SelectionIndicator.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
