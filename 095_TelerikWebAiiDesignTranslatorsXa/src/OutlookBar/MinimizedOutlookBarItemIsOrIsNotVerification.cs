/*
 * Verifies whether an item in the minimized area of an outlook bar is or is not selected.
 * GetValueByProperty supports only the path "IsSelected" and returns the item's IsSelected flag as
 * a boxed bool. MinimizedItemIsSelectedQuickTask supplies that path, the current flag, and a
 * description that starts with the item's index in quotes.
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
    [Serializable]
    [DataContract(Name = "MinimizedOutlookBarItemIsOrIsNotVerification")]
    public class MinimizedOutlookBarItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public MinimizedOutlookBarItemIsOrIsNotVerification() : base("minimizedoutlookbaritem", typeof(IMinimizedOutlookBarItem)) { }

        /// <summary>
        /// descriptionStart opens the sentence and stateDescription names the state, for example
        /// "'2'" and "selected".
        /// </summary>
        public MinimizedOutlookBarItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("minimizedoutlookbaritem", element, value, typeof(IMinimizedOutlookBarItem), propertyName, descriptionStart, stateDescription) { }

        protected override object GetValueByProperty(string name)
        {
            IMinimizedOutlookBarItem outlookBarItem= base.ControlElement.CastAs<IMinimizedOutlookBarItem>();

            switch (name)
            {
                case "IsSelected":
                    return outlookBarItem.IsSelected;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MinimizedItemIsSelectedQuickTask() };
        }
    }
}
