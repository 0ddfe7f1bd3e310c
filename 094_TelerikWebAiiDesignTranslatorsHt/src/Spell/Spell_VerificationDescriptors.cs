/*
 * Defines the verification steps for a RadSpellDialog. In each one, ExtractData reads a single
 * value from the live control and stores it in the DescriptorValueStore under a fixed key. Verify
 * later reads that same key back and compares it with the expected value held on the descriptor.
 * The ControlToCheck, dialog skin, language and spell-checked steps pass or fail on exact equality
 * combined with IsOrIsNot, while the text step uses CompareUtils.StringCompare with a CompareType.
 * Each step also supplies its sentence Description, a FailureMessage, ToCode output naming the
 * checked RadSpellDialog property, and the quick tasks that create it. The key written in
 * ExtractData and the key read in Verify must stay identical.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    #region ControlToCheckVerificationDescriptor

    /// <summary>
    /// The explicit contract Name and Namespace, not the CLR class name, identify this type to the
    /// DataContract serializer, so changing either changes how stored instances are matched when
    /// read back.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell", Name = "ControlToCheckVerificationDescriptor")]
    [Serializable]
    public class ControlToCheckVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected control-to-check id, compared in Verify against the id extracted from the
        /// dialog.
        /// </summary>
        private string controlID;

        public ControlToCheckVerificationDescriptor() { }
        public ControlToCheckVerificationDescriptor(Element spell, string id)
            : base(spell)
        {
            controlID = id;
            // Registers RadSpellDialog as the custom type for ControlName, the same type
            // ExtractData later converts ControlElement to with As.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        [DataMember(Name = "ControlToCheck")]
        [DataDriven]
        [Description("The id of the control to check.")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        public string ControlToCheck
        {
            get { return controlID; }
            set
            {
                controlID = value;
                OnPropertyChanged("ControlToCheck");
            }
        }

        protected override string Description
        {
            get
            {
                // For an extraction step the sentence omits the is or is not part and the value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "control to check id";
                }
                else
                {
                    // Example: with IsOrIsNot set to IsNot and an id of TextBox1, this gives
                    // "control to check id is not 'TextBox1'."
                    return string.Format("control to check id {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"),
                                                                           controlID);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSpell control to check verification failed!"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Converts ControlElement to the dialog wrapper and stores its current ControlToCheck
            // under the key "ControlToCheck", which is the key Verify reads back.
            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            dataStore.Add("ControlToCheck", spell.ControlToCheck);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = controlID;
            // Example: expected "TextBox1" and extracted "TextBox1" give equality true; with Is
            // that is true == true, a pass, and with IsNot it is true == false, a fail. Two null
            // values count as equal.
            string value = dataStore.GetValue<string>("ControlToCheck");

            // This is a plain ordinal equality, so casing and surrounding whitespace differences
            // count as unequal. IsOrIsNot decides whether equality or inequality passes.
            return new VerificationResult((value == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override void ToCode()
        {
            // Emits a check of the RadSpellDialog property ControlToCheck, taking the expected
            // value from BindDataCode for this descriptor's ControlToCheck property.
            ToCode(typeof(RadSpellDialog), "ControlToCheck", this.BindDataCode("ControlToCheck"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task, which builds this descriptor from the dialog's current
            // ControlToCheck value.
            return new IQuickTask[] { new ControlToCheckQuickTask() };
        }

    }
    #endregion

    #region DialogOpenerSkinVerificationDescriptor

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell", Name = "DialogOpenerSkinVerificationDescriptor")]
    [Serializable]
    public class DialogOpenerSkinVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected skin name, compared in Verify against the DialogOpenerSkin value read from the
        /// control.
        /// </summary>
        private string skin;

        public DialogOpenerSkinVerificationDescriptor() { }
        public DialogOpenerSkinVerificationDescriptor(Element spell, string skin)
            : base(spell)
        {
            this.skin = skin;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        [DataMember(Name = "DialogSkin")]
        [DataDriven]
        [Description("The skin of the dialog opener.")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        public string DialogSkin
        {
            get { return skin; }
            set
            {
                skin = value;
                OnPropertyChanged("DialogSkin");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "dialog skin";
                }
                else
                {
                    return string.Format("dialog skin {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"),
                                                                 skin);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSpell: dialog skin verification failed!"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            // The control property read here is DialogOpenerSkin, but the store key is
            // "DialogSkin", matching the key Verify reads.
            dataStore.Add("DialogSkin", spell.DialogOpenerSkin);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = skin;
            string value = dataStore.GetValue<string>("DialogSkin");

            // Passes when the result of the equality test matches IsOrIsNot. For example,
            // different skins with IsNot give false == false, which is a pass.
            return new VerificationResult((value == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override void ToCode()
        {
            // Checks the control property DialogOpenerSkin against DialogSkin (or the data column
            // bound to it).
            ToCode(typeof(RadSpellDialog), "DialogOpenerSkin", this.BindDataCode("DialogSkin"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DialogSkinQuickTask() };
        }
    }
    #endregion

    #region LanguageVerificationDescriptor

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell", Name = "LanguageVerificationDescriptor")]
    [Serializable]
    public class LanguageVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Selects which dialog property is checked: Selected reads SelectedLanguage and Dictionary
        /// reads DictionaryLanguage, in both ExtractData and ToCode.
        /// </summary>
        private LanguageType type;
        /// <summary>
        /// Expected language text, compared with the extracted language in Verify.
        /// </summary>
        private string language;

        public LanguageVerificationDescriptor()
        {
            // Unlike the parameterless constructors of the two descriptors above, this one also
            // registers RadSpellDialog for ControlName.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        public LanguageVerificationDescriptor(Element spell, LanguageType type, string language)
            : base(spell)
        {
            this.type = type;
            this.language = language;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        [DataMember(Name = "LanguageType")]
        [DataDriven]
        [Description("Get or set the language type to validate.")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        public LanguageType LanguageType
        {
            get { return type; }
            set { type = value; }
        }

        [DataMember(Name = "Language")]
        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("Get or set the language to validate.")]
        public string Language
        {
            get { return language; }
            set
            {
                language = value;
                OnPropertyChanged("Language");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("spell '{0}' language", this.LanguageType);
                }
                else
                {
                    // Example: Dictionary, Is and "en-US" give "spell 'Dictionary' language is
                    // 'en-US'".
                    return string.Format("spell '{0}' language {1} '{2}'", this.LanguageType,
                                                                   IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                                                   Language.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("Spell '{0}' language verification failed", this.LanguageType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            string value = string.Empty;

            // Any LanguageType other than Selected or Dictionary leaves value as the empty string,
            // and Verify then compares that empty string with the expected language.
            switch (this.LanguageType)
            {
                case LanguageType.Selected:
                    value = spell.SelectedLanguage;
                    break;
                case LanguageType.Dictionary:
                    value = spell.DictionaryLanguage;
                    break;
            }

            // The language text is stored under the key "LanguageType", not "Language"; Verify
            // reads that same key.
            dataStore.Add("LanguageType", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = language;
            string value = dataStore.GetValue<string>("LanguageType");

            // Example: Dictionary, expected "en-US", extracted "en-US" and Is give true == true, a
            // pass; extracted "de-DE" gives false == true, a fail.
            return new VerificationResult((value == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task per LanguageType, and each task constructs this descriptor
            // with its own type.
            return new IQuickTask[] {new SelectedLanguageQuickTask(), 
                                     new DictionaryLanguageQuickTask()};
        }

        public override void ToCode()
        {
            string target = string.Empty;

            // Mirrors the switch in ExtractData, so the generated code checks the same property
            // that was extracted. Other types leave target empty.
            switch (this.LanguageType)
            {
                case LanguageType.Selected:
                    target = "SelectedLanguage";
                    break;
                case LanguageType.Dictionary:
                    target = "DictionaryLanguage";
                    break;
            }

            ToCode(typeof(RadSpellDialog), target, this.BindDataCode("Language"));
        }
    }
    #endregion

    #region SpellcheckedVerificationDescriptor

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell", Name = "SpellCheckedVerificationDescriptor")]
    [Serializable]
    public class SpellcheckedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Checked state passed to the constructor. Verify takes its expected value from IsOrIsNot,
        /// not from this field.
        /// </summary>
        private bool state;

        public SpellcheckedVerificationDescriptor() { }
        public SpellcheckedVerificationDescriptor(Element spell, bool state)
            : base(spell)
        {
            this.state = state;
            // Stores the expected state in IsOrIsNot: true becomes Is and false becomes IsNot.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        [DataMember(Name = "SpellChecked")]
        [Description("SpellChecked property.")]
        [DataDriven]
        [Category("Behavior")]
        public bool Spellchecked
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("SpellChecked");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("spell checked state");
                }
                else
                {
                    return string.Format(" {0} spell checked.",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSpell Spellchecked verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var label = ControlElement.As<RadSpellDialog>();

            // Stores the live bool under "Spellchecked", which Verify reads back with
            // GetValue<bool>.
            dataStore.Add("Spellchecked", label.Spellchecked);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Example: IsOrIsNot set to IsNot gives an expected value of false, so an unchecked
            // dialog passes and a checked one fails.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            bool value = dataStore.GetValue<bool>("Spellchecked");
            return new VerificationResult(value == expected, FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SpellcheckedQuickTask() };
        }

        public override void ToCode()
        {
            // Emits a check of the Spellchecked property; unlike the other descriptors, no bound
            // expected value is passed.
            ToCode(typeof(RadSpellDialog), "Spellchecked");
        }
    }
    #endregion

    #region Object modeling

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell", Name = "SpellCheckTextVerification")]
    [Serializable]
    [Sentence("Spell text", "Verify Spell {TextType} text {CompareType} {Text}")]
    public class SpellCheckTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Selects the text that is read: Source reads SourceText and Current reads CurrentText.
        /// </summary>
        private SpellTextType type;
        private string text;

        public SpellCheckTextVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }
        public SpellCheckTextVerificationDescriptor(Element spell, SpellTextType type, string text)
            : base(spell)
        {
            this.type = type;
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSpellDialog));
        }

        [DataMember(Name = "Text")]
        [Description("The spell check source text or the current text in the TextContainer.")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        [Category("Behavior")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        [DataMember(Name = "TextType")]
        [Description("The Spell text type.")]
        [DataDriven]
        [SentenceParam("type?", IsExtractedValue = true)]
        [Category("Behavior")]
        public SpellTextType TextType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("TextType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' text", TextType);
                }
                else
                {
                    // Example: Current, Contains and "hello" give "'Current' text 'Contains'
                    // 'hello'."
                    return string.Format("'{0}' text '{1}' '{2}'.", TextType,
                                                  CompareType.ToString(), Text);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("SpellCheck '{0}' text '{1}' verification failed!", TextType, CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();
            string value = string.Empty;

            // Any TextType other than Source or Current leaves value as the empty string.
            switch (TextType)
            {
                case SpellTextType.Source:
                    value = spell.SourceText;
                    break;
                case SpellTextType.Current:
                    value = spell.CurrentText;
                    break;
            }

            // The text is stored under the key "TextType"; Verify reads that same key.
            dataStore.Add("TextType", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = text;
            string value = dataStore.GetValue<string>("TextType");

            // Unlike the other descriptors, the outcome comes from CompareType through
            // CompareUtils.StringCompare, with the extracted value first and the expected text
            // second.
            return new VerificationResult(CompareUtils.StringCompare(value, expected, CompareType), FailureMessage);
        }

        public override void ToCode()
        {
            // The property name is built from the enum name: Source gives "SourceText" and Current
            // gives "CurrentText", the same properties ExtractData reads.
            ToCode(typeof(RadSpellDialog), TextType + "Text");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers no quick task for text verification.
            return new IQuickTask[0];
        }

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Acts only when the sentence has a live descriptor and the changed parameter is
            // TextType; any other parameter change is ignored.
            if (context.HasLiveDescriptor && param.Property.Name == "TextType")
            {
                RadSpellDialog spell = ControlElement.As<RadSpellDialog>();
                // Copies the current CompareType into the sentence, then refills Text from the
                // control for the newly chosen type. For example, switching to Current puts the
                // dialog's CurrentText into Text.
                context.Params["CompareType"].Value = CompareType;

                switch ((SpellTextType)param.Value)
                {
                    case SpellTextType.Source:
                        context.Params["Text"].Value = spell.SourceText;
                        break;
                    case SpellTextType.Current:
                        context.Params["Text"].Value = spell.CurrentText;
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
        }
        #endregion
    }
    #endregion
}
