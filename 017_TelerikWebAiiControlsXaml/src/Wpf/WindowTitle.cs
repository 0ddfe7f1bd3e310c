using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for WindowTitle.
    /// </summary>    
    public class WindowTitle : Control, IWindowTitle
    {
        /// <summary>
        /// Constructs a WindowTitle wrapper by passing its reference.
        /// </summary>
        public WindowTitle()
        { }

        /// <summary>
        /// Gets the Text of 'Title', 'Divider' and 'ApplicationName' separated by spaces
        /// </summary>
        public string Text
        {
            get
            {
                // Any null part becomes empty, so the separators remain. For example, "Doc", "-",
                // "App" gives "Doc - App".
                return Title + ' ' + Divider + ' ' + ApplicationName;
            }
        }

        /// <summary>
        /// Gets the Text of Title TextBlock
        /// </summary>
        public string Title
        {
            get
            {
                // Throws if the template has no TextBlock named Title; Divider and ApplicationName
                // below behave the same way.
                return Find.ByName<TextBlock>("Title").Text;
            }
        }

        /// <summary>
        /// Gets the Text of Divider TextBlock
        /// </summary>
        public string Divider
        {
            get
            {
                return Find.ByName<TextBlock>("Divider").Text;
            }
        }

        /// <summary>
        /// Gets the Text of ApplicationName TextBlock
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return Find.ByName<TextBlock>("ApplicationName").Text;
            }
        }
    }
}
