using System;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design;
using System.Drawing;
using ArtOfTest.WebAii.Design.EventArguments;
using System.Windows.Forms;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Translation.Silverlight
{
    /// <summary>
    /// A single user action captured from a Silverlight application. Which fields mean anything
    /// depends on Type; the rest keep their default values.
    /// </summary>
    public class SilverlightCapturedCommand : CapturedCommand
    {



        #region Enums

        /// <summary>
        /// Silverlight command types
        /// </summary>
        public enum CommandType
        {
            /// <summary>
            /// None
            /// </summary>
            None,
            /// <summary>
            /// Elements::Mouse::Click command.
            /// </summary>
            Click,
            /// <summary>
            /// Elements::Mouse::DoubleClick command.
            /// </summary>
            DoubleClick,
            /// <summary>
            /// Elements::Mouse::MouseDown command.
            /// </summary>
            MouseDown,
            /// <summary>
            /// Elements::Mouse::MouseUp command.
            /// </summary>
            MouseUp,
            /// <summary>
            /// Elements::Selector::SetValue command.
            /// </summary>
            SetText,
            /// <summary>
            /// Browser::Element::KeyDown command.
            /// </summary>
            KeyDown,
            /// <summary>
            /// Browser::Element::KeyPress command.
            /// </summary>
            KeyPress,
            /// <summary>
            /// Browser::Element::KeyUp command.
            /// </summary>
            KeyUp,
            /// <summary>
            /// Elements::Mouse::DragDrop command.
            /// </summary>
            DragDrop,
            /// <summary>
            /// The pre mouse down command.
            /// </summary>
            PreMouseDown,
            /// <summary>
            /// The pre mouse up command.
            /// </summary>
            PreMouseUp

        }

        #endregion // Enums

        #region Fields

        private CommandType _slCommandType;
        private string _setTextContent;
        private string _typedText;
        private Keys _key;
        private char _keyChar;
        private Point _dragDropOriginPoint;
        private Point _dragDropDestinationPoint;
        private int _heldFor;
        private bool _validateMouseInApp;
        private MouseButtons _button;


        #endregion

        #region Constructors

        /// <summary>
        /// Used for commands built in code. Offsets, the second target and window data stay null,
        /// and every captured field keeps its default value.
        /// </summary>
        internal SilverlightCapturedCommand(CommandType type, FrameworkElement element) :
            base(new SilverlightCommandType(), element, null, null, null, null, null)
        {
            _slCommandType = type;
        }

        internal SilverlightCapturedCommand(SilverlightCommandEventArgs e)
            :
            base(
                new SilverlightCommandType(),
                e.Target,
                e.Offset1 == Point.Empty ? null : new ActionPoint(e.Offset1),
                e.Target2 == null ? null : e.Target2,
                e.Offset2 == Point.Empty ? null : new ActionPoint(e.Offset2), null,
                e.WindowData)
        {
            _setTextContent = e.TextContent;
            _typedText = e.TypedText;
            _key = e.Keys;
            _keyChar = e.KeyChar;
            _dragDropDestinationPoint = e.DestinationPoint;
            _dragDropOriginPoint = e.OriginPoint;
            _heldFor = e.HeldFor;
            _slCommandType = e.Type;
            RequiresConfirmation = e.RequiresConfirmation;
            _validateMouseInApp = e.ValidateMouseInApp;
            _button = e.Button;
            // When the event carries no data, the capture time is stored instead.
            if (Data == null)
                Data = DateTime.Now;
        }

        #endregion

        /// <summary>
        /// Builds a command whose command type carries the given category, rather than the default
        /// Silverlight category.
        /// </summary>
        internal SilverlightCapturedCommand(CommandCategoryType type, FrameworkElement element, object data) :
            base(new SilverlightCommandType(type), element, null, null, null, null, data)
        {

        }

        #region Properties

        /// <summary>
        /// The captured text of a setText command.
        /// </summary>
        public string TextContent
        {
            get { return _setTextContent; }
        }

        /// <summary>
        /// Gets the typed text.
        /// </summary>
        /// <value>The typed text.</value>
        public string TypedText
        {
            get { return _typedText; }
        }

        /// <summary>
        /// The destination point (for dragDrop).
        /// </summary>
        public Point DestinationPoint
        {
            get { return _dragDropDestinationPoint; }
        }

        /// <summary>
        /// The origin point (for dragDrop).
        /// </summary>
        public Point OriginPoint
        {
            get { return _dragDropOriginPoint; }
        }

        /// <summary>
        /// Gets the duration of the held.
        /// </summary>
        /// <value>The held for.</value>
        public int HeldFor
        {
            get { return _heldFor; }
        }

        /// <summary>
        /// Command type.
        /// </summary>
        public CommandType Type
        {
            get { return _slCommandType; }
        }

        /// <summary>
        /// The "character" of the key used with the key stroke.
        /// </summary>
        public char KeyChar
        {
            get { return _keyChar; }
        }

        /// <summary>
        /// The key used with the key stroke.
        /// </summary>
        public Keys Key
        {
            get { return _key; }
        }

        /// <summary>
        /// If set to true, the mouseOver event will validate that the mouse is in the application.
        /// </summary>
        public bool ValidateMouseInApp
        {
            get { return _validateMouseInApp; }
            set { _validateMouseInApp = value; }
        }

        /// <summary>
        /// The mouse button held down during a "held down" action
        /// </summary>
        public MouseButtons Button
        {
            get { return _button; }
        }

        #endregion // Properties

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }
    }
}
