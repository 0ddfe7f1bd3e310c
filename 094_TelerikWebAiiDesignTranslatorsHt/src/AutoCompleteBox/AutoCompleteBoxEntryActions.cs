/*
 * Records and replays entry actions on a RadAutoCompleteBox: selecting an entry or deleting the
 * last entry, chosen by EntryAction. Execute and ToCode switch on the same action value. At run
 * time they call SelectEntry or DeleteLastEntry on the control, and in generated code they emit a
 * call to the same method. EntryText and Selected are serialized with the step, while only
 * EntryText appears in the description. IInterceptTranslation lets each recorded action be handled
 * alone, without looking at earlier steps.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    [DataContract(Name = "AutoCompleteBoxEntryActions", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadAutoCompleteBox")]
    [Serializable]
    public class AutoCompleteBoxEntryActions : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private string tokenText;
        private bool isSelected;
        private EntryActionType action;

        /// <summary>
        /// Registers RadAutoCompleteBox under ControlName, so the step's element is treated as that
        /// control type.
        /// </summary>
        public AutoCompleteBoxEntryActions(Element AutoComplete, string tokenText, EntryActionType action, bool selected)
            : base(AutoComplete)
        {
            this.tokenText = tokenText;
            this.action = action;
            this.isSelected = selected;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        public AutoCompleteBoxEntryActions()
        {
        }

        #region public Properties
        /// <summary>
        /// Execute and ToCode never read this; it appears only in the Delete-or-select description.
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public string EntryText
        {
            get { return this.tokenText; }
            set
            {
                tokenText = value;
                OnPropertyChanged("EntryText");
            }
        }

        /// <summary>
        /// Decides which control method both Execute and ToCode use.
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        [Description("The autocompletebox entry action type.")]
        public EntryActionType EntryAction
        {
            get { return this.action; }
            set
            {
                this.action = value;
                OnPropertyChanged("EntryAction");
            }
        }

        /// <summary>
        /// RefreshProperties.All tells a property grid to refresh every property when this one
        /// changes.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        [Description("Get whether the entry is selected.")]
        public bool Selected
        {
            get
            {
                return isSelected;
            }

            set
            {
                this.isSelected = value;
                OnPropertyChanged("Selected");
            }
        }
        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Every action type other than Delete is described as a select.
                if (EntryAction == EntryActionType.Delete)
                {
                    // The delete description ignores EntryText, because the delete action always
                    // removes the last entry, whatever the text is.
                    return string.Format("delete last entry action");
                }
                return string.Format("entry '{0}' 'select' action", EntryText);
            }
        }

        public override void Execute(Browser browser)
        {
            RadAutoCompleteBox box = ControlElement.As<RadAutoCompleteBox>();
            // An action value other than Select or Delete matches no case, so Execute does nothing
            // for it.
            switch (EntryAction)
            {
                case EntryActionType.Select:
                    {
                        box.SelectEntry();
                    }
                    break;
                case EntryActionType.Delete:
                    {
                        box.DeleteLastEntry();
                    }
                    break;   
            }
        }

        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Translation always continues, so consecutive entry actions stay separate steps.
            stopTranslation = false;
        }

        public override void ToCode()
        {
            // Base code is emitted first, then the call for the chosen action; an unmatched action
            // adds no call.
            base.ToCode();

            switch (EntryAction)
            {
                case EntryActionType.Select:
                    {
                         // These method names must match the RadAutoCompleteBox methods Execute
                         // calls, so recorded and generated runs do the same thing.
                         this.InvokeMethod(ControlName, typeof(RadAutoCompleteBox), false, "SelectEntry");
                    }
                    break;
                case EntryActionType.Delete:
                    {
                         this.InvokeMethod(ControlName, typeof(RadAutoCompleteBox), false, "DeleteLastEntry");
                    }
                    break;   
            }
        }
        #endregion
    }
}
