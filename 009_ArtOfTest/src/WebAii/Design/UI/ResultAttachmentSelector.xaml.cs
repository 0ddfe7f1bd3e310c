using System.Windows.Forms;
using ArtOfTest.WebAii.Design.UI.ResultsViewer.ViewModel;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The dialog that asks in which format a result is e-mailed (declared in no file of the first commit; written from
    /// the results view, which opens it, and its model ResultAttachmentSelectorViewModel): a format is picked (those the
    /// results view can't give now are disabled), then OK.
    /// </summary>
    public partial class ResultAttachmentSelector : ModalDialogContentBase
    {
        private readonly ResultAttachmentSelectorViewModel model;

        public ResultAttachmentSelector(ResultsView resultsView)
        {
            InitializeComponent();
            model = new ResultAttachmentSelectorViewModel(this, resultsView);
            DataContext = model;
        }

        /// <summary>
        /// The format picked.
        /// </summary>
        internal EmailResultAttachmentType AttachmentType
        {
            get { return model.AttachmentType; }
        }

        public override string Title
        {
            get { return "E-mail Result"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.OK, DialogResult.Cancel };
        }

        public override void InitializeButtonStates()
        {
            // OK waits for a format.
            OnButtonStateChanged(DialogResult.OK, false);
        }
    }
}
