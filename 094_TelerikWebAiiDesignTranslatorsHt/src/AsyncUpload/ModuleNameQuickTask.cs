/*
 * Offers a verification quick task that records which AsyncUploadModuleType the RadAsyncUpload
 * currently reports and wraps that value in a ModuleNameVerificationDescriptor. The module is read
 * once in Initialize, so GetTask and the display text reflect the state at that moment.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class ModuleNameQuickTask : RadControlIsOrIsNotQuickTask
    {
        private AsyncUploadModuleType module;

        protected override string DisplayMessage
        {
            get { return string.Format("current module is {0}", module); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ModuleNameVerificationDescriptor(ControlElement, module);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            module = upload.ModuleName;
            // Always offered, whatever module is reported.
            return true;
        }
    }
}
