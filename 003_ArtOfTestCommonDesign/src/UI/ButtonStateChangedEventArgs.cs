/*
 * Carries which dialog button an IModalUIContent wants enabled or disabled; ModalWindowFrame finds
 * the footer button whose name matches the DialogResult and sets its IsEnabled.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.Common.Design.UI
{
    public class ButtonStateChangedEventArgs : EventArgs
    {
        DialogResult _button;
        bool _enabled;

        public ButtonStateChangedEventArgs(DialogResult button, bool enabled)
        {
            _button = button;
            _enabled = enabled;
        }

        public DialogResult Button { get { return _button; } }

        public bool Enabled { get { return _enabled; } }
    }
}
