/*
 * Checks the ItemIndex property of a single RadTabItem rather than of the whole tab control. The
 * description "item index" maps to "ItemIndex". GetValueByProperty reads that property from the
 * element cast to IRadTabItem. The same description is the default for the sentence, and
 * GetQuickTasks returns one quick task for it.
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
    /// The template places the description, the comparison and the expected value in that order.
    /// Serialized steps find this class through the DataContract name, not the class name.
    /// </summary>
    [Sentence("TabItem Index", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTabItemIntegerPropertyVerification")] 
    public class TabItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabItemIntegerPropertyVerification() 
            :base("radtabitem", typeof(IRadTabItem))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TabItemIntegerPropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radtabitem",  element,  value,  typeof(IRadTabItem),   propertyName,   propertyDescription)
        {         
        }

        /// <summary>
        /// If the descriptor provides IQuickTasks interface then the following will be called to get
        /// the new IQuickTask that will be run to produce the final verification AutomationDescriptor.
        /// </summary>
        /// <returns>IQuickTask</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // A new one-element array is built on each call.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new ItemIndexQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key is what the sentence shows, and the value must match the case label in
            // GetValueByProperty exactly, including case.
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // This names the key registered above as the starting description. It must be kept in
            // step with that key.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast targets IRadTabItem, matching the "radtabitem" tag and type passed to the
            // base constructors.
            IRadTabItem controlInstance = ControlElement.CastAs<IRadTabItem>();
            switch (name)
            {
                case "ItemIndex":
                    {
                        // For example, the third tab item would be returned as whatever number the
                        // control reports for it, boxed as object. No conversion is done here.
                        return controlInstance.ItemIndex;
                    }
            }

            // Every other name falls through to this exception, which puts the requested name
            // inside square brackets.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
