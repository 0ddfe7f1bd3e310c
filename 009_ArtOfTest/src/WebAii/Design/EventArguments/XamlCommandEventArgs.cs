using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Controls.Xaml;

    class XamlCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Empty unless the overload that takes a screen rectangle is used.
        /// </summary>
        System.Drawing.Rectangle _elementScreenRect = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// Defaults to true, so clicks are checked against the app's boundaries unless a caller
        /// clears this.
        /// </summary>
        bool _validateMouseInApp = true;

        /// <summary>
        /// Every other constructor chains to this one, so type and target are always set.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, IFrameworkElement target)
        {
            _type = type;
            _target = target;
        }
        /// <summary>
        /// The concrete element is upcast so this overload can share the core constructor; Target2
        /// is not filled in here.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, ArtOfTest.WebAii.Silverlight.FrameworkElement target, System.Windows.Forms.Keys keys)
            : this(type, (IFrameworkElement)target)
        {
            _keys = keys;
        }
        /// <summary>
        /// Keeps the character typed, separate from the virtual Keys value.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, ArtOfTest.WebAii.Silverlight.FrameworkElement target, char keyChar)
            : this(type, (IFrameworkElement)target)
        {
            _keyChar = keyChar;
        }
        /// <summary>
        /// Holds both the text box contents and the string typed into it, for text entry commands.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, IFrameworkElement target, 
            string textContent, string typed): this(type, target)
        {
            _textContent = textContent;
            _typedString = typed;
        }
        /// <summary>
        /// Keeps the mouse button for click and double-click commands.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, IFrameworkElement target,
            System.Windows.Forms.MouseButtons button)
            : this(type, target)
        {
            _button = button;
        }
        /// <summary>
        /// Chains through the button overload so type, target and button are set before the
        /// rectangle.
        /// </summary>
        public XamlCommandEventArgs(Translation.Silverlight.XamlCapturedCommand.CommandKind type, IFrameworkElement target,
           System.Windows.Forms.MouseButtons button, System.Drawing.Rectangle elementScreenRect)
            : this(type, target, button)
        {
            _elementScreenRect = elementScreenRect;
        }
        public IFrameworkElement Target
        {
            get { return _target; }
        }

        ArtOfTest.WebAii.Silverlight.FrameworkElement _target2;
        /// <summary>
        /// Settable separately from Target and never filled in by any constructor here.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.FrameworkElement Target2
        {
            get { return _target2; }
            set { _target2 = value; }
        }
        public Translation.Silverlight.XamlCapturedCommand.CommandKind Type
        {
            get { return _type; }
        }
        /// <summary>
        /// Keys that where pressed in Mouse/KeyPress
        /// </summary>
        public System.Windows.Forms.Keys Keys
        {
            get
            {
                return _keys;
            }
            set
            {
                _keys = value;
            }
        }
        /// <summary>
        /// Default char '\0' unless the keyChar overload was used.
        /// </summary>
        public char KeyChar
        {
            get { return _keyChar; }
        }

        /// <summary>
        /// The text content of a TextBox and associated class
        /// </summary>
        public string TextContent
        {
            get { return _textContent; }
        }

        /// <summary>
        /// The string that was typed
        /// </summary>
        public string TypedText
        {
            get { return _typedString; }
        }

        /// <summary>
        /// Contains ending the destination point from a drag and drop
        /// </summary>
        public System.Drawing.Point DestinationPoint
        {
            // Drag-and-drop and spin-button points are set after construction, and all default to
            // Point.Empty (0,0).
            get { return _destinationPoint; }
            set { _destinationPoint = value; }
        }
        /// <summary>
        /// Containes the initial starting point of a drag and drop
        /// </summary>
        public System.Drawing.Point OriginPoint
        {
            get
            {
                return _originPoint;
            }
            set
            {
                _originPoint = value;
            }
        }
        /// <summary>
        /// The first offset used to identify vertical movement in a spin button's value
        /// </summary>
        public System.Drawing.Point Offset1
        {
            get { return _offset1; }
            set { _offset1 = value; }
        }
        /// <summary>
        /// The second offset used to identify upward or downward movement in a spin button's value
        /// </summary>
        public System.Drawing.Point Offset2
        {
            get { return _offset2; }
            set { _offset2 = value; }
        }
        /// <summary>
        /// Amount of time that a button was held down
        /// </summary>
        public int HeldFor
        {
            // A plain int with no unit conversion here; zero unless it is set.
            get { return _heldFor; }
            set { _heldFor = value; }
        }
        /// <summary>
        /// Content for Window detection of the Document Well
        /// </summary>
        public ArtOfTest.Common.Design.DragDropWindowData WindowData
        {
            get { return _windowData; }
            set { _windowData = value; }
        }
        /// <summary>
        /// True if the command requires confirmation
        /// </summary>
        public bool RequiresConfirmation
        {
            get { return _requiresConfirmation; }
            set { _requiresConfirmation = value; }
        }
        /// <summary>
        /// True if the click should be validated against the app's boundaries
        /// </summary>
        public bool ValidateMouseInApp
        {
            // Clearing this lets a click outside the app's boundaries through without that check.
            get { return _validateMouseInApp; }
            set { _validateMouseInApp = value; }
        }
        /// <summary>
        /// Fields declared below the properties; value-type fields default to zero or false when
        /// not set by a constructor.
        /// </summary>
        IFrameworkElement _target;
        Translation.Silverlight.XamlCapturedCommand.CommandKind _type;
        System.Windows.Forms.Keys _keys;
        char _keyChar;
        string _typedString;
        string _textContent;
        System.Drawing.Point _originPoint;
        System.Drawing.Point _destinationPoint;
        System.Drawing.Point _offset1;
        System.Drawing.Point _offset2;
        int _heldFor;
        System.Windows.Forms.MouseButtons _button;
        ArtOfTest.Common.Design.DragDropWindowData _windowData;
        bool _requiresConfirmation;

        /// <summary>
        /// The button that was clicked during the mouse down or double click event
        /// </summary>
        public System.Windows.Forms.MouseButtons Button
        {
            get
            {
                return _button;
            }
        }

        /// <summary>
        /// The screen rectangle of the target element
        /// </summary>
        public System.Drawing.Rectangle ElementScreenRect
        {
            get
            {
                return _elementScreenRect;
            }
        }

        /// <summary>
        /// This turns the args into a string for debuging purposes
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The doubled braces print literal braces, giving output such as
            // "{SilverlightCommandEventArgs Click target:...}". The target is assumed to be
            // non-null.
            return string.Format("{{SilverlightCommandEventArgs {0} target:{1}}}",
                this._type.ToString(), this._target.ToString());
        }
    }
}
