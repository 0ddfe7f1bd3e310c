/*
 * Quick task that captures whether a RadWindow is minimized and builds an
 * IsMinimizedVerificationDescriptor that expects that state.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    public class IsMinimizedQuickTask : RadControlQuickTask
    {
        bool isMinimized;

        protected override string DisplayMessage
        {
            // Yields " is minimized." or " is not minimized.", each with a leading space.
            get { return String.Format(" {0} minimized.", isMinimized ? "is" : "is not"); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            // Read through ControlElement after base initialisation.
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();

            this.isMinimized = radWindow.IsMinimized;

            // Unlike the visibility quick tasks, the result does not depend on the state.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured state becomes the expected value.
            return new IsMinimizedVerificationDescriptor(this.ControlElement, this.isMinimized);
        }
    }
}
