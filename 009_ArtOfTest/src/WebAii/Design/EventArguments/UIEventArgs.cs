using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// A command given on the recording surface's own UI (its menus over an element): the command, the element
    /// and where in it, the picture and data taken with it; and whether the surface is to go on highlighting, the
    /// elements selected and whether they are highlighted for a context menu.
    /// </summary>
    public class UIEventArgs : EventArgs
    {
        CommandType _commandType;
        ITargetElement _element;
        ActionPoint _offsetMousePosition;
        Graphics _graphics;
        object _data;

        public UIEventArgs(CommandType commandType, ITargetElement element, ActionPoint offsetMousePosition, Graphics graphics, object data)
        {
            _commandType = commandType;
            _element = element;
            _offsetMousePosition = offsetMousePosition;
            _graphics = graphics;
            _data = data;
            SelectedNodes = new List<ITargetElement>();
        }

        public CommandType CommandType
        {
            get { return _commandType; }
        }

        public ITargetElement Element
        {
            get { return _element; }
        }

        public ActionPoint OffsetMousePosition
        {
            get { return _offsetMousePosition; }
        }

        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public object Data
        {
            get { return _data; }
        }

        public bool EnableHighlight { get; set; }

        public List<ITargetElement> SelectedNodes { get; set; }

        public bool ShowContextMenu { get; set; }
    }
}
