/*
 * Reads a RadFileExplorer's explorer mode when the quick task is initialized, shows it in the
 * display message, and builds a FileExplorerExplorerModeVerificationDescriptor that expects that
 * same mode. Initialize must run before DisplayMessage or GetTask, because both read the stored
 * mode; otherwise they see the enum's default value.
 */
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// Quick task for verifying ExplorerMode.
    /// </summary>
    public class FileExplorerExplorerModeQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The mode is captured once in Initialize, and GetTask passes this stored value as the
        /// descriptor's expected mode.
        /// </summary>
        private FileExplorerExplorerMode explorerMode;

      
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Explorer mode is '{0}'", explorerMode.ToString());
            }
        }


        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFileExplorer fileExplorer = ControlElement.As<RadFileExplorer>();            
            explorerMode = fileExplorer.ExplorerMode;
            // Returns true whatever mode was read.
            return true;
        }


        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new FileExplorerExplorerModeVerificationDescriptor(this.ControlElement, explorerMode);
        }
    }
}
