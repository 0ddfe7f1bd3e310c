/*
 * A templated control that shows a Comment's body in the RadRichTextBox its template names
 * CommentRichTextBox. The body is handed to that box either in OnApplyTemplate, when a comment was
 * set first, or in OnCommentChanged, when the comment changes after the template is applied. Until
 * the template is applied, CommentRichTextBox is null and FocusComment does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI.Annotations
{
    /// <summary>
    /// Represents a visual element for display of document comment.
    /// </summary>
    [TemplatePart(Name = CommentRichTextBoxName, Type = typeof(RadRichTextBox))]
    public class CommentBalloon : Control
    {
        public const string CommentRichTextBoxName = "CommentRichTextBox";

        /// <summary>
        /// Registered without metadata, so it defaults to false until set or bound.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(CommentBalloon), null);

        private RadRichTextBox commentRichTextBox;
        private Comment comment;

        static CommentBalloon()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CommentBalloon), new FrameworkPropertyMetadata(typeof(CommentBalloon)));
        }

        public CommentBalloon()
        {
        }

        public CommentBalloon(Comment comment)
            : this()
        {
            this.Comment = comment;
        }

        public Comment Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                // Assigning the same reference does nothing, so the body is not reassigned to the
                // rich text box.
                if (this.comment != value)
                {
                    this.comment = value;
                    this.OnCommentChanged();
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetValue(CommentBalloon.IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(CommentBalloon.IsReadOnlyProperty, value);
            }
        }

        internal RadRichTextBox CommentRichTextBox
        {
            get
            {
                return this.commentRichTextBox;
            }
        }

        /// <summary>
        /// Set and cleared by the comment provider's focus handlers and reset when the balloon is
        /// reused; UpdateUIElement reads it before calling FocusComment.
        /// </summary>
        internal bool HasReceivedFocus { get; set; }

        internal virtual void SetDefaultStyleKey()
        {
            Theme theme = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(CommentBalloon));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(CommentBalloon));
        }

        private void OnCommentChanged()
        {
            // Before the template is applied there is no rich text box yet; OnApplyTemplate
            // attaches the body later.
            if (this.commentRichTextBox != null)
            {
                this.commentRichTextBox.Document = this.comment.Body;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without a RadRichTextBox part named CommentRichTextBox leaves the field
            // null, and every later use of it becomes a no-op.
            this.commentRichTextBox = this.GetTemplateChild(CommentBalloon.CommentRichTextBoxName) as RadRichTextBox;
            if (this.Comment != null && this.commentRichTextBox != null)
            {
                commentRichTextBox.Padding = new Thickness(0);
                this.commentRichTextBox.Document = this.Comment.Body;
            }
        }

        internal void FocusComment()
        {
            if (this.commentRichTextBox != null)
            {
                this.commentRichTextBox.Focus();
            }
        }
    }
}
