/*
 * Verifies the visibility of a tree view item. Both constructors bind the descriptor to the
 * radtreeviewitem tag and IRadTreeViewItem. The friendly name visibility is mapped to
 * ComputedVisibility and made the default PropertyDescription. GetValueByProperty reads that value
 * from the live item when asked for either ComputedVisibility or Visibility, and the class offers
 * no quick tasks of its own.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    /// <summary>
    /// The DataContract name differs from the class name, so serialized data carries
    /// RadTreeViewItemVisibilityPropertyVerification. Changing that Name breaks reading what was
    /// stored under it before.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadTreeViewItemVisibilityPropertyVerification")]
    [Sentence("Item Visibility", "{PropertyDescription}{Comparison}{Value}")]
    public class TreeViewItemVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public TreeViewItemVisibilityPropertyVerification()
            : base("radtreeviewitem", typeof(IRadTreeViewItem))
        {
        }

        public TreeViewItemVisibilityPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radtreeviewitem", element, value, typeof(IRadTreeViewItem), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// Returns an empty array, so no follow-up quick tasks are offered from this verification.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { };
        }

        #region ===========================  Reflection Support ============================

        // The property mapping functionality allows the configured user friendly property name
        // to be mapped to an actual property on the associated control element type
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["visibility"] = "ComputedVisibility";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "visibility";
        }

        #endregion // Reflection Support

        protected override object GetValueByProperty(string name)
        {
            var xamlElement = this.ControlElement.CastAs<IRadTreeViewItem>();
            // Matching is ordinal and case-sensitive, so the friendly key visibility falls through
            // to the exception. Only the mapped ComputedVisibility or the plain Visibility name is
            // served.
            switch (name)
            {
                case "ComputedVisibility":
                case "Visibility":
                    return xamlElement.ComputedVisibility;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
