using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wrapper for a button whose template holds a part named Path and a part named Content.
    /// </summary>
    public class RadPathButton : Button, IRadPathButton
    {
        public RadPathButton() : base() {}

        /// <summary>
        /// Gets the RadPathButton Path.
        /// </summary>
        public Path Path
        {
            // Found again on each read by part name.
            get { return this.Find.ByName<Path>("Path"); }
        }
        /// <summary>
        /// Gets the ContentControl of the RadPathButton.
        /// </summary>
        public ContentControl ContentControl
        {
            get { return this.Find.ByName<ContentControl>("Content"); }
        }

        /// <summary>
        /// Gets the TextContent.
        /// </summary>
        public string TextContent
        {
            // Depends on the Content part being present; a missing part fails here.
            get { return this.ContentControl.TextBlockContent; }
        }

        /// <summary>
        /// Read and written as a string; the getter's ToString throws if the property comes back
        /// null.
        /// </summary>
        private static AutomationProperty contentPlacementProperty = new AutomationProperty("ContentPlacement", typeof(string));
        /// <summary>
        /// Gets or sets the ContentPlacement of the RadPathButton.
        /// </summary>
        public string ContentPlacement
        {
            get
            {
                return this.GetProperty(RadPathButton.contentPlacementProperty).ToString();
            }
            set
            {
                this.SetProperty(RadPathButton.contentPlacementProperty, value);
            }
        }

        private static AutomationProperty isBackgroundVisibleProperty = new AutomationProperty("IsBackgroundVisible", typeof(bool));
        /// <summary>
        /// Gets or sets the IsBackgroundVisibleProperty of the RadPathButton.
        /// </summary>
        public bool IsBackgroundVisible
        {
            get
            {
                // The unboxing cast throws if the property returns null or a value that is not a
                // bool.
                return (bool)this.GetProperty(RadPathButton.isBackgroundVisibleProperty);
            }
            set
            {
                // Writes go straight to the live control through the automation property.
                this.SetProperty(RadPathButton.isBackgroundVisibleProperty, value);
            }
        }
    }
}
