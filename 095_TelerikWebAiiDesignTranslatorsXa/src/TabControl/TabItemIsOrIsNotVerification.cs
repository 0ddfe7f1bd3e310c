using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Xaml RadTabItem "Is / Is Not" verification.
    /// </summary>
    [DataContract(Name = "RadTabItemIsOrIsNotVerification"), Serializable]
    [Sentence("TabItem State", "Item{IsOrIsNot}{PropertyDescription}")]
    public class TabItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public TabItemIsOrIsNotVerification()
            : base("radtabitem", typeof(IRadTabItem))
        {
        }

        /// <summary>
        /// Creates a new instance of the IRadTabItem "Is / Is Not" verification.
        /// </summary>
        /// <param name="element"><see cref="FrameworkElement"/> object to verify.</param>
        /// <param name="value"><see cref="IRadTabItem"/> value.</param>
        /// <param name="propertyName">Property name of <see cref="IRadTabItem"/></param>
        /// <param name="descriptionStart">Description prefix of verification.</param>
        /// <param name="stateDescription">Property description of verification.</param>
        public TabItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radtabitem", element, value, typeof(IRadTabItem), propertyName, descriptionStart, stateDescription)
        { }


        #region IQuickTasks Members

        /// <summary>
        /// Returns all the tasks supported by this control.
        /// </summary>
        /// <returns>An array of quick tasks supported by this control.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The order of this array is the order in which the quick tasks are listed.
            return new IQuickTask[]{
                                new ItemIsSelectedQuickTask(),
                                new ItemIsBreakQuickTask(),
                                new ItemIsMouseOverQuickTask()
                            };
        }
        #endregion

        /// <summary>
        /// Initializes serialization-only asserted property names.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The keys are the state words used in the sentence text. They must match the
            // PropertyDescription of each quick task, or a loaded sentence cannot map back to its
            // property.
            DescriptionPropertyReference["selected"] = "IsSelected";
            DescriptionPropertyReference["break"] = "IsBreak";
            DescriptionPropertyReference["hovered"] = "IsMouseOver";
        }

        /// <summary>
        /// Initializes deserialization-only parameter default strings.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // These defaults fill the sentence parameters when a step is loaded without explicit
            // values.
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
        }

        /// <summary>
        /// Returns the value of the property to compare to the expected values.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The element is re-cast on every read, so the value reflects the live tab item.
            IRadTabItem control = ControlElement.CastAs<IRadTabItem>();
            switch (name)
            {
                case "IsSelected":
                    return control.IsSelected;
                case "IsBreak":
                    return control.IsBreak;
                case "IsMouseOver":
                    return control.IsMouseOver;
                default:
                    // Any unlisted property throws. Adding a new state needs a case here and an
                    // entry in the reference table.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
