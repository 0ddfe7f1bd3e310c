/*
 * Captures a RadMenu's Orientation and turns it into an orientation-property verification that
 * expects that value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class OrientationQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties


        protected override string PropertyDescription
        {
            get { return "orientation"; }
        }


        public override AutomationDescriptor GetTask()
        {
            // The verification is given "Orientation" as its property name and the captured enum
            // value as its expected value.
            return new MenuOrientationPropertyVerification(this.ControlElement, this.Value, "Orientation", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            // Casts through IRadMenu, so the target must be the menu rather than one of its items.
            IRadMenu menu = actualElement.CastAs<IRadMenu>();
            Orientation menuOrientation = menu.Orientation;

            // The Orientation enum is passed as the boxed expected value, with the "radmenu" tag.
            base.Initialize("radmenu", actualElement, menuOrientation);

            return true;
        }

        #endregion

    }
}
