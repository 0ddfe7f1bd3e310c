/*
 * Sends everything written to System.Diagnostics.Trace into an in-memory buffer and shows it in a
 * modal log window. CreateListeners builds a StringBuilder, a StringWriter over it, and a
 * TextWriterTraceListener over that writer, and adds the listener to the global Trace.Listeners.
 * Flush copies the buffer into the rich text box. Clearing closes and removes the old listener,
 * then builds new ones, so the log starts again empty.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO;
using System.Diagnostics;
using System.Windows.Threading;
using ArtOfTest.Common.Design.UI;
using System.Windows.Controls.Primitives;
using Telerik.TestStudio;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for Output.xaml
    /// </summary>
    public partial class Output : UserControl, IModalUIContent
    {
        /// <summary>
        /// These three objects are replaced together by CreateListeners: the listener writes
        /// through the writer into this builder.
        /// </summary>
        private StringBuilder sb;
        private TextWriter writer;
        private TextWriterTraceListener w;

        public Output()
        {
            CreateListeners();
        }

        public void Flush()
        {
            // The box is cleared first, so each Flush shows the whole buffer once instead of
            // adding to it.
            OutputLog.Document.Blocks.Clear();
            OutputLog.AppendText(sb.ToString());

        }

        #region IModalUIContent Members

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Application Log"; }
        }

        #endregion

        private void CopyLogButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the full buffer, including text traced after the last Flush that the box does
            // not yet show.
            Clipboard.SetData(DataFormats.Text, sb.ToString());
        }

        private void ClearLogButton_Click(object sender, RoutedEventArgs e)
        {
            this.OutputLog.Document.Blocks.Clear();
            // The old listener is closed and removed from Trace before a new one is added, so
            // later trace calls go only to the new buffer.
            w.Close();
            writer.Close();
            Trace.Listeners.Remove(w);
            CreateListeners();
        }

        #region IModalUIContent Members


        public bool CanResize
        {
            get { return true; }
        }

        #endregion

        private void CreateListeners()
        {
            sb = new StringBuilder();
            writer = new StringWriter(sb);

            InitializeComponent();

            w = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(w);
        }

        #region IModalUIContent Members


        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        #endregion

        #region IModalUIContent Members


        public event ButtonStateChangedEventHandler ButtonStateChanged;
        
        #endregion

        #region IModalUIContent Members


        public void InitializeButtonStates()
        {
           
        }

        #endregion
    }
}
