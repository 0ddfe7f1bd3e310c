/*
 * Turns recorded user actions on a RadComboBox into action descriptors, and supplies the
 * verifications and quick tasks for the combo box and its items. The translator finds its elements
 * by the XAML tag base "radcombobox". TranslateCommand turns a left click on the combo's own
 * drop-down toggle button into an open or close action, chosen from the current drop-down state.
 * It turns typed text in an inner text box into a set-text action, but only when the combo is
 * editable. Each verification descriptor reads one named property from the live control in
 * GetValueByProperty and throws on any name it does not handle. Each quick task reads the current
 * value in Initialize, and GetTask then builds the matching verification from the element, value
 * and item text that Initialize stored.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    public class ComboBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// Cached locator array, built on the first read of Locators and returned unchanged on
        /// later reads.
        /// </summary>
        private IFindExpression[] findExpressions = null;
        #endregion

        #region Overrides
        public override IFindExpression[] Locators
        {
            get
            {
                // Built lazily once, so every later read returns the same array instance with its
                // single "radcombobox" expression.
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(
                        "XamlTagBase=radcombobox");
                    findExpressions = new XamlFindExpression[]{xfe};
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadComboBox); }
        }

        public override string Name
        {
            get
            {
                return "RadComboBox";
            }
        }

        #endregion

        #region IVerificationProvider Members
        /// <summary>
        /// Verification types the designer may offer for a combo box element.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
			{
				typeof(DropDownOpenVerification),
				typeof(ComboBoxStringPropertyVerification),
                typeof(ComboBoxIntegerPropertyVerification),
                typeof(ComboIsEditableVerification)
			};
        }
        #endregion

        /// <summary>
        /// Only two command shapes yield a descriptor and return true: a left click on this combo's
        /// drop-down button, or SetText in an inner text box of an editable combo. Every other
        /// command returns false with recordedDescriptor left null.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The element that actually received the command, which can be a part inside the
            // combo's template rather than the combo itself.
            FrameworkElement xe = (FrameworkElement)command.Element;

            if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == MouseButtons.Left)
            {
                IRadComboBox rcb = translatorLocatorElement.CastAs<IRadComboBox>();
                // Walks up from the clicked element to the nearest RadToggleButton. The click
                // counts only if that button is the part named "PART_DropDownButton" and lies
                // under this combo's locator element, so a toggle button from some other control
                // is not taken as this combo's drop-down.
                FrameworkElement fe = xe.Parent<RadToggleButton>();
                if (fe != null && fe.Name.Equals("PART_DropDownButton") &&
                    XamlTranslatorHelper.IsParentByXamlTag(fe, translatorLocatorElement))
                {
                    bool IsOpen = rcb.IsDropDownOpen;
                    
                    // The recorded action is the opposite of the state read here: if
                    // IsDropDownOpen is true it records Close, and if it is false it records Open.
                    OpenCloseActionType OpenCloseEnum = (IsOpen) ?
                        OpenCloseActionType.Close : OpenCloseActionType.Open;

                    recordedDescriptor = new ComboToggleDropDownAction(
                        translatorLocatorElement, OpenCloseEnum);
                    return true;
                }
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // Typed text is accepted only from an inner element tagged "pickertextbox" or
                // "textbox"; typing anywhere else in the combo falls through to false.
                if (xe.XamlTag.Equals("pickertextbox") || xe.XamlTag.Equals("textbox"))
                {
                    var combo = translatorLocatorElement.CastAs<IRadComboBox>();
                    // A combo that is not editable records nothing for typed text.
                    if (combo.IsEditable)
                    {
                        // Both the typed keystrokes and the resulting text content are handed to
                        // the action.
                        recordedDescriptor = new ComboBoxSetTextAction(
                            combo.CastAs<FrameworkElement>(), command.TypedText, command.TextContent);
                        return true;
                    }
                }
            }

            return false;
        }
    }

    #region Verifications
    [Serializable]
    [Sentence("ComboBox Editable", "combo{IsOrIsNot}editable")]
    [DataContract(Name = "RadComboBoxIsEditableVerification")]
    public class ComboIsEditableVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Binds the descriptor to the "radcombobox" tag and IRadComboBox type without a target
        /// element; Initialize fills in the property name and sentence texts.
        /// </summary>
        public ComboIsEditableVerification()
            : base("radcombobox", typeof(IRadComboBox))
        { }

        /// <summary>
        /// Builds the verification for a given element and expected value, with "combo" and
        /// "editable" as the parts of its sentence.
        /// </summary>
        public ComboIsEditableVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radcombobox", element, value, typeof(IRadComboBox),
            propertyName, "combo", "editable")
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new ComboIsEditableQuickTask()};
        }

        /// <summary>
        /// The sentence's IsOrIsNot slot defaults to the property name "IsEditable".
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEditable";
        }

        /// <summary>
        /// Only "IsEditable" is supported; any other property name throws InvalidOperationException
        /// with that name in the message.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadComboBox combo = this.ControlElement.CastAs<IRadComboBox>();
            switch (name)
            {
                case "IsEditable":
                    return combo.IsEditable;
                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        protected override void Initialize()
        {
            // The base runs first, and the three values are set after it, so they end up as the
            // editable-combo values whatever the base assigned.
            base.Initialize();
            PropertyName = "IsEditable";
            ControlDescription = "combo";
            PropertyDescription = "editable";
        }
    }


    /// <summary>
    /// Checks whether the combo's drop-down is or is not open, using "drop down" and "open" as the
    /// sentence texts.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadComboBoxDropDownOpenVerification")]
    public class DropDownOpenVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public DropDownOpenVerification()
            : base("radcombobox", typeof(IRadComboBox))
        { }

        public DropDownOpenVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radcombobox", element, value, typeof(IRadComboBox),
            propertyName, "drop down", "open")
        { }

        /// <summary>
        /// Only "IsDropDownOpen" is supported; any other property name throws
        /// InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadComboBox combo = this.ControlElement.CastAs<IRadComboBox>();
            switch (name)
            {
                case "IsDropDownOpen":
                    return combo.IsDropDownOpen;
                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new DropDownOpenQuickTask()};
        }
    }

    /// <summary>
    /// Checks a state of one combo box item, such as selected or enabled, and names the item in the
    /// sentence by its text.
    /// </summary>
    [Serializable]
    [Sentence("Item State", "item{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name="RadComboBoxItemIsOrIsNotVerification")]
    public class ItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public ItemIsOrIsNotVerification()
            : base("radcomboboxitem", typeof(IRadComboBoxItem))
        { }

        /// <summary>
        /// The caller supplies the sentence texts; the item quick tasks pass the quoted item text
        /// as descriptionStart and the state word as stateDescription.
        /// </summary>
        public ItemIsOrIsNotVerification(FrameworkElement element,
            object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radcomboboxitem", element, value, typeof(IRadComboBoxItem), 
            propertyName, descriptionStart, stateDescription)
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new ItemSelectedQuickTask(),
                new ItemEnabledQuickTask(),
            };
        }

        /// <summary>
        /// Once the base has loaded the sentence, and only if a live element exists and
        /// ControlDescription is still unset, the item's text is quoted and used as the
        /// description. For example, an item with text Apple gives 'Apple'. The value is written
        /// both to the sentence parameter and to this descriptor.
        /// </summary>
        public override void OnSentenceLoad(Sentence context)
        {
            base.OnSentenceLoad(context);

            if (context.HasLiveDescriptor && !context.Params["ControlDescription"].IsSet)
            {
                var xfe = ControlElement.CastAs<IRadComboBoxItem>();
                var description = string.Format("'{0}'", xfe.CastAs<IFrameworkElement>().Text);

                context.Params["ControlDescription"].Value = description;
                this.ControlDescription = description;
            }
        }

        /// <summary>
        /// Sentence defaults: property "IsSelected", described as "selected".
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
        }

        /// <summary>
        /// Maps the state word chosen in the sentence to the property that GetValueByProperty
        /// reads: "selected" to IsSelected, "enabled" to IsEnabled.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["selected"] = "IsSelected";
            DescriptionPropertyReference["enabled"] = "IsEnabled";
        }

        /// <summary>
        /// Only "IsSelected" and "IsEnabled" are handled; any other name throws
        /// InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadComboBoxItem item = this.ControlElement.CastAs<IRadComboBoxItem>();
            switch (name)
            {
                case "IsSelected":
                    return item.IsSelected;
                case "IsEnabled":
                    return item.IsEnabled;
                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
    #endregion

    #region QuickTasks

    /// <summary>
    /// Captures the combo's current Text and offers a string verification on the "Text" property.
    /// </summary>
    public class ComboBoxTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxStringPropertyVerification(
                ControlElement, Value, "Text", PropertyDescription);
        }

        /// <summary>
        /// Returns true whatever the text is, including an empty string.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            string value = element.CastAs<IRadComboBox>().Text;
            Initialize("radcombobox", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures whether the combo is editable and offers the matching is/is-not verification.
    /// </summary>
    public class ComboIsEditableQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription { get { return "editable"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ComboIsEditableVerification(
                ControlElement, Value, "IsEditable");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            bool value = element.CastAs<RadComboBox>().IsEditable;
            Initialize("radcombobox", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures whether the drop-down is open and offers the matching is/is-not verification,
    /// worded as "drop down" and "open".
    /// </summary>
    public class DropDownOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart { get { return "drop down"; } }
        protected override string PropertyDescription { get { return "open"; } }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownOpenVerification(ControlElement, Value, "IsDropDownOpen");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            bool value = element.CastAs<IRadComboBox>().IsDropDownOpen;
            Initialize("radcombobox", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the number of item elements and offers an integer verification on
    /// "ItemElements.Count".
    /// </summary>
    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "item count"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ComboBoxIntegerPropertyVerification(
                    ControlElement, Value, "ItemElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            int value = element.CastAs<IRadComboBox>().ItemElements.Count;

            // With zero items it returns false and skips Initialize, so an empty combo gets no
            // item-count task.
            if (value > 0)
            {
                Initialize("radcombobox", element, value);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Captures an item's IsEnabled state and its text for the verification sentence.
    /// </summary>
    public class ItemEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Quotes the text captured in Initialize; before Initialize runs, itemText is null and
        /// string.Format yields "''".
        /// </summary>
        protected override string DescriptionStart { get { return string.Format("'{0}'", itemText); } }
        protected override string PropertyDescription { get { return "enabled"; } }
        private string itemText;

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(
                ControlElement, Value, "IsEnabled", DescriptionStart, PropertyDescription);
        }

        /// <summary>
        /// Text must be read before the base Initialize, because DescriptionStart depends on it
        /// when GetTask builds the verification.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadComboBoxItem item = element.CastAs<IRadComboBoxItem>();
            itemText = item.Text;
            bool value = item.IsEnabled;
            Initialize("radcomboboxitem", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures an item's IsFocused state and its text, and builds an item verification for the
    /// "IsFocused" property.
    /// </summary>
    public class ItemFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart { get { return string.Format("'{0}'", itemText); } }
        protected override string PropertyDescription { get { return "focused"; } }
        private string itemText;

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(
                ControlElement, Value, "IsFocused", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadComboBoxItem item = element.CastAs<IRadComboBoxItem>();
            itemText = item.Text;
            bool value = item.IsFocused;
            Initialize("radcomboboxitem", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures an item's Index and offers an integer verification whose description names the
    /// item.
    /// </summary>
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Embeds the captured text, e.g. item text Apple gives "'Apple' index".
        /// </summary>
        protected override string PropertyDescription { get { return string.Format("'{0}' index", itemText); } }
        private string itemText;

        public override AutomationDescriptor GetTask()
        {
            return new ItemIntegerPropertyVerification(
                    ControlElement, Value, "Index", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadComboBoxItem item = element.CastAs<IRadComboBoxItem>();
            itemText = item.Text;
            int value = item.Index;
            Initialize("radcomboboxitem", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures an item's IsSelected state and its text for the verification sentence.
    /// </summary>
    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart { get { return string.Format("'{0}'", itemText); } }
        protected override string PropertyDescription { get { return "selected"; } }
        private string itemText;

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(
                ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            IRadComboBoxItem item = element.CastAs<IRadComboBoxItem>();
            itemText = item.Text;
            bool value = item.IsSelected;
            Initialize("radcomboboxitem", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the item's text and offers a string verification on "Text".
    /// </summary>
    public class ItemTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ItemStringPropertyVerification(
                ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The text is read through the IFrameworkElement view of the item.
            string value = element.CastAs<IRadComboBoxItem>().CastAs<IFrameworkElement>().Text;
            Initialize("radcomboboxitem", element, value);
            return true;
        }
    }

    #endregion
}
