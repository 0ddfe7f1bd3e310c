/*
 * Verifies whether a tab is or is not enabled, selected or visible. ExtractData reads the chosen
 * state from the live tab and stores it under a key named after StateType. Verify reads the same
 * key and compares it with true for Is or false for IsNot, so StateType must not change between
 * the two calls. As a sentence step it also works with the editor: GetExtendedEditorInfo lists the
 * texts of the tabs on the same level, OnParameterChanged retargets the descriptor through
 * UpdateElement when another text is picked, and OnSentenceLoad fills unset sentence parameters
 * from the current tab.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// The braced names match TabText, StateType and the base's IsOrIsNot. The same names are used
    /// as keys in OnParameterChanged and OnSentenceLoad.
    /// </summary>
    [Sentence("Tab State", "Verify Tab{TabText}{IsOrIsNot}{StateType}")]
    [DataContract(Name = "TabStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class TabStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// This text identifies the target tab in the sentence. Choosing another text moves
        /// ControlElement to the tab that has that text.
        /// </summary>
        private string tabText;
        /// <summary>
        /// This selects which boolean state is read. Its name is also used as the data-store key
        /// and as the RadTab member in generated code.
        /// </summary>
        private TabState tabState;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor still passes "Tab" and registers RadTab, so a descriptor
        /// created from a sentence targets a tab.
        /// </summary>
        public TabStateVerificationDescriptor()
            : base("Tab")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTab));
        }

        public TabStateVerificationDescriptor(Element item, TabState type, bool value, string text)
            : base("Tab", item)
        {
            this.tabState = type;
            this.tabText = text;
            // A true value maps to Is and a false value maps to IsNot. For example, a tab captured
            // as not selected yields IsNot with StateType Selected.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTab));
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DataMember(Name = "TabText")]
        [SentenceParam("text?", DisableTextBoxEdit = true)]
        [ReadOnly(true)]
        [Description("Get or set the text of the tab.")]
        [DataDriven()]
        public string TabText
        {
            get
            {
                return tabText;
            }
            set
            {
                tabText = value;
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "StateType")]
        [SentenceParam("state?")]
        [Description("Get or set the tab state type.")]
        public TabState StateType
        {
            get
            {
                return tabState;
            }
            set
            {
                tabState = value;
                OnPropertyChanged("StateType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step is described only by the tab text. A verification step
                    // reads, for example, "'Home' is not 'Selected'".
                    return TabText;
                }
                else
                {
                    return String.Format("'{0}' {1} '{2}'",
                                         TabText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", StateType.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The message names the tab and the state but not whether Is or IsNot was
                // expected.
                return
                    String.Format("Tab '{0}' state '{1}' verification failed"
                    , TabText, StateType);
            }
        }

        #endregion

        #region Methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTab tab = ControlElement.As<RadTab>();
            // A StateType outside the three cases matches nothing and stores false.
            bool state = false;

            switch (StateType)
            {
                case TabState.Enabled:
                    state = tab.Enabled;
                    break;
                case TabState.Selected:
                    state = tab.Selected;
                    break;
                case TabState.Visible:
                    state = tab.Visible;
                    break;
            }
            // The key is the enum name. For example, StateType.Visible stores its value under
            // "Visible".
            dataStore.Add(StateType.ToString(), state);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected boolean is true for Is and false for IsNot. It is compared with the
            // state stored under the StateType key.
            bool match = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>(StateType.ToString());

            return GenerateVerificationResult(actual, match);
        }

        public override void ToCode()
        {
            // The enum name doubles as the RadTab member passed to code generation: Enabled,
            // Selected or Visible.
            ToCode(typeof(RadTab), StateType.ToString());
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Only the enabled and selected states have quick tasks. Visible is set through the
            // sentence or the property.
            return new IQuickTask[] 
            {
                new TabEnabledQuickTask(),
                new TabSelectedQuickTask(),
            };
        }        
        
        /// <summary>
        /// Retargets the descriptor to the tab whose text is newText. It searches the strip for a
        /// level-0 tab and the parent tab otherwise, then replaces ControlElement with the found
        /// tab's base element.
        /// </summary>
        public void UpdateElement(string newText)
        {
            RadTab tab = ControlElement.As<RadTab>();
            RadTabStrip tabStrip = tab.Parent<RadTabStrip>();
            RadTab internalTab = tab.Level == 0 ? tabStrip.FindTabByText(newText) : (RadTab)tab.Parent<RadTab>().FindTabByText(newText);
            
            ControlElement = internalTab.BaseElement;
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadTab tab = ControlElement.As<RadTab>();
            RadTabStrip tabStrip = tab.Parent<RadTabStrip>();
            // A level-0 tab lists the strip's root tabs. A deeper tab lists its parent's child
            // tabs, so the choices stay on the current tab's level.
            IList<RadTab> tabs = tab.Level == 0 ? tabStrip.RootTabs : tab.Parent<RadTab>().Tabs;
            

            List<string> tabText = new List<string>();
            foreach (RadTab t in tabs)
            {
                // Duplicate texts are skipped, so two tabs both named "Home" give one entry.
                // Entries keep the order of their first appearance.
                if (!tabText.Contains(t.Text))
                {
                    tabText.Add(t.Text);
                }
            }
            
            // The "TabText" key matches the sentence parameter whose choices this list supplies.
            valueStore.Add("TabText", tabText);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "TabText")
                {
                    RadTab tab = ControlElement.As<RadTab>();
                    // The lookup runs only when the current tab has text that differs from the
                    // chosen one. Picking the same text, or starting from a tab without text,
                    // leaves ControlElement unchanged.
                    if (!String.IsNullOrEmpty(tab.Text) && tab.Text != context.Params["TabText"].Value.ToString())
                    {
                        UpdateElement(context.Params["TabText"].Value.ToString());
                    }
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // The parameters are filled only when TabText is still unset. A sentence that already
            // carries a tab text keeps its saved values.
            if (context.HasLiveDescriptor && !context.Params["TabText"].IsSet)
            {
                RadTab tab = ControlElement.As<RadTab>();
                context.Params["TabText"].Value = tab.Text;
                context.Params["IsOrIsNot"].Value = IsOrIsNot;
                context.Params["StateType"].Value = StateType;
            }
        }

        #endregion
    }
}
