/*
 * Checks a RadMenu's item count against an expected number, counting either all items or root
 * items only. MenuItemsType picks which collection Verify counts and which property path ToCode
 * writes into the generated code. IsOrIsNot switches the check between equal and not equal. A
 * failed check throws VerificationException carrying the expected and actual counts. GetQuickTasks
 * offers a root-items quick task and an all-items quick task.
 */
using System;
using System.CodeDom;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.Web.UI.Translators.Common;

using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// Verifies the RadMenu's all items count or the RadMenu's root items count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuItemsCountVerificationDescriptor")]
    [RuleEditorAttribute("Menu Items Count", typeof(MenuItemsCountVerificationRuleEditor))]
    public class MenuItemsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected count, compared exactly.
        /// </summary>
        private int count;
        /// <summary>
        /// Selects the counted collection. Only All and Root are handled by the switches below.
        /// </summary>
        private MenuItemsType itemsType;

        /// <summary>
        /// IMPORTANT: This constructor is here for serialization and should not be used to create 
        /// an instance of this class in your code. This constructor is required by the
        /// design-time for serializing the descriptor. Use another constructor to create a new 
        /// descriptor to verify a count.
        /// </summary>
        public MenuItemsCountVerificationDescriptor()
        {
            // Adds the RadMenuHtmlControl mapping even when the instance is created through this
            // serialization constructor.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadMenuHtmlControl));
        }

        /// <summary>
        /// Create a new MenuItemsCountVerificationDescriptor.
        /// </summary>
        /// <param name="menu">The menu element.</param>
        /// <param name="count">The expected count</param>
        public MenuItemsCountVerificationDescriptor(Element menu, int count, MenuItemsType type)
            : base(menu)
        {
            this.count = count;
            this.itemsType = type;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadMenuHtmlControl));
        }

        #region properties

        /// <summary>
        /// Serialized as ItemsCount. It holds the expected count whichever MenuItemsType is set.
        /// </summary>
        [System.ComponentModel.Description("All the Menu items' count.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember(Name = "ItemsCount")]
        [DataDriven()]
        public int ItemsCount
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        /// <summary>
        /// Serialized under the name MenuItemsType and marked DataDriven.
        /// </summary>
        [System.ComponentModel.Description("The Menu items type.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember(Name = "MenuItemsType")]
        [DataDriven()]
        public MenuItemsType MenuItemsType
        {
            get
            {
                return this.itemsType;
            }

            set
            {
                this.itemsType = value;
                OnPropertyChanged("MenuItemsType");
            }
        }

        /// <summary>
        /// For example, All with IsNot and 7 gives "all items count is not 7". Any enum value other
        /// than All or Root yields "Not implemented type".
        /// </summary>
        protected override string Description
        {
            get
            {
                switch (this.itemsType)
                {
                    case MenuItemsType.All:
                        return string.Format("all items count {0} {1}", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"
                            , this.ItemsCount);
                    case MenuItemsType.Root:
                        return string.Format("root items count {0} {1}", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"
                            , this.ItemsCount);
                }

                return "Not implemented type";
            }
        }

        #endregion // End of properties

        #region Verification

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
            RadMenuHtmlControl currentMenu =
                this.ControlElement.As<RadMenuHtmlControl>();

            // Stays 0 for an enum value outside All and Root, so the check then compares
            // ItemsCount with zero.
            int actualCount = 0;
            switch (this.MenuItemsType)
            {
                case MenuItemsType.All:
                    actualCount = currentMenu.AllItems.Count;
                    break;
                case MenuItemsType.Root:
                    actualCount = currentMenu.RootItems.Count;
                    break;
            }

            // Fails when IsOrIsNot is Is and the counts differ, or when it is IsNot and they
            // match. For example, IsNot with ItemsCount 4 and 4 actual items throws with expected
            // "not 4" and actual "4".
            if (((IsOrIsNot == SimpleBooleanLogic.Is) && (ItemsCount != actualCount)) ||
                ((IsOrIsNot == SimpleBooleanLogic.IsNot) && (ItemsCount == actualCount)))
            {
                string message = "Menu items count verification failed";
                string expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? ItemsCount.ToString() : "not " + ItemsCount;

                throw new VerificationException(targetBrowser, this, message, expected, actualCount.ToString());
            }
        }

        /// <summary>
        /// Returns new instances on each call. Neither quick task has been initialized here.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuRootItemsCountQuickTask(), new MenuAllItemsCountQuickTask() };
        }

        /// <summary>
        /// Uses the same message text as Verify. The property path string is applied to
        /// RadMenuHtmlControl in the generated code. For any other items type, only the base.ToCode
        /// output is produced.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "Menu items count verification failed";
            switch (this.MenuItemsType)
            {
                case MenuItemsType.All:
                    ToCode(message, typeof(RadMenuHtmlControl), "AllItems.Count", this.ItemsCount,
                        IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
                case MenuItemsType.Root:
                    ToCode(message, typeof(RadMenuHtmlControl), "RootItems.Count", this.ItemsCount,
                        IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
            }
        }
        #endregion
    }
}
