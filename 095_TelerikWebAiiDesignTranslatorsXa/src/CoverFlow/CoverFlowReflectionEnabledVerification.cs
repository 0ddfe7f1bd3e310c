/*
 * Verifies that a RadCoverFlow's reflection is or is not enabled by reading the live
 * IsReflectionEnabled value by property name. It also supplies the matching quick task.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    [Serializable]
    [DataContract(Name = "RadCoverFlowReflectionEnabledVerification")]
    public class CoverFlowReflectionEnabledVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Sets only the tag and control type; the element, expected value and property name stay
        /// unset.
        /// </summary>
        public CoverFlowReflectionEnabledVerification()
            : base("radcoverflow", typeof(RadCoverFlow))
        {
        }

        public CoverFlowReflectionEnabledVerification(FrameworkElement element,
            object value,
            string propertyName)
            : base("radcoverflow", element, value, typeof(RadCoverFlow), propertyName, "reflection", "enabled")
        {
        }
        #endregion

        /// <summary>
        /// Returns the current property value for comparison; only "IsReflectionEnabled" is
        /// handled.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RadCoverFlow coverFlow = ControlElement.CastAs<RadCoverFlow>();
            switch (name)
            {
                case "IsReflectionEnabled":
                    return coverFlow.IsReflectionEnabled;
            }

            // Any other name ends here, and the message includes the name to help trace the
            // mismatch.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                    new IsReflectionEnabledQuickTask()
                };
        }
        #endregion
    }
}
