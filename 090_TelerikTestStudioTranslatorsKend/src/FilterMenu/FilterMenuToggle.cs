/*
 * Records and replays a toggle of a Kendo filter menu. KendoUIFilterMenuTranslator builds it from
 * a captured click, keeping the matched header element and the menu's opened flag as text. Execute
 * wraps the element as KendoFilterMenu and calls Toggle, and ToCode emits the same call, so
 * playback flips whatever state the menu has at that moment.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design;

namespace Telerik.TestStudio.Translators.KendoUI.FilterMenu
{
    [Serializable]
    [DataContract(Name = "FilterMenuToggle")]
    public class FilterMenuToggle : KendoUIAction
    {
        /// <summary>
        /// Opened flag as text, read from the menu at record time; only Description reads it.
        /// </summary>
        private string filterMenuOpened;

        public FilterMenuToggle(Element th, string filterMenuOpened)
            : base("FilterMenu", th)
        {
            this.filterMenuOpened = filterMenuOpened;
            // Maps ControlName to KendoFilterMenu so the step resolves its element as that
            // wrapper. The parameterless constructor repeats this.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenu));
        }

        public FilterMenuToggle()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoFilterMenu));
        }

        #region Properties..

        [Category("Behavior")]
        [DataMember()]
        [PrimaryProperty]
        [Description("Shows whether the filterMenu is opened")]
        public string FilterMenuOpened
        {
            get { return filterMenuOpened; }
            set
            {
                filterMenuOpened = value;
                this.OnPropertyChanged("FilterMenuOpened");
            }
        }
        #endregion Properties

        protected override string Description
        {
            get
            {
                // Only "false", in any letter case, gives the open label; every other value gives
                // close.
                if (FilterMenuOpened.ToLower() == "false")
                {
                    return string.Format(": FilterMenu open ");
                }
                else
                {
                    return string.Format(": FilterMenu close ");
                }
            }

        }

        public override void Execute(Browser browser)
        {
            // The stored flag plays no part here, since Toggle flips the menu from its current
            // state.
            KendoFilterMenu filterMenu = this.ControlElement.As<KendoFilterMenu>();
            filterMenu.Toggle();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod("FilterMenu", typeof(KendoFilterMenu), true, "Toggle");
        }
    }
}
