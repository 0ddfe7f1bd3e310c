using System;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// How a comment is shown: the highlight of the commented text, and the balloon's border and
    /// background. Handlers of the rich-text box's CommentShowing event may change them.
    /// </summary>
    public class CommentAppearanceSettings
    {
        public CommentAppearanceSettings()
        {
            this.HighlightColor = Color.FromArgb(255, 255, 236, 170);
            this.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 214, 170, 60));
            this.BackgroundBrush = new SolidColorBrush(Color.FromArgb(255, 255, 248, 220));
        }

        public Color HighlightColor { get; set; }

        public Brush BorderBrush { get; set; }

        public Brush BackgroundBrush { get; set; }
    }

    /// <summary>
    /// Data of the event raised before a comment is shown.
    /// </summary>
    public class CommentShowingEventArgs : EventArgs
    {
        public CommentShowingEventArgs(Comment comment, CommentAppearanceSettings appearanceSettings)
        {
            this.Comment = comment;
            this.AppearanceSettings = appearanceSettings;
        }

        public Comment Comment { get; private set; }

        public CommentAppearanceSettings AppearanceSettings { get; set; }
    }
}
