/*
 * Defines five design-time verification descriptors for RadAutoCompleteBox. They check its text
 * against a string compare type, its text as is or is not, its empty message, its drop-down item
 * count and its entry count. Each runs the same cycle: ExtractData reads one property from the
 * live control through ControlElement.As<RadAutoCompleteBox>() and stores it under a key, and
 * Verify reads that key back as the actual value. Verify then binds the expected value from the
 * descriptor property of the same name and hands both to the base GenerateVerificationResult.
 * ToCode emits the equivalent assertion, and the first descriptor also fills its Text sentence
 * parameter from the live control.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    #region Verify AutoCompleteBox Text

    /// <summary>
    /// Verify RadAuocompleteBox Text.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoCompleteBoxTextComparisonVerificationDescriptor")]
    [Sentence("AutoCompleteBox Text", "Verify AutoCompleteBox Text {CompareType} {Text}")]
    public class AutoCompleteBoxTextComparisonVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (1)

        /// <summary>
        /// Expected text for the comparison; it can also be overwritten with the live control's
        /// text by OnSentenceLoad and OnParameterChanged.
        /// </summary>
        private string autoCompleteText;

        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// Registers RadAutoCompleteBox under ControlName in TargetsCustomControlTypes, so the
        /// descriptor targets that control type even when built without an element.
        /// </summary>
        public AutoCompleteBoxTextComparisonVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        /// <summary>
        /// Writes the field directly rather than through the Text setter, so constructing the
        /// descriptor raises no PropertyChanged notification.
        /// </summary>
        public AutoCompleteBoxTextComparisonVerificationDescriptor(Element autoComplete, string text)
            : base(autoComplete)
        {
            this.autoCompleteText = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// The property name "Text" is also the key used by BindData in Verify, by ToCode, by the
        /// sentence Params lookups and by the data store, so a rename must keep all of these in
        /// step.
        /// </summary>
        [SentenceParam("text?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Text")]
        [Description("Get or set item text to verify.")]
        public string Text
        {
            get { return autoCompleteText; }
            set
            {
                // The field is stored before OnPropertyChanged fires, so listeners reading Text
                // see the new value.
                autoCompleteText = value;
                this.OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Extraction steps are described only as "text"; otherwise the compare type is wrapped in
        /// quotes by the char concatenation, so Text "abc" gives text '&lt;compare type name&gt;'
        /// 'abc'.
        /// </summary>
        protected override string Description
        {
            get 
            {
                if (StepType == AutomationDescriptorType.Extraction) { return "text"; }
                else
                    return String.Format("text {0} '{1}'",
                         '\'' + CompareType.ToString() + '\'',
                         Text);
            }
        }

        /// <summary>
        /// Used as the prefix of the failure message that GenerateVerificationResult builds, which
        /// appends the expected value, the comparison and the actual value.
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format("AutoCompleteBox text verification mode '{0}' failed!", CompareType.ToString()); }
        }

        #endregion Properties

        #region Methods (7)

        // Public Methods (4) 

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live control's Text at execution time and stores it under "Text", the key
            // Verify reads back as the actual value.
            dataStore.Add("Text", ControlElement.As<RadAutoCompleteBox>().Text);
        }

        /// <summary>
        /// The expected value comes from BindData, so a data-driven step can take it from its bound
        /// data rather than the stored Text; the two are then compared with CompareType.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the actual value off the DataStore.
            string actual = dataStore.GetValue<string>("Text");

            // Get the correct expected value to verify.    
            string expected = BindData<string>("Text");

            // StringCompare decides pass or fail, and the failure message is built whether or not
            // the comparison passes.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Returns an empty array, so unlike the other descriptors here this one offers no quick
        /// tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
            };
        }

        public override void ToCode()
        {
            // Passes "Text", the bound-data code for Text and the CompareType to ToCodeMethod,
            // which targets the base MethodName "ControlAssert().StringValue".
            ToCode(typeof(RadAutoCompleteBox), "Text");
        }

        // Public Methods (3) 


        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Needs a live ControlElement, since the text is read from the control itself.
            RadAutoCompleteBox autocompleteBox = ControlElement.As<RadAutoCompleteBox>();
            List<string> items = new List<string>();
            // The editor list holds exactly one entry, the control's current text.
            items.Add(autocompleteBox.Text);
            // Stored under "Text" so the value lines up with the Text sentence parameter.
            valueStore.Add("Text", items);
        }

        /// <summary>
        /// Editors are generally loaded at a time when a live DOM element is not available.
        /// This meant that in most cases there is not much use to load/fill editors while
        /// they are visible and create a lot of overhead. For performance, 
        /// an editor only reads from the context when parameter values are being checked for
        /// change event (i.e. this method)
        /// </summary>
        /// <param name="param">Param that just changed.</param>
        /// <param name="context">Sentence of this parameter.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Acts only when a live descriptor backs the sentence and the changed parameter is
            // CompareType; any text already typed into the Text parameter is then replaced by the
            // control's current text.
            if (context.HasLiveDescriptor && param.Property.Name == "CompareType")
            {
                RadAutoCompleteBox autoComplete = ControlElement.As<RadAutoCompleteBox>();
                context.Params["Text"].Value = autoComplete.Text;
            }
        }


        public void OnSentenceLoad(Sentence context)
        {
            // Fills Text on load only if it has not been set, so a saved expected value is kept
            // and a fresh step starts from the live text.
            if (context.HasLiveDescriptor && !context.Params["Text"].IsSet)
            {

                RadAutoCompleteBox autoComplete = ControlElement.As<RadAutoCompleteBox>();
                context.Params["Text"].Value = autoComplete.Text;
            }
        }

        #endregion Methods
    }
    #endregion

    #region Verify AutoCompleteBox Text IS or IS NOT

    /// <summary>
    /// Verify RadAutoCompleteBox Text.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoCompleteBoxTextIsOrIsNotVerificationDescriptor")]
    public class AutoCompleteBoxTextIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        #region Fields (1)

        /// <summary>
        /// Expected text; it is set only through the element constructor or the Text setter.
        /// </summary>
        private string autocompleteText;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Unlike the element constructor, this one does not register RadAutoCompleteBox in
        /// TargetsCustomControlTypes.
        /// </summary>
        public AutoCompleteBoxTextIsOrIsNotVerificationDescriptor() { }

        public AutoCompleteBoxTextIsOrIsNotVerificationDescriptor(Element autocomplete, string text)
            : base(autocomplete)
        {
            this.autocompleteText = text;
            // Registers the target control type after the field is set; the field write bypasses
            // the setter, so no change notification is raised.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// "Text" here is the data-store key, the BindData name and the serialized member name at
        /// once.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set item text to verify.")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        [DataMember(Name = "Text")]
        public string Text
        {
            get { return autocompleteText; }
            set
            {
                // Stores the value before notifying, as the other descriptors do.
                autocompleteText = value;
                this.OnPropertyChanged("Text");
            }
        }


        /// <summary>
        /// Non-extraction steps produce, for Is and text "abc", the sentence text is 'abc'. with a
        /// trailing period, and with IsOrIsNot set to Is not, text is not 'abc'.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction) { return "text"; }
                return String.Format("text {0} '{1}'.",
                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    Text);
            }
        }

        protected override string FailureMessage
        {
            // Fixed message with no comparison detail, unlike the compare-type descriptors in this
            // file.
            get { return "RadAutoCompleteBox text verification failed"; }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (4)

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The local named Text shadows the property, so the value stored here is the control's
            // live text, not the expected value.
            string Text = ControlElement.As<RadAutoCompleteBox>().Text;
            dataStore.Add("Text", Text);
        }

        /// <summary>
        /// The expected value is the bound text for both Is and Is-not; GenerateVerificationResult
        /// applies IsOrIsNot. A null bound Text throws at ToString.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get correct expected value.            
            string expected = BindData<string>("Text").ToString();

            // Get actual value.
            string actual = dataStore.GetValue<string>("Text");

            // Run verification.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Offers the text quick task for this descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new AutoCompleteBoxTextQuickTask()
            };
        }

        public override void ToCode()
        {
            // Passes the bound-data code for "Text" explicitly as the third argument.
            ToCode(typeof(RadAutoCompleteBox), "Text", this.BindDataCode("Text"));
        }
        #endregion Methods
    }
    #endregion

    #region Verify AutoCompleteBox EmptyMessage
    /// <summary>
    /// Verify RadAutoCompleteBox EmptyMessage Descriptor
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoCompleteBoxEmptyMessageVerificationDescriptor")]
    public class AutoCompleteBoxEmptyMessageVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Fields (1)

        /// <summary>
        /// Expected empty-message text; it is set through the element constructor or the
        /// EmptyMessage setter.
        /// </summary>
        private string emptyMessage;

        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// Registers RadAutoCompleteBox as the target control type in both constructors, as the
        /// first descriptor does.
        /// </summary>
        public AutoCompleteBoxEmptyMessageVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        public AutoCompleteBoxEmptyMessageVerificationDescriptor(Element autoComplete, string message)
            : base(autoComplete)
        {
            // Assigns the field directly, so no PropertyChanged is raised during construction.
            this.emptyMessage = message;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Unlike Text in the other two descriptors, EmptyMessage carries no SentenceParam
        /// attribute; it is still data-driven and serialized as "EmptyMessage".
        /// </summary>
        [Description("Get or set empty message to verify.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "EmptyMessage")]
        public string EmptyMessage
        {
            get { return emptyMessage; }
            set
            {
                emptyMessage = value;
                this.OnPropertyChanged("EmptyMessage");
            }
        }

        /// <summary>
        /// Reads the field rather than the EmptyMessage property; since the getter returns the same
        /// field, the text matches.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction) { return "empty message"; }
                else
                    return String.Format("empty message {0} '{1}'",
                         '\'' + CompareType.ToString() + '\'',
                         emptyMessage);
            }
        }

        /// <summary>
        /// Prefix for the detailed message GenerateVerificationResult appends: expected, comparison
        /// and actual.
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format("AutoCompleteBox empty message verification mode '{0}' failed!", CompareType.ToString()); }
        }

        #endregion Properties

        #region Methods (4)


        // Public Methods (4)

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live control's EmptyMessage under "EmptyMessage", the key Verify reads.
            dataStore.Add("EmptyMessage", ControlElement.As<RadAutoCompleteBox>().EmptyMessage);
        }

        /// <summary>
        /// Same flow as the text comparison: stored actual value, bound expected value, then
        /// comparison by CompareType.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the actual value off the DataStore.
            string actual = dataStore.GetValue<string>("EmptyMessage");

            // Get the correct expected value to verify.    
            string expected = BindData<string>("EmptyMessage");

            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Offers the empty-message quick task.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new AutoCompleteBoxEmptyMessageQuickTask()
            };
        }

        public override void ToCode()
        {
            // Emits a StringValue assertion on EmptyMessage with the bound-data code for the
            // descriptor property of the same name.
            ToCode(typeof(RadAutoCompleteBox), "EmptyMessage");
        }

        #endregion Methods
    }
    #endregion

    #region Verify AutoCompleteBox DropDownItemCount

    /// <summary>
    /// Verify RadAutoCompleteBox DropDownItemCount.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DropDownItemCountVerificationDescriptor")]
    public class DropDownItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields (1)

        /// <summary>
        /// Expected drop-down item count; its default is 0 until set.
        /// </summary>
        private int count;

        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// Does not register the target control type; only the element constructor does.
        /// </summary>
        public DropDownItemCountVerificationDescriptor()
            : base()
        {
        }

        public DropDownItemCountVerificationDescriptor(Element autocomplete, int count)
            : base(autocomplete)
        {
            this.count = count;
            // Registration happens after the count is stored.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// The name "DropDownItemCount" serves as the data-store key, the BindData name, the ToCode
        /// property name and the serialized member.
        /// </summary>
        [Description("The AutoCompleteBox drop down item count.")]
        [SentenceParam("count", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "DropDownItemCount")]
        public int DropDownItemCount
        {
            get { return count; }
            set
            {
                count = value;
                this.OnPropertyChanged("DropDownItemCount");
            }
        }

        /// <summary>
        /// Non-extraction steps render, for a count of 5, drop down item count '&lt;compare type
        /// name&gt;' '5'. with a trailing period.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction) { return "drop down item count"; }
                else
                    return String.Format("drop down item count '{0}' '{1}'.",
                        CompareType.ToString(),
                        DropDownItemCount);
            }
        }
        /// <summary>
        /// CompareType is formatted directly; String.Format calls its ToString, giving the same
        /// text as the explicit call in Description.
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format("RadAutoCompleteBox: drop down item count '{0}' verification failed", CompareType); }
        }

        #endregion Properties

        #region Methods (4)


        // Public Methods (4)

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            //Must explicitly cast, Analysis appears to have trouble with dynamic linking.
            ControlElement.As<RadAutoCompleteBox>();

            // Retrieving data.
            int count = ControlElement.As<RadAutoCompleteBox>().DropDownItemCount;

            // Inserting data into execution time data store.
            dataStore.Add("DropDownItemCount", count);
        }


        /// <summary>
        /// Both values are ints here, so the comparison goes through the number comparer base
        /// rather than the string one.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the actual value off the DataStore.
            int actual = dataStore.GetValue<int>("DropDownItemCount");

            // Get the correct expected value to verify.      
            int expected = BindData<int>("DropDownItemCount");

            // The base applies CompareType to actual and expected, for example an actual 3 against
            // an expected 5.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Offers the drop-down item count quick task.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new AutoCompleteBoxDropDownItemCountQuickTask()
            };
        }
        public override void ToCode()
        {
            // Must explicitly cast, Analysis appears to have trouble with dynamic linking
            ControlElement.As<RadAutoCompleteBox>();
            // Uses "DropDownItemCount" as both the control property name and the descriptor
            // property name, with the last argument false.
            ToCode(typeof(RadAutoCompleteBox), "DropDownItemCount", "DropDownItemCount", false);
        }

        #endregion Methods
    }
    #endregion


    #region Verify AutoCompleteBox EntryCount

    /// <summary>
    /// Verify RadAutoCompleteBox EntryCount.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoCompleteBoxEntryCountVerificationDescriptor")]
    public class AutoCompleteBoxEntryCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields (1)

        /// <summary>
        /// Expected entry count; its default is 0 until set.
        /// </summary>
        private int count;

        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// As with the drop-down descriptor, the parameterless constructor does not register the
        /// target control type.
        /// </summary>
        public AutoCompleteBoxEntryCountVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Stores the count, then registers RadAutoCompleteBox under ControlName.
        /// </summary>
        public AutoCompleteBoxEntryCountVerificationDescriptor(Element autocomplete, int count)
            : base(autocomplete)
        {
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// "EntryCount" names the key, the bound property and the serialized member together.
        /// </summary>
        [Description("The AutoCompleteBox entry count.")]
        [SentenceParam("count", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "EntryCount")]
        public int EntryCount
        {
            get { return count; }
            set
            {
                count = value;
                this.OnPropertyChanged("EntryCount");
            }
        }

        /// <summary>
        /// For a count of 2 the sentence reads entry count '&lt;compare type name&gt;' '2'. while
        /// extraction steps read only "entry count".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction) { return "entry count"; }
                else
                    return String.Format("entry count '{0}' '{1}'.",
                        CompareType.ToString(),
                        EntryCount);
            }
        }
        /// <summary>
        /// Formats CompareType into the fixed prefix; the numeric values themselves are not
        /// included in this string.
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format("RadAutoCompleteBox: entry count '{0}' verification failed", CompareType); }
        }

        #endregion Properties

        #region Methods (4)


        // Public Methods (4)

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            //Must explicitly cast, Analysis appears to have trouble with dynamic linking.
            ControlElement.As<RadAutoCompleteBox>();

            // Retrieving data.
            int count = 0;
            // The initial 0 is always replaced here, since the control's EntryCount is assigned
            // before the value is stored.
            count = ControlElement.As<RadAutoCompleteBox>().EntryCount;

            // Inserting data into execution time data store.
            dataStore.Add("EntryCount", count);
        }


        /// <summary>
        /// The actual value comes from the "EntryCount" key written by ExtractData, and the
        /// expected value from the bound EntryCount property.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the actual value off the DataStore.
            int actual = dataStore.GetValue<int>("EntryCount");

            // Get the correct expected value to verify.      
            int expected = BindData<int>("EntryCount");

            // The base compares the two ints using CompareType.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Offers the entry count quick task.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new AutoCompleteBoxEntryCountQuickTask()
            };
        }
        public override void ToCode()
        {
            // Must explicitly cast, Analysis appears to have trouble with dynamic linking
            ControlElement.As<RadAutoCompleteBox>();
            // Control and descriptor property names are both "EntryCount", with the same trailing
            // false as the drop-down count descriptor.
            ToCode(typeof(RadAutoCompleteBox), "EntryCount", "EntryCount", false);
        }

        #endregion Methods
    }
    #endregion
}
