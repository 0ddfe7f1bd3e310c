/*
 * Verification descriptors for the outlook bar and its items. Each class pairs a lowercase tag
 * with a control interface, maps user-facing descriptions to property keys, and reads the matching
 * value in GetValueByProperty. Several reads go through IRadTabControl or IRadTabItem, so the
 * wrapped objects must implement those interfaces as well. A key without a case throws
 * InvalidOperationException. GetQuickTasks returns a fresh array per call.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    /// <summary>
    /// Descriptor responsible for validating the OutlookBar's ItemCount and SelectedIndex properties.
    /// </summary>
    [DataContract(Name = "RadOutlookBarIntegerPropertyVerification")]
    [Serializable]
    [Sentence("OutlookBar Number", "{PropertyDescription}{Comparison}{Value}")]
    public class OutlookBarIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Sets only the "radoutlookbar" tag and the IRadOutlookBar type.
        /// </summary>
        public OutlookBarIntegerPropertyVerification()
            : base("radoutlookbar", typeof(IRadOutlookBar))
        {
        }
        
        /// <summary>
        /// Full form; the tag and type must stay the same as in the parameterless constructor.
        /// </summary>
        public OutlookBarIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radoutlookbar", element, value, typeof(IRadOutlookBar), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Two quick tasks, in this order: item count first, then selected index. Both
            // correspond to descriptions mapped below.
            IQuickTask[] quickTasks = { new ItemCountQuickTask(), new SelectedIndexQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // Two descriptions map to two keys here. Each right-hand key needs a matching case
            // label in GetValueByProperty.
            DescriptionPropertyReference["item count"] = "ItemElements.Count";
            DescriptionPropertyReference["selected index"] = "SelectedIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence uses "item count", so selected index appears only when that
            // description is chosen.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // Cast once before the switch. Both cases then read from this one wrapped object.
            var outlookBar = ControlElement.CastAs<IRadOutlookBar>();
            switch (name)
            {
                case "ItemElements.Count":
                    // For example, a bar with three item elements returns 3.
                    return outlookBar.ItemElements.Count;
                case "SelectedIndex":
                    // SelectedIndex is read through IRadTabControl, so the object returned by
                    // CastAs must implement that interface or the cast throws
                    // InvalidCastException.
                    return ((IRadTabControl)outlookBar).SelectedIndex;

                default:
#pragma warning disable 162
                    // Reached for any key other than the two above; the key appears in brackets in
                    // the message.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Descriptor responsible for validating the OutlookBarItemElement's ItemIndex property.
    /// </summary>
    [DataContract(Name = "RadOutlookBarItemIntegerPropertyVerification")]
    [Serializable]
    [Sentence("OutlookBarItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class OutlookBarItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Works on a single outlook bar item, with the "radoutlookbaritem" tag and
        /// IRadOutlookBarItem.
        /// </summary>
        public OutlookBarItemIntegerPropertyVerification()
            : base("radoutlookbaritem", typeof(IRadOutlookBarItem))
        {
        }

        public OutlookBarItemIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radoutlookbaritem", element, value, typeof(IRadOutlookBarItem),
            propertyName, propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One item-index quick task per call.
            IQuickTask[] quickTasks = { new ItemIndexQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "item index" maps to "ItemIndex", the only case the switch handles.
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override object GetValueByProperty(string name)
        {
            // The variable named toggleButton holds the IRadOutlookBarItem wrapper for the current
            // element.
            var toggleButton = ControlElement.CastAs<IRadOutlookBarItem>();
            switch (name)
            {
                case "ItemIndex":
                    // ItemIndex comes from the IRadTabItem view of the item, so the wrapper must
                    // implement IRadTabItem for this cast to succeed.
                    return ((IRadTabItem)toggleButton).ItemIndex;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }


    /// <summary>
    /// Descriptor responsible for validating the OutlookBarItemElement's ItemText property.
    /// </summary>
    [DataContract(Name = "RadOutlookBarItemStringPropertyVerification")]
    [Serializable]
    [Sentence("OutlookBarItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class OutlookBarItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Uses the same tag and interface as the integer item descriptor, but reads text instead
        /// of a number.
        /// </summary>
        public OutlookBarItemStringPropertyVerification()
            : base("radoutlookbaritem", typeof(IRadOutlookBarItem))
        {
        }

        public OutlookBarItemStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radoutlookbaritem", element, value, typeof(IRadOutlookBarItem), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One item-text quick task, built anew on each call.
            IQuickTask[] quickTasks = { new ItemTextQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "item text" maps to "ItemText", which must equal the case label below.
            DescriptionPropertyReference["item text"] = "ItemText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item text";
        }

        protected override object GetValueByProperty(string name)
        {
            var toggleButton = ControlElement.CastAs<IRadOutlookBarItem>();
            switch (name)
            {
                case "ItemText":
                    // Like ItemIndex, the text is read through the IRadTabItem interface rather
                    // than through IRadOutlookBarItem.
                    return ((IRadTabItem)toggleButton).ItemText;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Descriptor responsible for validating the RadOutlookBar's HeaderText property.
    /// </summary>
    [DataContract(Name = "RadOutlookBarStringPropertyVerification")]
    [Serializable]
    [Sentence("OutlookBar Text", "{PropertyDescription}{Comparison}{Value}")]
    public class OutlookBarStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Targets the whole outlook bar rather than an item.
        /// </summary>
        public OutlookBarStringPropertyVerification()
            : base("radoutlookbar", typeof(IRadOutlookBar))
        {
        }

        public OutlookBarStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radoutlookbar", element, value, typeof(IRadOutlookBar), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One header-text quick task per call.
            IQuickTask[] quickTasks = { new HeaderTextQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "header text" maps to "HeaderText", the only key this class reads.
            DescriptionPropertyReference["header text"] = "HeaderText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "header text";
        }

        protected override object GetValueByProperty(string name)
        {
            // The variable named radPanelBar holds the IRadOutlookBar wrapper here.
            var radPanelBar = ControlElement.CastAs<IRadOutlookBar>();
            switch (name)
            {
                case "HeaderText":
                    // Reads HeaderText directly from IRadOutlookBar, with no cast to a tab
                    // interface.
                    return radPanelBar.HeaderText;

                default:
#pragma warning disable 162
                    // Any key other than "HeaderText" ends here with an InvalidOperationException
                    // naming the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }
}
