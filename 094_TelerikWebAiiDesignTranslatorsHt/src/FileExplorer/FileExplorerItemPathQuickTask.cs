/*
 * Captures a RadFileExplorer list item's path when the quick task is initialized, shows it in the
 * display message, and builds a FileExplorerItemPathVerificationDescriptor seeded with that path.
 * Initialize must run before DisplayMessage or GetTask, because both read the stored path.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// Quick task for item path of FileExplorerListViewItem.
    /// </summary>
    public class FileExplorerItemPathQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The path is captured once in Initialize, and GetTask passes this stored value as the
        /// descriptor's expected text.
        /// </summary>
        private string itemPath;


        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadFileExplorer ListView item path '{0}'", itemPath.ToString());
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFileExplorerListItem fileExplorerListViewItem = ControlElement.As<RadFileExplorerListItem>();            
            itemPath = fileExplorerListViewItem.ItemPath;
            // Returns true whatever path was read, including an empty one.
            return true;
        }


        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new FileExplorerItemPathVerificationDescriptor(this.ControlElement, itemPath);
        }
    }
}
