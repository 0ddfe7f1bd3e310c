/*
 * Builds a verification step that checks the Index of one RadCoverFlowItem against an expected
 * integer. It is bound to the "radcoverflowitem" key and the item type. It maps the phrase "item
 * index" to the key "Index", which GetValueByProperty reads from the cast element. One quick task
 * is offered.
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
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow 
{
    #region Serializable Descriptors

    /// <summary>
    /// The DataContract name fixes the serialized name. The Sentence template orders the
    /// description, the comparison and the expected value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadCoverFlowItemIntegerPropertyVerification")]
    [Sentence("CoverFlowItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class CoverFlowItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public CoverFlowItemIntegerPropertyVerification()
            : base("radcoverflowitem", typeof(RadCoverFlowItem))
        {
        }

        /// <summary>
        /// value is the expected index, and propertyName must be "Index", the only key the switch
        /// accepts.
        /// </summary>
        public CoverFlowItemIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radcoverflowitem", element, value, typeof(RadCoverFlowItem), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // This is the only mapping, so the default phrase below must be "item index".
            DescriptionPropertyReference["item index"] = "Index";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override Object GetValueByProperty(string name)
        {
            // The element is cast to the item type on every read.
            RadCoverFlowItem coverflowItem = ControlElement.CastAs<RadCoverFlowItem>();

            switch (name)
            {
                case "Index":
                    // The index is returned boxed, for the base descriptor to compare with the
                    // expected value.
                    return coverflowItem.Index;

                default:
                    // An unknown key throws, and the message includes the key that was asked for.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
    #endregion
}
