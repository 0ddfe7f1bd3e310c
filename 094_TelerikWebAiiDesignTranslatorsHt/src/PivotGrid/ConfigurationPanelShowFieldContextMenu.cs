/*
 * Records and replays opening the context menu of a RadPivotGrid field. UniqueName identifies the
 * field only in the step description and has no effect on the call. Execute and ToCode both target
 * PivotGridField.ShowContextMenu on the recorded element, one in the browser and one as exported
 * code.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "ConfigurationPanelShowFieldContextMenu")]
    [Serializable]
    public class ConfigurationPanelShowFieldContextMenu : Telerik.WebAii.Design.Translators.Html.Common.RadControlAction
    {
        #region Fields
        /// <summary>
        /// Serialized through the UniqueName property.
        /// </summary>
        private string uniqueName;
        #endregion

        public ConfigurationPanelShowFieldContextMenu(Element fieldElement, string uniqueName)
            : base("RadPivotField", fieldElement)
        {
            this.uniqueName = uniqueName;
            // Maps ControlName to PivotGridField, the wrapper that both Execute and ToCode rely
            // on.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        public ConfigurationPanelShowFieldContextMenu()
        {
        }

        /// <summary>
        /// PrimaryProperty and the ReadOnly flag keep the recorded name visible but fixed in the
        /// property grid.
        /// </summary>
        [DataMember, Category("Behavior"), ReadOnly(true), PrimaryProperty]
        [Description("The field unique name which context menu is shown. The value is used only for description.")]
        public string UniqueName
        {
            get
            {
                return uniqueName;
            }
            set
            {
                uniqueName = value;
                OnPropertyChanged("UniqueName");
            }
        }

        protected override string Description
        {
            get
            {
                // For a field with the unique name "Year", this yields "show context menu for
                // 'Year' field.".
                return string.Format("show context menu for '{0}' field.", this.UniqueName);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            PivotGridField element = this.ControlElement.As<PivotGridField>();
            // The menu is opened on the recorded field element, and uniqueName takes no part in
            // locating it.
            element.ShowContextMenu();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Emits the same ShowContextMenu call that Execute makes, so replay and generated code
            // agree.
            this.InvokeMethod(this.ControlName, typeof(PivotGridField), true, "ShowContextMenu");
        }
    }
}
