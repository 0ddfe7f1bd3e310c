/*
 * Is/is-not verification for drop-down button properties, where the property name and description
 * parts come from the caller. GetValueByProperty answers only "IsPopupOpen", so any other name
 * given to the five-argument constructor throws when its value is read. GetQuickTasks exposes
 * DropDownPopupOpenQuickTask for it.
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
    [DataContract(Name="RadDropDownIsOrIsNotVerification")]
    public class DropDownIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type and leaves the element, value
        /// and property name unset.
        /// </summary>
        public DropDownIsOrIsNotVerification() : base("raddropdownbutton", typeof(IRadDropDownButton))
        {
        }
        
        /// <summary>
        /// descriptionStart and propertyDescription go unchanged to the base, together with the
        /// fixed key and control type. propertyName selects which case GetValueByProperty reads.
        /// </summary>
        public DropDownIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription) : base("raddropdownbutton", element, value, typeof(IRadDropDownButton), propertyName, descriptionStart, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // The control is cast on every call, so the returned value is the popup state at that
            // moment.
            var ddb = ControlElement.CastAs<IRadDropDownButton>();
            switch (name)
            {
                case "IsPopupOpen":
                    return ddb.IsPopupOpen;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownPopupOpenQuickTask() };
        }

        #endregion
    }
}
