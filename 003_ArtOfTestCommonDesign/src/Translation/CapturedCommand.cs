/*
 * Holds the details of one captured user action: its command type, a primary target with its
 * offset, and an optional second target with its own offset. It also carries a drawing surface,
 * free-form data and the element rectangle. Derived classes supply the technology type. Every
 * property can be changed after construction, and RequiresConfirmation and ModifierKeys can only
 * be set that way.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.CompilerServices;

namespace ArtOfTest.Common.Design.Translation
{
    public abstract class CapturedCommand
    {
        #region Fields
        private CommandTypeBase _commandType;

        private ActionPoint _xyOffSet;
        private ActionPoint _xyOffSet2;

        ITargetElement _element;
        private ITargetElement _element2;

        private System.Drawing.Graphics _graphics;
        private object _data;
        private System.Drawing.Rectangle _elementRect;

        private bool _requiresConfirmation;
        private System.Windows.Forms.Keys _modifierKeys;
        #endregion

        protected CapturedCommand(CommandTypeBase commandType, 
            ITargetElement element,
            ActionPoint xyOffset,
            ITargetElement element2,
            ActionPoint xyOffset2,
            System.Drawing.Graphics graphics,
            object data)
        {
            // Stores commandType.Clone() rather than the caller's instance, so commandType must
            // not be null. The CommandType setter, by contrast, stores whatever it is given.
            this._commandType = (CommandTypeBase)commandType.Clone();
            this._element = element;
            this._xyOffSet = xyOffset;
            this._element2 = element2;
            this._xyOffSet2 = xyOffset2;
            this._graphics = graphics;
            this._data = data;
            // ElementRect stays Rectangle.Empty until someone assigns it.
            this._elementRect = System.Drawing.Rectangle.Empty;
        }

        #region Public members
        public CommandTypeBase CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }
        public ActionPoint XYOffset
        {
            get { return _xyOffSet; }
            set { _xyOffSet = value; }
        }

        public ActionPoint XYOffset2
        {
            get { return _xyOffSet2; }
            set { _xyOffSet2 = value; }
        }

        public System.Drawing.Graphics Graphics
        {
            get { return _graphics; }
            set { _graphics = value; }
        }

        public System.Drawing.Rectangle ElementRect
        {
            get { return _elementRect; }
            set { _elementRect = value; }
        }

        public ITargetElement Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public ITargetElement Element2
        {
            get { return _element2; }
            set { _element2 = value; }
        }

        public object Data
        {
            get { return _data;}
            set { _data = value;}
        }

        /// <summary>
        /// False until set, because the constructor never touches it.
        /// </summary>
        public bool RequiresConfirmation
        {
            get { return _requiresConfirmation;}
            set { _requiresConfirmation = value;}
        }

        /// <summary>
        /// Keys.None until set, because the constructor never touches it.
        /// </summary>
        public System.Windows.Forms.Keys ModifierKeys
        {
            get { return _modifierKeys; }
            set { _modifierKeys = value; }
        }
        #endregion

        abstract public TechnologyType TechnologyType { get; }

    }
}
