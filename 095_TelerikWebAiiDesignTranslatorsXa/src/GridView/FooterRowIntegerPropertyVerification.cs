/*
 * Verifies the number of cells in a grid view footer row against an expected integer with a
 * comparison. The only sentence word, "footer cell count", maps to the property name
 * "FooterCells.Count" and is also the default selection. GetValueByProperty resolves that name by
 * counting the live row's FooterCells. GetQuickTasks offers the single FooterCellCountQuickTask.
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
    [DataContract(Name = "GridViewFooterRowCellCountVerification")]
    [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
    public class FooterRowIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public FooterRowIntegerPropertyVerification() : base("gridviewfooterrow", typeof(IGridViewFooterRow)) { }

        public FooterRowIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("gridviewfooterrow", element, value, typeof(IGridViewFooterRow), propertyName, propertyDescription)
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FooterCellCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value is a path-like name, but it is only matched as a literal string in
            // GetValueByProperty, not resolved generically.
            DescriptionPropertyReference["footer cell count"] = "FooterCells.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Preselects the one supported description, since no other choice exists for this
            // verification.
            DefaultSentenceLoadParameters["PropertyDescription"] = "footer cell count";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the element to IGridViewFooterRow on every call, so each verification reads
            // the current cell count, not a cached one.
            IGridViewFooterRow ControlElementLocal = this.ControlElement.CastAs<IGridViewFooterRow>();
            switch (name)
            {
                case "FooterCells.Count":
                    // Returns an int; for example, a footer row with five footer cells yields 5,
                    // which is then compared with the expected value.
                    return ControlElementLocal.FooterCells.Count;
            }
            // Reached for any property name other than "FooterCells.Count".
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
