using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;
using static Tests.Shared.HtmlElements;
using static Tests.Shared.StepCode;
using UnitType = ArtOfTest.Common.ActionPointUnitType;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The drag step the recording surface's drag-and-drop menu records on a page (DragDropActionDescriptor): its
    /// description and the code it generates, a mouse drag from the dragged element to the drop element; a drop into
    /// the window or at a point in percent depends on sizes at run time, so the generated code only says so.
    /// </summary>
    public class DragDropStepTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18019/list.html"), "List page");

        [Theory]
        [InlineData(true, UnitType.Pixel, "Drag Item to Basket",
            "ActiveBrowser.Manager.Desktop.Mouse.DragDrop(Pages.List_page.Item.GetRectangle(), 5, 6, ArtOfTest.Common.OffsetReference.TopLeftCorner, Pages.List_page.Basket.GetRectangle(), 0, 0, ArtOfTest.Common.OffsetReference.AbsoluteCenter);")]
        [InlineData(false, UnitType.Pixel, "Drag Item to the window", "// Drop into the window or at a point in percent")]
        [InlineData(true, UnitType.Percentage, "Drag Item to Basket", "// Drop into the window or at a point in percent")]
        public void A_drag_step_generates_the_mouse_drag_between_the_two_elements(bool onElement, UnitType unit, string description, string code)
        {
            var step = new DragDropActionDescriptor(null, new ActionPoint(5, 6, OffsetReference.TopLeftCorner, unit), null,
                new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, UnitType.Pixel), new DragDropWindowData(), DesktopCommandType.DragDrop, false);
            AddElement(step, Page, "item", "Item", typeof(HtmlDiv), "target");
            if (onElement)
            {
                AddElement(step, Page, "basket", "Basket", typeof(HtmlDiv), DragDropActionDescriptor.DropTargetKey);
            }

            Assert.Equal(description, step.FriendlyDescription);
            Assert.Contains(code, Code(step));
        }
    }
}
