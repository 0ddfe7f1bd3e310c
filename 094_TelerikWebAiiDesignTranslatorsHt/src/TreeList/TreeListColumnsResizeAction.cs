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
    /// Represents an action for resize columns in RadTreeList
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnsResizeAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class TreeListColumnsResizeAction : RadControlAction
    {
        /// <summary>
        /// Header text of the resized column. It is used only in the description.
        /// </summary>
        private string sourceText;
        private int colWidth;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnsResizeAction"/> class.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="colWidth"></param>
        public TreeListColumnsResizeAction(Element source, int colWidth) : base("RadTreeListHeader", source)
        {
            // Each literal "&nbsp;" becomes a space, so a header "Unit&nbsp;Price" is described as
            // "Unit Price".
            this.sourceText = source.InnerText.Replace("&nbsp;", " ");
            // New width in pixels, as the description states.
            this.colWidth = colWidth;
            
            // Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListHeaderCell));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListColumnsResizeAction"/> class.
        /// </summary>
        public TreeListColumnsResizeAction()
        {
        }

        /// <summary>
        /// Gets or sets the source column's name.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The name of the resized column/field. The value is used only for description.")]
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
        /// Gets or sets the column's new width.
        /// </summary>
        [PrimaryProperty()]
        [Description("The width of the resized column.")]
        [Category("Behavior")]
        [DataMember()]
        public int ColumnWidth
        {
            get
            {
                return colWidth;
            }
            set
            {
                // Unlike SourceName, ColumnWidth is editable in the grid. It drives both Execute
                // and the generated code.
                colWidth = value;
                OnPropertyChanged("ColumnWidth");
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
                // Example: SourceName "Name" and width 150 give "resize column 'Name' to '150'
                // px.".
                return String.Format("resize column '{0}' to '{1}' px.", SourceName, ColumnWidth);
            }
        }

        /// <summary>
        /// Executes resize column action.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            TreeListHeaderCell rgh = ControlElement.As<TreeListHeaderCell>();
            // The column is the recorded header element, so SourceName plays no part in the
            // resize.
            rgh.Resize(ColumnWidth);
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // The generated code passes the same width that Execute uses.
            InvokeMethod(ControlName, typeof(TreeListHeaderCell), true, "Resize", ColumnWidth);
        }
    }
}
