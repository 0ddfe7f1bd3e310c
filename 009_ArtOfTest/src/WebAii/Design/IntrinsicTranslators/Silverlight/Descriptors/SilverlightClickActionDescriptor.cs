using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// A recorded mouse click on a XAML element: the button, the point on the element (offset,
    /// reference and unit) and the modifier keys held while clicking.
    /// </summary>
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class SilverlightClickActionDescriptor : Extensibility.XamlActionDescriptor
    {
        ActionPoint _offset;
        Keys _modifierKeys;
        MouseButtons _button;

        public SilverlightClickActionDescriptor()
        {
        }

        public SilverlightClickActionDescriptor(FrameworkElement target, ActionPoint offset, Keys key, MouseButtons button)
            : base(target)
        {
            _offset = offset;
            _modifierKeys = key & Keys.Modifiers;
            _button = button;
        }

        [DataMember(Name = "Offset")]
        [Category("Behavior"), Description("The point on the element to click.")]
        public ActionPoint Offset
        {
            get { return _offset; }
            set
            {
                _offset = value;
                OnPropertyChanged("Offset");
            }
        }

        [DataMember(Name = "ModifierKeys", IsRequired = false)]
        [Category("Behavior"), DisplayName("Modifier Keys"), Description("The keys held down while clicking.")]
        public Keys ModifierKeys
        {
            get { return _modifierKeys; }
            set
            {
                _modifierKeys = value;
                OnPropertyChanged("ModifierKeys");
            }
        }

        [DataMember(Name = "MouseButton", IsRequired = false)]
        [Category("Behavior"), DisplayName("Mouse Button"), Description("The mouse button to click.")]
        public MouseButtons MouseButton
        {
            get { return _button; }
            set
            {
                _button = value;
                OnPropertyChanged("MouseButton");
            }
        }

        /// <summary>
        /// The click of the recorded button: right and middle as such, any other as a left click.
        /// </summary>
        [Browsable(false)]
        public MouseClickType ClickType
        {
            get
            {
                switch (_button)
                {
                    case MouseButtons.Right:
                        return MouseClickType.RightClick;
                    case MouseButtons.Middle:
                        return MouseClickType.MiddleClick;
                    default:
                        return MouseClickType.LeftClick;
                }
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                string modifiers = _modifierKeys == Keys.None ? string.Empty : _modifierKeys.ToString() + " + ";
                return string.Format("{0}{1} on {2}", modifiers, ClickType, PrimaryTarget.FindExpressionInfo.FriendlyName);
            }
        }

        /// <summary>
        /// A click is always a real user's click.
        /// </summary>
        [Browsable(false)]
        [DataMember(Name = "SimulateRealUser", IsRequired = false)]
        public override bool SimulateRealUser
        {
            get { return true; }
            set { }
        }

        public override void Execute(IApplication hostApp)
        {
            FrameworkElement el = (FrameworkElement)(Targets[PrimaryTargetKey]);
            ActionPoint offset = _offset ?? new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Pixel);
            el.User.Click(ClickType, offset.X, offset.Y, offset.OffsetReference, offset.ClickUnitType, _modifierKeys);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            ActionPoint offset = _offset ?? new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Pixel);
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(
                new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "User"), "Click",
                new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(MouseClickType)), ClickType.ToString()),
                new CodePrimitiveExpression(offset.X),
                new CodePrimitiveExpression(offset.Y),
                new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(OffsetReference)), offset.OffsetReference.ToString()),
                new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(ArtOfTest.Common.ActionPointUnitType)), offset.ClickUnitType.ToString()),
                new CodeCastExpression(typeof(Keys), new CodePrimitiveExpression((int)_modifierKeys))));
        }
    }
}
