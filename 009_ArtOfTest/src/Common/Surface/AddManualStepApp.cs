using System;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Menu command that adds a manual step to the test: it asks for the step's description (EnterCommentUI in its
    /// manual step form, in the designer's modal window over the recorder's host) and hands a non-empty one to the
    /// recording manager.
    /// </summary>
    internal class AddManualStepApp : MenuCommandApp
    {
        public AddManualStepApp()
            : base("button08", "Add Manual Step")
        {
        }

        public override bool Execute()
        {
            EnterCommentUI prompt = new EnterCommentUI(true);
            if (ModalWindow.Show(prompt, Menu.Manager.HostId) == System.Windows.Forms.DialogResult.OK
                && !String.IsNullOrEmpty(prompt.CommentText.Text))
            {
                Menu.Manager.AddManualStep(prompt.CommentText.Text);
            }
            return false;
        }
    }
}
