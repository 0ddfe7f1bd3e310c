namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Wraps a selection visibility indicator of the time bar; its color is that of its background.
    /// </summary>
    public class SelectionVisibilityIndicator : ContentControl
    {
        #region Properties
        /// <summary>
        /// The color of the background; null when the background is missing or not a solid color.
        /// </summary>
        public Color Color
        {
            get
            {
                SolidColorBrush background = this.Background as SolidColorBrush;
                if (background != null)
                {
                    return background.Color;
                }
                return null;
            }
        }

        public override string XamlTag
        {
            get { return "selectionvisibilityindicator"; }
        }
        #endregion

        #region AssignReference method
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion //AssignReference method
    }
}
