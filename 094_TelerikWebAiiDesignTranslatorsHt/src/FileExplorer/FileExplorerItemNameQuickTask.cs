/*
 * Captures a RadFileExplorer list item's name when the quick task is initialized, shows it in the
 * display message, and builds a FileExplorerItemNameVerificationDescriptor seeded with that name.
 * Initialize must run before DisplayMessage or GetTask, because both read the stored name.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// Quick task for item name of FileExplorerListViewItem.
    /// </summary>
    public class FileExplorerItemNameQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The name is captured once in Initialize, and GetTask passes this stored value as the
        /// descriptor's expected text.
        /// </summary>
        private string itemName;


        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadFileExplorer ListView item name '{0}'", itemName.ToString());
            }
        }


        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFileExplorerListItem fileExplorerListViewItem = ControlElement.As<RadFileExplorerListItem>();            
            itemName = fileExplorerListViewItem.ItemName;
            // Returns true whatever name was read, including an empty one.
            return true;
        }


        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new FileExplorerItemNameVerificationDescriptor(this.ControlElement, itemName);
        }
    }
}
