/*
 * Verifies at run time that a RadExpander is or is not expanded. ExpandedQuickTask records the
 * expected value through the full constructor. GetValueByProperty fetches the live value that the
 * base descriptor compares against, and GetQuickTasks offers ExpandedQuickTask back to the
 * designer.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    /// <summary>
    /// The data contract name, not the class name, identifies this step in serialized data, so
    /// changing Name stops previously stored data from matching.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadExpanderIsOrIsNotVerification")]
    public class ExpanderIsOrIsNotVerification : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the tag and control type; element, expected value and property stay unset.
        /// </summary>
        public ExpanderIsOrIsNotVerification()
            : base("radexpander", typeof(RadExpander))
        { }

        public ExpanderIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radexpander", element, value, typeof(RadExpander), propertyName, propertyDescription)
        { }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ExpandedQuickTask() };
        }
        #endregion

        protected override object GetValueByProperty(string name)
        {
            var expander = ControlElement.CastAs<IRadExpander>();
            switch (name)
            {
                case "IsExpanded":
                    return expander.IsExpanded;
                default:
                    // Only "IsExpanded" is handled. Any other name fails with
                    // InvalidOperationException rather than returning a default.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
