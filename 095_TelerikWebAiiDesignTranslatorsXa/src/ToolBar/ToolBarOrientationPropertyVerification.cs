/*
 * Orientation verification for the toolbar, keyed "radtoolbar" and typed IRadToolBar. The caller
 * supplies the property name and description. GetValueByProperty reads the live value for
 * "Orientation" only and throws for any other name. GetQuickTasks links it to
 * ToolBarOrientationQuickTask.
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

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Serializable]
    [DataContract(Name="RadToolBarOrientationPropertyVerification")]
    public class ToolBarOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type, leaving the element, value
        /// and property name unset.
        /// </summary>
        public ToolBarOrientationPropertyVerification() : base("radtoolbar", typeof(IRadToolBar))
        {
        }
        
        public ToolBarOrientationPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtoolbar", element, value, typeof(IRadToolBar), propertyName, propertyDescription)
        {
        }


        protected override object GetValueByProperty(string name)
        {
            // The toolbar is cast again on each call, so the orientation returned is the current
            // one. Any name other than "Orientation" throws InvalidOperationException with that
            // name in the message.
            IRadToolBar toolbar = ControlElement.CastAs<IRadToolBar>();
            switch (name)
            {
                case "Orientation":
                    return toolbar.Orientation;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolBarOrientationQuickTask() };
        }

        #endregion
    }
}
