// ProgressBox is declared in no file of the first commit: written from its caller, the source control binding dialog
// (BindProjectDialog), which shows it in a modal frame while it connects to the server.
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
    /// <summary>
    /// A running progress bar: work of unknown length goes on.
    /// </summary>
    internal class ProgressBox : UserControl
    {
        public ProgressBox()
        {
            var bar = new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30, Width = 300, Height = 20, Left = 10, Top = 10 };
            Controls.Add(bar);
            Width = 320;
            Height = 40;
        }
    }
}
