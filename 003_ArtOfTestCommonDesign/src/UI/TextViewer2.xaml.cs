/*
 * Shows a plain string inside ModalWindowFrame, with a link that copies the text to the clipboard,
 * and answers the frame's IModalUIContent queries. With showOkCancel false the footer has one OK
 * button labelled Close. With showOkCancel true the frame falls back to its default Cancel and OK
 * buttons. The viewer never vetoes an action and lets the frame be resized.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ArtOfTest.Common.Win32;
using System.Windows.Forms;
using UserControl = System.Windows.Controls.UserControl;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for TextViewer2.xaml
    /// </summary>
    public partial class TextViewer2 : UserControl, IModalUIContent
    {
        #region Members

        string title;
        bool showOkCancel;

        #endregion

        #region Ctor
        public TextViewer2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves the given text as the paragraph's only inline; the title and button choice are
        /// stored for the frame to read through the interface members.
        /// </summary>
        public TextViewer2(string text, string title, bool showOkCancel)
            : this()
        {
            Clear();
            this.title = title;
            SetTextContent(text);
            this.showOkCancel = showOkCancel;
        }

        #endregion

        #region Methods

        public void Clear()
        {
            ParaContent.Inlines.Clear();
        }

        public void SetTextContent(string content)
        {
            Clear();
            ParaContent.Inlines.Add(content);
        }

        public string GetTextContent()
        {
            // Reads the whole of TextArea's document from start to end, not only the paragraph's
            // inlines.
            TextRange range = new TextRange(TextArea.Document.ContentStart, TextArea.Document.ContentEnd);
            return range.Text;
        }
        #endregion
        #region IModalUIContent interface

        public string Title
        {
            get { return title; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            // Null makes ModalWindowFrame add its default Cancel and OK buttons.
            return showOkCancel ? null : new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.OK };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            // An empty string makes the frame label the button with its DialogResult name.
            return button == System.Windows.Forms.DialogResult.OK && !showOkCancel ? "Close" : string.Empty;
        }

        private void CopyToClipboardLink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(GetTextContent());
        }

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            // Returning false means no action is vetoed, so every button click or close ends the
            // dialog.
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public bool CanResize
        {
            get { return true; }
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion
    }
}
