/*
 * Reads a window title made of three named text blocks, Title, Divider and ApplicationName. Each
 * block is looked up again on every access.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
{
    /// <summary>
    /// Find a WindowTitle telerik control.
    /// </summary>
    public class WindowTitle : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IWindowTitle
    {
        public WindowTitle()
        {
        }

        #region Public Properties

        public override string Text
        {
            // Joins the three parts with single spaces, so "Doc1", "-" and "App" give "Doc1 -
            // App".
            get { return Title + ' ' + Divider + ' ' + ApplicationName; }
        }

        public string Title
        {
            get { return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("Title").Text; }
        }

        public string Divider
        {
            get { return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("Divider").Text; }
        }

        public string ApplicationName
        {
            get { return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("ApplicationName").Text; }
        }

        #endregion
    }
}
