/*
 * Defines a verification step that compares a RadListBox's selected index with an expected number,
 * using the "{PropertyDescription}{Comparison}{Value}" sentence. The phrase "selected index" is
 * the only description offered; it maps to the property name SelectedIndex, which
 * GetValueByProperty reads from the live control when the step runs. One quick task,
 * SelectedIndexQuickTask, is offered with it.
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
    [Sentence("ListBox Number", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadListBoxIntegerPropertyVerification")]
    public class ListBoxIntegerPropertyVerification :
        RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ListBoxIntegerPropertyVerification()
            : base("radlistbox", typeof(IRadListBox))
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyDescription"></param>
        public ListBoxIntegerPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base("radlistbox", element, value, typeof(IRadListBox), propertyName, propertyDescription)
        {
        }

        #endregion

        #region IQuickTask

        /// <summary>
        /// Offers one quick task; a new array and a new task object are built on every call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectedIndexQuickTask() };
        }
        #endregion
        #region OverrideProperties

        /// <summary>
        /// Maps the phrase shown in the sentence to the property name that GetValueByProperty
        /// switches on; the two strings must match, or the lookup falls to the throwing default
        /// branch.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["selected index"] = "SelectedIndex";
        }

        /// <summary>
        /// The default sentence load parameters are the values we mainly 
        /// pregenerate when we add new descriptior into a test!
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Preselects "selected index" as the description, so a newly added step already checks
            // SelectedIndex.
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected index";
        }

        /// <summary>
        /// Reads the value from the control at verification time through an IRadListBox cast. Any
        /// name other than "SelectedIndex" throws InvalidOperationException naming it; for example,
        /// "Text" produces a message ending "Property: [Text]."
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadListBox c = ControlElement.CastAs<IRadListBox>();

            switch (name)
            {
                case "SelectedIndex":
                    return c.SelectedIndex;
                default:
                    throw new InvalidOperationException
                        ("Unhandled property verification scenario! Property: [" + name + "].");
            }
        
        }
        #endregion
    }
}
