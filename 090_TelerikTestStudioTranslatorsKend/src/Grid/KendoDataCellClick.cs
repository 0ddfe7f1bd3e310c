/*
 * Describes a recorded click on a Kendo grid data cell. KendoUIGridDataCellTranslator creates it
 * from a click, passing the located cell and that cell's horizontal and vertical indices. The
 * indices only feed the step description; Execute and the generated code click the cell element
 * the step is bound to.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    /// <summary>
    /// Executes a click on a Cell
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoDataCellClick")]
    public class KendoDataCellClick : KendoUIAction
    {
        /// <summary>
        /// Cell indices kept for the step label only; changing them does not change which cell is
        /// clicked.
        /// </summary>
        private int hIndex;
        private int vIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemElement">Cell element</param>
        public KendoDataCellClick(Element itemElement, int hIndex, int vIndex)
            : base("KendoGridCell", itemElement)
        {
            this.hIndex = hIndex;
            this.vIndex = vIndex;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataCell));
        }

        public KendoDataCellClick()
        {
        }

        #region Properties

        /// <summary>
        /// Serialized under the lowercase names hIndex and vIndex, so stored steps depend on those
        /// exact names.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "hIndex")]
        [Category("Behavior")]
        [Description("Horizontal index of the cell: available for vizualization only")]
        public int HIndex
        {
            get { return hIndex; }
            set
            {
                hIndex = value;
                this.OnPropertyChanged("HIndex");
            }
        }

        [Description("Vertical index of the cell: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "vIndex")]
        [Category("Behavior")]
        public int VIndex
        {
            get { return vIndex; }
            set
            {
                vIndex = value;
                this.OnPropertyChanged("VIndex");
            }
        }

        #endregion Properties

        #region IAction Members

        protected override string Description
        {
            // With HIndex 2 and VIndex 5 this reads " Click on Cell [2, 5]".
            get { return string.Format(" Click on Cell [{0}, {1}]", HIndex, VIndex); }
        }

        public override void Execute(Browser browser)
        {
            KendoGridDataCell gridCell = ControlElement.As<KendoGridDataCell>();
            gridCell.MouseClick();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Emits a MouseClick call on the element as KendoGridDataCell, matching Execute.
            this.InvokeMethod("KendoGridCell", typeof(KendoGridDataCell), true, "MouseClick");
        }

        #endregion IAction Members
    }
}
