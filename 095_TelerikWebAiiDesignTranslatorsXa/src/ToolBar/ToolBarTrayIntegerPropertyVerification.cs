/*
 * Integer verification of a toolbar tray's item count. The Sentence template builds its text from
 * the property description, comparison and value. The description map and GetValueByProperty tie
 * the single description "item count" to the path "ItemElements.Count", and the default sentence
 * parameters preselect that description.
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
    [DataContract(Name="RadToolBarTrayIntegerPropertyVerification")]
    [Sentence("ToolBarTray Count", "{PropertyDescription}{Comparison}{Value}")]
    public class ToolBarTrayIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type.
        /// </summary>
        public ToolBarTrayIntegerPropertyVerification() : base("radtoolbartray", typeof(IRadToolBarTray))
        {
        }
        
        public ToolBarTrayIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtoolbartray", element, value, typeof(IRadToolBarTray), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolBarCountQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // The path stored here must match a case label in GetValueByProperty exactly, because
            // any unmatched name throws there.
            DescriptionPropertyReference["item count"] = "ItemElements.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Uses the same "item count" text as the map key above, so the default lines up with
            // ItemElements.Count.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadToolBarTray toolbartray = ControlElement.CastAs<IRadToolBarTray>();
            switch (name)
            {
                case "ItemElements.Count":
                    // Returns the live count, for example 3 when ItemElements holds three entries.
                    return toolbartray.ItemElements.Count;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
