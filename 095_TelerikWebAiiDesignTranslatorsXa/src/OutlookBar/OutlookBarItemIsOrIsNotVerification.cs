/*
 * Verifies whether an item of a full outlook bar is or is not selected. GetValueByProperty accepts
 * only the path "IsSelected", casts the element to IRadOutlookBarItem and returns its flag; any
 * other path throws. ItemSelectedQuickTask builds an instance with that path, the item's current
 * flag and a description that starts with the item's text in quotes.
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
    [DataContract(Name = "RadOutlookBarItemIsOrIsNotVerification")]
    public class OutlookBarItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public OutlookBarItemIsOrIsNotVerification() : base("radoutlookbaritem", typeof(IRadOutlookBarItem)) { }

        /// <summary>
        /// With item text "Inbox", descriptionStart is "'Inbox'" and stateDescription is
        /// "selected".
        /// </summary>
        public OutlookBarItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radoutlookbaritem", element, value, typeof(IRadOutlookBarItem), propertyName, descriptionStart, stateDescription) { }

        protected override object GetValueByProperty(string name)
        {
            IRadOutlookBarItem outlookBarItem= base.ControlElement.CastAs<IRadOutlookBarItem>();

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
            return new IQuickTask[] { new ItemSelectedQuickTask() };
        }
    }
}
