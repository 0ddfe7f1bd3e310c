/*
 * Records and replays dragging a grouped column out of a RadGrid group panel to remove that
 * grouping. The descriptor stores the field name. Execute wraps the panel element as
 * RadGridGroupPanelHtmlControl and calls DragToUngroup with that name, and ToCode writes the same
 * call into generated code. FieldName is serialized and marked data-driven, and its setter raises
 * a change notification.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Represents an action of ungrouping a grid using D&amp;D functionality
    /// </summary>
    [DataContract(Name="DragToUngroupAction")]
    [Serializable]
    public class DragToUngroupAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of the DragToUngroupAction class.
        /// </summary>
        /// <param name="groupPanel">The group panel</param>
        /// <param name="groupField">The grouping field/column name</param>
        public DragToUngroupAction(Element groupPanel, string groupField)
            :base("RadGridGroupPanel", groupPanel)
        {
            this.groupField = groupField;
            // Ties ControlName to the group panel control type, alongside the "RadGridGroupPanel"
            // name passed to the base constructor.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupPanelHtmlControl));
        }

        /// <summary>
        /// Leaves groupField null until FieldName is set.
        /// </summary>
        public DragToUngroupAction()
        {
        }

        [DataMember]
        [Category("Behavior")]
        [Description("The name of the column/field that is dragged to be ungrouped.")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        public string FieldName
        {
            get
            {
                return groupField;
            }
            set
            {
                groupField = value;
                // Raises the change notification for FieldName; assigning groupField directly
                // would skip it.
                OnPropertyChanged("FieldName");
            }

        }

        #region Protected properties
        protected override string Description
        {
            get
            {
                // A null FieldName shows as empty quotes, e.g. "drag to ungroup by ''."
                return string.Format("drag to ungroup by '{0}'.", FieldName);
            }
        }
        #endregion
        #region ActionDescritor Implementation
        public override void Execute(Browser browser)
        {
            RadGridGroupPanelHtmlControl groupPanel = ControlElement.As<RadGridGroupPanelHtmlControl>();
            // The stored name is not checked here, so an empty or unknown name goes straight to
            // DragToUngroup.
            groupPanel.DragToUngroup(FieldName);
        }

        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls DragToUngroup with FieldName, the same way Execute does.
            InvokeMethod(ControlName, typeof(RadGridGroupPanelHtmlControl),
                            true, "DragToUngroup", new object[] { FieldName });
        }
        #endregion
        #region Private fields

        private string groupField;
         
        #endregion
    }
}
