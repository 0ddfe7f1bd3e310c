/*
 * Carries the outcome of closing a hosted document to event handlers: the dialog result, the
 * action type, the hosted content and a live flag, all set once in the constructor and exposed
 * read-only.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using Control = System.Windows.Controls.Control;
namespace ArtOfTest.WebAii.Design.UI.DocumentUIHost
{
    class DocumentUIClosedEventArgs : EventArgs
    {
        // Member variables
        DialogResult _result;
        HostDocumentActionType _action;
        /// <summary>
        /// Control is the WPF control through the alias above, because System.Windows.Forms and
        /// System.Windows.Controls both declare a Control type.
        /// </summary>
        Control _hostedContent;
        bool _isLive;

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentUIClosedEventArgs(DialogResult result,
                                        HostDocumentActionType action,
                                        Control hostedContent,
                                        bool isLive)
        {
            _result = result;
            _action = action;
            _hostedContent = hostedContent;
            _isLive = isLive;
        }

        // Properties
        public DialogResult Result { get { return _result; } }
        public HostDocumentActionType Action { get { return _action; } }
        public Control HostedContent { get { return _hostedContent; } }
        public bool IsLive { get { return _isLive; } }


    }
}
