/*
 * Describes a recorded mouse action on a page element and realizes it in two ways: Execute replays
 * it live through the desktop mouse, and ToCode emits equivalent method calls into the test
 * method. Both paths first scroll the element into view when Focus is set, then switch on the
 * command type. The ActionPoint offset is shared state, and changes to its own properties are
 * re-raised on the descriptor as a change of OffSet. At replay time, offsets in percentage units
 * are scaled against the element's current rectangle.
 */
using System;
using System.CodeDom;
using System.Drawing;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using ArtOfTest.WebAii.ObjectModel;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Descriptor for <see cref="Element"/> type action. E.g. ElementClick
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(true)]
    internal class DesktopActionDescriptor : HtmlActionDescriptor
    {
        private bool _scrollToVisible;
        /// <summary>
        /// The constructors never set this field, so it stays at center-on-center unless the
        /// ScrollToVisibleType property is assigned.
        /// </summary>
        private ScrollToVisibleType _scrollToVisibleType = ScrollToVisibleType.ElementCenterAtWindowCenter;
        private DesktopCommandType _desktopCommandType;
        private ActionPoint _offSet;

        /// <summary>
        /// These two fields are readonly and are assigned only by the six-argument constructor. The
        /// Wheel command is the only one that reads them; with the other constructors the delta
        /// stays 0.
        /// </summary>
        private readonly MouseWheelTurnDirection _wheelTurnDirection;
        private readonly int _wheelDelta;

        public DesktopActionDescriptor()
        {
        }

        /// <summary>
        /// Initialize a new instance of <see cref="DesktopActionDescriptor"/>
        /// </summary>
        /// <param name="target">The element target</param>
        /// <param name="focus"><b>Focus Element</b></param>
        public DesktopActionDescriptor(Element target, bool focus, DesktopCommandType commandType, ActionPoint offset)
            : base("target", target)
        {
            _scrollToVisible = focus;
            _desktopCommandType = commandType;
            _offSet = offset;
            // Subscribing here means edits made inside the ActionPoint object itself, not just a
            // replacement of it, are reported as an OffSet change on this descriptor.
            if (_offSet != null)
            {
                _offSet.PropertyChanged += _offSet_PropertyChanged;
            }
        }

        /// <summary>
        /// Initialize a new instance of <see cref="DesktopActionDescriptor"/>
        /// </summary>
        /// <param name="target"></param>
        /// <param name="focus"></param>
        /// <param name="commandType"></param>
        /// <param name="offset"></param>
        /// <param name="wheelDirection"></param>
        /// <param name="wheelDelta"></param>
        public DesktopActionDescriptor(Element target, bool focus, DesktopCommandType commandType, ActionPoint offset, MouseWheelTurnDirection wheelDirection, int wheelDelta)
            : this(target, focus, commandType, offset)
        {
            _wheelTurnDirection = wheelDirection;
            _wheelDelta = wheelDelta;
        }

        /// <summary>
        /// Execute the action
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            // PrimaryTargetKey returns "target", which is the same key the constructor passes to
            // the base class. Renaming one of them requires renaming the other.
            Element target = (Element)Targets[this.PrimaryTargetKey];

            if (_scrollToVisible)
            {
                browser.Actions.ScrollToVisible(target, _scrollToVisibleType);
            }

            // The rectangle is read after the optional scroll so that it reflects the element's
            // position on screen once it has been scrolled into view.
            var currentRect = target.GetRectangle();
            // Without an offset, Point.Empty is used as the offset point.
            Point clickOffset = _offSet != null ? CalculateClickOffset(currentRect, _offSet) : Point.Empty;

            switch (_desktopCommandType)
            {
                case DesktopCommandType.LeftClick:
                    // Every click case passes the same rectangle, computed offset and offset
                    // reference, and the cases differ only in the MouseClickType sent to the
                    // mouse.
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.LeftClick, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftDoubleClick:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.LeftDoubleClick, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftMouseDown:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.LeftDown, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftMouseUp:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.LeftUp, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.HoverOver:
                    browser.Manager.Desktop.Mouse.HoverOver(currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.RightClick:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.RightClick, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.RightMouseDown:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.RightDown, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.RightMouseUp:
                    browser.Manager.Desktop.Mouse.Click(MouseClickType.RightUp, currentRect, clickOffset, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.Wheel:
                    // Wheel uses only the direction and delta from the six-argument constructor;
                    // the rectangle and offset are not passed to the mouse.
                    browser.Manager.Desktop.Mouse.TurnWheel(_wheelDelta, _wheelTurnDirection);
                    break;
            }
        }

        /// <summary>
        /// Outputs code for the action into <see cref="Action.TestMethod"/>
        /// </summary>
        public override void ToCode()
        {
            // The generated block opens with a comment holding the custom or friendly description,
            // so each emitted step is labelled in the test method.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression target = CreateElementReference("target");

            // A wait-for-exists call is emitted only when WaitOnElements is on and code is being
            // generated for a coded step.
            if (WaitOnElements && CodeGenMode == ArtOfTest.Common.Design.CodeGenMode.CodedStep)
            {
                InvokeWaitForExistsMethod(target);
            }

            if (_scrollToVisible)
            {
                // The recorded scroll type is emitted as an argument, so the generated code
                // scrolls the same way Execute does.
                InvokeMethod(target, true, "ScrollToVisible", GetProjectLanguage(), _scrollToVisibleType);
            }

            switch (_desktopCommandType)
            {
                case DesktopCommandType.LeftClick:
                    // The generated call receives the raw X and Y of the offset plus its
                    // reference, not the pixel point that Execute obtains from
                    // CalculateClickOffset.
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.LeftClick, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftDoubleClick:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.LeftDoubleClick, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftMouseDown:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.LeftDown, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.LeftMouseUp:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.LeftUp, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.HoverOver:
                    InvokeMethod(target, true, "MouseHover", GetProjectLanguage(), _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;

                case DesktopCommandType.RightClick:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.RightClick, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.RightMouseDown:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.RightDown, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
                case DesktopCommandType.RightMouseUp:
                    InvokeMethod(target, true, "MouseClick", GetProjectLanguage(), MouseClickType.RightUp, _offSet.X, _offSet.Y, _offSet.OffsetReference);
                    break;
            }
        }

        /// <summary>
        /// Helper to calcualate the click offset
        /// </summary>
        /// <param name="targetRect"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Point CalculateClickOffset(Rectangle targetRect, ActionPoint offset)
        {
            // For percentage units, each axis is scaled by the element's size with integer
            // division. For example, width 200 with X 25 gives 50, and height 40 with Y 50 gives
            // 20, producing Point(50, 20). Fractions truncate, so width 33 with X 50 gives 16.
            if (offset.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Percentage)
            {
                int xOffset = (targetRect.Width * offset.X) / 100;
                int yOffset = (targetRect.Height * offset.Y) / 100;
                return new Point(xOffset, yOffset);
            }
            else
            {
                // For any other unit type, the offset's Target point is returned as is, without
                // reference to the rectangle.
                return offset.Target;
            }
        }


        /// <summary>
        /// Primary Target key used to reference primary target element on the Action.
        /// This determines the setting of Action.PrimaryTarget
        /// </summary>
        public override string PrimaryTargetKey
        {
            // This key must match the "target" entries used by Targets and ElementDescriptors
            // throughout the class.
            get { return "target"; }
        }

        /// <summary>
        /// Whether to focus on target
        /// </summary>
        [DataMember(Name = "Focus")]
        [Description("Scroll Element into view before performing an action on it.")]
        [PrimaryPropertyAttribute]
        [Category("Behavior")]
        public bool Focus
        {
            get { return _scrollToVisible; }
            set
            {
                _scrollToVisible = value;
                // The change is raised under the public property name, not the field name, so that
                // bound editors refresh the right row.
                OnPropertyChanged("Focus");
            }
        }

        /// <summary>
        /// ScrollToVisible
        /// </summary>
        [Category("Behavior")]
        [Description(
             "When 'Focus' is set to 'True' you can specify the scroll direction in order to get the target element into view."
             )]
        [DataMember(IsRequired = false)]
        public ScrollToVisibleType ScrollToVisibleType
        {
            get { return _scrollToVisibleType; }
            set
            {
                _scrollToVisibleType = value;
                OnPropertyChanged("ScrollToVisibleType");
            }
        }

        /// <summary>
        /// Type of automation action
        /// </summary>
        [DataMember(Name = "DesktopActionType")]
        [Description("The mouse action type.")]
        [Category("Behavior")]
        public DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set
            {
                _desktopCommandType = value;
                OnPropertyChanged("DesktopCommandType");
            }
        }

        /// <summary>
        /// Offset of resource to use.
        /// </summary>
        [DataMember(Name = "OffSet")]
        [Description("The OffSet to use for desktop clicks.")]
        [Category("Behavior")]
        [Editor(typeof(ActionPointEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public ActionPoint OffSet
        {
            get { return _offSet; }
            set
            {

                // The handler is detached from the old ActionPoint first. Otherwise edits to an
                // object that is no longer assigned would still raise OffSet changes here.
                if (_offSet != null)
                {
                    _offSet.PropertyChanged -= _offSet_PropertyChanged;
                }

                _offSet = value;

                if (_offSet != null)
                {
                    _offSet.PropertyChanged += _offSet_PropertyChanged;
                }

                // The change is raised on every assignment, including when the same instance or
                // null is assigned again.
                OnPropertyChanged("OffSet");

            }
        }


        private void _offSet_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to any inner property of the offset is reported as a change of the whole
            // OffSet property.
            OnPropertyChanged("OffSet");
        }

        /// <summary>
        /// The friendly description of this action.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // The description uses the enum name and the target's friendly name, for example
                // "Desktop command: LeftClick on" followed by the element's name.
                return "Desktop command: " + DesktopCommandType.ToString() + " on " + ElementDescriptors["target"].FindExpressionInfo.FriendlyName;
            }
        }
    }
}
