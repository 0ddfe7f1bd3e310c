/*
 * Represents one recorded mouse step against a Silverlight element. It can run the step directly
 * through the element's User object, or emit the same call as CodeDOM statements into the
 * generated test method. Both Execute and ToCode take the offset, offset reference and unit from
 * the optional ActionPoint. When no ActionPoint is set they use 0, 0,
 * OffsetReference.AbsoluteCenter and ActionPointUnitType.Pixel. The descriptor listens to the
 * ActionPoint's PropertyChanged and re-raises it as an "Offset" change, so edits made inside the
 * point reach the descriptor's listeners. SimulateRealUser is fixed at true.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    using ActionPointUnitType = ArtOfTest.Common.ActionPointUnitType;

    /// <summary>
    /// SilverlightDesktopActionDescriptor
    /// </summary>
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    internal class SilverlightDesktopActionDescriptor : Extensibility.XamlActionDescriptor
    {
        /// <summary>
        /// Selects the branch in both the Execute switch and the ToCode switch, so both switches
        /// must handle the same set of command types.
        /// </summary>
        ArtOfTest.Common.Design.DesktopCommandType _desktopCommandType;
        /// <summary>
        /// May be null, which means "use the defaults" in Execute and ToCode. Whenever it is
        /// non-null, _offset_PropertyChanged should be subscribed to it exactly once.
        /// </summary>
        ArtOfTest.Common.Design.ActionPoint _offset;
        MouseWheelTurnDirection _wheelTurnDirection;
        int _wheelDelta;

        /// <summary>
        /// Creates instance of a SilverlightDesktopActionDescriptor.
        /// </summary>
        public SilverlightDesktopActionDescriptor()
        {
        }

        /// <summary>
        /// Creates instance of a SilverlightDesktopActionDescriptor.
        /// </summary>
        /// <param name="target">The target element.</param>
        /// <param name="commandType">The command type.</param>
        /// <param name="offset">The offset.</param>
        public SilverlightDesktopActionDescriptor(
            FrameworkElement target,
            ArtOfTest.Common.Design.DesktopCommandType commandType,
            ArtOfTest.Common.Design.ActionPoint offset)
            : base(target)
        {
            // The fields are assigned directly rather than through the properties, so constructing
            // the descriptor raises no PropertyChanged notifications.
            _desktopCommandType = commandType;
            _offset = offset;

            // Subscribes to the ActionPoint passed in. A DataContractSerializer load skips this
            // constructor and sets the Offset DataMember through its setter, which makes the same
            // subscription.
            if (_offset != null)
                _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);
        }

        /// <summary>
        /// Creates instance of a SilverlightDesktopActionDescriptor.
        /// </summary>
        /// <param name="target">The target element.</param>
        /// <param name="commandType">The command type.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="wheelDirection">The mouse wheel direction.</param>
        /// <param name="wheelDelta">The mouse wheel delta.</param>
        public SilverlightDesktopActionDescriptor(
            FrameworkElement target,
            ArtOfTest.Common.Design.DesktopCommandType commandType,
            ArtOfTest.Common.Design.ActionPoint offset,
            MouseWheelTurnDirection wheelDirection,
            int wheelDelta)
            : this(target, commandType, offset)
        {
            _wheelTurnDirection = wheelDirection;
            _wheelDelta = wheelDelta;
        }

        /// <summary>
        /// Gets the friendly description.
        /// </summary>
        /// <value>The friendly description.</value>
        public override string FriendlyDescription
        {
            // Produces, for example, "Desktop command: LeftClick on <friendly name>". It reads
            // PrimaryTarget.FindExpressionInfo, so the primary target must be set before this is
            // called.
            get { return string.Format("Desktop command: {0} on {1}", _desktopCommandType.ToString(), PrimaryTarget.FindExpressionInfo.FriendlyName); }
        }

        /// <summary>
        /// Gets or sets the desktop command type.
        /// </summary>
        /// <value>The type of the desktop command.</value>
        [
         DataMember(Name = "DesktopCommandType"),
         Description("The mouse action type."),
         Category("Behavior"),
         DisplayName("Desktop Command Type"),
         ReadOnly(true)
        ]
        public ArtOfTest.Common.Design.DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set
            {
                // Comparing before assigning keeps reassignment of the same command type from
                // raising a PropertyChanged notification.
                if (_desktopCommandType != value)
                {
                    _desktopCommandType = value;
                    OnPropertyChanged("DesktopCommandType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        [
        DataMember(Name = "Offset"),
        Description("The offset to use for desktop clicks."),
        Editor(typeof(ActionPointEditor), typeof(UITypeEditor)),
        Category("Behavior")
        ]
        public ArtOfTest.Common.Design.ActionPoint Offset
        {
            get { return _offset; }
            set
            {
                // Detaches from the previous ActionPoint first. Otherwise edits to a point that
                // was replaced would still raise "Offset" here, and reassigning the same instance
                // would subscribe twice. Removing a new delegate instance works because delegates
                // compare equal by target and method.
                if (_offset != null)
                    _offset.PropertyChanged -= new PropertyChangedEventHandler(_offset_PropertyChanged);

                _offset = value;
                if (_offset != null)
                    _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);

                // Raised on every assignment, even when the same instance or null is assigned
                // again. The setter has no equality guard, unlike DesktopCommandType.
                OnPropertyChanged("Offset");
            }
        }

        /// <summary>
        /// Forwards any change inside the ActionPoint as a change of the whole Offset property. For
        /// example, editing X raises "Offset" on this descriptor.
        /// </summary>
        private void _offset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Offset");
        }

        /// <summary>
        /// Gets or sets a value indicating whether should simulate real user.
        /// </summary>
        /// <value><c>true</c> if should simulate real user; otherwise, <c>false</c>.</value>
        [
        Browsable(false),
        DataMember(Name = "SimulateRealUser", IsRequired = false)
        ]
        public override bool SimulateRealUser
        {
            get
            {
                // The getter always returns true, and the setter discards whatever value it is
                // given. Deserialized or edited values therefore cannot turn real-user simulation
                // off for this step.
                return true;
            }
            set
            {
                //nothing can change this...
            }
        }

        /// <summary>
        /// Called when the browser is instructed to execute this action.
        /// </summary>
        /// <param name="hostApp">The host app.</param>
        public override void Execute(IApplication hostApp)
        {
            // This is a direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException here rather than returning silently.
            FrameworkElement el = (FrameworkElement)(Targets[PrimaryTargetKey]);

            // Use Default (same as clicking in middle)
            OffsetReference offsetRef = OffsetReference.AbsoluteCenter;

            // With no offset, the defaults 0, 0, AbsoluteCenter and Pixel send the action to the
            // element's centre.
            int offset_x = 0;
            int offset_y = 0;
            // Not used without an offset
            ActionPointUnitType clickUnitType = ActionPointUnitType.Pixel;

            // When an ActionPoint is present, all four values are taken from it together; no
            // single value is mixed with the defaults. For example, X=10, Y=5 with the Pixel unit
            // sends 10 and 5 together with the point's own OffsetReference.
            if (_offset != null)
            {
                offsetRef = _offset.OffsetReference;
                offset_x = _offset.X;
                offset_y = _offset.Y;
                clickUnitType = _offset.ClickUnitType;
            }

            // Maps each command type to one User call. The left- and right-button types become
            // Click with the matching MouseClickType: for example, RightMouseDown becomes
            // MouseClickType.RightDown. Every mapped call receives the same offset_x, offset_y,
            // offsetRef and clickUnitType.
            switch (_desktopCommandType)
            {
                case Common.Design.DesktopCommandType.DragStart:
                    MessageBoxes.ShowErrorDialog("Not Implemented Yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                case Common.Design.DesktopCommandType.DragStop:
                    MessageBoxes.ShowErrorDialog("Not Implemented Yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                case Common.Design.DesktopCommandType.DragDrop:
                    MessageBoxes.ShowErrorDialog("Not Implemented Yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                case Common.Design.DesktopCommandType.HoverOver:
                    // HoverOver takes no MouseClickType argument; it uses only the position
                    // arguments.
                    el.User.HoverOver(offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.KeyPress:
                case Common.Design.DesktopCommandType.KeyDown:
                case Common.Design.DesktopCommandType.KeyUp:
                    MessageBoxes.ShowErrorDialog("Not implemented yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                case Common.Design.DesktopCommandType.LeftClick:
                    // A LeftClick with no offset clicks at 0, 0 relative to AbsoluteCenter in
                    // Pixel units, which is the centre of the element.
                    el.User.Click(MouseClickType.LeftClick, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.LeftDoubleClick:
                    el.User.Click(MouseClickType.LeftDoubleClick, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.LeftMouseDown:
                    el.User.Click(MouseClickType.LeftDown, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.LeftMouseUp:
                    el.User.Click(MouseClickType.LeftUp, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.Move:
                    MessageBoxes.ShowErrorDialog("Not implemented yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                case Common.Design.DesktopCommandType.RightClick:
                    el.User.Click(MouseClickType.RightClick, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.RightMouseDown:
                    el.User.Click(MouseClickType.RightDown, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.RightMouseUp:
                    el.User.Click(MouseClickType.RightUp, offset_x, offset_y, offsetRef, clickUnitType);
                    break;
                case Common.Design.DesktopCommandType.Wheel:
                    MessageBoxes.ShowErrorDialog("Not implemented yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
                default:
                    MessageBoxes.ShowErrorDialog("Not implemented yet", System.Windows.Forms.MessageBoxButtons.OK);
                    break;
            }
        }

        public override string[] RequiredAssemblyReferences
        {
            get
            {
                // Copies the base class's reference list into a new list before appending, so the
                // array the base returned is not modified.
                List<string> base_items = new List<string>(base.RequiredAssemblyReferences);
                base_items.Add("System.Drawing");
                return base_items.ToArray();
            }
        }

        public override void ToCode()
        {
            // Each generated step starts with a comment containing CustomOrFriendlyDescription,
            // placed before the call statements.
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            // Builds the expression "<element reference>.User" once; every generated HoverOver or
            // Click call is invoked on it.
            CodePropertyReferenceExpression user =
                new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "User");

            CodeExpression offsetX;
            CodeExpression offsetY;
            CodeExpression reference;
            CodeExpression unittype;

            // Mirrors the defaults that Execute uses, so generated code and live execution target
            // the same point when no ActionPoint is set.
            if (_offset == null)
            {
                offsetX = new CodePrimitiveExpression(0);
                offsetY = new CodePrimitiveExpression(0);

                // Use Default:
                reference = new CodeFieldReferenceExpression(
                    new CodeTypeReferenceExpression(typeof(OffsetReference)), OffsetReference.AbsoluteCenter.ToString());

                // Enum values are emitted as field references built from ToString(). For example,
                // Pixel becomes "ActionPointUnitType.Pixel" in the output rather than a numeric
                // literal.
                unittype = new CodeFieldReferenceExpression(
                  new CodeTypeReferenceExpression(typeof(ActionPointUnitType)),
                  ActionPointUnitType.Pixel.ToString());
            }
            else
            {
                // The OffsetReference and ClickUnitType set on the ActionPoint are written into
                // the code by member name, the same way the defaults are.
                reference = new CodeFieldReferenceExpression(
                    new CodeTypeReferenceExpression(typeof(OffsetReference)), _offset.OffsetReference.ToString());

                // X and Y are emitted as integer literals, so the generated test keeps the offset
                // as it stood when the code was generated.
                offsetX = new CodePrimitiveExpression(_offset.X);
                offsetY = new CodePrimitiveExpression(_offset.Y);

                unittype = new CodeFieldReferenceExpression(
                  new CodeTypeReferenceExpression(typeof(ActionPointUnitType)),
                  _offset.ClickUnitType.ToString());
            }

            // One type reference to MouseClickType is shared by all the Click branches. Each
            // branch builds a field reference on it, such as MouseClickType.LeftDoubleClick.
            CodeTypeReferenceExpression mouseClickType = new CodeTypeReferenceExpression(typeof(MouseClickType));
            // Follows the same command-to-call mapping as Execute. Keep the two switches in step
            // when adding or changing a command type.
            switch (_desktopCommandType)
            {
                case Common.Design.DesktopCommandType.DragStart:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                case Common.Design.DesktopCommandType.DragStop:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                case Common.Design.DesktopCommandType.DragDrop:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                case Common.Design.DesktopCommandType.HoverOver:
                    // The CodeMethodInvokeExpression is added as an expression statement. With no
                    // offset it generates "<element>.User.HoverOver(0, 0,
                    // OffsetReference.AbsoluteCenter, ActionPointUnitType.Pixel)".
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(user, "HoverOver", offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.KeyPress:
                case Common.Design.DesktopCommandType.KeyDown:
                case Common.Design.DesktopCommandType.KeyUp:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                case Common.Design.DesktopCommandType.LeftClick:
                    // With no offset this generates
                    // "<element>.User.Click(MouseClickType.LeftClick, 0, 0,
                    // OffsetReference.AbsoluteCenter, ActionPointUnitType.Pixel)". The other Click
                    // branches differ only in the first argument.
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.LeftClick.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.LeftDoubleClick:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.LeftDoubleClick.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.LeftMouseDown:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.LeftDown.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.LeftMouseUp:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.LeftUp.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.Move:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                case Common.Design.DesktopCommandType.RightClick:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.RightClick.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.RightMouseDown:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.RightDown.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.RightMouseUp:
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(user, "Click",
                            new CodeFieldReferenceExpression(mouseClickType, MouseClickType.RightUp.ToString()),
                            offsetX, offsetY, reference, unittype));
                    break;
                case Common.Design.DesktopCommandType.Wheel:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
                default:
                    TestMethod.Statements.Add(
                        new CodeCommentStatement(string.Format("{0} action not yet implemented", _desktopCommandType.ToString())));
                    break;
            }
        }
    }
}
