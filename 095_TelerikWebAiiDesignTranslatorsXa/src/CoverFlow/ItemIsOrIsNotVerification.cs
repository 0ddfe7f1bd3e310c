/*
 * Verifies that a RadCoverFlowItem is or is not selected, loading or content-valid. The Sentence
 * template "Item{IsOrIsNot}{PropertyDescription}" is filled from the chosen state.
 * DescriptionPropertyReference maps each state's text to a property name, and GetValueByProperty
 * reads that property from the live item. The class also supplies the three item quick tasks.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    [Serializable]
    [DataContract(Name = "RadCoverFlowItemIsOrIsNotVerification")]
    [Sentence("CoverFlowItem State", "Item{IsOrIsNot}{PropertyDescription}")]
    public class ItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Sets only the tag and control type; the element and expected value stay unset.
        /// </summary>
        public ItemIsOrIsNotVerification()
            : base("radcoverflowitem", typeof(RadCoverFlowItem))
        {
        }

        public ItemIsOrIsNotVerification(FrameworkElement element,
            object value,
            string propertyName,
            string descriptionPrefix,
            string stateDescription)
            : base("radcoverflowitem", element, value, typeof(RadCoverFlowItem), propertyName, descriptionPrefix, stateDescription)
        {
        }
        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Returns one quick task for each of the three states handled by GetValueByProperty.
            return new IQuickTask[] {
                    new ItemIsSelectedQuickTask(),                    
                    new ItemIsLoadingQuickTask(),
                    new ItemIsContentValidQuickTask()
                };

        }
        #endregion


        /// <summary>
        /// Keys are the state texts offered to the user, and values are property names; each value
        /// must have a case in GetValueByProperty or verification throws.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["selected"] = "IsSelected";
            DescriptionPropertyReference["loading"] = "IsLoading";
            DescriptionPropertyReference["content valid"] = "IsContentValid";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // These defaults preselect the selected state when the sentence is first shown.
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
        }

        /// <summary>
        /// Reads the current boolean from the live item by property name.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RadCoverFlowItem item = ControlElement.CastAs<RadCoverFlowItem>();
            switch (name)
            {
                case "IsSelected":
                    return item.IsSelected;
                case "IsLoading":
                    return item.IsLoading;
                case "IsContentValid":
                    return item.IsContentValid;
            }

            // Reached for any name without a case above; the message includes the name.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");

        }
    }
}
