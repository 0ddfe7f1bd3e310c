/*
 * Code-behind for a rich text editing view around the cellEditor control. The constructor
 * subscribes to the editor's bold, italic and underline toggle commands so the matching toggle
 * buttons mirror the editor's toggle state. The view raises Done when its close button is clicked
 * and TextChanged after every key release in the editor. HtmlString is a bindable string property
 * whose change callback does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows.Documents.RichTextBoxCommands;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for RichTextBoxView.xaml
    /// </summary>
    public partial class RichTextBoxView : UserControl
    {
        
       public string HtmlString
        {
            get { return (string)this.GetValue(HtmlStringProperty); }
            set { this.SetValue(HtmlStringProperty, value); }
        }

        public static readonly DependencyProperty HtmlStringProperty = DependencyProperty.Register(
          "HtmlString", typeof(string), typeof(RichTextBoxView), new PropertyMetadata(OnHtmlStringChanged));

        private static void OnHtmlStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public RichTextBoxView()
        {
            InitializeComponent();
            BindEditorCommands();        
        }

        public event EventHandler Done;

        protected virtual void OnDone()
        {
            if (Done != null)
            {
                Done(this, new EventArgs());
            }
        }

        void ToggleCommand_ToggleStateChanged(object sender, StylePropertyChangedEventArgs<bool> e)
        {
            // All three commands share this handler, so the sender's type picks which button gets
            // the new state.
            if (sender is ToggleBoldCommand)
                toggleBold.IsChecked = e.NewValue;
            else if (sender is ToggleItalicCommand)
                toggleItalic.IsChecked = e.NewValue;
            else if (sender is ToggleUnderlineCommand)
                toggleUnderline.IsChecked = e.NewValue;
        }

        /// <summary>
        /// Each call adds the handlers again; the constructor already calls it once.
        /// </summary>
        public void BindEditorCommands()
        {
            cellEditor.Commands.ToggleBoldCommand.ToggleStateChanged += ToggleCommand_ToggleStateChanged;
            cellEditor.Commands.ToggleItalicCommand.ToggleStateChanged += ToggleCommand_ToggleStateChanged;
            cellEditor.Commands.ToggleUnderlineCommand.ToggleStateChanged += ToggleCommand_ToggleStateChanged;
        }

        public event EventHandler TextChanged;

        protected virtual void OnTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, new EventArgs());
            }
        }

        private void closeEditor_Click(object sender, RoutedEventArgs e)
        {
            OnDone();
        }

        private void cellEditor_KeyUp(object sender, KeyEventArgs e)
        {
            // Marking the key event handled stops it from bubbling further to parent elements;
            // every key release, including ones that change no text, raises TextChanged.
            e.Handled = true;
            OnTextChanged();
        }
    }
}
