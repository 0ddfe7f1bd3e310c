/*
 * Verification descriptors for the panel bar and its items, reading header text, integer values
 * and orientation. Each class is tied to a lowercase tag and a control interface. Where present,
 * InitializeDescriptionPropertyReference maps descriptions to keys, and GetValueByProperty turns a
 * key into the live value read from the wrapped element. Keys with no case throw
 * InvalidOperationException. Every GetQuickTasks call returns a newly built array.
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
namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    /// <summary>
    /// Descriptor responsible for validating the RadPanelBarItemElement's HeaderText property.
    /// </summary>
    [DataContract(Name = "RadPanelBarItemHeaderTextVerification")]
    [Serializable]
    [Sentence("PanelBarItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class PanelBarItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Sets only the "radpanelbaritem" tag and the IRadPanelBarItem type.
        /// </summary>
        public PanelBarItemStringPropertyVerification()
            : base("radpanelbaritem", typeof(IRadPanelBarItem))
        {
        }

        public PanelBarItemStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radpanelbaritem", element, value, typeof(IRadPanelBarItem), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One header-text quick task for the item, created per call.
            IQuickTask[] quickTasks = { new ItemHeaderTextQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "header text" maps to "HeaderText", which must match the case label below.
            DescriptionPropertyReference["header text"] = "HeaderText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "header text";
        }

        protected override object GetValueByProperty(string name)
        {
            // Cast once before the switch, so the cast runs even when the key is not handled.
            var radPanelBarItem = ControlElement.CastAs<IRadPanelBarItem>();
            switch (name)
            {
                case "HeaderText":
                    // Returns the item's HeaderText as the actual value.
                    return radPanelBarItem.HeaderText;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Descriptor responsible for validating the RadPanelBarItemElement's Index, Level and item count properties.
    /// </summary>
    [DataContract(Name = "RadPanelBarItemIntegerPropertyVerification")]
    [Serializable]
    [Sentence("PanelBarItem Number", "{PropertyDescription}{Comparison}{Value}")]
    public class PanelBarItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Same tag and interface as the item string descriptor above, paired with the integer base
        /// class.
        /// </summary>
        public PanelBarItemIntegerPropertyVerification()
            : base("radpanelbaritem", typeof(IRadPanelBarItem))
        {
        }
        public PanelBarItemIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radpanelbaritem", element, value, typeof(IRadPanelBarItem), propertyName,
            propertyDescription)
        {
        }
        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Three quick tasks, in order: index, level, then sub-item count. They line up with
            // the three descriptions mapped below.
            IQuickTask[] quickTasks = { new ItemIndexQuickTask(), new ItemLevelQuickTask(), new SubItemCountQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "item count" maps to the key "ItemElements.Count", which counts the item's own child
            // elements.
            DescriptionPropertyReference["item count"] = "ItemElements.Count";
            // Index and level are exposed under the bare keys "Index" and "Level"; each must match
            // a case label exactly.
            DescriptionPropertyReference["index"] = "Index";
            DescriptionPropertyReference["level"] = "Level";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence checks item count, even though index and level can also be
            // chosen.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            var radPanelBarItem = ControlElement.CastAs<IRadPanelBarItem>();
            switch (name)
            {
                case "Index":
                    // The item's Index, returned boxed as object.
                    return radPanelBarItem.Index;

                case "Level":
                    // The item's Level, read the same way as Index.
                    return radPanelBarItem.Level;

                case "ItemElements.Count":
                    // For example, an item with two child item elements returns 2.
                    return radPanelBarItem.ItemElements.Count;

                default:
#pragma warning disable 162
                    // Any key other than the three handled above throws, naming the key in the
                    // message.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides


    }

    /// <summary>
    /// Descriptor responsible for validating the RadPanelBar's ItemCount property.
    /// </summary>
    [DataContract(Name = "RadPanelBarIntegerPropertyVerification")]
    [Serializable]
    [Sentence("PanelBar Count", "{PropertyDescription}{Comparison}{Value}")]
    public class PanelBarIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Targets the whole panel bar through the "radpanelbar" tag and IRadPanelBar.
        /// </summary>
        public PanelBarIntegerPropertyVerification()
            : base("radpanelbar", typeof(IRadPanelBar))
        {
        }
        
        public PanelBarIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radpanelbar", element, value, typeof(IRadPanelBar), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Uses a root-item-count quick task, while the item descriptor uses a sub-item count
            // one.
            IQuickTask[] quickTasks = { new RootItemCountQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // Same "item count" to "ItemElements.Count" pair as the item descriptor, but here it
            // is read from the bar itself.
            DescriptionPropertyReference["item count"] = "ItemElements.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            var radPanelBar = ControlElement.CastAs<IRadPanelBar>();
            switch (name)
            {
                case "ItemElements.Count":
                    // Counts only the bar's own ItemElements collection, read from IRadPanelBar.
                    return radPanelBar.ItemElements.Count;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Orientation check for a RadPanelBar. It has no Sentence attribute and sets no description
    /// mapping here; its switch reads only the "Orientation" key.
    /// </summary>
    [DataContract(Name = "RadPanelBarOrientationPropertyVerification")]
    [Serializable]
    public class PanelBarOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        public PanelBarOrientationPropertyVerification()
            : base("radpanelbar", typeof(IRadPanelBar))
        {
        }
        public PanelBarOrientationPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radpanelbar", element, value, typeof(IRadPanelBar), 
            propertyName, propertyDescription)
        {
        }

        #endregion //Constructors

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            // Wraps the element as IRadPanelBar before reading its orientation.
            var radPanelBar = ControlElement.CastAs<IRadPanelBar>();
            switch (name)
            {
                case "Orientation":
                    // Returns the bar's Orientation unchanged, as object.
                    return radPanelBar.Orientation;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One orientation quick task per call.
            IQuickTask[] quickTasks = { new OrientationQuickTask() };

            return quickTasks;
        }

        #endregion
    }
}
