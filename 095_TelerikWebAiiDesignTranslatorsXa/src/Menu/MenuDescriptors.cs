/*
 * Verification descriptors for menu controls, each reading one kind of value (text, integer or
 * orientation) from the control element it wraps. Each class is built for a lowercase control tag
 * and a control interface. Where a class defines them, it maps a readable description to a
 * property key and names the default description for its Sentence template. GetValueByProperty
 * then switches on that key to pick the member it reads. A key with no matching case reaches the
 * default branch and throws InvalidOperationException. GetQuickTasks returns a new array of quick
 * tasks on every call.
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
namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    /// <summary>
    /// Descriptor responsible for validating the ContextMenu's EventName property.
    /// </summary>
    [DataContract(Name = "RadContextMenuStringPropertyVerification")]
    [Serializable]
    [Sentence("ContextMenu Text", "{PropertyDescription}{Comparison}{Value}")]
    public class ContextMenuStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Supplies only the tag and the IRadContextMenu type, so the element, expected value and
        /// property name are not set by this constructor.
        /// </summary>
        public ContextMenuStringPropertyVerification()
            : base("radcontextmenu", typeof(IRadContextMenu))
        {
        }

        /// <summary>
        /// Takes the element, expected value, property name and description along with the same tag
        /// and interface as the parameterless form; both constructors must keep that tag and
        /// interface in step.
        /// </summary>
        public ContextMenuStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radcontextmenu", element, value, typeof(IRadContextMenu), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors


        public IQuickTask[] GetQuickTasks()
        {
            // A fresh one-element array is built on each call, so no caller shares or alters
            // another caller's array.
            IQuickTask[] quickTasks = { new ContextEventNameQuickTask() };

            return quickTasks;
        }

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the description a user sees to the key GetValueByProperty switches on. The
            // right-hand string must match a case label exactly; otherwise the lookup falls into
            // the default branch and throws.
            DescriptionPropertyReference["event name"] = "EventName";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes "event name" the PropertyDescription filled into the Sentence template. It
            // matches the only key added in InitializeDescriptionPropertyReference.
            DefaultSentenceLoadParameters["PropertyDescription"] = "event name";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast to IRadContextMenu runs before the switch, so it happens even for a name
            // that then throws.
            var radContextMenu = ControlElement.CastAs<IRadContextMenu>();
            switch (name)
            {
                case "EventName":
                    // The value returned here is the actual value for the verification, read live
                    // from the control each time.
                    return radContextMenu.EventName;

                default:
#pragma warning disable 162
                    // Any other key ends here, and the message echoes the key between brackets,
                    // e.g. "Property: [ItemText]." for a key this class does not handle.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }


    /// <summary>
    /// Descriptor responsible for validating the MenuItem's ItemIndex property.
    /// </summary>
    [DataContract(Name = "RadMenuItemIntegerPropertyVerification")]
    [Serializable]
    [Sentence("MenuItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class MenuItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Targets the "radmenuitem" tag with the IRadMenuItem interface; the string descriptor for
        /// menu items below uses the same pair.
        /// </summary>
        public MenuItemIntegerPropertyVerification()
            : base("radmenuitem", typeof(IRadMenuItem))
        {
        }

        public MenuItemIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radmenuitem", element, value, typeof(IRadMenuItem),
            propertyName, propertyDescription)
        {
        }

        #endregion //Constructors

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // "item index" resolves to the "ItemIndex" key, which is the only case the switch
            // below handles.
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is wrapped as IRadMenuItem, not IRadMenu, because ItemIndex is read from
            // a single item.
            var radMenu = ControlElement.CastAs<IRadMenuItem>();
            switch (name)
            {
                case "ItemIndex":
                    // Returned as object, so the integer is boxed; the base integer descriptor
                    // receives it in that form.
                    return radMenu.ItemIndex;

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
            // Offers one quick task for the item index, matching the single description this class
            // maps.
            IQuickTask[] quickTasks = { new ItemIndexQuickTask() };

            return quickTasks;
        }

        #endregion
    }


    /// <summary>
    /// Descriptor responsible for validating the RadMenuItemElement's ItemText property.
    /// </summary>
    [DataContract(Name = "RadMenuItemStringPropertyVerification")]
    [Serializable]
    [Sentence("MenuItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class MenuItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Shares the "radmenuitem" tag and IRadMenuItem type with the integer item descriptor; it
        /// differs only in the string base class and the property it reads.
        /// </summary>
        public MenuItemStringPropertyVerification()
            : base("radmenuitem", typeof(IRadMenuItem))
        {
        }

        public MenuItemStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radmenuitem", element, value, typeof(IRadMenuItem), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // One quick task, for the item text, created anew per call.
            IQuickTask[] quickTasks = { new ItemTextQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key "ItemText" must stay identical to the case label in GetValueByProperty.
            DescriptionPropertyReference["item text"] = "ItemText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item text";
        }

        protected override object GetValueByProperty(string name)
        {
            var radMenu = ControlElement.CastAs<IRadMenuItem>();
            switch (name)
            {
                case "ItemText":
                    // Reads the item's text as the actual value for the string comparison.
                    return radMenu.ItemText;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Descriptor responsible for validating the RadMenu's ItemCount property.
    /// </summary>
    [DataContract(Name = "RadMenuIntegerPropertyVerification")]
    [Serializable]
    [Sentence("Menu Count", "{PropertyDescription}{Comparison}{Value}")]
    public class MenuIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Targets the whole menu through the "radmenu" tag and IRadMenu, not a single item.
        /// </summary>
        public MenuIntegerPropertyVerification()
            : base("radmenu", typeof(IRadMenu))
        {
        }

        public MenuIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, 
            string propertyName, string propertyDescription)
            : base("radmenu", element, value, typeof(IRadMenu), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Offers only the item count quick task, created anew per call.
            IQuickTask[] quickTasks = { new ItemCountQuickTask() };

            return quickTasks;
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key "Items.Count" is not a member path that is read directly. It only has to
            // match the case label below, which actually reads ItemElements.Count.
            DescriptionPropertyReference["item count"] = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is wrapped as IRadMenu, so Count here is taken from the menu's own
            // ItemElements collection.
            var radMenu = ControlElement.CastAs<IRadMenu>();
            switch (name)
            {
                case "Items.Count":
                    // For example, a menu with four item elements returns 4 for the "Items.Count"
                    // key.
                    return radMenu.ItemElements.Count;

                default:
#pragma warning disable 162
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
#pragma warning restore 162
            }
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Orientation check for a RadMenu. Unlike the other classes in this file, it has no Sentence
    /// attribute and does not set a description mapping or a default sentence parameter here. Its
    /// switch handles only the "Orientation" key.
    /// </summary>
    [DataContract(Name = "RadMenuOrientationPropertyVerification")]
    [Serializable]
    public class MenuOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public MenuOrientationPropertyVerification()
            : base("radmenu", typeof(IRadMenu))
        {
        }

        public MenuOrientationPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radmenu", element, value, typeof(IRadMenu), propertyName,
            propertyDescription)
        {
        }

        #endregion //Constructors

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            var radMenu = ControlElement.CastAs<IRadMenu>();
            switch (name)
            {
                case "Orientation":
                    // Returns the menu's Orientation value unchanged, as object.
                    return radMenu.Orientation;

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
            // One orientation quick task, built anew on each call.
            IQuickTask[] quickTasks = {new OrientationQuickTask()};

            return quickTasks;
        }

        #endregion
    }
}
