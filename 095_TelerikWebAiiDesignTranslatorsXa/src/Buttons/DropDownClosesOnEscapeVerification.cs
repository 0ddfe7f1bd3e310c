/*
 * Verifies whether a drop-down button closes on escape. The two-argument constructor fixes the
 * property name to "CloseOnEscape", the only name GetValueByProperty can answer, and any other
 * name throws. GetQuickTasks links back to DropDownClosesOnEscapeQuickTask, whose GetTask builds
 * instances through that two-argument constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    [Serializable]
    [DataContract(Name="RadDropDownClosesOnEscapeVerification")]
    public class DropDownClosesOnEscapeVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the control key and expected control type, so element,
        /// value and property name stay unset until supplied later.
        /// </summary>
        public DropDownClosesOnEscapeVerification() : base("raddropdownbutton", typeof(IRadDropDownButton))
        {
        }
        
        public DropDownClosesOnEscapeVerification(FrameworkElement element, object value) : base("raddropdownbutton", element, value, typeof(IRadDropDownButton), "CloseOnEscape")
        {
        }

        protected override string Description
        {
            get
            {
                // Is gives "closes on escape." and IsNot gives "doesn't close on escape.", which
                // matches the quick task's wording.
                string positiveDescription =
                    (IsOrIsNot == IsOrIsNot.Is) ?
                    "closes" :
                    "doesn't close";

                return string.Format("{0} on escape.", positiveDescription);
            }
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the control on each call, so the flag returned is the current one.
            // "CloseOnEscape" is the single handled name, and every other name throws
            // InvalidOperationException with the name in its message.
            var ddb = ControlElement.CastAs<IRadDropDownButton>();
            switch (name)
            {
                case "CloseOnEscape":
                    return ddb.CloseOnEscape;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownClosesOnEscapeQuickTask() };
        }

        #endregion
    }
}
