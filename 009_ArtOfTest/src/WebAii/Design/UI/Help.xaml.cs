/*
 * Help button control. SetHelp looks up a topic by key and shows its tooltip, and pressing the
 * button opens that topic through the current orchestrator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class Help : UserControl
    {
        HelpInfo _helpTopic;
        #region ctor
        public Help()
        {
            InitializeComponent();
        }

        #endregion ctor

        private void btnHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Orchestrator.Current != null)
            {
                Orchestrator.Current.LoadHelpTopic(_helpTopic.Id);

            }
        }
        public void SetHelp(string key)
        {
            // A null or empty key keeps the previously set topic and its tooltip.
            if (!string.IsNullOrEmpty(key))
            {
                _helpTopic = Utils.GetHelp(key);
            }
            btnHelp.ToolTip = _helpTopic.Tooltip;
        }
    }
}
