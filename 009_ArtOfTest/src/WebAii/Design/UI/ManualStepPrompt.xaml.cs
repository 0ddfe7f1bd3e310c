using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The prompt of a manual step: the step's description, and the tester's answer: "Pass" (OK) or
    /// "Fail" (Cancel) with a comment on the failure. The execution engine's pause dialog shows it
    /// with the comment hidden.
    /// </summary>
    public partial class ManualStepPrompt : ModalDialogContentBase
    {
        public ManualStepPrompt()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return "Manual step"; }
        }

        public override bool CanResize
        {
            get { return true; }
        }

        public override DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            return button == DialogResult.OK ? "Pass" : "Fail";
        }
    }
}
