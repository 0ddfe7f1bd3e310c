using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// A class representing the FileExplorer ListView item click action.
    /// </summary>
    [Serializable, DataContract(Name = "FileExplorerListViewClickAction")]
    public class FileExplorerListViewClickAction : RadControlAction
    {
        /// <summary>
        /// Name of the clicked item, kept for the step description and serialization.
        /// </summary>
        private string listItemName;

        /// <summary>
        /// Creates a new instance of FileExplorerListViewClickAction class with parameters.
        /// </summary>
        /// <param name="fileExplorerListView">FileExplorer ListView element.</param>
        /// <param name="itemName">the item to select.</param>
        public FileExplorerListViewClickAction(Element fileExplorerListView, string itemName)
            : base(fileExplorerListView)
        {
            // Maps ControlName to RadFileExplorerListItem so Execute and ToCode treat the element
            // as a list item.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadFileExplorerListItem));
            this.listItemName = itemName;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileExplorerListViewClickAction()
        {
        }

        /// <summary>
        /// Item name to be selected.
        /// </summary>
        [DataMember(Name = "ListItemName"), Category("Behavior"),
        Description("The item to select.")]
        public string ListItemName
        {
            get { return this.listItemName; }
            set
            {
                this.listItemName = value;
                // Must match the property and DataMember name.
                this.OnPropertyChanged("ListItemName");
            }
        }

        /// <summary>
        /// Returns the description of this action.
        /// </summary>
        protected override string Description
        {
            // Text for the step list; item "a.txt" gives: FileExplorer list item 'a.txt' click.
            get
            {
                // Return action description
                return string.Format("FileExplorer list item '{0}' click", this.ListItemName);
            }
        }

        /// <summary>
        /// Executes the FileExplorer ListView item action.
        /// </summary>
        /// <param name="browser">Element's parent browser object.</param>
        public override void Execute(Browser browser)
        {
            // get the list item from the passed in element
            RadFileExplorerListItem listItem = ControlElement.As<RadFileExplorerListItem>();
            // Clicks the element the step is bound to; ListItemName is not used to look up the
            // item, so changing it only changes the description.
            listItem.Click();
        }

        public override void ToCode()
        {
            // Base code first, then the Click call on the element cast to RadFileExplorerListItem.
            base.ToCode();
            this.InvokeMethod(this.ControlName, typeof(RadFileExplorerListItem), true, "Click");
        }
    }
}
