/*
 * Verifies the number of cells in a grid view header row against an expected integer with a
 * comparison. The only sentence word, "header cell count", maps to "HeaderCells.Count" and is also
 * the default selection. GetValueByProperty resolves that name by counting the live row's
 * HeaderCells, and GetQuickTasks offers the single HeaderCellCountQuickTask.
 */
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    [System.Serializable]
    [DataContract(Name = "GridViewHeaderRowCellCountVerification")]
    [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
    public class GridViewHeaderRowIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public GridViewHeaderRowIntegerPropertyVerification() : base("gridviewheaderrow", typeof(IGridViewHeaderRow)) { }

        public GridViewHeaderRowIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("gridviewheaderrow", element, value, typeof(IGridViewHeaderRow), propertyName, propertyDescription)
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HeaderCellCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The right-hand name must match the case label in GetValueByProperty exactly, or
            // verification throws.
            DescriptionPropertyReference["header cell count"] = "HeaderCells.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Preselects the only supported description when a sentence loads.
            DefaultSentenceLoadParameters["PropertyDescription"] = "header cell count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on each call, so the count reflects the row at verification
            // time.
            IGridViewHeaderRow ControlElementLocal = this.ControlElement.CastAs<IGridViewHeaderRow>();
            switch (name)
            {
                case "HeaderCells.Count":
                    // Returns an int; for example, a header row holding three header cells gives
                    // 3.
                    return ControlElementLocal.HeaderCells.Count;
            }
            // Thrown for every name except "HeaderCells.Count".
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
