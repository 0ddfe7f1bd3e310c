using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls;
using Telerik.WebAii.Controls.Html;
using System.Windows.Forms;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Recorded step that drags one header onto another to reorder columns; only the target name
    /// reaches replay and generated code.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "ColumnsReorderAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class ColumnsReorderAction : RadControlAction
    {              
        string sourceText;
        string targetText;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="source"></param>
        /// <param name="targetHeaderInnerText"></param>
        public ColumnsReorderAction(Element source, string targetHeaderInnerText)
            : base("RadGridHeader", source)
        {
            // Header text may carry the "&nbsp;" entity, which is turned into a plain space so
            // names read and match as typed, for example "Unit&nbsp;Price" becomes "Unit Price".
            this.sourceText = source.InnerText.Replace("&nbsp;", " ");
            // A null target text throws here, so the recorder must always pass a target header
            // text.
            this.targetText = targetHeaderInnerText.Replace("&nbsp;", " ");

            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        public ColumnsReorderAction() :
            base()
        {            
        }

        /// <summary>
        /// The name of the source column that is to be reordered.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The name of the source column/field. The value is used only for description.")]
        [PrimaryProperty()]
        public string SourceName
        {
            get { return sourceText; }
            set
            {
                this.sourceText = value;
                this.OnPropertyChanged("SourceName");
            }
        }

        /// <summary>
        /// The name of the target column.
        /// This targetText value is used to locate the target column by its UniqueName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        [Category("Behavior")]
        [Description("The name of the target column/field. The value is used to locate the target column by its UniqueName.")]
        [PrimaryProperty()]
        public string TargetName
        {
            get { return targetText; }
            set
            {
                this.targetText = value;
                this.OnPropertyChanged("TargetName");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("reorder columns '{0}' and '{1}'.", this.SourceName, this.TargetName);
            }
        }

        /// <summary>
        /// The target is looked up by name at replay, so editing TargetName in data-driven runs
        /// moves the column to a different target.
        /// </summary>
        public override void Execute(Browser browser)
        {
            GridTableHeader header = this.ControlElement.As<GridTableHeader>();
            header.Reorder(TargetName);
        }

        public override void ToCode()
        {
            base.ToCode();
            // Passes the same TargetName to generated code so it reorders against the same column
            // as Execute.
            InvokeMethod(ControlName, typeof(GridTableHeader), true, "Reorder", this.TargetName);
        }
    }
}
