/*
 * Holds the data for one captured Silverlight command so that it can be handed on for translation.
 * Each constructor sets the command type and the first target, and may add one payload that fits
 * the command: a key, a character, a pair of text strings, or a mouse button. The drag/drop
 * points, offsets, second target, hold time, window data and flags are filled in later through
 * property setters. Nothing checks that the fields set match the type, so any field left unset
 * keeps its default value.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Silverlight;
using designTranslation = ArtOfTest.WebAii.Design.Translation;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Data for a special command to be translated
    /// by a WPF translator
    /// </summary>
    internal class SilverlightCommandEventArgs:EventArgs
    {
        /// <summary>
        /// Type and Target have only getters, so the type and first target set by the constructor
        /// cannot change afterwards.
        /// </summary>
        private designTranslation.Silverlight.SilverlightCapturedCommand.CommandType _type;
        private FrameworkElement _target;
        private FrameworkElement _target2;
        private System.Windows.Forms.Keys _keys;
        private char _keyChar;
        private string _typedString;
        private string _textContent;
        private System.Drawing.Point _originPoint;
        private System.Drawing.Point _destinationPoint;
        private System.Drawing.Point _offset1;
        private System.Drawing.Point _offset2;
        private int _heldFor;
        private System.Windows.Forms.MouseButtons _button;
        private DragDropWindowData _windowData;
        private bool _requiresConfirmation;
        /// <summary>
        /// This flag starts as true, while RequiresConfirmation starts as false; it only turns
        /// false when a caller sets it.
        /// </summary>
        private bool _validateMouseInApp = true;

        public SilverlightCommandEventArgs(designTranslation.Silverlight.SilverlightCapturedCommand.CommandType type,FrameworkElement target)
        {
            _type = type;
            _target = target;
        }
        /// <summary>
        /// Chains to the basic constructor so that the type and target are set first, and then adds
        /// the key payload.
        /// </summary>
        public SilverlightCommandEventArgs(designTranslation.Silverlight.SilverlightCapturedCommand.CommandType type, FrameworkElement target, System.Windows.Forms.Keys keys)
            : this(type, target)
        {
            _keys = keys;
        }
        public SilverlightCommandEventArgs(designTranslation.Silverlight.SilverlightCapturedCommand.CommandType type, FrameworkElement target, char keyChar)
            : this(type, target)
        {
            _keyChar = keyChar;
        }
        /// <summary>
        /// The text content and the typed text are kept in separate fields and are read back
        /// through TextContent and TypedText.
        /// </summary>
        public SilverlightCommandEventArgs(designTranslation.Silverlight.SilverlightCapturedCommand.CommandType type, FrameworkElement target, string textContent,string typed)
            : this(type, target)
        {
            _textContent = textContent;
            _typedString = typed;
        }
        public SilverlightCommandEventArgs(designTranslation.Silverlight.SilverlightCapturedCommand.CommandType type, FrameworkElement target, System.Windows.Forms.MouseButtons button)
            : this(type, target)
        {
            _button = button;
        }

        public FrameworkElement Target
        {
            get { return _target; }
        }
        /// <summary>
        /// Target2 stays null until a caller assigns it, because no constructor sets it.
        /// </summary>
        public FrameworkElement Target2
        {
            get { return _target2; }
            set { _target2 = value; }
        }
        public designTranslation.Silverlight.SilverlightCapturedCommand.CommandType Type
        {
            get { return _type; }
        }
        public System.Windows.Forms.Keys Keys
        {
            get { return _keys; }
            set { _keys = value; }
        }
        /// <summary>
        /// KeyChar is '\0' unless the char constructor was used.
        /// </summary>
        public char KeyChar
        {
            get { return _keyChar; }
        }
        public string TextContent
        {
            get { return _textContent; }
        }
        public string TypedText
        {
            get { return _typedString; }
        }
        public System.Drawing.Point DestinationPoint
        {
            get { return _destinationPoint; }
            set { _destinationPoint = value; }
        }
        public System.Drawing.Point OriginPoint
        {
            get { return _originPoint; }
            set { _originPoint = value; }
        }
        /// <summary>
        /// Offset1 and Offset2 stay at Point.Empty, that is (0,0), unless they are set.
        /// </summary>
        public System.Drawing.Point Offset1
        {
            get
            {
                return _offset1;
            }
            set
            {
                _offset1 = value;
            }
        }
        public System.Drawing.Point Offset2
        {
            get
            {
                return _offset2;
            }
            set
            {
                _offset2 = value;
            }
        }
        /// <summary>
        /// HeldFor is 0 unless a caller sets it; the code gives it no unit.
        /// </summary>
        public int HeldFor
        {
            get { return _heldFor; }
            set { _heldFor = value; }
        }
        public DragDropWindowData WindowData
        {
            get { return _windowData; }
            set { _windowData = value; }
        }
        public bool RequiresConfirmation
        {
            get { return _requiresConfirmation; }
            set { _requiresConfirmation = value; }
        }
        public bool ValidateMouseInApp
        {
            get { return _validateMouseInApp; }
            set { _validateMouseInApp = value; }
        }
        public System.Windows.Forms.MouseButtons Button
        {
            get { return _button; }
        }

        public override string ToString()
        {
            // The target must not be null, because _target.ToString() is called directly. The
            // doubled braces in the format string produce literal braces around the output.
            return string.Format("{{SilverlightCommandEventArgs {0} target:{1}}}", _type.ToString(), _target.ToString());                
        }
    }
}
