/*
 * Describes a serializable true/false verification on a tree list column for four states:
 * sortable, resizable, mouse over and editable. The four quick tasks it lists create it through
 * the full constructor, and the phrase map turns sentence wording into one of those property
 * names. GetValueByProperty reads that flag from the live column, so each value in the map needs a
 * matching case there.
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
    [DataContract(Name = "RadTreeListViewColumnIsOrIsNotVerification")]
    [Sentence("Column State",
        "Column{IsOrIsNot}{PropertyDescription}")]
    public class ColumnIsOrIsNotVerification : Common.RadControlIsOrIsNotVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ColumnIsOrIsNotVerification()
            : base("radcolumn", typeof(RadColumn))
        {
        }

        public ColumnIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string descriptionPrefix, string stateDescription)
            : base("radcolumn", element, value, typeof(RadColumn), propertyName, descriptionPrefix, stateDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[4];
            tasks[0] = new ColumnIsSortableQuickTask();
            tasks[1] = new ColumnIsResizableQuickTask();
            tasks[2] = new ColumnIsMouseOverQuickTask();
            tasks[3] = new ColumnIsEditableQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["sortable"] = "IsSortable";
            DescriptionPropertyReference["resizable"] = "IsResizable";
            // The phrases "hovered" and "mouse over" (ColumnIsMouseOverQuickTask's) map to
            // IsMouseOver, so the sentence wording differs from the property name.
            DescriptionPropertyReference["hovered"] = "IsMouseOver";
            DescriptionPropertyReference["mouse over"] = "IsMouseOver";
            // IsEditable is the fourth property. GetValueByProperty handles exactly these four
            // names: IsSortable, IsResizable, IsMouseOver and IsEditable.
            DescriptionPropertyReference["editable"] = "IsEditable";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence opens on the sortable check, with IsOrIsNot tied to IsSortable.
            DefaultSentenceLoadParameters["PropertyDescription"] = "sortable";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSortable";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadColumn>();
            switch (name)
            {
                case "IsSortable": return c.IsSortable;
                case "IsResizable": return c.IsResizable;
                // The hover flag is read when the verification runs, so the result depends on
                // where the pointer is at that moment, not when the step was recorded.
                case "IsMouseOver": return c.IsMouseOver;
                case "IsEditable": return c.IsEditable;
                // Unknown names throw InvalidOperationException, with the name shown in brackets.
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
