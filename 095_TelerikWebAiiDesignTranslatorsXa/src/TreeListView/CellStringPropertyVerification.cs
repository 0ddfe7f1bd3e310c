using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// String property verification for RadTreeListViewCell items
    /// </summary>
    [DataContract(Name = "RadTreeListViewCellStringPropertyVerification")]
    [Sentence("Cell Text", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class CellStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Creates a new CellStringPropertyVerification
        /// </summary>
        public CellStringPropertyVerification()
            : base("radcell", typeof(RadCell))
        {
        }

        /// <summary>
        /// Creates a new CellStringPropertyVerification with the specified values.
        /// </summary>
        /// <param name="element">The element</param>
        /// <param name="value">The Value</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="propertyDescription">The description of the property</param>
        public CellStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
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
            // A single quick task offers a prefilled text check.
            return new IQuickTask[]
            {
                new CellTextQuickTask(),
            };
        }

        #endregion
        #region Initializations and overridden methods

        /// <summary>
        /// Initializes the DescriptionPropertyReference dictionary - must contain at least one reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The value "Text" must match the case label in GetValueByProperty.
            DescriptionPropertyReference["text"] = "Text";
        }

        /// <summary>
        /// Initializes the default load parameters dictionary.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Must match the key registered above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text"; ;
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
                case "Text":
                    return item.Text;
            }
            // Any reference name other than "Text" fails here at verification time.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}
