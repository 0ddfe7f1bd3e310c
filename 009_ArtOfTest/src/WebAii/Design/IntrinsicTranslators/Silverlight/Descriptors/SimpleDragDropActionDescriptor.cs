using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Silverlight;
using UnitType = ArtOfTest.Common.ActionPointUnitType;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// A recorded drag of a XAML element that lets go either on another element (at an offset from it) or in the
    /// window (at the window's drop point, DragDropWindowData).
    /// </summary>
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class SimpleDragDropActionDescriptor : Extensibility.XamlActionDescriptor
    {
        public const string DropTargetKey = "DropTargetElement";

        ActionPoint _dragOffset;
        ActionPoint _dropOffset;
        DragDropWindowData _windowData;
        DropTarget _dropTarget;
        bool _validateMouseLocation;

        public SimpleDragDropActionDescriptor()
        {
        }

        public SimpleDragDropActionDescriptor(FrameworkElement initialTarget, ActionPoint initialOffset, FrameworkElement finalTarget,
            ActionPoint finalOffset, DragDropWindowData windowData, DropTarget dropTarget, bool validateMouseLocation)
            : base(initialTarget)
        {
            _dragOffset = initialOffset;
            _dropOffset = finalOffset;
            _windowData = windowData;
            _dropTarget = dropTarget;
            _validateMouseLocation = validateMouseLocation;
            // the element under the drop is kept with a window drop too, so that the drop can be switched to it
            if (finalTarget != null)
            {
                Targets.Add(DropTargetKey, finalTarget);
            }
        }

        [DataMember(Name = "DragOffset")]
        [Category("Behavior"), DisplayName("Drag Offset"), Description("The point on the element where the drag starts.")]
        public ActionPoint DragOffset
        {
            get { return _dragOffset; }
            set { _dragOffset = value; OnPropertyChanged("DragOffset"); }
        }

        [DataMember(Name = "DropOffset")]
        [Category("Behavior"), DisplayName("Drop Offset"), Description("The point on the drop target element where the drag lets go.")]
        public ActionPoint DropOffset
        {
            get { return _dropOffset; }
            set { _dropOffset = value; OnPropertyChanged("DropOffset"); }
        }

        [DataMember(Name = "WindowData")]
        [Category("Behavior"), DisplayName("Window Drop Point"), Description("Where in the window the drag lets go.")]
        public DragDropWindowData WindowData
        {
            get { return _windowData; }
            set { _windowData = value; OnPropertyChanged("WindowData"); }
        }

        [DataMember(Name = "DropTarget")]
        [Category("Behavior"), DisplayName("Drop Target"), Description("Whether the drag lets go on an element or in the window.")]
        public DropTarget DropTarget
        {
            get { return _dropTarget; }
            set { _dropTarget = value; OnPropertyChanged("DropTarget"); }
        }

        [DataMember(Name = "ValidateMouseLocation", IsRequired = false)]
        [Category("Behavior"), DisplayName("Validate Mouse Location"), Description("Whether the drop point must lie inside the application.")]
        public bool ValidateMouseLocation
        {
            get { return _validateMouseLocation; }
            set { _validateMouseLocation = value; OnPropertyChanged("ValidateMouseLocation"); }
        }

        public override string FriendlyDescription
        {
            get
            {
                string drop = _dropTarget == DropTarget.Element && ElementDescriptors.ContainsKey(DropTargetKey)
                    ? ElementDescriptors[DropTargetKey].FindExpressionInfo.FriendlyName
                    : "the window";
                return string.Format("Drag {0} to {1}", PrimaryTarget.FindExpressionInfo.FriendlyName, drop);
            }
        }

        /// <summary>
        /// A drag is always a real user's drag.
        /// </summary>
        [Browsable(false)]
        [DataMember(Name = "SimulateRealUser", IsRequired = false)]
        public override bool SimulateRealUser
        {
            get { return true; }
            set { }
        }

        static ActionPoint OrCenter(ActionPoint point)
        {
            return point ?? new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, UnitType.Pixel);
        }

        public override void Execute(IApplication hostApp)
        {
            FrameworkElement el = (FrameworkElement)(Targets[PrimaryTargetKey]);
            ActionPoint drag = OrCenter(_dragOffset);
            if (_dropTarget == DropTarget.Element)
            {
                ActionPoint drop = OrCenter(_dropOffset);
                el.User.DragTo(drag.X, drag.Y, drag.OffsetReference, drag.ClickUnitType, (FrameworkElement)Targets[DropTargetKey],
                    drop.X, drop.Y, drop.OffsetReference, drop.ClickUnitType, !_validateMouseLocation);
                return;
            }

            // The drop point of the window is taken against the window as it is now; the drag moves by the distance
            // from the drag's start point to it.
            int x = drag.X;
            int y = drag.Y;
            if (drag.ClickUnitType == UnitType.Percentage)
            {
                RectangleF rect = el.GetRectangle();
                x = (int)((x * rect.Width) / 100f);
                y = (int)((y * rect.Height) / 100f);
            }
            Point start = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(el.GetScreenRectangle(), new Point(x, y), drag.OffsetReference);
            Point end = ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(hostApp.GetWindowRectangle(),
                new Point(_windowData.WindowDropPointX, _windowData.WindowDropPointY), _windowData.DropPointOffsetReference);
            el.User.DragTo(end.X - start.X, end.Y - start.Y, x, y, drag.OffsetReference, !_validateMouseLocation);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            if (_dropTarget != DropTarget.Element)
            {
                // the window's drop point depends on the window at run time: the step replays it
                TestMethod.Statements.Add(new CodeCommentStatement("Drop into the window: run this step from the test"));
                return;
            }

            ActionPoint drag = OrCenter(_dragOffset);
            ActionPoint drop = OrCenter(_dropOffset);
            CodeTypeReferenceExpression offsetRef = new CodeTypeReferenceExpression(typeof(OffsetReference));
            CodeTypeReferenceExpression unitRef = new CodeTypeReferenceExpression(typeof(UnitType));
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(
                new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "User"), "DragTo",
                new CodePrimitiveExpression(drag.X), new CodePrimitiveExpression(drag.Y),
                new CodeFieldReferenceExpression(offsetRef, drag.OffsetReference.ToString()),
                new CodeFieldReferenceExpression(unitRef, drag.ClickUnitType.ToString()),
                CreateElementReference(DropTargetKey),
                new CodePrimitiveExpression(drop.X), new CodePrimitiveExpression(drop.Y),
                new CodeFieldReferenceExpression(offsetRef, drop.OffsetReference.ToString()),
                new CodeFieldReferenceExpression(unitRef, drop.ClickUnitType.ToString()),
                new CodePrimitiveExpression(!_validateMouseLocation)));
        }
    }
}
