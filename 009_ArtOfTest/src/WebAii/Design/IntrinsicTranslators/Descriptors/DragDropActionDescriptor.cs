using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// A recorded drag of an HTML element with the mouse: from a point of the element to a point of another element,
    /// or, with no drop element, to the window's drop point (DragDropWindowData). The drag-and-drop menu of the
    /// recording surface records it; a XAML element's drag is SimpleDragDropActionDescriptor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    internal class DragDropActionDescriptor : HtmlActionDescriptor
    {
        public const string DropTargetKey = "dropTarget";

        private ActionPoint _dragOffset;
        private ActionPoint _dropOffset;
        private DragDropWindowData _windowData;
        private DesktopCommandType _desktopCommandType;
        private bool _scrollToVisible;

        public DragDropActionDescriptor()
        {
        }

        /// <param name="focus">Scroll the dragged element into view first.</param>
        public DragDropActionDescriptor(Element dragTarget, ActionPoint dragOffset, Element dropTarget, ActionPoint dropOffset,
            DragDropWindowData windowData, DesktopCommandType commandType, bool focus)
            : base("target", dragTarget)
        {
            _dragOffset = dragOffset;
            _dropOffset = dropOffset;
            _windowData = windowData;
            _desktopCommandType = commandType;
            _scrollToVisible = focus;
            if (dropTarget != null)
            {
                Targets.Add(DropTargetKey, dropTarget);
            }
        }

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        [DataMember(Name = "DragOffset")]
        [Category("Behavior"), Description("The point on the element where the drag starts.")]
        public ActionPoint DragOffset
        {
            get { return _dragOffset; }
            set { _dragOffset = value; OnPropertyChanged("DragOffset"); }
        }

        [DataMember(Name = "DropOffset")]
        [Category("Behavior"), Description("The point on the drop element where the drag lets go.")]
        public ActionPoint DropOffset
        {
            get { return _dropOffset; }
            set { _dropOffset = value; OnPropertyChanged("DropOffset"); }
        }

        [DataMember(Name = "WindowData")]
        [Category("Behavior"), Description("Where in the window the drag lets go when there is no drop element.")]
        public DragDropWindowData WindowData
        {
            get { return _windowData; }
            set { _windowData = value; OnPropertyChanged("WindowData"); }
        }

        [DataMember(Name = "DesktopActionType")]
        [Category("Behavior"), Description("The mouse action type.")]
        public DesktopCommandType DesktopCommandType
        {
            get { return _desktopCommandType; }
            set { _desktopCommandType = value; OnPropertyChanged("DesktopCommandType"); }
        }

        [DataMember(Name = "Focus")]
        [Category("Behavior"), Description("Scroll Element into view before performing an action on it.")]
        public bool Focus
        {
            get { return _scrollToVisible; }
            set { _scrollToVisible = value; OnPropertyChanged("Focus"); }
        }

        private bool DropsOnElement
        {
            get { return Targets.ContainsKey(DropTargetKey) || ElementDescriptors.ContainsKey(DropTargetKey); }
        }

        public override string FriendlyDescription
        {
            get
            {
                string drop = ElementDescriptors.ContainsKey(DropTargetKey)
                    ? ElementDescriptors[DropTargetKey].FindExpressionInfo.FriendlyName
                    : "the window";
                return string.Format("Drag {0} to {1}", ElementDescriptors["target"].FindExpressionInfo.FriendlyName, drop);
            }
        }

        static ActionPoint OrCenter(ActionPoint point)
        {
            return point ?? new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, ArtOfTest.Common.ActionPointUnitType.Pixel);
        }

        public override void Execute(Browser browser)
        {
            Element target = (Element)Targets[PrimaryTargetKey];
            if (_scrollToVisible)
            {
                browser.Actions.ScrollToVisible(target, ScrollToVisibleType.ElementCenterAtWindowCenter);
            }

            ActionPoint drag = OrCenter(_dragOffset);
            Rectangle dragRect = target.GetRectangle();
            Point dragPoint = DesktopActionDescriptor.CalculateClickOffset(dragRect, drag);

            Rectangle dropRect;
            Point dropPoint;
            OffsetReference dropReference;
            if (DropsOnElement)
            {
                ActionPoint drop = OrCenter(_dropOffset);
                dropRect = ((Element)Targets[DropTargetKey]).GetRectangle();
                dropPoint = DesktopActionDescriptor.CalculateClickOffset(dropRect, drop);
                dropReference = drop.OffsetReference;
            }
            else
            {
                // the window's drop point is taken against the browser's window as it is now
                dropRect = browser.Window.Rectangle;
                dropPoint = new Point(_windowData.WindowDropPointX, _windowData.WindowDropPointY);
                dropReference = _windowData.DropPointOffsetReference;
            }

            browser.Manager.Desktop.Mouse.DragDrop(dragRect, dragPoint.X, dragPoint.Y, drag.OffsetReference,
                dropRect, dropPoint.X, dropPoint.Y, dropReference);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            ActionPoint drag = OrCenter(_dragOffset);
            ActionPoint drop = OrCenter(_dropOffset);
            if (!DropsOnElement || drag.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Percentage
                || drop.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Percentage)
            {
                // the window's drop point and offsets in percent depend on the sizes at run time: the step replays them
                TestMethod.Statements.Add(new CodeCommentStatement("Drop into the window or at a point in percent: run this step from the test"));
                return;
            }

            CodeExpression target = CreateElementReference("target");
            if (_scrollToVisible)
            {
                InvokeMethod(target, true, "ScrollToVisible", GetProjectLanguage(), ScrollToVisibleType.ElementCenterAtWindowCenter);
            }

            CodeTypeReferenceExpression offsetRef = new CodeTypeReferenceExpression(typeof(OffsetReference));
            CodeExpression mouse = new CodeSnippetExpression("ActiveBrowser.Manager.Desktop.Mouse");
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(mouse, "DragDrop",
                new CodeMethodInvokeExpression(target, "GetRectangle"),
                new CodePrimitiveExpression(drag.X), new CodePrimitiveExpression(drag.Y),
                new CodeFieldReferenceExpression(offsetRef, drag.OffsetReference.ToString()),
                new CodeMethodInvokeExpression(CreateElementReference(DropTargetKey), "GetRectangle"),
                new CodePrimitiveExpression(drop.X), new CodePrimitiveExpression(drop.Y),
                new CodeFieldReferenceExpression(offsetRef, drop.OffsetReference.ToString())));
        }
    }
}
