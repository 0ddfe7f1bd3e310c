/*
 * Captures a RadMenu item's ItemText and turns it into a string-property verification that expects
 * that text.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class ItemTextQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "text"; }
        }


        public override AutomationDescriptor GetTask()
        {
            // "ItemText" must match the property read in Initialize, since the string verification
            // resolves it by name.
            return new MenuItemStringPropertyVerification(this.ControlElement, this.Value, "ItemText", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            IRadMenuItem radItem = actualElement.CastAs<IRadMenuItem>();
            // The text is taken once; for example, "Save" becomes the expected value.
            string itemTextValue = radItem.ItemText;

            // The "radmenuitem" tag scopes the task to menu items.
            base.Initialize("radmenuitem", actualElement, itemTextValue);

            return true;
        }

        #endregion

    }
}
