/*
 * Checks integer properties of a RadTabControl: the number of tab items and the selected index. A
 * description chosen in the sentence, such as "item count", is looked up in
 * DescriptionPropertyReference to get a property name. GetValueByProperty then reads that property
 * from the control element cast to IRadTabControl. GetQuickTasks offers two quick tasks, and the
 * sentence opens on "item count" by default.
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
    /// The sentence is built from the three placeholders in this order. The DataContract name is
    /// written into serialized steps, so it must stay the same even if the class is renamed.
    /// </summary>
    [Sentence("TabControl Number", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTabControlIntegerPropertyVerification")] 
    public class TabControlIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabControlIntegerPropertyVerification() 
            :base("radtabcontrol", typeof(IRadTabControl))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TabControlIntegerPropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radtabcontrol",  element,  value,  typeof(IRadTabControl),   propertyName,   propertyDescription)
        {         
        }

        /// <summary>
        /// If the descriptor provides IQuickTasks interface then the following will be called to get
        /// the new IQuickTask that will be run to produce the final verification AutomationDescriptor.
        /// </summary>
        /// <returns>IQuickTask</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // A new array of new task instances is built on every call, with the item-count task
            // listed before the selected-index task.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new ItemCountQuickTask(),  
                                                                new SelectedIndexQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each value here must equal a case label in GetValueByProperty exactly, because the
            // string switch is case-sensitive. A value with no matching label reaches the
            // exception at the end of that method.
            DescriptionPropertyReference["item count"] = "TabItemElements.Count";
            DescriptionPropertyReference["selected index"] = "SelectedIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // The key matches the {PropertyDescription} placeholder of the Sentence attribute. The
            // value must be one of the keys registered in InitializeDescriptionPropertyReference.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast is redone on every call, so each read uses the element currently held in
            // ControlElement.
            IRadTabControl controlInstance = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                case "TabItemElements.Count":
                    {
                        // For example, a tab control holding three tab items yields 3, returned
                        // boxed as object.
                        return controlInstance.TabItemElements.Count;
                    }
                 case "SelectedIndex":
                    {
                        return controlInstance.SelectedIndex;
                    }
            }

            // Any other name ends here, including null, which matches no case. For example,
            // "TabCount" gives a message ending "Property: [TabCount].", and null gives "Property:
            // []."
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
