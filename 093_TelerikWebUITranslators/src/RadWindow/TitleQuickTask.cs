/*
 * Offers a quick title check for a window. Initialize must run first. It captures the window's
 * current title and always reports the task as available. DisplayMessage shows the captured title,
 * and GetTask builds a TitleVerificationDescriptor expecting that same title.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    public class TitleQuickTask : RadControlQuickTask
    {
        #region Fields (1) 

        /// <summary>
        /// Captured in Initialize; null until then.
        /// </summary>
        private string title;

        #endregion Fields 

        #region Properties (1) 

        protected override string DisplayMessage
        {
            get 
            {
                // Null and empty both display as "title is empty.".
                if (!string.IsNullOrEmpty(title))
                {
                    return String.Format(@"title is '{0}'.", title);
                }
                else
                {
                    return "title is empty.";
                }
            }
        }
        
        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadWindowHtmlControl radWindow = currentElement.As<RadWindowHtmlControl>();
            title = radWindow.Title;
            // Always offered, whatever the title is.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The verification expects the title captured in Initialize, matching the text shown
            // by DisplayMessage.
            return new TitleVerificationDescriptor(this.ControlElement, title);
        }
        
        #endregion Methods 
    }
}
