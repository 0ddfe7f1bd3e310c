using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents an action for column reordering in RadTreeList
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnsReorderAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class TreeListColumnsReorderAction : RadControlAction
    {
        /// <summary>
        /// Header text of the moved column. It is used only in the description.
        /// </summary>
        private string sourceText;
        private string targetText;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnsReorderAction"/> class.
        /// </summary>
        /// <Param name="source">A source header Element representing the column to be moved.</Param>
        /// <Param name="targetHeaderInnerText"></Param>
        public TreeListColumnsReorderAction(Element source, string targetHeaderInnerText) : base("RadTreeListHeader", source)
        {
            // Each literal "&nbsp;" becomes a space, so "Unit&nbsp;Price" is stored as "Unit
            // Price".
            this.sourceText = source.InnerText.Replace("&nbsp;", " ");
            // TargetName is handed to Reorder, so it gets the same replacement as the source. A
            // null targetHeaderInnerText throws here.
            this.targetText = targetHeaderInnerText.Replace("&nbsp;", " ");
        
            // Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListHeaderCell));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnsReorderAction"/> class.
        /// </summary>
        public TreeListColumnsReorderAction()
        {
        }

        /// <summary>
        /// Gets or sets the name of the column we are moving.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The name of the source column/field. The value is used only for description.")]
        [DataMember()]
        [PrimaryProperty()]
        public string SourceName
        {
            get
            {
                return sourceText;
            }
            set
            {
                sourceText = value;
                OnPropertyChanged("SourceName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the column after which we want to move our source column.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataMember()]
        [DataDriven]
        [Description("The name of the target column/field. The value is used to locate the target column by its UniqueName.")]
        [PrimaryProperty()]
        public string TargetName
        {
            get
            {
                return targetText;
            }
            set
            {
                targetText = value;
                OnPropertyChanged("TargetName");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Example: "Name" and "Price" give "reorder columns 'Name' and 'Price'.".
                return String.Format("reorder columns '{0}' and '{1}'.", SourceName, TargetName);
            }
        }

        /// <summary>
        /// Executes reorder column action
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            TreeListHeaderCell rgh = ControlElement.As<TreeListHeaderCell>();
            // The target is located from TargetName text, not from an element. The stored text
            // must still identify that column when the step is replayed.
            rgh.Reorder(TargetName);
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The generated code passes the same TargetName that Execute uses.
            InvokeMethod(ControlName, typeof(TreeListHeaderCell), true, "Reorder", TargetName);
        }
    }
}
