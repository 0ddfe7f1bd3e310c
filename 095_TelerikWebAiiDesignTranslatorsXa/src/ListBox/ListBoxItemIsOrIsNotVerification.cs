/*
 * Verification descriptors and quick tasks for Rad list boxes and their items. Each quick task's
 * Initialize reads a live value from the element (an item's text, selection, focus, hover state or
 * index, or the list box's text, typed text or selected index) and stores it with a control key.
 * GetTask then wraps that captured value in a verification descriptor as the expected value. The
 * item verifications map a sentence's property word to a property name through
 * DescriptionPropertyReference and read the current value back through GetValueByProperty, whose
 * switch handles exactly the names that map produces.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Extensibility;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    // Boolean state check on a single list box item; the sentence template joins the item word,
    // the control description, the is/is-not choice and the state word.
    [Serializable]  
    
        #region ListBoxItemSelectedVerification

    [SentenceAttribute("Item State", "item{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadListBoxItemIsOrIsNotVerification")]
    public class ListBoxItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
        {
            /// <summary>
            /// On descriptor creation, the Descriptor constructor paramtere must be called with the 
            /// proper control type.
            /// </summary>
            public ListBoxItemIsOrIsNotVerification()
                : base("radlistboxitem", typeof(IRadListBoxItem))
            {
            }

            /// <summary>
            /// Creates the ListBoxItemIsOrIsNotVerification object.
            /// </summary>
            /// <param name="element">The telerik listboxitem.</param>
            /// <param name="value">The state.</param>
            /// <param name="propertyName">A string that identifies the control state, that we verify - e.g. Selected.</param>
            /// <param name="descriptionStart">A string that describes the control - e.g. Title attribute.</param>
            /// <param name="stateDescription">The string that describes the control verified state e.g. selected.</param>
            public ListBoxItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
                : base("radlistboxitem", element, value, typeof(IRadListBoxItem), propertyName, descriptionStart, stateDescription)
            {
            }

            #region IQuickTasks Members
            /// <summary>
            /// Offers three quick tasks, one for each state the switch in GetValueByProperty
            /// handles: selected, mouse-over and focused.
            /// </summary>
            public IQuickTask[] GetQuickTasks()
            {
                List<IQuickTask> tasks = new List<IQuickTask>();

                tasks.Add(new ListBoxItemSelectedQuickTask());
                tasks.Add(new ListBoxItemMouseOveredQuickTask());
                tasks.Add(new ListBoxItemFocusedQuickTask());

                return tasks.ToArray();
            }

            #endregion

            /// <summary>
            /// Lifetime
            /// </summary>
            public override void OnSentenceLoad(Sentence context)
            {
                // The base load runs first; the description is filled in afterwards, and only when
                // the sentence has not already set it.
                base.OnSentenceLoad(context);

                // set additional properties during sentence translation
                // like control type, control description etc.
                if (context.HasLiveDescriptor && !context.Params["ControlDescription"].IsSet)
                {
                    // Reads the element's Text, which happens only under a live descriptor, and
                    // quotes it with invariant culture, e.g. text Apple gives 'Apple'. The result
                    // goes both to the sentence parameter and to ControlDescription so the two
                    // stay equal.
                    string description = string.Format(CultureInfo.InvariantCulture, "'{0}'", ControlElement.CastAs<IRadListBoxItem>().Text);
                    context.Params["ControlDescription"].Value = description;
                    ControlDescription = description;
                }
            }

            /// <summary>
            /// method InitializeDefaultSentenceLoadParameters
            /// </summary>
            protected override void InitializeDefaultSentenceLoadParameters()
            {
                // Defaults used when a sentence loads without its own choices; the state word
                // "selected" maps to IsSelected in DescriptionPropertyReference.
                DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
                DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            }

            /// <summary>
            /// method InitializeDescriptionPropertyReference
            /// </summary>
            protected override void InitializeDescriptionPropertyReference()
            {
                // Maps each state word in a sentence to the property name GetValueByProperty
                // switches on; e.g. "mouseovered" becomes "IsMouseOvered", which reads the item's
                // IsMouseOver.
                DescriptionPropertyReference["selected"] = "IsSelected";
                DescriptionPropertyReference["mouseovered"] = "IsMouseOvered";
                DescriptionPropertyReference["focused"] = "IsFocused";
            }

            /// <summary>
            /// method GetValueByProperty
            /// </summary>
            protected override object GetValueByProperty(string name)
            {
                // The cast runs on every call, so the value comes from the item's state at the
                // moment of verification, not from when the descriptor was built.
                IRadListBoxItem listBoxItem = ControlElement.CastAs<IRadListBoxItem>();

                switch (name)
                {
                    case "IsSelected":
                        return listBoxItem.IsSelected;
                    case "IsMouseOvered":
                        return listBoxItem.IsMouseOver;
                    case "IsFocused":
                        return listBoxItem.IsFocused;
                }

                // Any name without a case, such as one added to DescriptionPropertyReference
                // without a matching branch, throws here and names the property in the message.
                throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }

    }
        #endregion ListBoxItemSelectedVerification


        #region ListBoxItemStringPropertyVerification
        /// <summary>
        /// String check on an item's text; the only property word is "text", which maps to the Text
        /// property.
        /// </summary>
        [Serializable]
    [SentenceAttribute("Item Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadListBoxItemStringPropertyVerification")]
        public class ListBoxItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
        {
            public ListBoxItemStringPropertyVerification() : base("radlistboxitem", typeof(IRadListBoxItem)) { }

            public ListBoxItemStringPropertyVerification(FrameworkElement element, object value, string propertyName, string descriptionProperty) :
                base("radlistboxitem", element, value, typeof(IRadListBoxItem), propertyName, descriptionProperty)
            { }

            #region IQuickTasks Members
            /// <summary>
            /// Only one quick task is offered, for the item text.
            /// </summary>
            public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
            {
                List<ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask> tasks = new List<ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask>();

                tasks.Add(new ListBoxItemTextQuickTask());
                return tasks.ToArray();
            }
            #endregion

            #region Initializations
            protected override void InitializeDescriptionPropertyReference()
            {
                DescriptionPropertyReference["text"] = "Text";

            }
            protected override void InitializeDefaultSentenceLoadParameters()
            {
                DefaultSentenceLoadParameters["PropertyDescription"] = "text";
            }

            /// <summary>
            /// Returns the item's current Text for the name "Text"; any other name throws.
            /// </summary>
            protected override object GetValueByProperty(string name)
            {
                IRadListBoxItem listboxItem = ControlElement.CastAs<IRadListBoxItem>();
                switch (name)
                {
                    case "Text":
                        return listboxItem.Text;

                }

                throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
            #endregion
        }
        #endregion ListBoxVerifications

        #region QuickTasks

        /// <summary>
        /// ItemFocusedTask
        /// </summary>
        public class ListBoxItemFocusedQuickTask : RadControlIsOrIsNotQuickTask
        {
            /// <summary>
            /// Filled by Initialize. Until then it is null, and DescriptionStart formats it as
            /// empty quotes.
            /// </summary>
            private string itemText;

            protected override string DescriptionStart
            {
                get { return string.Format(CultureInfo.InvariantCulture, "'{0}'", itemText); }
            }

            protected override string PropertyDescription { get { return "focused"; } }

            /// <summary>
            /// Builds an IsFocused verification with the captured focus state as the expected
            /// value, the quoted item text as the description start and "focused" as the state
            /// word.
            /// </summary>
            public override AutomationDescriptor GetTask()
            {
                return new ListBoxItemIsOrIsNotVerification(ControlElement, Value, "IsFocused", DescriptionStart, PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                IRadListBoxItem listBoxItem = control.CastAs<IRadListBoxItem>();
                itemText = listBoxItem.Text;
                // Captures the item's text and its focus at this moment; the bool becomes Value
                // through the base Initialize with the item key, and the method always returns
                // true.
                bool isFocused = listBoxItem.IsFocused;
                Initialize("radlistboxitem", control, isFocused);
                return true;
            }
        }
        
        /// <summary>
        /// TextQuickTask
        /// </summary>
        public class ListBoxTextQuickTask : RadControlPropertyQuickTask
        {
            protected override string PropertyDescription { get { return "text"; } }

            public override AutomationDescriptor GetTask()
            {
                // Wraps the captured list box text as the expected value of a "Text" check
                // described by the word "text".
                return new ListBoxStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                // Reads the Text of the list box itself, not of an item, and stores it under the
                // "radlistbox" key.
                string value = control.CastAs<IRadListBox>().Text;
                Initialize("radlistbox", control, value);
                return true;
            }
        }

        /// <summary>
        /// TypedTextQuickTask
        /// </summary>
        public class ListBoxTypedTextQuickTask : RadControlPropertyQuickTask
        {
            protected override string PropertyDescription { get { return "typedText"; } }

            public override AutomationDescriptor GetTask()
            {
                // Same pattern as the text task, but for the TypedText property under the word
                // "typedText".
                return new ListBoxStringPropertyVerification(ControlElement, Value, "TypedText", PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                // The list box's typed text at this moment becomes the expected value.
                string value = control.CastAs<IRadListBox>().TypedText;
                Initialize("radlistbox", control, value);
                return true;
            }
        }

        /// <summary>
        /// SelectedIndexQuickTask
        /// </summary>
        public class SelectedIndexQuickTask : RadControlPropertyQuickTask
        {
            protected override string PropertyDescription { get { return "selected index"; } }

            public override AutomationDescriptor GetTask()
            {
                // The captured integer becomes the expected value of a "SelectedIndex" check.
                return new ListBoxIntegerPropertyVerification(ControlElement, Value, "SelectedIndex", PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                // SelectedIndex is read through ISelector after casting to the list box interface.
                int value = ((ISelector)control.CastAs<IRadListBox>()).SelectedIndex;
                Initialize("radlistbox", control, value);
                return true;
            }
        }

        /// <summary>
        /// ItemMouseOveredQuickTask
        /// </summary>
        public class ListBoxItemMouseOveredQuickTask : RadControlIsOrIsNotQuickTask
        {
            private string itemText;

            protected override string DescriptionStart
            {
                get { return string.Format(CultureInfo.InvariantCulture, "'{0}'", itemText); }
            }

            protected override string PropertyDescription { get { return "mouseovered"; } }

            public override AutomationDescriptor GetTask()
            {
                // Names the check "IsMouseOvered", the spelling used by
                // DescriptionPropertyReference and the GetValueByProperty switch, even though the
                // item property read there is IsMouseOver.
                return new ListBoxItemIsOrIsNotVerification(ControlElement, Value, "IsMouseOvered", DescriptionStart, PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                IRadListBoxItem listBoxItem = control.CastAs<IRadListBoxItem>();
                itemText = listBoxItem.Text;
                // Hover state is captured from IsMouseOver at the moment the task is initialized.
                bool isMouseOver = listBoxItem.IsMouseOver;
                Initialize("radlistboxitem", control, isMouseOver);
                return true;
            }
        }

        /// <summary>
        /// ListBoxItemIndexQuickTask
        /// </summary>
        public class ListBoxItemIndexQuickTask : RadControlPropertyQuickTask
        {
            private string itemText;

            protected override string PropertyDescription
            {
                // The item text is folded into the property word itself, e.g. text Apple gives
                // "'Apple' index"; there is no separate description start in this task.
                get { return string.Format("'{0}' index", itemText); }
            }

            public override AutomationDescriptor GetTask()
            {
                // The captured index becomes the expected value of an "Index" check.
                return new ListBoxItemIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                IRadListBoxItem listBoxItem = control.CastAs<IRadListBoxItem>();
                itemText = listBoxItem.Text;
                // The item's Index, read now, is stored as the task's value under the item key.
                int itemIndex = listBoxItem.Index;
                Initialize("radlistboxitem", control, itemIndex);
                return true;
            }
        }

        /// <summary>
        /// ItemSelectedQuickTask
        /// </summary>
        public class ListBoxItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
        {
            private string itemText;

            protected override string DescriptionStart
            {
                get { return string.Format(CultureInfo.InvariantCulture, "'{0}'", itemText); }
            }

            protected override string PropertyDescription { get { return "selected"; } }

            public override AutomationDescriptor GetTask()
            {
                // Selection counterpart of the focused task: the expected value is the captured
                // IsSelected, with the state word "selected".
                return new ListBoxItemIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                IRadListBoxItem listBoxItem = control.CastAs<IRadListBoxItem>();
                itemText = listBoxItem.Text;
                // Captures the text for the quoted description and the current selection state for
                // the expected value.
                bool isSelected = listBoxItem.IsSelected;
                Initialize("radlistboxitem", control, isSelected);
                return true;
            }
        }


        /// <summary>
        /// TextQuickTask
        /// </summary>
        public class ListBoxItemTextQuickTask : RadControlPropertyQuickTask
        {
            protected override string PropertyDescription { get { return "text"; } }

            public override AutomationDescriptor GetTask()
            {
                // Creates ListBoxItemStringPropertyVerification, whose GetValueByProperty has a
                // case for "Text".
                return new ListBoxItemStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
            }

            public override bool Initialize(ITargetElement currentElement)
            {
                FrameworkElement control = (FrameworkElement)currentElement;
                // Reads the item's Text, not the list box's, and stores it under the
                // "radlistboxitem" key.
                string value = control.CastAs<IRadListBoxItem>().Text;
                Initialize("radlistboxitem", control, value);
                return true;
            }
        }
        #endregion QuickTasks
    
}
