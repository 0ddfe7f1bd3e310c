/*
 * Quick task that records whether a palette item has focus. Initialize captures the item's current
 * IsFocused flag. GetTask then builds an is-or-is-not verification from that flag, so a focused
 * item records "is focused" and an unfocused one "is not focused".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    public class PaletteViewItemIsFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "focused"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The flag captured in Initialize becomes the expected value, and "IsFocused" is the
            // only property name the verification's GetValueByProperty accepts.
            return new PaletteViewItemIsOrIsNotVerification(ControlElement, Value, "IsFocused",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. It returns true for every
            // element that passes it.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            bool value = uiElement.CastAs<IRadColorPaletteViewItem>().IsFocused;

            Initialize("radcolorpaletteviewitem", uiElement, value);
            return true;

        }
    }
}
