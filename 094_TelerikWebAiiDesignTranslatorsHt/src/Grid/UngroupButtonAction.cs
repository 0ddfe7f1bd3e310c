/*
 * Records a click on the ungroup button of a grid group panel item, and replays it or emits it as
 * test code. Execute and ToCode both call Ungroup on GridGroupPanelItem, so FieldName only feeds
 * the Description text.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// No Namespace is given, so the data contract namespace defaults to one derived from the CLR
    /// namespace, and moving the class to another namespace changes its serialized identity.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "UngroupButtonAction")]
    public class UngroupButtonAction : RadControlAction
    {
        private string ungroupField;

        public UngroupButtonAction(Element ungroupButton, string fieldName)
            : base("RadGridGroupItem", ungroupButton)
        {
            ungroupField = fieldName;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupPanelItem));
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public UngroupButtonAction()
        {
        }

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: FieldName "Country" gives "ungroup by 'Country'."
                return string.Format("ungroup by '{0}'.", ungroupField);
            }
        }
        #endregion    

        [System.ComponentModel.Description("The name of the column/field that is being ungrouped. Used only for description.")]
        [DataDriven]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Category("Behavior")]
        public string FieldName
        {
            get
            {
                return ungroupField;
            }
            set
            {
                ungroupField = value;
                OnPropertyChanged("FieldName");
            }
        }

        public override void Execute(Browser browser)
        {
            GridGroupPanelItem gridPanelItem = ControlElement.As<GridGroupPanelItem>();
            // The item acted on is the element recorded in the constructor; no field name is
            // passed to Ungroup.
            gridPanelItem.Ungroup();
        }

        /// <summary>
        /// Generates code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(GridGroupPanelItem), true, "Ungroup");
        }
    }
}
