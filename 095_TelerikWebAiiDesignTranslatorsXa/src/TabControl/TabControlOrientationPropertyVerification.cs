/*
 * Checks the tab orientation of a RadTabControl. The one registered description, "tab
 * orientation", maps to the property name "TabOrientation". GetValueByProperty reads that property
 * from the control cast to IRadTabControl. The same description is set as the sentence default,
 * and GetQuickTasks returns a single matching quick task.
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
    /// The Sentence attribute gives the displayed title and the order of the placeholders. The
    /// DataContract name is what serialized steps refer to, so it has to stay unchanged if the
    /// class is renamed.
    /// </summary>
    [Sentence("Tab Orientation", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTabControlOrientationPropertyVerification")] 
    public class TabControlOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabControlOrientationPropertyVerification() 
            :base("radtabcontrol", typeof(IRadTabControl))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TabControlOrientationPropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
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
            // Every call returns a new one-element array holding a new task instance.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new TabOrientationQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key and value here are tied to two other places: the key to the default in
            // InitializeDefaultSentenceLoadParameters, and the value to the case label in
            // GetValueByProperty.
            DescriptionPropertyReference["tab orientation"] = "TabOrientation";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // Points the {PropertyDescription} placeholder at the single key registered above.
            // Changing either string on its own breaks the link between them.
            DefaultSentenceLoadParameters["PropertyDescription"] = "tab orientation";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadTabControl controlInstance = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                case "TabOrientation":
                    {
                        // The value is returned boxed as object, in whatever type the control's
                        // TabOrientation property has.
                        return controlInstance.TabOrientation;
                    }
            }

            // Any name other than "TabOrientation" ends here. The match is ordinal, so a
            // differently cased name such as "taborientation" also throws.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
