/*
 * Represents one user action captured in a Silverlight application, such as a click, key event,
 * text entry or drag-and-drop. It stores the kind in CommandKind and the details that matter for
 * that kind. The main constructor copies every field from a XamlCommandEventArgs, and the other
 * two build commands with only a kind or a category, an element and optional data. XamlCommandType
 * supplies the command category to the base class, and both classes report the Silverlight
 * technology.
 */
using System;
using ArtOfTest.Common.Design;
using System.Drawing;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.Translation.Silverlight
{
    using Keys = System.Windows.Forms.Keys;
    using MouseButtons = System.Windows.Forms.MouseButtons;
    using CommandCategoryType = ArtOfTest.Common.Design.CommandCategoryType;

    public class XamlCapturedCommand : CapturedCommand
    {
        XamlCapturedCommand.CommandKind _slCommandType;

        string _setTextContent;
        string _typedText;
      
        Keys _key;
        char _keyChar;
     
        Point _dragDropOriginPoint;
        Point _dragDropDestinationPoint;
        int _heldFor;
        bool _validateMouseInApp;
        MouseButtons _button;


        /// <summary>
        /// Passes no action points, no second target and no data, so every Silverlight-specific
        /// detail keeps its default value.
        /// </summary>
        internal XamlCapturedCommand(CommandKind type, FrameworkElement element )
            : base( new XamlCommandType(), element,null,null,null,null, null )
        {
            _slCommandType = type;
        }

        /// <summary>
        /// An empty Offset1 gives no first action point, while Offset2 is always wrapped, even when
        /// it is empty.
        /// </summary>
        internal XamlCapturedCommand(XamlCommandEventArgs e)
            : base(new XamlCommandType(), e.Target, e.Offset1 == Point.Empty ? null : new ActionPoint(e.Offset1), e.Target2, new ActionPoint(e.Offset2), null,e.WindowData)
        {
            _setTextContent = e.TextContent;
            
            _typedText = e.TypedText;
            _key = e.Keys;
            _keyChar = e.KeyChar;

            _dragDropDestinationPoint = e.DestinationPoint;
            _dragDropOriginPoint = e.OriginPoint;
            _heldFor = e.HeldFor;

            this._slCommandType = e.Type;
            
            RequiresConfirmation = e.RequiresConfirmation;
            _validateMouseInApp = e.ValidateMouseInApp;
            _button = e.Button;
            ElementScreenRect = e.ElementScreenRect;

            // When the WindowData passed in the data position leaves Data null, the capture time
            // is stored instead.
            if (Data == null)
            {
                Data = DateTime.Now;
            }
        }
        
        /// <summary>
        /// Sets only the category, element and data; Type stays CommandKind.None because it is the
        /// enum's first value.
        /// </summary>
        internal XamlCapturedCommand(CommandCategoryType type, FrameworkElement element, object data)
            : base(new XamlCommandType( type), element,null,null,null,null, data)
        {

        }

        public string TextContent
        {
            get { return _setTextContent; }
        }

        public string TypedText
        {
            get { return _typedText; }
        }
       

        public Point DestinationPoint
        {
            get { return _dragDropDestinationPoint; }
        }

        public Point OriginPoint
        {
            get { return _dragDropOriginPoint; }
        }

        public int HeldFor
        {
            get { return _heldFor; }
        }

        public CommandKind Type
        {
            get { return this._slCommandType; }
        }

        /// <summary>
        /// None is the default value, used when the command is not built from event arguments.
        /// </summary>
        public enum CommandKind
        {
            None,

            Click,
            DoubleClick,
            MouseDown,
            MouseUp,
            SetText,
            KeyDown,
            KeyPress,
            KeyUp,
            DragDrop,
            PreMouseDown,
            PreMouseUp
        }



        public char KeyChar
        {
            get { return _keyChar; }
        }

        public Keys Key
        {
            get { return _key; }
        }

        public bool ValidateMouseInApp
        {
            get { return _validateMouseInApp; }
            // Unlike the other details, this one can be changed after the command is captured.
            set { _validateMouseInApp = value; }
        }

        public MouseButtons Button
        {
            get { return _button; }
        }

        /// <summary>
        /// The screen rectangle of the element the command was captured on (empty when the recorder gave none).
        /// </summary>
        public Rectangle ElementScreenRect { get; private set; }




        /// <summary>
        /// Fixed to Silverlight, matching the value reported by XamlCommandType.
        /// </summary>
        public override ArtOfTest.Common.TechnologyType TechnologyType
        {
            get
            {
                return ArtOfTest.Common.TechnologyType.Silverlight;
            }
        }
    }
    /// <summary>
    /// Carries the command category: SilverlightCommand by default, or a given category for
    /// commands made with the category-taking constructor.
    /// </summary>
    public class XamlCommandType : CommandTypeBase
    {
        public XamlCommandType()
            : base(CommandCategoryType.SilverlightCommand)
        {

        }
        public XamlCommandType(CommandCategoryType category)
            : base(category)
        {

        }
      

        public override ArtOfTest.Common.TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }
    }
}
