/*
 * Reads a window title made of three named TextBlocks, Title, Divider and ApplicationName, and
 * joins them into one string. Each TextBlock is looked up again on every read.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type WindowTitle.
    /// </summary>
    public class WindowTitle : ArtOfTest.WebAii.Silverlight.UI.Control, IWindowTitle
    {
        /// <summary>
        /// Gets window title text.
        /// </summary>
        public override string Text
        {
            get
            {
                // The parts are joined with single spaces: Title "Doc1", Divider "-" and
                // ApplicationName "Editor" give "Doc1 - Editor". An empty part still keeps its
                // spaces, so an empty Divider gives "Doc1  Editor".
                return Title + ' ' + Divider + ' ' + ApplicationName;
            }
        }

        public string Title
        {
            get
            {
                return this.Find.ByName<TextBlock>("Title").Text;
            }
        }

        public string Divider
        {
            get
            {
                return this.Find.ByName<TextBlock>("Divider").Text;
            }
        }

        public string ApplicationName
        {
            get
            {
                return this.Find.ByName<TextBlock>("ApplicationName").Text;
            }
        }
    }
}
