/*
 * Quick task that captures a tooltip's relative-to setting as a raw integer, shows it together
 * with its enum name, and turns the raw value into a verification.
 */
namespace Telerik.Web.UI.Translators.RadToolTip
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class ToolTipRelativeToQuickTask : RadControlQuickTask
    {
        int relativeTo;

        protected ToolTipRelativeTo RelativeToMode
        {
            get
            {
                // Maps the integer to the enum; any value that matches neither Element nor
                // BrowserWindow falls back to Mouse.
                switch (relativeTo)
                {
                    case (int)ToolTipRelativeTo.Element:
                        return ToolTipRelativeTo.Element;
                    case (int)ToolTipRelativeTo.BrowserWindow:
                        return ToolTipRelativeTo.BrowserWindow;
                    case (int)ToolTipRelativeTo.Mouse:
                    default:
                        return ToolTipRelativeTo.Mouse;
                }
            }
        }

        protected override string DisplayMessage
        {
            get
            {
                // Shows the raw value followed by its mode name in parentheses; an unknown value
                // is shown with Mouse.
                return string.Format(" is relative to '{0}'({1})",
                    relativeTo.ToString(), this.RelativeToMode);
            }
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement);
            var window = currentElement.As<RadToolTipHtmlControl>();
            relativeTo = window.RelativeTo;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The raw integer is passed rather than the mapped mode, so an unknown value stays as
            // it was captured.
            return new ToolTipRelativeToVerificationDescriptor(
                this.ControlElement, relativeTo);
        }
    }
}
