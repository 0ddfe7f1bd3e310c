using System;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// A user action on an element of the recorded page (a click, typing, a check, a selection, the mouse moving
    /// over it): the element, where the mouse was in the element, what the action carried (the text typed, the
    /// option selected) and the modifier keys held.
    /// </summary>
    internal class ElementEventArgs : EventArgs
    {
        ElementProxy _element;
        Point _clientMousePosition;
        object _data;
        Keys _modifierKeys;

        public ElementEventArgs(ElementProxy element, Point clientMousePosition, object data, Keys modifierKeys)
        {
            _element = element;
            _clientMousePosition = clientMousePosition;
            _data = data;
            _modifierKeys = modifierKeys;
        }

        public ElementProxy Element
        {
            get { return _element; }
        }

        public Point ClientMousePosition
        {
            get { return _clientMousePosition; }
        }

        public object Data
        {
            get { return _data; }
        }

        public Keys GetModifierKeys()
        {
            return _modifierKeys;
        }
    }
}
