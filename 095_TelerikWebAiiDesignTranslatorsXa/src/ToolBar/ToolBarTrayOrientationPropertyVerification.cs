/*
 * Orientation verification for the toolbar tray, keyed "radtoolbartray" and typed IRadToolBarTray.
 * The property name and description come from the caller, but GetValueByProperty answers only
 * "Orientation" and throws InvalidOperationException for any other name. GetQuickTasks links it to
 * TrayOrientationQuickTask.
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
    [DataContract(Name="RadToolBarTrayOrientationPropertyVerification")]
    public class ToolBarTrayOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type, leaving the element, value
        /// and property name unset.
        /// </summary>
        public ToolBarTrayOrientationPropertyVerification() : base("radtoolbartray", typeof(IRadToolBarTray))
        {
        }
        
        public ToolBarTrayOrientationPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtoolbartray", element, value, typeof(IRadToolBarTray), propertyName, propertyDescription)
        {
        }


        protected override object GetValueByProperty(string name)
        {
            // This mirrors the toolbar version but reads through IRadToolBarTray. The tray is cast
            // on each call so the current orientation is returned, and an unknown name throws with
            // the name in its message.
            IRadToolBarTray toolbartray = ControlElement.CastAs<IRadToolBarTray>();
            switch (name)
            {
                case "Orientation":
                    return toolbartray.Orientation;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TrayOrientationQuickTask() };
        }

        #endregion
    }
}
