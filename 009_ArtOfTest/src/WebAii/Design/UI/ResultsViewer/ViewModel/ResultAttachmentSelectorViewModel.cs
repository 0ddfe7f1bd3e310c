/*
 * Holds the email attachment type the user picks and checks each choice against the results view.
 * A command parameter string is parsed case-insensitively into EmailResultAttachmentType. The
 * can-execute check asks resultsView whether that type can be emailed. Executing the command
 * stores the type and enables the selector view's OK button, after which AttachmentType carries
 * the choice.
 */
using System;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI.ResultsViewer.ViewModel
{
    public class ResultAttachmentSelectorViewModel : ViewModelBase
    {
        private EmailResultAttachmentType attachmentType;

        private CommandHandler selectAttachmentType;
        private ResultAttachmentSelector view;
        private ResultsView resultsView;

        public ResultAttachmentSelectorViewModel(ResultAttachmentSelector view, ResultsView resultsView)
        {
            this.view = view;
            this.resultsView = resultsView;
        }

        internal EmailResultAttachmentType AttachmentType
        {
            get
            {
                return attachmentType;
            }
        }

        public CommandHandler SelectAttachmentType
        {
            get
            {
                // Created on first read and reused, so every binding shares one command instance.
                return selectAttachmentType ?? (selectAttachmentType = new CommandHandler(SelectAttachment, CanSelectAttachment));
            }
        }

        private void SelectAttachment(object param)
        {
            // The parse ignores case; a string naming no enum member makes Enum.Parse throw, and a
            // non-string parameter fails the cast.
            this.attachmentType = (EmailResultAttachmentType) Enum.Parse(typeof(EmailResultAttachmentType), (string) param, true);
            this.view.OnButtonStateChanged(DialogResult.OK, enabled: true);
        }

        private bool CanSelectAttachment(object param)
        {
            var result = (EmailResultAttachmentType) Enum.Parse(typeof(EmailResultAttachmentType), (string) param, true);
            // The same parameter decides availability, so a button bound with a given type string
            // is enabled only when the results view allows emailing that type.
            return resultsView.CanEmailResult(result);
        }
    }
}
