/*
 * Describes a serializable true/false verification on a tree list cell, stored under the data
 * contract name RadTreeListViewCellIsOrIsNotVerification. The two quick tasks it lists create
 * instances through the full constructor. The phrase map and default sentence parameters filled in
 * here pair sentence wording with property names, and GetValueByProperty reads the named flag from
 * the live cell.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows;
using ATT = ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    [Serializable]
    [DataContract(Name = "RadTreeListViewCellIsOrIsNotVerification")]
    [Sentence("Cell State",
        "Cell{IsOrIsNot}{PropertyDescription}")]
    public class CellIsOrIsNotVerification : Common.RadControlIsOrIsNotVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public CellIsOrIsNotVerification() : base("radcell", typeof(RadCell))
        {
        }

        public CellIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string descriptionPrefix, string stateDescription)
            : base("radcell", element, value, typeof(RadCell), propertyName, descriptionPrefix, stateDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[2];
            tasks[0] = new CellIsEditableQuickTask();
            tasks[1] = new CellIsInEditModeQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each key is a state phrase that a quick task puts in PropertyDescription, and each
            // value is a property name that GetValueByProperty switches on, so the two lists must
            // stay in step.
            DescriptionPropertyReference["editable"] = "IsEditable";
            DescriptionPropertyReference["in edit mode"] = "IsInEditMode";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Without a recorded step, the sentence starts as the editable check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "editable";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEditable";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadCell>();
            switch (name)
            {
                case "IsEditable": return c.IsEditable;
                case "IsInEditMode": return c.IsInEditMode;
                // Only IsEditable and IsInEditMode are handled here. Any other name, such as one
                // added to the phrase map without a case here, throws InvalidOperationException.
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
