/*
 * Checks the ItemText property of a RadTabItem as a string. The description "item text" maps to
 * the property name "ItemText", and that description is the sentence default. GetValueByProperty
 * reads the property from the element cast to IRadTabItem. GetQuickTasks returns one quick task
 * for this check.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// The template sets the order description, comparison, value. The DataContract name ties
    /// serialized steps to this class regardless of its C# name.
    /// </summary>
    [Sentence("TabItem Text", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTabItemStringPropertyVerification")] 
    public class TabItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabItemStringPropertyVerification() 
            :base("radtabitem", typeof(IRadTabItem))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TabItemStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radtabitem",  element, value, typeof(IRadTabItem), propertyName, propertyDescription)
        {         
        }

        /// <summary>
        /// If the descriptor provides IQuickTasks interface then the following will be called to get
        /// the new IQuickTask that will be run to produce the final verification AutomationDescriptor.
        /// </summary>
        /// <returns>IQuickTask</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Each call creates a new array and a new task instance.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new ItemTextQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value "ItemText" must match the case label below exactly, or reading the
            // property throws.
            DescriptionPropertyReference["item text"] = "ItemText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // The key set here must be one registered in InitializeDescriptionPropertyReference;
            // "item text" is the only one.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item text";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on every read, so the text reflects the item as it is when
            // verification runs.
            IRadTabItem controlInstance = ControlElement.CastAs<IRadTabItem>();
            switch (name)
            {
                case "ItemText":
                    {
                        // The string is passed back unchanged as object.
                        return controlInstance.ItemText;
                    }
            }

            // Any name other than "ItemText" throws here. For example, "Text" yields "Property:
            // [Text]." in the message.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
