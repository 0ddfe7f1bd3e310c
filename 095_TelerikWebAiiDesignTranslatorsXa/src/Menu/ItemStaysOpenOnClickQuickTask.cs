/*
 * Quick task for a RadMenuItem's StaysOpenOnClick flag. Unlike the other item tasks, it overrides
 * the whole Description rather than a prefix. GetTask passes the captured item text directly to
 * ItemStaysOpenOnClickVerification, which keeps it as ItemText.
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

    public class ItemStaysOpenOnClickQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText;

        protected override string Description
        {
            get
            {
                // With item text Bold, a positive value gives 'Bold' stays open on click. and a
                // negative value gives 'Bold' does not stay open on click.
                string pos = ((IsPositiveValue) ? "stays" : "does not stay");
                return string.Format("'{0}' {1} open on click.", itemText, pos);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemStaysOpenOnClickVerification(
                this.ControlElement,
                this.Value,
                "StaysOpenOnClick",
                this.itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadMenuItem menuItem = element.CastAs<IRadMenuItem>();
            bool staysOpenOnClick = menuItem.StaysOpenOnClick;
            // The item text is stored before the base Initialize call, so both Description and
            // GetTask can use it once Initialize has returned.
            this.itemText = menuItem.ItemText;
            this.Initialize("radmenuitem", element, staysOpenOnClick);
            return true;
        }
    }
}
