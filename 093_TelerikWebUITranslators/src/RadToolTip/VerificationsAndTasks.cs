/*
 * Quick tasks that capture a tooltip's show or hide event number and turn it into a verification.
 * Initialize reads the integer from the tooltip control and always accepts the element.
 * DisplayMessage shows both the raw number and the mapped enum name. GetTask passes only the raw
 * number on.
 */
using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    public class ToolTipShowEventQuickTask : RadControlQuickTask
    {
        int showEvent;

        protected ToolTipShowEvent ShowEventMode
        {
            get
            {
                // Only the exact values 0x02, 0x04 and 0x08 get their own mode. Any other number,
                // including a combination such as 0x06, is shown as OnMouseOver.
                switch (showEvent)
                {
                    case 0x02: return ToolTipShowEvent.OnClick;
                    case 0x04: return ToolTipShowEvent.OnRightClick;
                    case 0x08: return ToolTipShowEvent.OnFocus;
                    default: return ToolTipShowEvent.OnMouseOver;
                }
            }
        }

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" ShowEvent is {0}({1})", showEvent, ShowEventMode);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl toolTip = currentElement.As<RadToolTipHtmlControl>();

            // Stored as the raw integer so that the verification compares the exact number.
            showEvent = toolTip.ShowEvent;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolTipShowEventVerificationDescriptor(ControlElement, showEvent);
        }
    }

    public class ToolTipHideEventQuickTask : RadControlQuickTask
    {
        int hideEvent;

        protected ToolTipHideEvent HideEventMode
        {
            get
            {
                // As with the show event, only the exact values listed map to a named mode.
                // Anything else, for example 0x01 or 0x12, is shown as Default.
                switch (hideEvent)
                {
                    case 0x02: return ToolTipHideEvent.LeaveToolTip;
                    case 0x04: return ToolTipHideEvent.ManualClose;
                    case 0x08: return ToolTipHideEvent.LeaveTargetAndToolTip;
                    case 0x10: return ToolTipHideEvent.FromCode;
                    default: return ToolTipHideEvent.Default;
                }
            }
        }

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" HideEvent is '{0}'({1})", hideEvent, HideEventMode);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl toolTip = currentElement.As<RadToolTipHtmlControl>();

            // Stored as the raw integer so that the verification compares the exact number.
            hideEvent = toolTip.HideEvent;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolTipHideEventVerificationDescriptor(ControlElement, hideEvent);
        }
    }
}
