/*
 * Quick tasks that read a current value from a bullet graph part and turn it into a verification
 * of that value. Each Initialize casts the target element to the matching control wrapper and
 * reads one property. It then passes the tag name, element and value to the base Initialize.
 * GetTask builds the descriptor from ControlElement and Value, so Initialize must run first. The
 * property name it passes is the one the descriptor rereads at run time. Counts, height and width
 * are stored as double and the color as a string.
 */
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using System.Media;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    /// <summary>
    /// Offers a check on how many bar items a bar container holds.
    /// </summary>
    public class BarItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "bar items count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "BarItems.Count" must match the case in
            // BarItemsCountVerification.GetValueByProperty, or that lookup throws
            // InvalidOperationException.
            return new BarItemsCountVerification(this.ControlElement, this.Value, "BarItems.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            // The count is stored as a double, so three bar items become the expected value 3.0.
            double barItemsCount = fElement.CastAs<BarContainer>().BarItems.Count;
            base.Initialize("barcontainer", fElement, barItemsCount);

            // Returns true unconditionally, unlike the auto-hide area task, which declines when
            // its popup is closed.
            return true;
        }
    }

    /// <summary>
    /// Same pattern for the number of rectangle items in a comparative measures container.
    /// </summary>
    public class RectangleItemsCountQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "rectangle items count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "RectangleItems.Count" must match the case handled in
            // RectangleItemsCountVerification.GetValueByProperty.
            return new RectangleItemsCountVerification(this.ControlElement, this.Value, "RectangleItems.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            double rectangleItemsCount = fElement.CastAs<ComparativeMeasuresContainer>().RectangleItems.Count;
            base.Initialize("comparativemeasurescontainer", fElement, rectangleItemsCount);

            return true;
        }
    }

    /// <summary>
    /// Offers a check on a rectangle item's color, using the wrapper's string form of the color.
    /// </summary>
    public class RectangleItemColorQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "rectangle item color";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RectangleItemColorVerification(this.ControlElement, this.Value, "RectangleItemColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            // The color is kept as a string, so the expected value is a string and not a numeric
            // color.
            string rectangleItemColor = fElement.CastAs<RectangleItem>().RectangleItemColorValue;

            base.Initialize("rectangleitem", fElement, rectangleItemColor);

            return true;
        }
    }

    /// <summary>
    /// Offers a check on a rectangle item's height.
    /// </summary>
    public class RectangleItemHeightQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "rectangle item height";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Height and width share one descriptor. The property name selects which dimension is
            // reread, and PropertyDescription is passed along as its label.
            return new RectangleItemDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            double rectangleItemHeight = fElement.CastAs<RectangleItem>().Height;

            base.Initialize("rectangleitem", fElement, rectangleItemHeight);

            return true;
        }
    }
    /// <summary>
    /// Offers a check on a rectangle item's width, in the same way as the height task.
    /// </summary>
    public class RectangleItemWidthQuickTask : RadControlPropertyQuickTask
    {

        protected override string PropertyDescription
        {
            get
            {
                return "rectangle item width";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Width" selects the Width branch of
            // RectangleItemDimensionsVerification.GetValueByProperty.
            return new RectangleItemDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            double rectangleItemWidth = fElement.CastAs<RectangleItem>().Width;

            base.Initialize("rectangleitem", fElement, rectangleItemWidth);

            return true;
        }
    }
}
