/*
 * Windows Forms container that hosts a WPF control in its ElementHost, with OK and Cancel buttons
 * below it. LoadUI must run before either button is clicked, since both handlers call into the
 * document it stores. Each button follows the same sequence: it asks the document through
 * OnPrePrompt whether to stop the default handling, raises DocumentClosed only if it did not, then
 * always calls OnPostPrompt with that answer.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Design.UI.DocumentUIHost
{
    internal partial class DocumentUIHostContainer : System.Windows.Forms.UserControl
    {
        HostDocumentActionType _action;
        System.Windows.Controls.Control _content;
        IDesignerDocumentUI _designerDocument;
        public event EventHandler<DocumentUIClosedEventArgs> DocumentClosed;

        public DocumentUIHostContainer()
        {
            InitializeComponent();          
        }
        public void LoadUI(System.Windows.Controls.Control control, HostDocumentActionType action)
        {
            _content = control;
            // Only controls implementing IDesignerDocumentUI are accepted; any other control
            // throws before the host or the stored action change.
            _designerDocument = control as IDesignerDocumentUI;
            if (_designerDocument == null)
            {
                throw new ArgumentException("The content control you are trying to load does not implement the 'IDesignerDocumentUI' interface.");
            }
            _designerDocument.Action = action;
            elementHost1.Child = control;
            elementHost1.BackColorTransparent = false;
            elementHost1.BringToFront();
            _action = action;
            
            // Hosting a document also asks the running orchestrator, if there is one, to make its
            // recording surface available.
            if (Orchestrator.Current != null)
            {
                Orchestrator.Current.MakeRecordingSurfaceAvailable();
            }
        }
     

        private void _uiOKBtn_Click(object sender, EventArgs e)
        {
            bool preventDefault = _designerDocument.OnPrePrompt(DialogResult.OK);
            if (preventDefault == false)
            {
                if (DocumentClosed != null)
                {
                    // Only a FindParamPresenter supplies its IsLive flag to the event; every other
                    // document reports false.
                    if (_designerDocument is FindParamPresenter)
                    {
                        DocumentClosed(this, new DocumentUIClosedEventArgs(DialogResult.OK, this._action, _content, (this._designerDocument as FindParamPresenter).IsLive));
                    }
                    else
                    {
                        DocumentClosed(this, new DocumentUIClosedEventArgs(DialogResult.OK, this._action, _content, false));
                    }
                }
            }

            // Runs even when the close was prevented, so the document learns the outcome either
            // way.
            _designerDocument.OnPostPrompt(DialogResult.OK, preventDefault);

        }

        private void _uiCancelBtn_Click(object sender, EventArgs e)
        {
            bool preventDefault = _designerDocument.OnPrePrompt(DialogResult.Cancel);
            if (preventDefault == false)
            {
                if (DocumentClosed != null)
                {
                    if (_designerDocument is FindParamPresenter)
                    {
                        DocumentClosed(this, new DocumentUIClosedEventArgs(DialogResult.Cancel, this._action, _content, (this._designerDocument as FindParamPresenter).IsLive));
                    }
                    else
                    {
                        DocumentClosed(this, new DocumentUIClosedEventArgs(DialogResult.Cancel, this._action, _content, false));
                    }
                }
                
            }
            _designerDocument.OnPostPrompt(DialogResult.Cancel, preventDefault);

        }

    }

}
