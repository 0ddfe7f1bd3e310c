/*
 * Defines a verification step that compares a RadListBoxItem's index with an expected number,
 * using the "{PropertyDescription}{Comparison}{Value}" sentence. The phrase "index" is the only
 * description offered; it maps to the property name Index, which GetValueByProperty reads from the
 * live item when the step runs. A ListBoxItemIndexQuickTask is offered as its single quick task.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    [Serializable]
    [Sentence("Item Index", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadListBoxItemIntegerPropertyVerification")]
    public class ListBoxItemIntegerPropertyVerification :
        RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ListBoxItemIntegerPropertyVerification()
            : base("radlistboxitem", typeof(IRadListBoxItem))
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        /// <param name="descriptionProperty"></param>
        public ListBoxItemIntegerPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string descriptionProperty)
            : base("radlistboxitem", element, value, typeof(IRadListBoxItem), propertyName, descriptionProperty)
        {
        }

        #endregion

        #region IQuickTask

        /// <summary>
        /// Returns a new one-element array with a fresh ListBoxItemIndexQuickTask on every call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ListBoxItemIndexQuickTask() };
        }
        #endregion

        #region OverrideProperties

        /// <summary>
        /// The key "index" is the phrase shown in the sentence, and its value "Index" is the case
        /// label in GetValueByProperty; both must change together.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["index"] = "Index";
        }

        /// <summary>
        /// The default sentence load parameters are the values we mainly 
        /// pregenerate when we add new descriptior into a test!
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A newly added step starts out describing "index", so it checks the item's Index
            // without further choice.
            DefaultSentenceLoadParameters["PropertyDescription"] = "index";
        }

        /// <summary>
        /// Casts the target to IRadListBoxItem and returns its current Index. An unrecognised name,
        /// such as "Text", throws InvalidOperationException with a message ending "Property:
        /// [Text]."
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadListBoxItem c = ControlElement.CastAs<IRadListBoxItem>();

            switch (name)
            {
                case "Index":
                    return c.Index;
                default:
                    throw new InvalidOperationException
                        ("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
