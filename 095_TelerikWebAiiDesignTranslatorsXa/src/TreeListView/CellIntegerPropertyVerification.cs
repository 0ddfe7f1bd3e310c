using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// Integer property verification for RadTreeListViewCell items
    /// </summary>
    [DataContract(Name = "RadTreeListViewCellIntegerPropertyVerification")]
    [Sentence("Cell Count", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class CellIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Creates a new CellIntegerPropertyVerification
        /// </summary>
        public CellIntegerPropertyVerification()
            : base("radcell", typeof(RadCell))
        {
        }

        /// <summary>
        /// Creates a new CellIntegerPropertyVerification with the specified values.
        /// </summary>
        /// <param name="element">The element</param>
        /// <param name="value">The Value</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="propertyDescription">The description of the property</param>
        public CellIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcell", element, value, typeof(RadCell), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Implementation

        /// <summary>
        /// Initializes the quick tasks that the verification descriptor provides.
        /// </summary>
        /// <returns>A new instance of the verification descriptor to be run.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Each quick task offers a prefilled integer check, based on the cell's index or its
            // sub-cell count.
            return new IQuickTask[]
            {
                new CellIndexQuickTask(),
                new SubCellCountQuickTask(),
            };
        }

        #endregion
        #region Initializations and overridden methods

        /// <summary>
        /// Initializes the DescriptionPropertyReference dictionary - must contain at least one reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are user-facing phrases; values must match the case labels in
            // GetValueByProperty.
            DescriptionPropertyReference["index"] = "Index";
            // "Cells.Count" is a lookup key only; it is matched as a literal string and is not
            // evaluated as a property path.
            DescriptionPropertyReference["cell count"] = "Cells.Count";
        }

        /// <summary>
        /// Initializes the default load parameters dictionary.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Must be a key registered above, so new sentences default to the index check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "index";
        }

        /// <summary>
        /// Get the value of a referenced property - using its reference name provided in the InitializeDescriptionProperty method.
        /// </summary>
        /// <param name="name">The reference name</param>
        /// <returns>The value of the property</returns>
        protected override object GetValueByProperty(string name)
        {
            RadCell item = ControlElement.CastAs<RadCell>();

            switch (name)
            {
                case "Index":
                    return item.Index;
                case "Cells.Count":
                    return item.Cells.Count;
            }
            // Any reference name without a case above fails here at verification time.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}
