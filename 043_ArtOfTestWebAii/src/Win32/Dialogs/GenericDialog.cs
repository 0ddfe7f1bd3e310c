using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Any dialog window known by its title (whole or its beginning) and, optionally, a text that
    /// one of its child windows shows. It is handled by clicking the button with ButtonId, else the
    /// button whose caption holds ButtonText, else by closing the window.
    /// </summary>
    public class GenericDialog : BaseDialog, IDialog
    {
        private readonly string _title;
        private readonly bool _partialTitle;
        private readonly string _childWindowTextContent;

        public GenericDialog(Browser parentBrowser, string dialogTitle, bool partialTitle)
            : this(parentBrowser, dialogTitle, partialTitle, string.Empty)
        {
        }

        public GenericDialog(Browser parentBrowser, string dialogTitle, bool partialTitle, string childWindowTextContent)
            : base(parentBrowser, DialogButton.CLOSE)
        {
            _title = dialogTitle;
            _partialTitle = partialTitle;
            _childWindowTextContent = childWindowTextContent;
            ButtonId = -1;
            ButtonText = string.Empty;
        }

        /// <summary>
        /// The control ID of the button to click; -1 for none.
        /// </summary>
        public int ButtonId { get; set; }

        /// <summary>
        /// A part of the caption of the button to click (when ButtonId is -1); empty for none.
        /// </summary>
        public string ButtonText { get; set; }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitleAndTextContent(dialogs, _title, !_partialTitle, _childWindowTextContent);
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
                return;
            }

            try
            {
                if (ButtonId >= 0)
                {
                    new Button(Window, ButtonId).Click();
                }
                else if (!string.IsNullOrEmpty(ButtonText))
                {
                    new Button(Window, ButtonText, true).Click();
                }
                else
                {
                    Window.Close();
                }
                CurrentState = DialogCurrentState.Handled;
            }
            catch (Exception ex)
            {
                CurrentState = DialogCurrentState.InError;
                ErrorText = ex.Message;
            }
        }
    }
}
