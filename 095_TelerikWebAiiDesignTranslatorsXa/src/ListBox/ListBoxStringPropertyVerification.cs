/*
 * Verifies a RadListBox's Text or TypedText against an expected string, using the
 * "{PropertyDescription}{Comparison}{Value}" sentence. DescriptionPropertyReference turns the
 * phrase chosen in the sentence into a property name, and GetValueByProperty reads that property
 * from the live control when the step runs. Two quick tasks are offered with it, one for text and
 * one for typed text.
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
    [Sentence("ListBox Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadListBoxStringPropertyVerification")]
    public class ListBoxStringPropertyVerification :
        RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ListBoxStringPropertyVerification()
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
        public ListBoxStringPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base("radlistbox", element, value, typeof(IRadListBox), propertyName, propertyDescription)
        {
        }

        #endregion



        #region OverrideProperties

        /// <summary>
        /// The phrase keys "text" and "typedText" map to the case labels in GetValueByProperty; a
        /// new property needs an entry here and a matching case there.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["text"] = "Text";
            DescriptionPropertyReference["typedText"] = "TypedText";
        }

        /// <summary>
        /// The default sentence load parameters are the values we mainly 
        /// pregenerate when we add new descriptior into a test!
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
            DefaultSentenceLoadParameters["PropertyDescription"] = "typedText";

        }

        /// <summary>
        /// Casts the target to IRadListBox and returns the requested string property at
        /// verification time. Any name other than "Text" or "TypedText" throws
        /// InvalidOperationException naming it, for example "Property: [SelectedIndex]."
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadListBox c = ControlElement.CastAs<IRadListBox>();

            switch (name)
            {
                case "Text":
                    return c.Text;
                case "TypedText":
                    return c.TypedText;
                default:
                    throw new InvalidOperationException
                        ("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        #region IQuickTask
        /// <summary>
        /// Builds a new two-element array each call, with the text task first and the typed-text
        /// task second.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ListBoxTextQuickTask(), new ListBoxTypedTextQuickTask() };
        }
        #endregion


    }
}
