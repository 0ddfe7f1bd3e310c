/*
 * Three quick tasks on a bar stack panel, each capturing one range color string (first, second or
 * third) when attached, then building the matching range color verification. They follow the same
 * order: Initialize reads one color property and stores it with the element and key in the base
 * class, and GetTask passes the element and that string on. GetTask only works after Initialize.
 * All three share the "barstackpanel" key, so the display texts differ only in the description and
 * value.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class FirstRangeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "first range color"; } }


        public override AutomationDescriptor GetTask()
        {
            // The property name matches the one Initialize reads, so the verification checks the
            // same color that was captured.
            return new FirstRangeColorVerification(ControlElement, Value, "FirstRangeColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarStackPanel control = element.CastAs<BarStackPanel>();

            // Only the first range's color is captured here, and the other two ranges have their
            // own tasks.
            string controlValue = control.FirstRangeColorValue;

            // If the color string is null, the base description shows it as empty, giving "is ''."
            base.Initialize("barstackpanel", element, controlValue);

            return true;
        }
    }


    public class SecondRangeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "second range color"; } }


        public override AutomationDescriptor GetTask()
        {
            // Each range task pairs its own verification class with its own property name, so the
            // three never check each other's color.
            return new SecondRangeColorVerification(ControlElement, Value, "SecondRangeColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarStackPanel control = element.CastAs<BarStackPanel>();

            string controlValue = control.SecondRangeColorValue;

            base.Initialize("barstackpanel", element, controlValue);

            return true;
        }
    }


    public class ThirdRangeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "third range color"; } }


        public override AutomationDescriptor GetTask()
        {
            // This uses the third range's verification and property name, matching
            // ThirdRangeColorValue read below.
            return new ThirdRangeColorVerification(ControlElement, Value, "ThirdRangeColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarStackPanel control = element.CastAs<BarStackPanel>();

            string controlValue = control.ThirdRangeColorValue;

            // This is the same key as the other two range tasks and the panel's dimension tasks.
            base.Initialize("barstackpanel", element, controlValue);

            return true;
        }
    }
}
