/*
 * Verifies whether a toolbar has overflow items, as an is/is-not step. The element-based
 * constructor ties the step to a toolbar element, an expected value and a property name.
 * GetValueByProperty later reads the live value for that name. Description phrases the result for
 * display, and GetQuickTasks offers HasOverflowItemsQuickTask, which builds this same type.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Serializable]
    [DataContract(Name = "RadToolBarHasOverflowItemsVerification")]
    public class ToolBarHasOverflowItemsVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public ToolBarHasOverflowItemsVerification()
            : base("radtoolbar", typeof(RadToolBar))
        {
        }

        /// <summary>
        /// propertyName must be "HasOverflowItems", because GetValueByProperty resolves no other
        /// name.
        /// </summary>
        public ToolBarHasOverflowItemsVerification(FrameworkElement element, object value, string propertyName)
            : base("radtoolbar", element, value, typeof(IRadToolBar), propertyName)
        {
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get neutral text with no has/has-no wording.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "overflow items state";
                }

                // IsOrIsNot.Is gives "has overflow items."; any other value gives "has no overflow
                // items.".
                string action = IsOrIsNot == IsOrIsNot.Is ? "has" : "has no";
                return string.Format("{0} overflow items.", action);
            }
        }

        protected override object GetValueByProperty(string name)
        {
            IRadToolBar radToolBar = this.ControlElement.CastAs<IRadToolBar>();

            // Only "HasOverflowItems" resolves. Any other name throws InvalidOperationException,
            // and the message shows the name in brackets.
            switch (name)
            {
                case "HasOverflowItems":
                    return radToolBar.HasOverflowItems;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Returns one HasOverflowItemsQuickTask, whose GetTask builds this same verification
            // type.
            return new IQuickTask[] { new HasOverflowItemsQuickTask() };
        }
    }
}
