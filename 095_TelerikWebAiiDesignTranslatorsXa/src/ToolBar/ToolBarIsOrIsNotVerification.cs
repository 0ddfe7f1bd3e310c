/*
 * Verifies a yes/no state of a toolbar as an is/is-not step, currently only whether its overflow
 * popup is open. The element-based constructor passes the expected value, property name and two
 * description phrases to the base class. GetValueByProperty reads the live value by name, and
 * GetQuickTasks offers IsOverflowPopupOpenQuickTask, which builds this type.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Serializable]
    [DataContract(Name = "RadToolBarIsOrIsNotVerification")]
    public class ToolBarIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public ToolBarIsOrIsNotVerification()
            : base("radtoolbar", typeof(IRadToolBar))
        {
        }

        /// <summary>
        /// descriptionStart and propertyDescription are passed through unchanged for the step text;
        /// IsOverflowPopupOpenQuickTask supplies "overflow popup" and "open".
        /// </summary>
        public ToolBarIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base("radtoolbar", element, value, typeof(IRadToolBar), propertyName, descriptionStart, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            IRadToolBar radToolBar = this.ControlElement.CastAs<IRadToolBar>();

            // Only "IsOverflowPopupOpen" resolves. Any other name throws
            // InvalidOperationException. Adding a new state therefore needs a new case here and a
            // quick task that passes the same name.
            switch (name)
            {
                case "IsOverflowPopupOpen":
                    return radToolBar.IsOverflowPopupOpen;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // A single quick task; it passes the one property name handled above.
            return new IQuickTask[] 
            {
                new IsOverflowPopupOpenQuickTask()
            };
        }
    }
}
