/*
 * Performs the same ClickToOpen check as the RadMenu quick task, but for a RadContextMenu.
 * Initialize views the element as IRadContextMenu and records its ClickToOpen value under the
 * radcontextmenu tag, and GetTask turns that value into a ContextMenuIsOrIsNotVerification.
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

    public class ContextClickToOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        protected override string DescriptionStart
        {
            get
            {
                return ("click to open");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // DescriptionStart ("click to open") is passed as the prefix and "enabled" as the
            // property description. The property name must match the "ClickToOpen" case in
            // ContextMenuIsOrIsNotVerification.GetValueByProperty.
            return new ContextMenuIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "ClickToOpen",
                this.DescriptionStart,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            bool clickToOpen = element.CastAs<IRadContextMenu>().ClickToOpen;
            this.Initialize("radcontextmenu", element, clickToOpen);
            return true;
        }
    }
}
