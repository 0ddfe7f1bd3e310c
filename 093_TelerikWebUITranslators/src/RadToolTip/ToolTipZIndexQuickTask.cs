/*
 * Captures a RadToolTip's z-index as text and turns it into a ToolTipZIndexVerificationDescriptor
 * expecting that same text.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    public class ToolTipZIndexQuickTask : RadControlQuickTask
    {
        private string zetIndex;

        protected override string DisplayMessage
        {
            // The leading space is part of the message, for example " z-index is 6000.".
            get { return string.Format(" z-index is {0}.", zetIndex); }
        }

        /// <summary>
        /// Always returns true. The z-index is kept as a string and is not parsed as a number.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl reg = currentElement.As<RadToolTipHtmlControl>();
            zetIndex = reg.ZIndex;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolTipZIndexVerificationDescriptor(ControlElement, zetIndex);
        }
    }
}
