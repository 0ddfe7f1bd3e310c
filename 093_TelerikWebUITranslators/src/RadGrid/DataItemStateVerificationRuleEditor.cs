using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// RuleEditor  Used to provide UI for VerificationDescriptors: GridDataItemStateVerificationDescriptor descriptor.
    /// </summary>
    [CLSCompliant(false)]
    public class DataItemStateVerificationRuleEditor : RuleEditor<GridDataItemStateVerificationDescriptor>
    {
        /// <summary>
        /// The three editors are created in InitParams, so InitDescriptor, SaveDescriptor and
        /// Validate must run only after InitParams has been called.
        /// </summary>
        RuleParameterEditor<SimpleBooleanLogic> voperator;
        RuleParameterEditor<GridDataItemStateType> verificationType;
        RuleParameterEditor<int> itemIndexEditor;

        /// <summary>  Optional. An object that can be used to uniquely identify some key feature of the target element.
        /// If this property is changed, then make sure you check for your own tag in the 'InitParams'.  </summary>
        public override string ElementTargetsKey
        {
            // SaveDescriptor copies this key into ControlName, so changing it changes the control
            // name stored in every descriptor saved by this editor.
            get { return "RadGridDataItem"; }
        }

        /// <summary>  Reads the descriptor object and sets this editors controls values.  </summary>
        public override void InitDescriptor(GridDataItemStateVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.DataItemState;
            itemIndexEditor.SelectedValue = descriptor.ItemIndex;
        }

        /// <summary>  Required UI controls that will be displayed when this quick task applies.  </summary>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter parameter1 = new StaticStringParameter("Verify data item");
            // The element is assumed to be a grid data item whose parent is a table view; the page
            // size of that table view bounds the index choices.
            RadGridDataItemHtmlControl dataItem = element.As<RadGridDataItemHtmlControl>();
            RadGridTableViewHtmlControl gridTable = dataItem.Parent<RadGridTableViewHtmlControl>();
            // The current item's index is the caption, and the choices come from
            // CommonHelper.GenArray over the page size, so only indexes within one page can be
            // picked.
            itemIndexEditor = new RuleParameterEditor<int>(dataItem.ItemIndex.ToString(), CommonHelper.GenArray(gridTable.PageSize));
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            verificationType = new RuleParameterEditor<GridDataItemStateType>("state?", false);
            // The order of this array is the order the parameters appear in the rule UI, reading
            // as "Verify data item <index> <is/is not> <state>".
            return new IRuleParameter[] { parameter1, itemIndexEditor, voperator, verificationType };
        }

        /// <summary>  Set the descriptor values from this editor.  </summary>
        public override void SaveDescriptor(ref GridDataItemStateVerificationDescriptor descriptor)
        {
            descriptor.ItemIndex = itemIndexEditor.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
            descriptor.DataItemState = verificationType.SelectedValue;
            // ControlName is taken from ElementTargetsKey rather than the element, so every
            // descriptor saved here targets "RadGridDataItem".
            descriptor.ControlName = this.ElementTargetsKey;
        }

        /// <summary>  Ensure the controls are populated and provide a descriptive error if not.  </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Only the operator and the state are required here; the index editor already has a
            // caption value when the editor is built.
            if (voperator.IsSet && verificationType.IsSet)
                return true;
            errorInfo = "Please select a value!";
            return false;
        }
    }
}
