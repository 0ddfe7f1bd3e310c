/*
 * Offers a quick verification of a RadMenu's ClickToOpen flag. Initialize reads the live flag from
 * the element. GetTask later puts the element, that value and the property name "ClickToOpen" into
 * a MenuIsOrIsNotVerification, whose GetValueByProperty reads the flag again by that name.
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

    public class ClickToOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get
            {
                return ("click to open");
            }
        }

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The "ClickToOpen" string must match a case in
            // MenuIsOrIsNotVerification.GetValueByProperty; a name with no matching case makes
            // that method throw InvalidOperationException.
            return new MenuIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "ClickToOpen",
                this.DescriptionStart,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            bool clickToOpen = element.CastAs<IRadMenu>().ClickToOpen;
            this.Initialize("radmenu", element, clickToOpen);
            return true;
        }
    }
}
