using System.Windows.Forms;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
    /// Represents a RadPathButton for Wpf.
    /// </summary>
    public class RadPathButton : ArtOfTest.WebAii.Controls.Xaml.Wpf.Button, IRadPathButton
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RadPathButton class.
        /// </summary>
        public RadPathButton()
        {   
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the child Path element within the RadPathButton.
        /// </summary>
        public Path Path
        {
            get
            {
                return Find.ByName<Path>("Path");
            }
        }

        /// <summary>
        /// Gets the automation object that represents the ContentControl of the button.
        /// </summary>
        public ContentControl ContentControl
        {
            get
            {
                return Find.ByName<ContentControl>("Content");
            }
        }
        
        /// <summary>
        /// Gets the text content of the button.
        /// </summary>
        public string TextContent
        {
            get
            {
                return ContentControl.TextBlockContent;
            }
        }

        /// <summary>
        /// Gets the content placement description.
        /// </summary>
        public string ContentPlacement
        {
            get
            {
                // The value is read as an object and converted to a string, so enum values come
                // back as their names; a null value throws here.
                return GetProperty(contentPlacementProperty).ToString();
            }
            set
            {
                // The string is passed straight to the control, so it must be a value the
                // control's ContentPlacement property accepts.
                SetProperty(contentPlacementProperty, value);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the button background is visible or not.
        /// </summary>
        public bool IsBackgroundVisible
        {
            get
            {
                // The cast throws if the property returns null or a value that is not a boolean.
                return (bool)GetProperty(isBackgroundVisibleProperty);
            }
            set
            {
                SetProperty(isBackgroundVisibleProperty, value);
            }
        }

        #region Automation properties

        /// <summary>
        /// The automation property names must match the control's property names exactly, because
        /// reads and writes go through them by name.
        /// </summary>
        static AutomationProperty contentPlacementProperty = new AutomationProperty("ContentPlacement", typeof(string));
        static AutomationProperty isBackgroundVisibleProperty = new AutomationProperty("IsBackgroundVisible", typeof(bool));

        #endregion

        #endregion

    }
}
