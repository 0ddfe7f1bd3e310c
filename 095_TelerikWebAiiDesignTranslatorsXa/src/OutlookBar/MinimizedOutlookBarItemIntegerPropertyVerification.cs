/*
 * Checks the index of a single item shown in the minimized area of an outlook bar. The description
 * "item index" maps to the path "ItemIndex", which is also the default description. "ItemIndex" is
 * the only path GetValueByProperty can read: it casts the element to IMinimizedOutlookBarItem and
 * returns its ItemIndex. MinimizedItemIndexQuickTask creates an instance with that path and the
 * item's current index as the expected value.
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
    [Sentence("MinimizedItem Index", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    [DataContract(Name = "MinimizedOutlookBarItemIntegerPropertyVerification")]
    public class MinimizedOutlookBarItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public MinimizedOutlookBarItemIntegerPropertyVerification() : base("minimizedoutlookbaritem", typeof(IMinimizedOutlookBarItem)) { }

        public MinimizedOutlookBarItemIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("minimizedoutlookbaritem", element, value, typeof(IMinimizedOutlookBarItem), propertyName, propertyDescription) { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MinimizedItemIndexQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Key is the text shown in the sentence and value the property path; the path must
            // equal the case label below.
            this.DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override object GetValueByProperty(string name)
        {
            IMinimizedOutlookBarItem outlookBarItem = base.ControlElement.CastAs<IMinimizedOutlookBarItem>();

            switch (name)
            {
                case "ItemIndex":
                    return outlookBarItem.ItemIndex;
                // Any other path throws, and the message names the path that was asked for.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
