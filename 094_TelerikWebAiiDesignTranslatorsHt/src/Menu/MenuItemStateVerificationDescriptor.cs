/*
 * Checks whether a menu item is or is not in one of several states chosen by MenuItemState. The
 * State value picks which RadMenuItem property ExtractData reads and also becomes the value-store
 * key, so ExtractData and Verify must run with the same State. Verify turns IsOrIsNot into the
 * expected boolean and compares it with the stored one. The IExtendedParamEditorInfo members serve
 * the sentence editor: they list sibling item texts for the Text parameter, fill defaults when a
 * sentence loads, and move ControlElement to another sibling when a different text is picked.
 */
namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Represents a verification descriptor for the state of menu the items.
    /// </summary>
    [Serializable]
    [ArtOfTest.Common.Design.Extensibility.Sentence("MenuItem State", "Verify Item{Text}{IsOrIsNot}{State}")]
    [DataContract(Name = "MenuItemStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {

        #region [Fields]

        // simple values
        private string itemText;
        /// <summary>
        /// Selects both the RadMenuItem property read during extraction and the value-store key.
        /// </summary>
        private MenuItemState itemState;

        #endregion
        #region [c-tor]

        /// <summary>
        /// Creates an instance of the <see cref="MenuItemStateVerificationDescriptor"/>
        /// </summary>
        public MenuItemStateVerificationDescriptor() : base("RadMenuItem")
        {
            // Registers the control type even when built without an element, so a deserialized
            // descriptor still targets RadMenuItem.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }
        /// <summary>
        /// Creates an instance of the <see cref="MenuItemStateVerificationDescriptor"/>
        /// </summary>
        /// <param name="item">The menu item element.</param>
        /// <param name="type">The <see cref="MenuItemState"/>.</param>
        /// <param name="value">The state value.</param>
        /// <param name="text">The item text.</param>
        public MenuItemStateVerificationDescriptor(Element item, MenuItemState type, bool value, string text)
            : base("RadMenuItem", item)
        {
            this.itemState = type;
            this.itemText = text;
            // A quick task passes the item's current state, so the step it builds asserts the
            // state as it was captured: true gives Is, false gives IsNot.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }

        #endregion
        #region [Properties]

        /// <summary>
        /// Gets or sets a value indicating the menu item text.
        /// </summary>
        [ReadOnly(true)]
        [Description("The menu item text.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Text")]
        [SentenceParam("text?", DisableTextBoxEdit = true)]
        public string Text
        {
            get { return this.itemText; }
            set
            {
                // Setting the text does not move ControlElement; retargeting happens only through
                // UpdateElement.
                this.itemText = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating this verification state.
        /// </summary>
        [Category("Behavior")]
        [Description("Menu item state to validate.")]
        [DataMember(Name = "State")]
        [SentenceParam("state?")]
        public MenuItemState State
        {
            get { return itemState; }
            set 
            { 
                this.itemState = value;
                // Signals a change for the state, which also changes which property is extracted
                // and which key is used.
                OnPropertyChanged("ItemState");
            }
        }

        #endregion
        #region [Verification Descriptor Overrides]

        /// <summary>
        /// Gets the verification descriptor description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step is described by the item text alone.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return Text;
                }

                // For text "File", IsNot and State Opened this yields "'File' is not 'Opened'".
                return string.Format("'{0}' {1} '{2}'", Text,
                  (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", State.ToString());
            }
        }

        /// <summary>
        /// Gets the failure message of the verification descriptor.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // The message names the state but not whether "is" or "is not" was expected.
                return string.Format("RadMenuItem '{0}' '{1}' verification failed", Text, State);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadMenuItem item = ControlElement.As<RadMenuItem>();
            bool value = false;

            // Only the property that matches State is read; a State outside these five cases
            // leaves value false.
            switch (State)
            {
                case MenuItemState.Enabled:
                    value = item.Enabled;
                    break;
                case MenuItemState.Opened:
                    value = item.Opened;
                    break;
                case MenuItemState.Focused:
                    value = item.Focused;
                    break;
                case MenuItemState.Visible:
                    value = item.Visible;
                    break;
                case MenuItemState.Selected:
                    value = item.Selected;
                    break;
                default:
                    break;
            }
            // The key is the state's name, for example "Opened"; Verify reads the same key, so
            // State must not change between the two calls.
            dataStore.Add(State.ToString(), value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is means the state must be true, IsNot means false; for example IsNot with a stored
            // false passes.
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is);
            bool actual = dataStore.GetValue<bool>(State.ToString());

            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        #region [Quick Tasks]

        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task per state, each building this descriptor with its own MenuItemState.
            return new IQuickTask[] 
            { 
                new ItemFocusedQuickTask(),
                new ItemOpenedQuickTask(),
                new ItemEnabledQuickTask(),
                new ItemVisibleQuickTask(),
                new ItemSelectedQuickTask()
            };
        }

        #endregion

        #region [To Code]

        public override void ToCode()
        {
            // The state's name doubles as the RadMenuItem member in generated code, for example
            // Visible.
            ToCode(typeof(RadMenuItem), State.ToString());
        }

        #endregion

        #region [Extended Editor Info]

        /// <summary>
        /// Searches among the current item's siblings: a root item (Level 0) searches the parent
        /// RadMenu, a deeper item searches its parent RadMenuItem. ControlElement is then replaced
        /// by the match's BaseElement.
        /// </summary>
        public void UpdateElement(string newText)
        {
            RadMenuItem item = ControlElement.As<RadMenuItem>();
            RadMenu menu = item.Parent<RadMenu>();
            RadMenuItem newItem = item.Level == 0 ? 
                menu.FindItemByText(newText) : item.Parent<RadMenuItem>().FindItemByText(newText);
            ControlElement = newItem.BaseElement;
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
           RadMenuItem item = ControlElement.As<RadMenuItem>();
            RadMenu menu = item.Parent<RadMenu>();
            // Uses the same sibling set as UpdateElement, so each text offered here can be
            // resolved there.
            IList<RadMenuItem> itemChildren = item.Level == 0 ? menu.RootItems : item.Parent<RadMenuItem>().Items;
            List<string> lst = new List<string>();
            // Keeps the order of first occurrence; texts File, Edit, File give the list File,
            // Edit.
            foreach (RadMenuItem elem in itemChildren)
            {
                // make sure we don't add two menu items with same text
                if (!lst.Contains(elem.Text))
                {
                    lst.Add(elem.Text);
                }
            }
            // Stored under "Text", the name of the sentence parameter it fills.
            valueStore.Add("Text", lst);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Nothing happens without a live descriptor, since the lookup needs the element on the
            // page.
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "Text")
                {
                    RadMenuItem rootItem = ControlElement.As<RadMenuItem>();
                    // Retargets only when the current item has non-empty text that differs from
                    // the chosen value, so picking the same text keeps the element.
                    if (!string.IsNullOrEmpty(rootItem.Text) &&  rootItem.Text != context.Params["Text"].Value.ToString())
                    {
                        UpdateElement(context.Params["Text"].Value.ToString());
                    }
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Defaults are written only when Text was not set, so a sentence that already has
                // values keeps them, IsOrIsNot included.
                if (!context.Params["Text"].IsSet)
                {
                    RadMenuItem rootItem = ControlElement.As<RadMenuItem>();
                    context.Params["Text"].Value = rootItem.Text;
                    context.Params["IsOrIsNot"].Value = this.IsOrIsNot;
                }
            }
        }
        #endregion
    }

}
