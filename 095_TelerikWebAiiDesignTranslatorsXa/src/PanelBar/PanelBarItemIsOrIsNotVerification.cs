using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    /// <summary>
    /// Xaml RadPanelBarItem "Is / Is Not" verification.
    /// </summary>
    [DataContract(Name = "RadPanelBarItemIsOrIsNotVerification"), Serializable]
    [Sentence("PanelBarItem State", "Item{IsOrIsNot}{PropertyDescription}")]
    public class PanelBarItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public PanelBarItemIsOrIsNotVerification()
            : base("radpanelbaritem", typeof(IRadPanelBarItem))
        {
        }

        /// <summary>
        /// Creates a new instance of the RadPanelBarItem "Is / Is Not" verification.
        /// </summary>
        /// <param name="element"><see cref="FrameworkElement"/> object to verify.</param>
        /// <param name="value"><see cref="RadPanelBarItem"/> value.</param>
        /// <param name="propertyName">Property name of <see cref="IRadPanelBarItem"/></param>
        /// <param name="descriptionPrefix">Description prefix of verification.</param>
        /// <param name="stateDescription">Property description of verification.</param>
        public PanelBarItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionPrefix, string stateDescription)
            : base("radpanelbaritem", element, value, typeof(IRadPanelBarItem), propertyName, descriptionPrefix, stateDescription)
        { }


        #region IQuickTasks Members


        /// <summary>
        /// Returns all the tasks supported by this control.
        /// </summary>
        /// <returns>An array of quick tasks supported by this control.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The order of this array is the order in which the quick tasks are listed. Each task
            // records a PanelBarItemIsOrIsNotVerification for a single property.
            return new IQuickTask[]{
                new ItemExpandedQuickTask(),
                new ItemSelectedQuickTask(),
                new ItemMouseOverQuickTask()
            };
        }
        #endregion

        /// <summary>
        /// Initializes serialization-only asserted property names.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The keys are the state words that appear in the sentence text. They must match the
            // PropertyDescription strings of the quick tasks, or loading a sentence cannot map the
            // words back to a property.
            DescriptionPropertyReference["expanded"] = "IsExpanded";
            DescriptionPropertyReference["selected"] = "IsSelected";
            // ItemMouseOverQuickTask describes itself as "hovered over".
            DescriptionPropertyReference["hovered over"] = "IsMouseOver";
            DescriptionPropertyReference["hovered"] = "IsMouseOver"; 
        }

        /// <summary>
        /// Initializes deserialization-only parameter default strings.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // These defaults fill the sentence parameters when a step is loaded without explicit
            // values.
            DefaultSentenceLoadParameters["PropertyDescription"] = "expanded";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsExpanded";
        }

        /// <summary>
        /// Returns the value of the property to compare to the expected values.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The element is re-cast on every read, so the value reflects the live control at
            // verification time.
            IRadPanelBarItem control = ControlElement.CastAs<IRadPanelBarItem>();
            switch (name)
            {
                case "IsExpanded":
                    return control.IsExpanded;
                case "IsSelected":
                    return control.IsSelected;
                case "IsMouseOver":
                    return control.IsMouseOver;
                default:
                    // Any property name outside the three cases throws. Adding a new state
                    // therefore needs a case here and an entry in the reference table.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
