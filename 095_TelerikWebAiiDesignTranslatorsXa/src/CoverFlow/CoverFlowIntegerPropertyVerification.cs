/*
 * Builds a verification step that compares the number of items in a RadCoverFlow with an expected
 * integer. Its one phrase, "item count", maps to the key "Items.Count". GetValueByProperty
 * resolves that key by counting the control's items. One quick task is offered for it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow 
{
    /// <summary>
    /// Serialized under a fixed DataContract name. The Sentence template builds the step text from
    /// the description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadCoverFlowIntegerPropertyVerification")]
    [Sentence("CoverFlow Count", "{PropertyDescription}{Comparison}{Value}")]
    public class CoverFlowIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public CoverFlowIntegerPropertyVerification()
            : base("radcoverflow", typeof(RadCoverFlow))
        {
        }

        /// <summary>
        /// value is the expected count, and propertyName must be "Items.Count" to be resolved
        /// below.
        /// </summary>
        public CoverFlowIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radcoverflow", element, value, typeof(RadCoverFlow), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key is only a label, not a property path; the switch below is what turns it into
            // a read.
            DescriptionPropertyReference["item count"] = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override Object GetValueByProperty(string name)
        {
            RadCoverFlow coverflow = ControlElement.CastAs<RadCoverFlow>();

            switch (name)
            {
                case "Items.Count":
                    // The explicit cast reads Items through the ListBox type, and the count comes
                    // back boxed as an object.
                    return ((ArtOfTest.WebAii.Silverlight.UI.ListBox)coverflow).Items.Count;

                default:
                    // Keys other than "Items.Count" are rejected with an exception naming the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
