/*
 * Checks the BackgroundVisibility property of a RadTabControl. GetValueByProperty reads that one
 * property from the control cast to IRadTabControl, and GetQuickTasks offers one matching quick
 * task. Unlike the other tab verifications shown, this class has no Sentence attribute. It also
 * registers no description mapping or default sentence parameters of its own.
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
    /// The DataContract name is fixed independently of the class name and identifies serialized
    /// instances.
    /// </summary>
    [global::System.Serializable]
    [DataContract(Name = "RadTabControlVisibilityPropertyVerification")] 
    public class TabControlVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabControlVisibilityPropertyVerification() 
            :base("radtabcontrol", typeof(IRadTabControl))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TabControlVisibilityPropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radtabcontrol",  element,  value,  typeof(IRadTabControl),   propertyName,   propertyDescription)
        {         
        }

        #region VerificationDescriptor Overrides         

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on each read, so the value comes from whatever element the
            // descriptor holds at that moment.
            IRadTabControl controlInstance = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                // This is the only property name the class accepts, so the name given to the
                // constructor must match it exactly.
                case "BackgroundVisibility":
                    {
                        return controlInstance.BackgroundVisibility;
                    }
            }

            // Any other name, or null, throws here. Null appears in the message as "Property: []."
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   
        #endregion

        #region IQuickTasks Memebers

        public IQuickTask[] GetQuickTasks()
        {
            // A new single-task array is built for each call.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new BackgroundVisibilityQuickTask() };
            return quickTasksCoupled;
        }

        #endregion
    }
}
