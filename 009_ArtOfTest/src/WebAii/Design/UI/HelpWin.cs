/*
 * A 16x16 help icon that, when clicked, opens the help topic for its HelpKey through the current
 * Orchestrator.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class HelpWin : UserControl
    {
        private HelpInfo _helpInfo;
        public HelpWin()
        {
            InitializeComponent();

            if (!String.IsNullOrEmpty(HelpKey))
            {
                _helpInfo = Utils.GetHelp(HelpKey);
            }
        }

        public string HelpKey { get; set; }

        private void helpButton_Click(object sender, EventArgs e)
        {
            // The help entry is looked up on the first click with a non-empty HelpKey and cached;
            // nothing opens without an entry or an Orchestrator.
            if (_helpInfo == null && !String.IsNullOrEmpty(HelpKey))
            {
                _helpInfo = Utils.GetHelp(HelpKey);
            }

            if (Orchestrator.Current != null && _helpInfo != null)
            {
                Orchestrator.Current.LoadHelpTopic(_helpInfo.Id);
            }
        }
    }
}
