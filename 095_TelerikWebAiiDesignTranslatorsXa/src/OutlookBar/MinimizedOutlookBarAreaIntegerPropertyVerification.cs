/*
 * Checks a whole-number property of the minimized area of an outlook bar, and the only value it
 * supports is the count of minimized items. The description text "minimized item count" maps to
 * the property path "MinimizedItemElements.Count". GetValueByProperty reads the live value for
 * that same path from the element cast to IMinimizedOutlookBarArea. MinimizedItemCountQuickTask
 * creates instances through the second constructor with the path already filled in.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    [Sentence("MinimizedArea Count", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    [DataContract(Name = "MinimizedOutlookBarAreaIntegerPropertyVerification")]
    public class MinimizedOutlookBarAreaIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Passes only the XAML tag and control interface to the base; the other constructor also
        /// supplies element, expected value, property path and description.
        /// </summary>
        public MinimizedOutlookBarAreaIntegerPropertyVerification() : base("minimizedoutlookbararea", typeof(IMinimizedOutlookBarArea)) { }

        public MinimizedOutlookBarAreaIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("minimizedoutlookbararea", element, value, typeof(IMinimizedOutlookBarArea), propertyName, propertyDescription) { }
        
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MinimizedItemCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value string must match a case label in GetValueByProperty exactly, or reading
            // the value throws InvalidOperationException.
            this.DescriptionPropertyReference["minimized item count"] = "MinimizedItemElements.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "minimized item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on every read, so the count reflects the control's state at that
            // moment.
            IMinimizedOutlookBarArea outlookBarArea= base.ControlElement.CastAs<IMinimizedOutlookBarArea>();

            switch (name)
            {
                case "MinimizedItemElements.Count":
                    return outlookBarArea.MinimizedItemElements.Count;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
