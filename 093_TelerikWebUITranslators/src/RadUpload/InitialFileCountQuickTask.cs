/*
 * Offers a quick verification of how many file inputs an upload control starts with. Initialize
 * reads InitialFileInputsCount once from the live control, and both the message and the generated
 * count verification reuse that number.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadUpload
{
    public class InitialFileCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Stays 0 until Initialize runs, so calling GetTask before then would expect zero.
        /// </summary>
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                // Example: a count of 3 shows initial file inputs count is '3'.
                return String.Format("initial file inputs count is '{0}'", count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InitialFileInputsCountVerificationDescriptor(ControlElement, count);
        }

        public override bool Initialize(Element currentElement)
        {

            base.Initialize(currentElement);
            RadUploadHtmlControl radUpload = currentElement.As<RadUploadHtmlControl>();
            count = radUpload.InitialFileInputsCount;

            return true;
        }
    }
}
