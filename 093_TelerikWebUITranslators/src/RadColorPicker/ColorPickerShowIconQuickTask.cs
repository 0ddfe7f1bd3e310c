/*
 * Quick task that records, at initialization, whether a color picker shows its icon and turns that
 * snapshot into a ShowIcon verification. Initialize must run before DisplayMessage or GetTask,
 * because both read the stored flag; it always reports the task as applicable.
 */
namespace Telerik.Web.UI.Translators.RadColorPicker
{
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class ColorPickerShowIconQuickTask : RadControlQuickTask
    {
        bool shown;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("icon {0} shown.", this.shown ? "is" : "is not");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            var colorPicker = currentElement.As<RadColorPickerHtmlControl>();
            shown = colorPicker.ShowIcon;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the flag captured in Initialize as the expected value.
            return new ColorPickerShowIconVerificationDescriptor(this.ControlElement, shown);
        }
    }
}
