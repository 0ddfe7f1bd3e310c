/*
 * Defines string-property verifications for an autocomplete box and for its items, plus two quick
 * tasks that snapshot a live element's state and turn it into a verification. A quick task's
 * Initialize reads the current value from the target element and hands it, with a tag name, to the
 * base Initialize. GetTask then builds a verification descriptor from the stored element and
 * value, a property name and a description. When the check runs, each verification's
 * GetValueByProperty reads the actual value by property name. The property name a quick task
 * passes must match a case in that verification's switch, or the read throws.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using WebVerification = Telerik.WebAii.Design.Translators.Xaml.Common.RadControlStringPropertyVerificationDescriptor;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    #region AutoCompleteBoxStringPropertyVerification
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RadAutoCompleteBoxStringPropertyVerification")]
    [Sentence("AutoCompleteBox Text", "{PropertyDescription}{Comparison}{Value}")]
    public class AutoCompleteBoxStringPropertyVerification : WebVerification, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Binds the descriptor only to the "radautocompletebox" tag and the IRadAutoCompleteBox
        /// interface; the element, expected value and property come later.
        /// </summary>
        public AutoCompleteBoxStringPropertyVerification() : base("radautocompletebox", typeof(IRadAutoCompleteBox)) {}

        /// <summary>
        /// Full constructor that SearchTextQuickTask.GetTask calls with the element, expected
        /// value, property name and description; the tag and interface stay fixed as above.
        /// </summary>
        public AutoCompleteBoxStringPropertyVerification(FrameworkElement element, object value, string propertyName,
                                                   string propertyDescription)
            : base("radautocompletebox", element, value, typeof(IRadAutoCompleteBox), propertyName, propertyDescription)
        {}
        
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Offers one quick task, and its GetTask builds this same verification type with property
        /// name "SearchText".
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            tasks[0] = new SearchTextQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the description key "text" to "SearchText", which is the only name
            // GetValueByProperty accepts for the box.
            DescriptionPropertyReference["text"] = "SearchText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes "text" the default sentence description, and that key resolves through the map
            // above to SearchText.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            var control = ControlElement.CastAs<IRadAutoCompleteBox>();

            // Any name other than "SearchText" throws; for example "Text" reaches the default
            // branch here, even though the item verification below accepts it.
            switch (name)
            {
                case "SearchText":
                    return control.SearchText;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name +
                                                        "].");
            }
        }

        #endregion //Methods
    }

    #endregion // AutoCompleteBoxStringPropertyVerification

    #region AutoCompleteBoxItemStringPropertyVerification
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "AutoCompleteBoxItemStringPropertyVerification")]
    [Sentence("AutoCompleteBoxItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class AutoCompleteBoxItemStringPropertyVerification : WebVerification, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Item counterpart, bound to the "radautocompleteboxitem" tag and IRadAutoCompleteBoxItem,
        /// with "Text" as its only readable property.
        /// </summary>
        public AutoCompleteBoxItemStringPropertyVerification() : base("radautocompleteboxitem", typeof(IRadAutoCompleteBoxItem))
        {}

        public AutoCompleteBoxItemStringPropertyVerification(FrameworkElement element, object value, string propertyName,
                                                  string propertyDescription)
            : base("radautocompleteboxitem", element, value, typeof(IRadAutoCompleteBoxItem), propertyName, propertyDescription)
        {}
        
        #endregion //Constructors

        #region Methods

        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // TextQuickTask builds this item verification with property name "Text", which matches
            // the only case in GetValueByProperty.
            tasks[0] = new TextQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Uses the same description key as the box verification, but here it maps to "Text"
            // because the item is read through its Text property.
            DescriptionPropertyReference["text"] = "Text";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            var control = ControlElement.CastAs<IRadAutoCompleteBoxItem>();

            switch (name)
            {
                case "Text":
                    return control.Text;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name +
                                                        "].");
            }
        }

        #endregion //Methods
    }

    #endregion // AutoCompleteBoxItemStringPropertyVerification

    #region TextQuickTask

    /// <summary>
    /// Captures an autocomplete box item's current Text as the expected value of an
    /// AutoCompleteBoxItemStringPropertyVerification.
    /// </summary>
    public class TextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "text";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return
                new AutoCompleteBoxItemStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement throws InvalidCastException here; CastAs
            // then views the element as an item so that Text can be read.
            var element = (FrameworkElement)currentElement;
            string value = element.CastAs<IRadAutoCompleteBoxItem>().Text;

            // Stores the tag, the element and the captured text, and GetTask later reuses the
            // element and text.
            Initialize("radautocompleteboxitem", element, value);
            return true;
        }
    }

    #endregion // TextQuickTask

    #region AutoCompleteBoxIsPopUpUpOpenedQuickTask
    /// <summary>
    /// Builds an is/is-not check of whether an autocomplete box's popup is open, labelled with the
    /// box's text as captured by Initialize.
    /// </summary>
    public class AutoCompleteBoxIsPopUpUpOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Only Initialize sets this field, so before that call it is null and string.Format
        /// renders the label as "''s Popup".
        /// </summary>
        private string itemText;

        protected override string DescriptionStart
        {
            get
            {
                return string.Format("'{0}'s Popup", this.itemText);
            }
        }


        protected override string PropertyDescription
        {
            get
            {
                #region Looks == parsed element
                return "opened";
                #endregion
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes both label parts; for example, box text "New York" yields "'New York's Popup"
            // and "opened".
            return new AutoCompleteBoxIsOrIsNotVerification(this.ControlElement, this.Value, "IsPopUpOpened", DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var autoCompleteBox = element.CastAs<IRadAutoCompleteBox>();
            this.itemText = autoCompleteBox.Text;
            // The open state is read at this moment, and the captured bool becomes the expected
            // value of the check.
            bool value = autoCompleteBox.IsPopUpOpened;

            this.Initialize("radautocompletebox", element, value);
            return true;
        }
    }
    #endregion // AutoCompleteBoxIsPopUpUpOpenedQuickTask
}
