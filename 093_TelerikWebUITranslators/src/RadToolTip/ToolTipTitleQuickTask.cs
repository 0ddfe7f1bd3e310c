/*
 * Captures a RadToolTip's title and offers a ToolTipTitleVerificationDescriptor expecting that
 * same title.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    public class ToolTipTitleQuickTask : RadControlQuickTask
    {
        private string title;

        protected override string DisplayMessage
        {
            get
            {
                // A null title and an empty title both show "title is empty.". GetTask still
                // passes the raw value, null or empty, as the expected title.
                if(!String.IsNullOrEmpty(title))
                {
                    return string.Format("title is '{0}'.", title);
                }
                else
                {
                    return "title is empty.";
                }
            }
        }

        /// <summary>
        /// Always returns true, including when the title is empty.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl reg = currentElement.As<RadToolTipHtmlControl>();
            title = reg.Title;
            return true;
        }

        /// <summary>
        /// Returns the Descriptor for the current Quick Task 
        /// </summary>
        /// <returns>Descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            return new ToolTipTitleVerificationDescriptor(ControlElement, title);
        }
    }
}
