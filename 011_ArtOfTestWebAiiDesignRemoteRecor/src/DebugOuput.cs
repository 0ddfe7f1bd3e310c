// DebugOuput is declared in no file of the first commit: written from its callers, the proxy recording host (the
// stand-in of the recorder's host for local debugging, ProxyRecordingHost) and its entry point, which create it once,
// show it, append the host calls and the trace output to its text box (from any thread, through the form's own) and
// bring it to the front.
using System.Drawing;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    /// <summary>
    /// The proxy host's window: one read-only text box that fills it.
    /// </summary>
    public class DebugOuput : Form
    {
        internal RichTextBox richTextBox1;

        public DebugOuput()
        {
            richTextBox1 = new RichTextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                WordWrap = false
            };
            Controls.Add(richTextBox1);
            Text = "Remote Recorder Debug Output";
            ClientSize = new Size(640, 480);
        }
    }
}
