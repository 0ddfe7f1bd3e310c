/*
 * Builds a quick verification of a RadContextMenu's EventName string. Initialize captures the
 * current value from the element, and GetTask packages the element, that value and the property
 * name "EventName" into a ContextMenuStringPropertyVerification.
 */
namespace  Telerik.WebAii.Design.Translators.Xaml.Menu
{

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    public class ContextEventNameQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "event name";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextMenuStringPropertyVerification(
                this.ControlElement,
                this.Value,
                "EventName",
                this.PropertyDescription);
        }

        /// <summary>
        /// Returns true whenever the property read and the base Initialize call finish without
        /// throwing. The captured string goes to the base Initialize together with the
        /// radcontextmenu tag.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string eventName = element.CastAs<IRadContextMenu>().EventName;
            this.Initialize("radcontextmenu", element, eventName);
            return true;
        }
    }
}
