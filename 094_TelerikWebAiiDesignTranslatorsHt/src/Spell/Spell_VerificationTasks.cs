/*
 * Quick tasks for a RadSpellDialog. Each task's Initialize reads one current property of the
 * dialog into a field, DisplayMessage shows that value, and GetTask returns the matching
 * verification descriptor built with it, so the new step expects the value seen at initialization.
 * Initialize has to run before DisplayMessage or GetTask, because it is the only place those
 * fields are set. The two language tasks return false from Initialize when the language read is
 * null or empty; the other tasks return true whatever the value.
 */
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    #region ControlToCheckQuickTask
    public class ControlToCheckQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the captured ControlToCheck, which is used in both the message and the descriptor.
        /// </summary>
        private string id;
        protected override string DisplayMessage
        {
            get { return string.Format("control to check is '{0}'.", id); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ControlToCheckVerificationDescriptor(this.ControlElement, id);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Runs before ControlElement is read below.
            base.Initialize(currentElement);

            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            id = spell.ControlToCheck;

            return true;
        }
    }

    #endregion

    #region DialogSkinQuickTask

    public class DialogSkinQuickTask : RadControlQuickTask
    {
        private string skin;
        protected override string DisplayMessage
        {
            get { return string.Format("dialog skin is '{0}'.", skin); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the DialogOpenerSkin captured in Initialize as the expected skin.
            return new DialogOpenerSkinVerificationDescriptor(this.ControlElement, skin);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();
            skin = spell.DialogOpenerSkin;

            return true;
        }
    }
    #endregion

    #region DictionaryLanguageQuickTask

    public class DictionaryLanguageQuickTask : RadControlQuickTask
    {
        private string language;
        protected override string DisplayMessage
        {
            get { return string.Format("dictionary language is '{0}'.", language); }
        }

        public override AutomationDescriptor GetTask()
        {
            // LanguageType.Dictionary makes the descriptor read DictionaryLanguage, the same
            // property captured in Initialize.
            return new LanguageVerificationDescriptor(this.ControlElement, LanguageType.Dictionary, language);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            language = spell.DictionaryLanguage;

            // Returns false for a null or empty language, for example when DictionaryLanguage is
            // "".
            return !string.IsNullOrEmpty(language);
        }
    }
    #endregion

    #region SelectedLanguageQuickTask

    public class SelectedLanguageQuickTask : RadControlQuickTask
    {
        private string language;
        protected override string DisplayMessage
        {
            get { return string.Format("selected language is '{0}'.", language); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LanguageVerificationDescriptor(this.ControlElement, LanguageType.Selected, language);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            language = spell.SelectedLanguage;
            
            // Returns false for a null or empty SelectedLanguage; otherwise returns true.
            return !string.IsNullOrEmpty(language);
        }
    }
    #endregion

    #region SpellcheckedQuickTask
    /// <summary>
    /// Unlike the other tasks in this file, this one derives from RadControlIsOrIsNotQuickTask.
    /// </summary>
    public class SpellcheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isSpellChecked;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} spell checked.", isSpellChecked ? "is" : "is not"); }
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor's constructor turns isSpellChecked into IsOrIsNot, so a checked
            // dialog yields an Is step and an unchecked one an IsNot step.
            return new SpellcheckedVerificationDescriptor(this.ControlElement, isSpellChecked);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSpellDialog spell = ControlElement.As<RadSpellDialog>();

            isSpellChecked = spell.Spellchecked;

            // Returns true for both checked and unchecked states.
            return true;
        }
    }
    #endregion
}
