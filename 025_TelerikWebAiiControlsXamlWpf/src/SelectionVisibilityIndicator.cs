using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight SelectionVisibilityIndicator control.
    /// </summary>
    public class SelectionVisibilityIndicator : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectionVisibilityIndicator class.
        /// </summary>
        public SelectionVisibilityIndicator()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a <see cref="Color"/> instance that can be used to verify the color  of a selection visibility indicator.
        /// </summary>
        /// <remarks>Use <see cref="Element.Background" /> to obtain a <see cref="SolidColorBrush"/>  instance corresponding to the background color of a SelectionVisibilityIndicator.</remarks>
        public Color Color
        {
            get
            {
                // The color comes from the background, unlike SelectionIndicator which uses the
                // border brush.
                SolidColorBrush background = this.Background as SolidColorBrush;
                if (background != null)
                {
                    return background.Color;
                }
                // Null when the background is missing or not a solid color.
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
                return "selectionvisibilityindicator";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current SelectionVisibilityIndicator.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
